/*
 * Drives a boss that sweeps back and forth across the screen, bobs vertically, and fires a Carrot
 * into a shared projectile list every two seconds. It is drawn as a body animation with a head
 * animation on top. Update and Draw dispatch on two flags. It stays normal until Life reaches
 * zero, then turns dying, when only the body drifts left and spills blood, and finally dead, when
 * nothing happens. Outside code lowers Life and sets IsHit, using BoundingRectangle and
 * CollisionData for its tests.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OhNoes
{
    class BossRabbit
    {
        private const int TIMETOFIRE = 2;


        private TimeSpan m_fireTimer;
        private BloodEngine m_bloodEngine;
        private ProjectileList m_projectiles;
        private ContentManager m_content;

        /// <summary>
        /// Offset from the boss position where blood is spawned on each dying update.
        /// </summary>
        Vector2 BloodOffset = new Vector2(125f, 100f);




        private Animation m_HeadAnimation;

        private Animation m_body;

        private Texture2D m_collisionTexture;
        /// <summary>
        /// Colours of the collision texture copied row by row, width times height entries, and
        /// exposed through CollisionData.
        /// </summary>
        private Color[] m_collisionData;

        private Rectangle m_boundingRectangle;
        private Vector2 m_position;

        private int m_life;
        private bool m_isDead;
        private bool m_isDying;
        private bool m_isHit;
        private bool m_bMoveLeft;

        private Color m_Color;


        private Vector2 m_fireOffset;

        /// <summary>
        /// Vertical bob in pixels, from 0 to 5, applied to both animations and the bounding
        /// rectangle; m_offsetSwitch true means it is counting down.
        /// </summary>
        private int m_yOffset;
        private bool m_offsetSwitch;
        private int fireType;

        public BossRabbit(ContentManager content, BloodEngine blood, SpriteBatch spriteBatch, ProjectileList projList)
        {
            m_content = content;
            m_bloodEngine = blood;
            m_position = new Vector2(1400, 400);
            m_life = 60;
            m_isHit = false;
            m_projectiles = projList;

            // The frame size matches the 250x350 bounding rectangle, and a 10x0 sheet cycles the
            // top row. Both animations sit at (0, 3000) until the first UpdateNormal positions
            // them.
            m_HeadAnimation = new Animation("newstuff/crabBosshead", new Point(250, 350), new Point(0, 0), new Point(10, 0), new Vector2(0, 3000), true,content, ref spriteBatch);
            m_body = new Animation("newstuff/crabBossbody", new Point(250, 350), new Point(0, 0), new Point(10, 0), new Vector2(0, 3000), true, content, ref spriteBatch);

            m_boundingRectangle = new Rectangle((int)m_position.X, (int)m_position.Y, 250, 350);

            m_collisionTexture = content.Load<Texture2D>("Bosses/CrabBossBodyCol");
            m_collisionData = new Color[m_collisionTexture.Height * m_collisionTexture.Width];
            m_collisionTexture.GetData(m_collisionData);

            m_Color = Color.White;
            m_offsetSwitch = false;
            m_yOffset = 0;

            m_fireOffset.X = 130;
            m_fireOffset.Y = 175;
            m_fireTimer = TimeSpan.Zero;
            m_bMoveLeft = true;

        }

        public void Update(GameTime gameTime)
        {
            if (!m_isDying && !m_isDead)
            {
                UpdateNormal(gameTime);
            }
            else if (m_isDying)
            {
                UpdateDying(gameTime);
            }
            else if (m_isDead)
            {
                UpdateDead(gameTime);
            }

        }

        public virtual void UpdateNormal(GameTime gameTime)
        {
            m_fireTimer += gameTime.ElapsedGameTime;
            // TimeSpan.Seconds is the seconds component, not the total. It works as elapsed time
            // here because the timer resets on reaching 2 seconds, long before it could pass a
            // minute.
            if (m_fireTimer.Seconds >= TIMETOFIRE)
            {
                m_fireTimer = TimeSpan.Zero;
                // The carrot spawns 130 px right and 175 px down from the boss position, ignoring
                // the bob offset.
                m_projectiles.AddProjectile(new Carrot(m_position + m_fireOffset, m_content));
            }



            // Bob cycle: the offset climbs 0 to 5, the switch flips, it counts back down to 0 and
            // flips again, so one full swing takes 10 updates.
            if (m_yOffset <= 5 && m_offsetSwitch == false)
            {
                m_yOffset++;
                if (m_yOffset >= 5)
                {
                    m_offsetSwitch = true;
                }
            }
            else if (m_yOffset >= 0 && m_offsetSwitch == true)
            {
                m_yOffset--;
                if (m_yOffset <= 0)
                {
                    m_offsetSwitch = false;
                }
            }

            // The boss moves right 4 px per update until X passes 1000, then left 10 px per update
            // until X drops below 25; starting at 1400 heading left, it first crosses in from the
            // right.
            if (!m_bMoveLeft)
            {
                m_position.X += 4;

                if (m_position.X > 1000)
                {
                    m_bMoveLeft = !m_bMoveLeft;
                }
            }
            else
            {
                m_position.X -= 10;

                if (m_position.X < 25)
                {
                    m_bMoveLeft = !m_bMoveLeft;
                }
            }
            m_boundingRectangle.Y = (int)m_position.Y + m_yOffset;

            m_HeadAnimation.Position = m_position + new Vector2(0, m_yOffset);
            m_body.Position = m_position + new Vector2(0, m_yOffset);

            // Cleared on every normal update, so DrawNormal tints red only if IsHit is set again
            // after this and before drawing.
            m_isHit = false;

            m_boundingRectangle.X = (int)m_position.X;

            m_HeadAnimation.Update();
            m_body.Update();

            // Checked after movement, so the boss finishes this frame's normal update before it
            // starts dying; Life may already be below zero.
            if (m_life <= 0)
            {
                Sound.Play("Rabbit");
                m_Color = Color.White;
                m_isDying = true;
            }
        }
        public virtual void UpdateDying(GameTime gameTime)
        {
            // Only the body animates while dying; the head is repositioned but is neither updated
            // nor drawn.
            m_position.X -= 2;

            m_body.RenderColour = Color.White;
            m_body.Position = m_position;
            m_HeadAnimation.Position = m_position;

            // Blood is added on every dying update, so the amount spilled grows with the distance
            // from the death point to -260 at 2 px per update.
            m_bloodEngine.AddBlood(m_position + BloodOffset);
            


            // At X below -260 the 250 px wide frame is wholly left of the screen before IsDead is
            // set.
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
            {
                DrawNormal(spriteBatch);
            }
            else if (m_isDying)
            {
                DrawDying(spriteBatch);
            }
            else if (m_isDead)
            {
                DrawDead(spriteBatch);
            }
        }
        public virtual void DrawNormal(SpriteBatch spriteBatch)
        {
            // The chosen tint goes into both animations; the body is drawn first so the head
            // appears over it.
            if (m_isHit == true)
            {
                m_Color = Color.Red;
            }
            else
            {
                m_Color = Color.White;
            }
            m_HeadAnimation.RenderColour = m_Color;
            m_body.RenderColour = m_Color;

            m_body.Draw();
            m_HeadAnimation.Draw();
        }
        public virtual void DrawDying(SpriteBatch spriteBatch)
        {
            m_body.Draw();
        }
        public virtual void DrawDead(SpriteBatch spriteBatch)
        {

        }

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
            {
                return m_life;
            }
            set
            {
                m_life = value;
            }
        }

    }
}
