/*
 * Models one laser shot that moves in a straight line, grows from nothing to full size, and
 * expires after a set number of updates. The owner calls Update each frame, checks CanRemove to
 * discard it, and reads BoundingRect and CollisionData for hit tests. Draw renders it rotated
 * about its centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OhNoes
{
    class ChickenLaser
    {
        #region Attributes
        private Vector2 m_position;
        private Vector2 m_direction;
        private int m_life;
        private bool m_canRemove;
        private Texture2D m_texture;
        private Rectangle m_boundingRect;
        private Color[] m_ColData;
        private float m_fRotation;
        private float m_fScale;
        private Vector2 m_offset;
        #endregion
        #region Get&Set
        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }
        public Vector2 Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }
        public int Life
        {
            get { return m_life; }
            set { m_life = value; }
        }
        public bool CanRemove
        {
            get { return m_canRemove; }
            set { m_canRemove = value; }
        }
        public Texture2D Texture
        {
            get { return m_texture; }
            set { m_texture = value; }
        }
        public Rectangle BoundingRect
        {
            get { return m_boundingRect; }
            set { m_boundingRect = value; }
        }
        public Color[] CollisionData
        {
            get { return m_ColData; }
            set { m_ColData = value; }
        }
        public float Rotation
        {
            get { return m_fRotation; }
            set { m_fRotation = value; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Direction is doubled, so the shot covers twice the length of dir per update, and life
        /// counts updates rather than time. Collision pixels come from coltex, while size and
        /// drawing come from tex.
        /// </summary>
        public ChickenLaser(Vector2 pos, Vector2 dir, Texture2D tex, Texture2D coltex, int life, float rot)
        {
            m_position = pos;           
            m_texture = tex;
            // Half the texture size, used as the draw origin so that Position is the shot's
            // centre.
            m_offset = new Vector2(tex.Width / 2, tex.Height / 2);
            m_direction = dir * 2;
            m_life = life;
            m_boundingRect = new Rectangle((int)pos.X, (int)pos.Y, tex.Width, tex.Height);
            m_ColData = new Color[coltex.Width * coltex.Height];
            coltex.GetData(m_ColData);
            m_canRemove = false;
            m_fRotation = rot;

        }
        #endregion
        #region Functions
        public void Update()
        {
            m_position += m_direction;
            // Shifting by the offset keeps the rectangle centred on Position like the drawn
            // sprite; rotation and scale are not applied to it.
            m_boundingRect.X = (int)(m_position.X - m_offset.X);
            m_boundingRect.Y = (int)(m_position.Y - m_offset.Y);
            m_life--;
            // Scale starts at the float default of 0 and grows 0.1 per update, so the shot reaches
            // full size after about ten updates.
            if (m_fScale < 1)
            {
                m_fScale += .1f;
            }
            if (m_life <= 0)
            {
                m_canRemove = true;
            }
        }
        public void Draw(SpriteBatch sb)
        {
            sb.Draw(m_texture, m_position, null, Color.White, m_fRotation, m_offset, m_fScale, SpriteEffects.None, 0);
        }
        #endregion
    }
}
