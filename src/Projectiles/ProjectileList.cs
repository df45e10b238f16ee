/*
 * Holds every live projectile in one list that enemies add to and MainGame updates, checks for
 * damage and draws. AddProjectile initialises collision before storing a projectile, and Update
 * removes projectiles that report CanRemove.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace OhNoes
{
    //List Class To Handle Projectile Updates and Draws
    class ProjectileList
    {
        List<Projectile> m_projectileList;

        public ProjectileList()
        {
            m_projectileList = new List<Projectile>();
        }

        public void Update()
        {
            // Walks backwards so RemoveAt does not shift unvisited items; a removed projectile
            // gets no final update.
            for(int i = m_projectileList.Count-1; i >= 0; --i)
            {
                if (m_projectileList[i].CanRemove)
                {
                    m_projectileList.RemoveAt(i);
                }
                else
                {
                    m_projectileList[i].Update();
                }
            }
        }

        /// <summary>
        /// Adds the damage of every projectile that overlaps, for example 2 + 3 = 5; nothing is
        /// removed here.
        /// </summary>
        public int CollisionDamage(Rectangle rect, Color[] data)
        {
            int total = 0;
            foreach (Projectile p in m_projectileList)
            {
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
                p.Draw(spriteBatch);
            }
        }

        public void AddProjectile(Projectile projectile)
        {
            // Collision data is initialised before the projectile is stored, so it is ready for
            // the first damage check.
            projectile.InitialiseCollision();
            m_projectileList.Add(projectile);
        }

        public List<Projectile> Projectiles()
        {
            // Returns the live list itself, so changes made by the caller affect this collection.
            return m_projectileList;
        }

        public void ClearAll()
        {
            m_projectileList.Clear();
        }
    }
}
