/*
 * Defines a contact-only enemy that slides left by its speed each update, deals 5 collision damage
 * and has 3 health. On death it plays an explosion sound. On the following update it spawns an
 * explosion at its texture centre and switches straight to dead.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OhNoes
{
    class EnemyCar : Enemy
    {
        private Vector2 ExplosionPos = Vector2.Zero;

        public EnemyCar(Texture2D car, Vector2 pos, float speed, ExplosionsEngine explosions)
        {
            m_speed = speed;
            m_texture = car;
            m_position = pos;
            m_collisionDamage = 5;
            m_boundingRect = new Rectangle((int)m_position.X, (int)m_position.Y, m_texture.Width, m_texture.Height);
            m_health = 3;

            m_dying = false;
            m_dead = false;

            m_explosions = explosions;

            LoadCollisionData();
        }

        public override void Update(GameTime gameTime)
        {
            // Resetting m_hit here limits the red hit tint to the draws before the next update.
            m_hit = false;
            base.Update(gameTime);
        }

        public override void UpdateNormal(GameTime gameTime)
        {
            // Update the position
            m_position.X -= m_speed;

            // Matching bounding rectangle
            m_boundingRect.X = (int)Position.X;

            base.UpdateNormal(gameTime);

            // Checked after base.UpdateNormal has already set m_dying, but the sound still plays
            // once because later frames take the dying branch.
            if (m_health <= 0)
            {
                Sound.PlayRandomExplosion(new Random());
            }
        }

        public override void UpdateDying(GameTime gameTime)
        {
            ExplosionPos = m_position; 
            // Uses integer halves of the texture size, so a 64 by 33 texture puts the explosion 32
            // and 16 pixels from the top-left corner.
            ExplosionPos.X += m_texture.Width / 2;             
            ExplosionPos.Y += m_texture.Height / 2;

            m_explosions.AddExplosion(ExplosionPos);
            m_dying = false;
            m_dead = true;
        }

        public override void DrawNormal(SpriteBatch spriteBatch)
        {
            if (m_hit == false)
            {
                spriteBatch.Draw(m_texture, m_boundingRect, Color.White);
            }
            else
            {
                spriteBatch.Draw(m_texture, m_boundingRect, Color.Red);
            }
        }
        public override void DrawDying(SpriteBatch spriteBatch)
        {
        }
    }
}
