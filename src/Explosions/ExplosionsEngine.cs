/*
 * Owns a list of one-shot explosion animations. AddExplosion picks one of three sprite sheets at
 * random and centres it on a point, Update advances each animation and drops those that report
 * Finished, and Draw renders whatever remains. The shared SpriteBatch and ContentManager are
 * handed to every animation it creates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace OhNoes
{
    class ExplosionsEngine
    {
        private List<Animation> m_explosions;
        private ContentManager m_content;
        private SpriteBatch m_spriteBatch;
        private Random m_rnd;
        public ExplosionsEngine(ContentManager content,SpriteBatch spriteBatch)
        {
            m_explosions = new List<Animation>();
            m_content = content;
            m_spriteBatch = spriteBatch;
            m_rnd = new Random();
        }
        public void Update(GameTime gameTime)
        {
            // Walks backwards so that RemoveAt cannot shift an unvisited item into the current
            // index and have it skipped.
            for (int i = m_explosions.Count -1; i > -1; i--)
            {
                m_explosions[i].Update();
                if (m_explosions[i].Finished)
                {
                    m_explosions.RemoveAt(i);
                }
            }
        }
        public void Draw()
        {
            foreach (Animation anim in m_explosions)
            {
                anim.Draw();
            }
        }
        public void AddExplosion(Vector2 origin)
        {
            // The upper bound is exclusive, giving 0, 1 or 2, one per case below, so explosion is
            // always assigned before it is used.
            int rndSelector = m_rnd.Next(0, 3);
            Animation explosion = null;
            Vector2 pos = new Vector2();
            switch (rndSelector)
            {
                case 0:
                    explosion = new Animation("Explosions/Explosion",
                    new Point(256,204),
                    new Point(0,0),
                    new Point(4, 5),
                    origin,
                    false, m_content, ref m_spriteBatch);
                    break;
                case 1:
                     explosion = new Animation("Explosions/Explosion3",
                    new Point(128, 128), new Point(0, 0),
                    new Point(5, 5),
                    origin,
                    false, m_content, ref m_spriteBatch);
                     break;
                case 2:
                     explosion = new Animation("Explosions/Explosion4",
                    new Point(128, 128), new Point(0, 0),
                    new Point(5, 5),
                    origin,
                    false, m_content, ref m_spriteBatch);
                     break;
            }
            // Centres the frame on origin using integer halves; for example the 256 by 204 sheet
            // at (400, 300) lands at (272, 198).
            pos.Y = origin.Y - (explosion.FrameSize.Y / 2);
            pos.X = origin.X - (explosion.FrameSize.X / 2);
            explosion.Position = pos;
            m_explosions.Add(explosion);
        }        
    }
}
