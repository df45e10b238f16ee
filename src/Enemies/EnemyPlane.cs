/*
 * A plane enemy that flies left by its speed, bobs its hitbox up to 3 px, and drops an EnemyBomb
 * into the shared projectile list every three seconds of game time. It starts with 3 health and
 * deals 3 collision damage. On death a single dying update spawns one explosion at its centre and
 * marks it dead, and DrawDying draws nothing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace OhNoes
{
    class EnemyPlane : Enemy
    {
        const int TIMETOFIRE = 3;
        int m_yOffset;
        /// <summary>
        /// Bomb spawn point, measured from the plane's top-left corner.
        /// </summary>
        Vector2 m_fireoffset;

        bool m_offsetSwitch;

        TimeSpan m_fireTimer;

        /// <summary>
        /// Scratch vector reused to compute the explosion centre.
        /// </summary>
        Vector2 ExplosionPos = new Vector2();

        public EnemyPlane(Texture2D plane, Vector2 pos, float speed, ProjectileList projList, ExplosionsEngine explosions, ContentManager content)
        {
            m_speed = speed;

            m_collisionDamage = 3;

            m_texture = plane;

            m_position = pos;

            m_boundingRect = new Rectangle((int)m_position.X, (int)m_position.Y, m_texture.Width, m_texture.Height);

            m_health = 3;


            m_dying = false;
            m_dead = false;

            m_content = content;
            m_projectileList = projList;
            m_explosions = explosions;

            m_fireoffset = new Vector2(40, 20);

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
            
            // Seconds is the whole-seconds component, not TotalSeconds. The timer resets at 3, so
            // it never reaches a minute and the test acts as "at least 3 elapsed seconds".
            if (m_fireTimer.Seconds >= TIMETOFIRE)
            {
                m_fireTimer = TimeSpan.Zero;
                m_projectileList.AddProjectile(new EnemyBomb(m_position + m_fireoffset, m_content));

            }


            //buzz left to right - move left
            m_position.X -= m_speed;

            m_boundingRect.X = (int)Position.X;

            // The bob climbs 0→3, flips, falls back to 0 and flips again, repeating every 6
            // updates.
            if (m_yOffset <= 3 && !m_offsetSwitch)
            {
                m_yOffset++;

                if (m_yOffset >= 3)
                {
                    m_offsetSwitch = true;
                }

            }
            else if (m_yOffset >= 0 && m_offsetSwitch)
            {
                m_yOffset--;

                if (m_yOffset <= 0)
                {
                    m_offsetSwitch = false;
                }

            }
            m_boundingRect.Y = (int)Position.Y + m_yOffset;
            
            //update dying
            if (m_health <= 0)
            {
                Sound.PlayRandomExplosion(new Random());
            }
            
            base.UpdateNormal(gameTime);
        }

        /// <summary>
        /// Runs once: the explosion sits at the sprite centre, then the plane goes straight to
        /// dead.
        /// </summary>
        public override void UpdateDying(GameTime gameTime)
        {
            //play an explosion at the plane
            ExplosionPos = m_position;
            ExplosionPos.X += (m_texture.Width / 2);
            ExplosionPos.Y += m_texture.Height / 2;
            m_explosions.AddExplosion(ExplosionPos);

            //set dead
            m_dying = false;
            m_dead = true;
               
        }

        public override void DrawNormal(SpriteBatch spriteBatch)
        {
            // Drawing into the hitbox makes the bob visible, since m_position itself never moves
            // vertically.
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
