/*
 * A person enemy that slides left by its speed on each update while its hitbox bobs up to 5 px. It
 * rises and spins while a beam is on it, and falls back to its starting height once released. When
 * dying it plays one of two shrinking animations driven by per-update colour decrements: a
 * reddening sink that drops splats into the shared BloodEngine, or, if IsBeamed was set from
 * outside, a fade to transparent. The hit flag is cleared at the start of each Update, so the red
 * tint in DrawNormal shows only when a hit is flagged again before drawing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OhNoes
{
    class EnemyPerson : Enemy
    {
        Color m_color;

        Vector2 m_vecPersonCentre;

        int m_yOffset;
        bool m_offsetSwitch;
        bool m_bIsBeaming, m_bIsBeamed;

        /// <summary>
        /// Baseline height the person drops back to after the beam lets go.
        /// </summary>
        float m_fOriginalY;
        
        float m_rotation;
        float m_rotationRate;

        Random m_rnd;

        public EnemyPerson(Texture2D person, BloodEngine engine, Vector2 pos, float speed)
        {
            m_rnd = new Random();
            m_rotation = 0;
            // Spin speed is 0.05 plus up to 0.1, so it lies in [0.05, 0.15) radians per update.
            m_rotationRate = 0.05f + (((float)m_rnd.NextDouble())/10);
            m_collisionDamage = 0;
            m_speed = speed;

            m_texture = person;
            
            // Sprite centre in pixels, used both as the rotation origin and to offset the draw
            // position.
            m_vecPersonCentre = new Vector2(person.Width/2, person.Height/2);

            m_bloodEngine = engine;

            m_position = pos;
            
            m_bIsBeaming = false;
            m_bIsBeamed = false;

            m_boundingRect = new Rectangle((int)m_position.X, (int)m_position.Y, m_texture.Width, m_texture.Height);
            m_color = new Color(255, 255, 255, 255);

            m_dying = false;
            m_dead = false;

            m_offsetSwitch = false;
            m_yOffset = 0;

            m_health = 1;

            m_fOriginalY = m_position.Y;

            LoadCollisionData();
        }

        public override void Update(GameTime gameTime)
        {
            m_hit = false;

            base.Update(gameTime);
        }

        public override void UpdateNormal(GameTime gameTime)
        {
            //move people
            
            
            
            m_position.X -= m_speed;

            // A beamed person rises 3 px per update. Once released it drops 4 px per update and
            // keeps spinning until it is back at or below its start height, where rotation snaps
            // to 0.
            if (m_bIsBeaming)
            {
                m_rotation += m_rotationRate;
                m_position.Y -= 3;
            }
            else if(m_position.Y < m_fOriginalY)
            {
                m_position.Y += 4;
                m_rotation += m_rotationRate;
            }
            else
            {
                m_rotation = 0;
            }



            m_boundingRect.X = (int)Position.X;

            // The bob offset climbs 0→5, flips direction, then falls 5→0 and flips again,
            // repeating every 10 updates. It moves only the hitbox Y and the drawn position, never
            // m_position.
            if(m_yOffset <= 5 && !m_offsetSwitch)
            {
                m_yOffset++;

                if(m_yOffset >= 5)
                {
                    m_offsetSwitch = true;
                }
                
            }
            else if(m_yOffset >= 0 && m_offsetSwitch)
            {
                m_yOffset--;

                if (m_yOffset <= 0)
                {
                    m_offsetSwitch = false;
                }
                
            }

            m_boundingRect.Y = (int)Position.Y + m_yOffset;
            //update dying
            if(m_health <= 0)
            {
                Sound.PlayRandomScream(new Random());
            }
            

            
            base.UpdateNormal(gameTime);
        }

        public override void UpdateDying(GameTime gameTime) 
        {
            if (m_dying && !IsBeamed)
            {
                // G and B start at 255 and lose 15 per update, so they reach exactly 0 after 17
                // updates and the tint fades from white to red. Over the same 17 updates the
                // hitbox drops 6 px and loses 6 px of height each update.
                m_color.G -= 15;
                m_color.B -= 15;

                m_boundingRect.Y += 6;
                m_boundingRect.Height -= 6;

                // Counting down by 15, G lands on a multiple of 40 only at 240, 120 and 0, so
                // exactly three splats fall at the sprite's centre.
                if (m_color.G % 40 == 0)
                    m_bloodEngine.AddBlood(new Vector2(m_position.X + (m_texture.Width / 2), m_position.Y + (m_texture.Height / 2)));

                if (m_color.G == 0)
                {
                    m_dying = false;
                    m_dead = true;
                }
            }
            else if (m_dying && IsBeamed)
            {
                // The beamed death fades all four channels over the same 17 updates while the
                // hitbox widens by 2 px per update.
                m_color.A -= 15;
                m_color.R -= 15;
                m_color.G -= 15;
                m_color.B -= 15;

                m_boundingRect.Width += 2;
                m_boundingRect.Y += 6;
                m_boundingRect.Height -= 6;

                if (m_color.G == 0)
                {
                    m_dying = false;
                    m_dead = true;
                }
            }

        }

        public override void DrawNormal(SpriteBatch spriteBatch)
        {
            Vector2 tempPos = new Vector2(0, m_yOffset);

            // Adding the centre back cancels the centre origin, so the unrotated sprite's top-left
            // sits at m_position plus the bob.
            if (!m_hit)
                spriteBatch.Draw(m_texture, m_position + m_vecPersonCentre + tempPos, null, Color.White, m_rotation, m_vecPersonCentre, 1.0f, SpriteEffects.None, 0.0f);
            else
                spriteBatch.Draw(m_texture, m_position + m_vecPersonCentre + tempPos, null, Color.Red, m_rotation, m_vecPersonCentre, 1.0f, SpriteEffects.None, 0.0f);
        }

        public override void DrawDying(SpriteBatch spriteBatch)
        {
            // The dying sprite is stretched into the shrinking hitbox, so the sinking and widening
            // show on screen.
            spriteBatch.Draw(m_texture, m_boundingRect, m_color);
        }


        //accessors
        public bool IsBeaming
        {
            get { return m_bIsBeaming; }
            set { m_bIsBeaming = value; }
        }
        public bool IsBeamed
        {
            get { return m_bIsBeamed; }
            set { m_bIsBeamed = value; }
        }
    }
}
