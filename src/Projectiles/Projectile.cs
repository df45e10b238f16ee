/*
 * Provides the shared behaviour of every projectile: straight-line movement, an off-screen removal
 * flag and pixel-accurate collision. Derived constructors set texture, damage, direction and
 * speed. InitialiseCollision then sizes the bounding rectangle and copies the texture's pixels,
 * and each Update moves the shot and may set CanRemove. CheckCollision tests rectangles first and
 * compares pixels only on overlap, flagging the shot for removal on a hit.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OhNoes
{
    class Projectile
    {
        #region Variables
        protected Vector2 m_position;
        protected Vector2 m_direction;
        protected float m_speed;
        protected int m_damage;
        protected Texture2D m_texture;
        protected Rectangle m_bounding;
        protected Color[] m_collision;
        protected bool m_removable;

        #endregion
        #region Contructors
        /// <summary>
        /// The content manager is accepted but not used here; derived classes load their own
        /// texture.
        /// </summary>
        public Projectile(Vector2 position, ContentManager content)
        {
            m_position = position;
        }
        #endregion
        #region Functions
        /// <summary>
        /// Must run after m_texture is set; until then the rectangle has zero size, and Update only
        /// moves its X and Y.
        /// </summary>
        public void InitialiseCollision()
        {
            m_bounding = new Rectangle((int)m_position.X, (int)m_position.Y, m_texture.Width, m_texture.Height);
            m_collision = new Color[m_texture.Height * m_texture.Width];
            m_texture.GetData(m_collision);
        }
        public virtual void Update()
        {
            m_position += m_direction * m_speed;
            m_bounding.X = (int)m_position.X;
            m_bounding.Y = (int)m_position.Y;
            CheckOutOfBounds();
        }
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(m_texture, m_position, Color.White);
        }
        void CheckOutOfBounds()
        {
            // A shot is flagged once it passes X 1350, Y 800, or -100 on either axis; nothing here
            // clears the flag again.
            if (m_position.X > 1350 || m_position.Y > 800 || m_position.X < -100 || m_position.Y < -100)
            {
                m_removable = true;
            }
        }
        #endregion
        #region Get Set
        public bool CanRemove
        {
            get { return m_removable; }
            set { m_removable = value; }
        }
        public int GetDamage
        {
            get { return m_damage; }
        }
        public Rectangle CollisionRect
        {
            get { return m_bounding; }
        }
        public Color[] CollisionData
        {
            get { return m_collision; }
        }
        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }
        public float X
        {
            get { return m_position.X; }
            set { m_position.X = value; }
        }
        public float Y
        {
            get { return m_position.Y; }
            set { m_position.Y = value; }
        }
        #endregion

        public virtual bool CheckCollision(Rectangle playerRect, Color[] colData)
        {
            // The cheap rectangle test rules out most pairs before the per-pixel scan.
            if (m_bounding.Intersects(playerRect))
            {
                if (IntersectPixels(playerRect, colData, m_bounding, m_collision))
                {
                    m_removable = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Each colour array must be row-major with the same width and height as its rectangle. A
        /// world point (x, y) maps to index (x - Left) + (y - Top) * Width; with Left 100, Top 50
        /// and Width 20, the point (105, 52) gives 5 + 2 * 20 = 45. Returns true on the first pixel
        /// opaque in both, and false when the rectangles do not overlap, since the loops then never
        /// run.
        /// </summary>
        protected static bool IntersectPixels(Rectangle rectangleA, Color[] dataA,
                                    Rectangle rectangleB, Color[] dataB)
        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);
            // Check every point within the intersection bounds
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    Color colorA = dataA[(x - rectangleA.Left) +
                                         (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) +
                                         (y - rectangleB.Top) * rectangleB.Width];
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        return true;
                    }
                }
            }
            // No intersection found
            return false;
        }
    }
}
