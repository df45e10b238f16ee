/*
 * Drives a boss enemy that bobs and patrols sideways, firing Bread projectiles into a shared
 * ProjectileList about once a second, then slides off to the left spraying blood once its life
 * runs out. Update and Draw each pick a branch from the dying and dead flags, so callers only need
 * to call those two each frame. Other code lowers Life and sets IsHit. UpdateNormal clears IsHit
 * on every update, so setting it between Update and Draw is what makes DrawNormal tint the body
 * red for that frame.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OhNoes
{
    class BossDuck 
    {
        /*----------------------------------------------------------------*\
         *Constants
        \*----------------------------------------------------------------*/

        private const int TIMETOFIRE = 1;
        

        /*----------------------------------------------------------------*\
         * Attributes
        \*----------------------------------------------------------------*/
        private TimeSpan m_fireTimer;
        

        /// <summary>
        /// Added to the position while dying so the blood appears inside the 250 by 250 sprite
        /// rather than at its top-left corner.
        /// </summary>
        private Vector2 BloodOffset = new Vector2(75, 100);
        private BloodEngine m_bloodEngine;
        private ProjectileList m_projectiles;

        private ContentManager m_content;
        private Animation m_HeadAnimation;
        private Animation m_body;

        private Texture2D m_collisionTexture;
        /// <summary>
        /// Pixels of the collider texture, copied row by row in the constructor and handed out
        /// through CollisionData.
        /// </summary>
        private Color[] m_collisionData;
        private Rectangle m_boundingRectangle;

        private Vector2 m_position;
        private int m_life;
        private bool m_isDead;
        private bool m_isDying;
        private bool m_isHit;
        private bool m_bMoveRight;
        private Color m_Color;
        private Vector2 m_fireOffset;
        /// <summary>
        /// Vertical bob of 0 to 5 pixels; m_offsetSwitch records whether the bob is currently
        /// falling back toward 0.
        /// </summary>
        private int m_yOffset;
        private bool m_offsetSwitch;
        private int fireType;

        /*--------------------------------------------------------------------------------------*\
         *  Constructor
        \*--------------------------------------------------------------------------------------*/
        public BossDuck(ContentManager content, BloodEngine blood, SpriteBatch spriteBatch, ProjectileList projList)
        {
            m_content = content;
            m_bloodEngine = blood;
            // Starts left of x = 0 and moving right, so the boss walks onto the screen before it
            // begins patrolling.
            m_position = new Vector2(-270, 450);
            m_life = 70;
            m_isHit = false;
            m_projectiles = projList;
            m_body = new Animation("animsheets/chickenSheet", new Point(250, 250), new Point(0,0), new Point(4,3), new Vector2(0, 3000), true, content, ref spriteBatch);
            // Uses the same 250 by 250 size as the body frame; only X and Y are changed
            // afterwards.
            m_boundingRectangle = new Rectangle((int)m_position.X,
              (int)m_position.Y,
              250,
              250);

            m_collisionTexture = content.Load<Texture2D>("Colliders/chickenCol");
            // Sized width times height so GetData can copy every pixel of the collider.
            m_collisionData = new Color[m_collisionTexture.Height * m_collisionTexture.Width];
            m_collisionTexture.GetData(m_collisionData);
            m_Color = Color.White;
            m_offsetSwitch = false;
            m_yOffset = 0;
            m_fireOffset = new Vector2(225, 53);
            m_fireTimer = TimeSpan.Zero;
            m_bMoveRight = true;
        }

        public void Update(GameTime gameTime)
        {
            // A living boss has neither flag set, and the dying branch is tested before the dead
            // one.
            if (!m_isDying && !m_isDead)
                UpdateNormal(gameTime);
            else if (m_isDying)
                UpdateDying(gameTime);
            else if (m_isDead)
                UpdateDead(gameTime);
        }
        public virtual void UpdateNormal(GameTime gameTime)
        {
            m_fireTimer += gameTime.ElapsedGameTime;
          
                // Resetting to zero instead of subtracting one second drops any leftover fraction,
                // so shots come slightly more than a second apart.
                if (m_fireTimer.Seconds >= TIMETOFIRE)
                {
                    m_fireTimer = TimeSpan.Zero;

                        // Bread spawns (225, 53) from the top-left of the position, without the
                        // bob added.
                        m_projectiles.AddProjectile(new Bread(m_position + m_fireOffset, m_content));
                }
          
            
                // Ping-pong: from 0 the offset climbs by 1 per update to 5 and flips the switch,
                // then falls back to 0 and flips it again, a 10-update cycle.
                if (m_yOffset <= 5 && m_offsetSwitch == false)
                {
                    m_yOffset += 1;
                    if (m_yOffset >= 5)
                        m_offsetSwitch = true;
                }
                else if (m_yOffset >= 0 && m_offsetSwitch == true)
                {
                    m_yOffset -= 1;
                    if (m_yOffset <= 0)
                        m_offsetSwitch = false;
                }
             
            
            // Patrols between X 25 and 500, moving left 10 and right 7 per update; the direction
            // flag flips once a bound is crossed.
            if (m_bMoveRight == false)
            {
                m_position.X -= 10;

                if (m_position.X < 25)
                    m_bMoveRight = !m_bMoveRight;
            }
            else
            {
                m_position.X += 7;
                if (m_position.X > 500)
                    m_bMoveRight = !m_bMoveRight;
            }
            m_boundingRectangle.Y = (int)m_position.Y + m_yOffset;
            m_body.Position = m_position + new Vector2(0,m_yOffset);
            m_isHit = false;
            
            /*Keeps the enemy from moving past the left hand side of the screen */
            if (m_position.X < 25)
                    m_position.X += 4;
            
            
            
            // Taken after the left-edge nudge. While walking in from -270 the nudge adds 4 to the
            // 7-pixel step, so the boss advances 11 per update until X reaches 25.
            m_boundingRectangle.X = (int)m_position.X;
            m_body.Update();
            // Checked only here, so Life set to 0 or below takes effect on the next normal update.
            // The sound plays once because the dying branch takes over from this method.
            if (m_life <= 0)
            {
                Sound.Play("Duck");
                m_Color = Color.White;
                m_isDying = true;
            }
        }
        public virtual void UpdateDying(GameTime gameTime)
        {
            // Drifts left 2 per update and adds blood on every update until X drops below -260,
            // when IsDead turns true.
            m_position.X -= 2;
            m_body.RenderColour = Color.White;
            m_body.Position = m_position;
            m_bloodEngine.AddBlood(m_position + BloodOffset);
            if (m_position.X < -260)
            {
                m_isDead = true;
            }
            m_body.Update();
        }
        public virtual void UpdateDead(GameTime gameTime)
        {
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (!m_isDying && !m_isDead)
                DrawNormal(spriteBatch);
            else if (m_isDying)
                DrawDying(spriteBatch);
            else if (m_isDead)
                DrawDead(spriteBatch);
        }
        public virtual void DrawNormal(SpriteBatch spriteBatch)
        {
            // The tint is chosen at draw time from IsHit: red for a hit registered since the last
            // update, white otherwise.
            if (m_isHit)
                m_Color = Color.Red;
            else
                m_Color = Color.White;
            m_body.RenderColour = m_Color;
            m_body.Draw();
        }
        public virtual void DrawDying(SpriteBatch spriteBatch)
        {
            m_body.Draw();
        }

        public virtual void DrawDead(SpriteBatch spriteBatch)
        {
        }
        #region Properties

        public bool IsDead
        {
            get
            {
               return m_isDead;
            }
        }

        public bool IsDying
        {
            get
            {
                return m_isDying;
            }
        }
        public bool IsHit
        {
            get
            {
                return m_isHit;
            }
            set
            {
                m_isHit = value;
            }
        }

        public Color[] CollisionData
        {
            get
            {
                return m_collisionData;
            }
        }
        public Rectangle BoundingRectangle
        {
            get
            {
                return m_boundingRectangle;
            }
        }

        public int Life
        {
            get
            { return m_life; }
            set
            { m_life = value; }
        }
        #endregion

    }
}
