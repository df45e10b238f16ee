/*
 * Keeps a fixed pool of 100 EggBomb projectiles that are reused instead of allocated. A slot is
 * free while CanRemove is true, and AddProjectile activates the first free slot at a random spot
 * above the screen. Update moves every slot each frame, parking free ones at the origin first.
 * Draw shows only active slots, and CollisionDamage sums damage over the whole pool.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace OhNoes
{
    class RecyclingList
    {
        Projectile[] m_projectileList;
        Random rnd;

        public RecyclingList(ContentManager content)
        {
            rnd = new Random();
            m_projectileList = new Projectile[100];

            for (int i = 0; i < 100; i++)
            {
                m_projectileList[i] = new EggBomb(Vector2.Zero, content);
                // All slots start free, so nothing draws until AddProjectile is called.
                m_projectileList[i].CanRemove = true;
                m_projectileList[i].InitialiseCollision();
            }
        }

        public void Update()
        {
            for (int i = 0; i < 100; i++)
            {
                if (!m_projectileList[i].CanRemove)
                {
                    m_projectileList[i].Update();
                }
                else
                {
                    // Screen the bullets too quickly
                    m_projectileList[i].Position = Vector2.Zero;
                    // Free slots are reset to the origin before updating, so each frame a parked
                    // projectile starts again from there.
                    m_projectileList[i].Update();
                }
            }
        }

        /// <summary>
        /// Returns the total amount of damage
        /// Called from MissionOne
        /// </summary>
        public int CollisionDamage(Rectangle rect, Color[] data)
        {
            int total = 0;
            foreach (Projectile p in m_projectileList)
            {
                // Every slot is tested, free or active, and each hit adds that projectile's damage
                // once.
                if (p.CheckCollision(rect, data))
                {
                    total += p.GetDamage;
                }
            }
            return total;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (Projectile p in m_projectileList)
            {
                if (!p.CanRemove)
                {
                    p.Draw(spriteBatch);
                }
            }
        }

        public void AddProjectile()
        {
            for (int i = 0; i < 100; i++)
            {
                if (m_projectileList[i].CanRemove)
                {
                    // Randomise positions
                    m_projectileList[i].Y = -50;
                    // X is drawn from 0 to 999 because Random.Next excludes the upper bound, and Y
                    // of -50 places the projectile above the top edge.
                    m_projectileList[i].X = rnd.Next(0, 1000);

                    //End creation
                    m_projectileList[i].CanRemove = false;
                    // Stops after one slot; if all 100 slots are active, the call does nothing.
                    return;
                }
            }
        }

        public Projectile[] Projectiles()
        {
            // Returns the pool array itself, so changes made through it affect the live
            // projectiles.
            return m_projectileList;
        }
    }
}
