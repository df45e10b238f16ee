/*
 * Drives a foot soldier enemy that walks left at a set speed and fires a backwards bullet every
 * three seconds. Each soldier's timer starts at a random point, so soldiers spawned together don't
 * fire in unison. On death, over several updates the sprite turns red and sinks into the ground
 * while blood is added, and then the soldier is marked dead. The Enemy base class decides which of
 * the Normal or Dying methods run.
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
    class EnemySoldierBackwards : Enemy
    {
        private Color m_color;

        private int m_yOffset;
        private bool m_offsetSwitch;

        const int TIMETOFIRE = 3;

        Vector2 m_fireOffset;
        TimeSpan m_fireTimer;

        public EnemySoldierBackwards(
            Texture2D person, BloodEngine engine, Vector2 pos,
            float speed, ProjectileList projList, ContentManager content)
        {
            m_speed = speed;
            m_texture = person;
            m_bloodEngine = engine;
            m_position = pos;
            m_boundingRect = new Rectangle((int)m_position.X, (int)m_position.Y, m_texture.Width, m_texture.Height);
            m_color = new Color(255, 255, 255, 255);
            m_dying = false;
            m_dead = false;
            m_offsetSwitch = false;
            m_yOffset = 0;
            m_health = 2;
            m_projectileList = projList;
            m_fireOffset = new Vector2();

            Random rnd = new Random();
            // Next(TIMETOFIRE + 1) gives 0 to 3 seconds of head start, so the first shot comes
            // between zero and three seconds after spawning.
            m_fireTimer = new TimeSpan(0, 0, rnd.Next(TIMETOFIRE + 1));
            m_content = content;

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
            // Uses the whole-seconds part of the timer, so a shot fires once three full seconds
            // have built up.
            if (m_fireTimer.Seconds >= TIMETOFIRE)
            {                    
                m_fireTimer = TimeSpan.Zero;
                // The bullet spawns at the soldier's top-left position, with no offset.
                m_projectileList.AddProjectile(new EnemyBackwardsBullet(m_position, m_content));
            }            
            
            m_position.X -= m_speed;
            m_boundingRect.X = (int)Position.X;
            base.UpdateNormal(gameTime);
        }

        public override void UpdateDying(GameTime gameTime)
        {
            if (m_dying == true)
            {
                // Green and blue drop by 15 per update from 255, turning the tint red; 255 divides
                // evenly by 15, so after 17 updates both reach exactly 0, which the check below
                // depends on.
                m_color.G -= 15;
                m_color.B -= 15;
                // Pushing the top down by 6 while shrinking the height by 6 keeps the bottom edge
                // fixed, so the soldier appears to sink.
                m_boundingRect.Y = m_boundingRect.Y + 6;
                m_boundingRect.Height = m_boundingRect.Height - 6;

                // Green goes through 240, 225, ... 15, 0, and only 240, 120 and 0 are multiples of
                // 40, so blood is added three times during the death.
                if (m_color.G % 40 == 0)
                {
                    m_bloodEngine.AddBlood(new Vector2(m_position.X + m_texture.Width / 2, m_position.Y + m_texture.Height / 2));
                }

                if (m_color.G == 0)
                {
                    m_dying = false;
                    m_dead = true;
                }
            }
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
            // Draws with the fading colour and the shrinking rectangle from UpdateDying.
            spriteBatch.Draw(m_texture, m_boundingRect, m_color);
        }

    }
}
