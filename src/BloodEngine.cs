/*
 * Keeps a capped pool of blood splat effects. AddBlood spawns a splat at a given point, using one
 * of five splatter textures loaded once and picked at random. Update advances each splat and drops
 * the ones that report finished, and Draw renders the rest through the caller's sprite batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace OhNoes
{
    class BloodEngine
    {
        Texture2D[] m_splatters;

        List<BloodSplat> m_blood;

        Random m_rnd;

        public BloodEngine(ContentManager content)
        {
            m_splatters = new Texture2D[5];
            m_splatters[0] = content.Load<Texture2D>("BloodSplatter/Blood1");
            m_splatters[1] = content.Load<Texture2D>("BloodSplatter/Blood2");
            m_splatters[2] = content.Load<Texture2D>("BloodSplatter/Blood3");
            m_splatters[3] = content.Load<Texture2D>("BloodSplatter/Blood4");
            m_splatters[4] = content.Load<Texture2D>("BloodSplatter/Blood5");

            m_blood = new List<BloodSplat>();
            
            m_rnd = new Random();
        }

        public void AddBlood(Vector2 pos)
        {
            // Requests are ignored while 100 splats are live, so a burst of deaths cannot grow the
            // list without bound.
            if (m_blood.Count < 100)
            {
                m_blood.Add(new BloodSplat(m_splatters[m_rnd.Next(0, 5)], pos, m_rnd));
            }
        }

        public void Update()
        {
            for (int i = 0; i < m_blood.Count; i++)
            {
                m_blood[i].Update();

                if (m_blood[i].IsFinished)
                {
                    m_blood.RemoveAt(i);
                    // Step back so the element that shifted into slot i is still updated this
                    // pass.
                    i--;
                }
            }
        }

        public void Draw(SpriteBatch spritebatch)
        {
            foreach (BloodSplat b in m_blood)
            {
                b.Draw(spritebatch);
            }
        }

        
        

    }
}
