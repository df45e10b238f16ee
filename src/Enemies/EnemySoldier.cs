/*
 * Defines a walking enemy that moves left and bleeds instead of exploding. While alive it fires an
 * EnemyBullet from its own position into the shared ProjectileList every three seconds. Its dying
 * phase lasts several updates. Each one fades the tint toward red, sinks and shortens the sprite
 * rectangle, and sometimes emits blood from the texture centre. It becomes dead once the tint's
 * green reaches zero. m_color serves as both the normal draw tint and the fade state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OhNoes
{
    class EnemySoldier : Enemy
    {
        // Time in seconds to fire
        private const int TIMETOFIRE = 3;

        // Color of the soldier
        private Color m_color;
        private int m_yOffset;
        private bool m_offsetSwitch;

        // Fire status
        private Vector2 m_fireOffset;
        private TimeSpan m_fireTimer;

        public EnemySoldier(Texture2D person, BloodEngine engine, Vector2 pos, float speed, ProjectileList projList, ContentManager content)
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
            m_fireOffset = Vector2.Zero;
            Random rnd = new Random();
            // Gives a random first-shot delay of 0 to 3 whole seconds.
            m_fireTimer = new TimeSpan(0,0,rnd.Next(TIMETOFIRE+1));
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
            // Fire
            m_fireTimer += gameTime.ElapsedGameTime;
            if (m_fireTimer.Seconds >= TIMETOFIRE)
            {
                m_fireTimer = TimeSpan.Zero;
                m_projectileList.AddProjectile(new EnemyBullet(m_position, m_content));
            }

            // Update the position
            m_position.X -= m_speed;

            // Matching bounding rectangle
            m_boundingRect.X = (int)Position.X;

            base.UpdateNormal(gameTime);
        }

        public override void UpdateDying(GameTime gameTime)
        {
            // When called through Enemy.Update this always holds, because UpdateDying is reached
            // only while m_dying is set.
            if(m_dying)
            {
                // Green and blue fall by 15 from 255, so they reach exactly 0 after 17 updates; by
                // then the rectangle has moved down and shrunk by 102 pixels.
                m_color.G -= 15;
                m_color.B -= 15;
                m_boundingRect.Y += 6;
                m_boundingRect.Height -= 6;

                // Blood
                if (m_color.G % 40 == 0)
                {
                    // Of the green values 240, 225, down to 0, only 240, 120 and 0 are multiples
                    // of 40, so blood spawns three times per death.
                    m_bloodEngine.AddBlood(new Vector2(m_position.X+(m_texture.Width/2), m_position.Y+(m_texture.Height/2)));
                }

                // Exact equality works because 255 is a multiple of 15, so green lands on 0
                // instead of wrapping; dead is set on the same update that emits the last blood.
                if (m_color.G == 0)
                {
                    m_dying = false;
                    m_dead = true;
                }
            }
        }

        public override void DrawNormal(SpriteBatch spriteBatch)
        {
            if(m_hit == false)
            {
                spriteBatch.Draw(m_texture, m_boundingRect, m_color);
            }
            else
            {
                spriteBatch.Draw(m_texture, m_boundingRect, Color.Red);
            }
        }
        public override void DrawDying(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(m_texture, m_boundingRect, m_color);                
        }
    }
}
