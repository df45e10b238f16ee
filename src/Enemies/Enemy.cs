/*
 * Defines the shared state and per-frame life cycle of every enemy. An enemy runs its normal
 * behaviour until its health drops to zero or below, then passes through a dying phase into a dead
 * phase. Update and Draw each pick one of three virtual hooks from the m_dying and m_dead flags,
 * so subclasses override the hooks rather than the dispatch. Subclass constructors fill the
 * protected fields and then call LoadCollisionData, which needs m_texture set first. The accessors
 * let outside code move the enemy, read its rectangle and pixel data for collision, change its
 * health and mark it hit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace OhNoes
{
    abstract class Enemy
    {
        // Collision properties
        protected Color[] m_CollisionArray;

        protected Vector2 m_position;
        protected Vector2 m_direction;

        protected float m_speed;
        protected int m_health;
        protected int m_collisionDamage;

        protected bool m_canCrush;
        protected bool m_canFire;
        protected bool m_canBleed;
        protected bool m_dying;
        protected bool m_dead;
        protected bool m_hit;

        protected Texture2D m_texture;

        protected Rectangle m_boundingRect;
        protected ProjectileList m_projectileList;
        protected ContentManager m_content;
        protected BloodEngine m_bloodEngine;
        protected ExplosionsEngine m_explosions;

        public Enemy()
        {

        }

        /// <summary>
        /// Load the collision array
        /// </summary>
        public virtual void LoadCollisionData()
        {
            // Reads the texture's pixels, so m_texture must be assigned before this runs.
            m_CollisionArray = new Color[m_texture.Height * m_texture.Width];
            m_texture.GetData(m_CollisionArray);

            // Doubles whatever speed the constructor stored, so a subclass built with speed 1.5
            // moves 3 pixels per update; calling this method twice would quadruple the speed.
            m_speed = m_speed*2;
        }

        /// <summary>
        /// Switches out between normal, dying, and dead. Don't add anything
        /// to this! individual classes will have their own update
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            // Switch out between different updates
            if (!m_dying && !m_dead)
            {
                // Dying is checked before dead, so if both flags are set the dying hook runs; with
                // neither flag set the enemy behaves normally.
                UpdateNormal(gameTime);
            }
            else if (m_dying)
            {
                UpdateDying(gameTime);
            }
            else if (m_dead)
            {
                UpdateDead(gameTime);
            }
        }

        /// <summary>
        /// Individual classes will add to this
        /// </summary>
        public virtual void UpdateNormal(GameTime gameTime)
        {
            // Add to kills
            if (m_health <= 0)
            {
                // This only raises the dying flag, so the death sequence in UpdateDying starts on
                // the next Update call.
                m_dying = true;
            }
        }
        public virtual void UpdateDying(GameTime gameTime) { }
        public virtual void UpdateDead(GameTime gameTime) { }

        /// <summary>
        /// Switch out between draw methods
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Uses the same flag order as Update, so the draw hook matches the phase the flags
            // describe at draw time.
            if (!m_dying && !m_dead)
            {
                DrawNormal(spriteBatch);
            }
            else if (m_dying)
            {
                DrawDying(spriteBatch);
            }
            else if (m_dead)
            {
                DrawDead(spriteBatch);
            }
        }

        public virtual void DrawNormal(SpriteBatch spriteBatch) { }
        public virtual void DrawDying(SpriteBatch spriteBatch) { } // Animations
        public virtual void DrawDead(SpriteBatch spriteBatch) { }

        #region Getters & Setters
        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public bool IsDying
        {
            get { return m_dying; }
            set { m_dying = value; }
        }

        public bool IsDead
        {
            get { return m_dead; }
            set { m_dead = value; }
        }

        public int Health
        {
            get { return m_health; }
            set { m_health = value; }
        }

        public Rectangle CollisionRect
        {
            get { return m_boundingRect; }
            set { m_boundingRect = value; }
        }

        public Color[] CollisionData
        {
            get { return m_CollisionArray; }
            set { m_CollisionArray = value; }
        }

        public bool IsHit
        {
            get { return m_hit; }
            set { m_hit = value; }
        }

        public int CollisionDamage 
        { 
            get { return m_collisionDamage; }
            set { m_collisionDamage = value; }
        }
        #endregion
    }
}
