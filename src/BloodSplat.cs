/*
 * Animates one blood splat that starts small at a given point, grows while flying toward a random
 * spot, then drifts downward and fades out. Update must run once per frame to move it through
 * these two phases in order. Draw renders it until the fade ends, and IsFinished tells the owner
 * when it can be dropped.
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
    class BloodSplat
    {
        bool m_onScreen, m_finished;
        System.Random m_rnd;
        Color m_color;
        Vector2 m_firstPos, m_finalPos;
        float m_rotation;
        Texture2D m_splat;
        TimeSpan m_timeToHitScreen = new TimeSpan(0, 0, 0, 0, 500),
                 m_timeToFadeOut = new TimeSpan(0,0,0,0,100),
                 m_Timer = new TimeSpan(0,0,0,0,0);
        Rectangle m_rectangle;
        Vector2 m_movement;

        public BloodSplat(Texture2D splat, Vector2 position, System.Random rnd)
        {
            m_rnd = rnd;
            m_onScreen = false;
            m_finished = false;
            m_splat = splat;
            m_color = new Color(255, 255, 255, 255);
            m_firstPos = position;
            // Target X falls in -200..1279 and Y in -200..719, so the splat may land partly off
            // the left or top edge.
            m_finalPos = new Vector2(rnd.Next(-200, 1280), rnd.Next(-200, 720));
            m_movement = new Vector2();
            // One nineteenth of the path per update, matching the 19 updates the size needs to
            // grow from 10 to 200; the int casts in Update drop fractions, so the landing spot is
            // approximate.
            m_movement = (m_finalPos - m_firstPos) / 19;
            // A random angle of 0 to 6.27 radians; the sprite turns about its top-left corner
            // because Draw passes a zero origin.
            m_rotation = m_rnd.Next(0, 628) / 100f;
            m_rectangle = new Rectangle((int)m_firstPos.X, (int)m_firstPos.Y, 10, 10);
        }

        public void Update()
        {
            if (m_onScreen == false)
            {
                m_rectangle.X += (int)m_movement.X;
                m_rectangle.Y += (int)m_movement.Y;
                m_rectangle.Width += 10;
                m_rectangle.Height += 10;
                if (m_rectangle.Width >= 200)
                {
                    m_onScreen = true;
                }
            }
            else
            {
                if (m_finished == false)
                {
                    m_rectangle.Y += 2;
                    // Alpha starts at 255 and drops 4 per update, reaching 3 after 63 updates,
                    // when the splat is marked finished.
                    m_color.A -= 4;
                    if (m_color.A <= 4)
                    {
                        m_finished = true;
                    }
                }
            }
        }

        public void Draw(SpriteBatch spritebatch)
        {
            if (IsFinished == false)
            {
                spritebatch.Draw(m_splat, m_rectangle, null, m_color, m_rotation, Vector2.Zero, SpriteEffects.None, 0f);
            }
        }
        public bool IsFinished
        {
            get { return m_finished; }
        }
    }
}
