/*
 * Drives a tank enemy that rolls left at a fixed speed, bobs its sprite up and down, and adds a
 * shell to the shared projectile list every three seconds. When dying, it queues one explosion at
 * its centre and is marked dead in that same update, drawing nothing in between. Update and
 * UpdateNormal finish by calling the Enemy base versions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OhNoes
{
    class EnemyTank : Enemy
    {
        const int TIMETOFIRE = 3; 

        int m_yOffset;
        bool m_offsetSwitch;
        TimeSpan m_fireTimer;
        Vector2 ExplosionPos = new Vector2();
        Vector2 m_fireoffset;

        /// <summary>
        /// Starts with 4 health and 3 collision damage; the fire timer starts at zero, so the first
        /// shell comes three seconds in.
        /// </summary>
        public EnemyTank(Texture2D tank, Vector2 pos, float speed, ProjectileList projList, ExplosionsEngine explosions, ContentManager content) 
        {
            m_speed = speed;
            m_collisionDamage = 3;
            m_texture = tank;
            m_position = pos;
            m_boundingRect = new Rectangle((int)m_position.X, (int)m_position.Y, m_texture.Width, m_texture.Height);
            m_health = 4;

            m_dying = false;
            m_dead = false;
            m_content = content;
            m_projectileList = projList;
            m_explosions = explosions;

            m_fireoffset = new Vector2(0, 10);

            LoadCollisionData();

        }

        public override void Update(GameTime gameTime)
        {
            // Cleared every update, so the red tint in DrawNormal shows only when something sets
            // the flag again after this point in the frame.
            m_hit = false;

            base.Update(gameTime);
        }
        public override void UpdateNormal(GameTime gameTime)
        {
            #region Fire
            m_fireTimer += gameTime.ElapsedGameTime;
            // Seconds is only the whole-second component, which is enough here because the timer
            // resets as soon as it reaches 3. The shell spawns 10 px below the tank's unbobbed
            // position.
            if (m_fireTimer.Seconds >= TIMETOFIRE)
            {
                m_fireTimer = TimeSpan.Zero;
                m_projectileList.AddProjectile(new EnemyShell(m_position + m_fireoffset, m_content));
            }
            #endregion
            //Update Position

            m_position.X -= m_speed;

            m_boundingRect.X = (int)Position.X;

            // m_yOffset climbs from 0 to 3, then falls back to 0, one step per update; it is
            // applied only to the rectangle, which is what DrawNormal draws.
            if (m_yOffset <= 3 && m_offsetSwitch == false)
            {
                m_yOffset++;
                if (m_yOffset >= 3)
                {
                    m_offsetSwitch = true;
                }
            }
            else if (m_yOffset >= 0 && m_offsetSwitch == true)
            {
                m_yOffset--;
                if (m_yOffset <= 0)
                {
                    m_offsetSwitch = false;
                }
            }

            m_boundingRect.Y = (int)Position.Y + m_yOffset;
            // While health is at or below zero, a random explosion sound plays, using a new
            // Random, before the base update runs.
            if (m_health <= 0)
                Sound.PlayRandomExplosion(new Random());

            base.UpdateNormal(gameTime);
        }
        public override void UpdateDying(GameTime gameTime)
        {
            ExplosionPos = m_position;
            ExplosionPos.X += m_texture.Width / 2;
            ExplosionPos.Y += m_texture.Height / 2;

            m_explosions.AddExplosion(ExplosionPos);
            m_dying = false;
            m_dead = true;
        }
        public override void DrawNormal(SpriteBatch spriteBatch)
        {
            if (!m_hit)
                spriteBatch.Draw(m_texture, m_boundingRect, Color.White);
            else
                spriteBatch.Draw(m_texture, m_boundingRect, Color.Red);
        }
        public override void DrawDying(SpriteBatch spriteBatch)
        {
        }
    }
}
