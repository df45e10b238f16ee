/*
 * Defines an enemy that moves left each update. While alive it fires an EnemyBackwardsMBullet into
 * the shared ProjectileList every two seconds, from 10 pixels below its position. It has 2 health
 * and deals 1 contact damage. On death it plays an explosion sound, then on the next update adds
 * an explosion at its centre and becomes dead.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OhNoes
{
    class EnemyGunBackwards : Enemy
    {
        // Time in seconds to fire
        private const int TIMETOFIRE = 2;

        // Fire status
        private TimeSpan m_fireTimer;
        private Vector2 m_fireoffset;
        private Vector2 ExplosionPos = Vector2.Zero;

        public EnemyGunBackwards(Texture2D gun, Vector2 pos, float speed, ProjectileList projList, ExplosionsEngine explosions, ContentManager content)
        {
            m_speed = speed;
            m_collisionDamage = 1;
            m_texture = gun;
            m_position = pos;
            m_boundingRect = new Rectangle((int)m_position.X, (int)m_position.Y, m_texture.Width, m_texture.Height);
            m_health = 2;
            
            m_dying = false;
            m_dead = false;

            m_content = content;
            m_projectileList = projList;
            m_explosions = explosions;
            
            Random rnd = new Random();
            // The random start of 0 to 2 whole seconds staggers the first shot; Random.Next
            // excludes its upper bound, hence TIMETOFIRE + 1.
            m_fireTimer = new TimeSpan(0, 0, rnd.Next(TIMETOFIRE + 1));
            m_fireoffset = new Vector2(0, 10);

            LoadCollisionData();
        }

        public override void Update(GameTime gameTime)
        {
            m_hit = false;
            base.Update(gameTime);
        }

        public override void UpdateNormal(GameTime gameTime)
        {
            // Firing
            m_fireTimer += gameTime.ElapsedGameTime;
            // Comparing Seconds works because the timer is zeroed as soon as it reaches 2, so it
            // never rolls into minutes; the leftover part of a frame is dropped on reset.
            if (m_fireTimer.Seconds >= TIMETOFIRE)
            {
                m_fireTimer = TimeSpan.Zero;
                m_projectileList.AddProjectile(new EnemyBackwardsMBullet(m_position + m_fireoffset, m_content));
            }

            // Update the position
            m_position.X -= m_speed;

            // Matching bounding rectangle
            m_boundingRect.X = (int)Position.X;

            // Plays the sound while still in the normal phase; base.UpdateNormal then sets
            // m_dying, so this branch is not reached again.
            if (m_health <= 0)
            {
                Sound.PlayRandomExplosion(new Random());
            }

            base.UpdateNormal(gameTime);
        }
        public override void UpdateDying(GameTime gameTime)
        {
            ExplosionPos = m_position;
            ExplosionPos.X += m_texture.Width / 2;
            ExplosionPos.Y += m_texture.Height / 2;

            m_explosions.AddExplosion(ExplosionPos);
            // Dying lasts a single update: the explosion effect is handed to the ExplosionsEngine
            // and the enemy goes straight to dead.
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
            spriteBatch.Draw(m_texture, m_boundingRect, Color.Black);
        }
    }
}
