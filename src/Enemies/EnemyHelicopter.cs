/*
 * A helicopter enemy that flies left at its speed while bobbing up to 3 px, and fires an
 * EnemyCannon into the shared projectile list every second. On death it queues one explosion at
 * its centre and becomes dead in the same update. As with the gun enemy, Update clears the hit
 * flag first, so the red tint in DrawNormal reflects only later hits. Nothing is drawn while
 * dying.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace OhNoes
{
    class EnemyHelicopter : Enemy
    {
        private const int TIMETOFIRE = 1; 
        private int m_yOffset;
        private bool m_offsetSwitch;
        /// <summary>
        /// Starts at zero by default, so the first shot comes one second after the first update.
        /// </summary>
        private TimeSpan m_fireTimer;
        private Vector2 m_fireoffset;
        Vector2 ExplosionPos = new Vector2();

        public EnemyHelicopter(Texture2D helicopter, Vector2 pos, float speed, ProjectileList projList, ExplosionsEngine explosions, ContentManager content)
        {

            m_speed = speed;
            m_collisionDamage = 3;
            m_texture = helicopter;
            m_position = pos;
            m_boundingRect = new Rectangle((int)m_position.X, (int)m_position.Y, m_texture.Width, m_texture.Height);
            m_health = 4;
            m_dying = false;
            m_dead = false;
            m_content = content;
            m_projectileList = projList;
            m_explosions = explosions;
            // Shots spawn 75 px right and 20 px down from the position, ignoring the bob offset.
            m_fireoffset.X = 75;
            m_fireoffset.Y = 20;
            LoadCollisionData();
        }

        public override void Update(GameTime gameTime)
        {
            m_hit = false;
            base.Update(gameTime);
        }

        public override void UpdateNormal(GameTime gameTime)
        {
            m_fireTimer += gameTime.ElapsedGameTime;
            if (m_fireTimer.Seconds >= TIMETOFIRE)
            {
                m_fireTimer = TimeSpan.Zero;
                m_projectileList.AddProjectile(new EnemyCannon(m_position + m_fireoffset, m_content));
            }
            m_position.X -= m_speed;
            m_boundingRect.X = (int)Position.X;
            

            // Bob cycle: 0 up to 3, then the switch flips and it counts back to 0, so a full swing
            // takes six updates.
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
            // Only the bounding rectangle carries the bob; m_position.Y, which is used for shots
            // and the explosion, never changes.
            m_boundingRect.Y = (int)Position.Y + m_yOffset;
            
            if (m_health <= 0)
            {
                Sound.PlayRandomExplosion(new Random());
            }
            
            base.UpdateNormal(gameTime);
        }

        public override void UpdateDying(GameTime gameTime)
        {
            // Integer halves of the texture size locate the centre; the bob offset is left out.
            ExplosionPos = m_position;
            ExplosionPos.X = ExplosionPos.X + (m_texture.Width / 2);
            ExplosionPos.Y = ExplosionPos.Y + (m_texture.Height / 2);
            m_explosions.AddExplosion(ExplosionPos);

            m_dying = false;
            m_dead = true;
        }

        public override void DrawNormal(SpriteBatch spriteBatch)
        {
            if (!m_hit)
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
