/*
 * A boss enemy that slides in from the right edge, bobs and patrols up and down, and fires a
 * volley of three fish projectiles into the shared ProjectileList about once a second. When life
 * drops to zero it switches to a dying phase, drifting left and spraying blood until it is off
 * screen, then to a dead phase that does nothing. Update and Draw both branch on m_isDying and
 * m_isDead in the same order, so the flags set during an update decide what the next draw renders.
 * m_isHit is cleared in every normal update, so the red tint only shows if IsHit is set again
 * after that update and before the draw.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace OhNoes
{
    class BossDolphin
    {
        #region Constants
        /// <summary>
        /// Compared against TimeSpan.Seconds, so the volley interval is measured in whole seconds.
        /// </summary>
        const int TIMETOFIRE = 1;
        #endregion

        #region Variables

        /// <summary>
        /// Accumulates elapsed game time since the last volley and is reset to zero when one fires.
        /// </summary>
        private TimeSpan m_fireTimer;

        /// <summary>
        /// Added to m_position to place the blood spray on each dying update.
        /// </summary>
        private Vector2 BloodOffset = new Vector2(125,100);

        private BloodEngine m_bloodEngine;
        private ProjectileList m_projectiles;

        //Content
        private ContentManager m_content;

        //Animations
        private Animation m_HeadAnimation;
        private Animation m_body;

        //Collision
        Texture2D m_collisionTexture;
        /// <summary>
        /// One colour per texel of the collision texture, exposed through CollisionData for
        /// per-pixel hit tests alongside BoundingRectangle.
        /// </summary>
        Color[] m_collisionData;
        /// <summary>
        /// Size stays fixed at 250x350 to match the animation frames; only X and Y are refreshed in
        /// UpdateNormal.
        /// </summary>
        Rectangle m_boundingRectangle;
        
        //Position and life
        private Vector2 m_position;
        /// <summary>
        /// Starts at 40 and can be lowered through the public setter; at 0 or below the next normal
        /// update starts the dying phase.
        /// </summary>
        private int m_life;

        //Bools
        private bool m_isDead;
        private bool m_isDying;
        private bool m_isHit;
        /// <summary>
        /// Direction of the vertical patrol: false moves down, true moves up.
        /// </summary>
        private bool m_bMoveUp;
        Color m_Color;

        //Fire Offset
        private Vector2 m_fireOffset;
        /// <summary>
        /// Bob offset that climbs from 0 to 5 and back, one step per update, with m_offsetSwitch
        /// giving the direction.
        /// </summary>
        private int m_yOffset;
        private bool m_offsetSwitch;

        //Fire Type
        private int fireType;

        #endregion

        #region Properties
        public bool IsDead { get { return m_isDead; } }
        public bool IsDying { get { return m_isDying; } }
        public bool IsHit { get { return m_isHit; } set { m_isHit = value; } }
        public Color[] CollisionData { get { return m_collisionData; } }
        public Rectangle BoundingRectangle { get { return m_boundingRectangle; } }
        public int Life { get { return m_life; } set { m_life = value; } }
        #endregion

        #region Constructors
        /// <summary>
        /// The boss starts at x = 1300, beyond the right edge of the 1280-wide screen, and slides
        /// on from there.
        /// </summary>
        public BossDolphin(ContentManager content, BloodEngine blood, SpriteBatch spriteBatch, ProjectileList projList)
        {
            //Make sure we have the correct instances for stuff driven from the main.
            m_content = content;
            m_bloodEngine = blood;
            m_position = new Vector2(1300, 300);
            m_life = 40;
            m_isHit = false;
            m_projectiles = projList;

            //Head Anim
            m_HeadAnimation = new Animation("NewStuff/DolphinBossHead", new Point(250, 350), new Point(0, 0), new Point(10, 0), new Vector2(0, 3000), true, content, ref spriteBatch);
            //Body Anim
            m_body = new Animation("NewStuff/DolphinBossBody", new Point(250, 350), new Point(0, 0), new Point(10, 0), new Vector2(0, 3000), true, content, ref spriteBatch);

            //Create BoundingRectangle
            m_boundingRectangle = new Rectangle((int)m_position.X, (int)m_position.Y, 250, 350);

            //Collison for dolphin
            m_collisionTexture = content.Load<Texture2D>("Bosses/DolphinCol");
            // Sized width times height so GetData fills exactly one Color per texel.
            m_collisionData = new Color[m_collisionTexture.Height * m_collisionTexture.Width];
            m_collisionTexture.GetData(m_collisionData);

            m_Color = Color.White;

            //Fire Offset
            m_offsetSwitch = false;
            m_yOffset = 0;
            // Spawn point for fish, relative to the top-left of the boss.
            m_fireOffset = new Vector2(20,210);
            m_fireTimer = TimeSpan.Zero; 

            m_bMoveUp = false;
        }
        #endregion

        #region Methods
        #region Update
        /// <summary>
        /// Dying wins over dead: once dying is set, UpdateDying runs each frame until it sets
        /// m_isDead.
        /// </summary>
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
            // Seconds is the whole-second part of the TimeSpan; because the timer resets on
            // firing, it fires once a full second has built up.
            if (m_fireTimer.Seconds >= TIMETOFIRE)
            {
                m_fireTimer = TimeSpan.Zero;
                // All three fish spawn at the same point and are initialised for collision by
                // AddProjectile.
                m_projectiles.AddProjectile(new Fish1(m_position + m_fireOffset, m_content));
                m_projectiles.AddProjectile(new Fish2(m_position + m_fireOffset, m_content));
                m_projectiles.AddProjectile(new Fish3(m_position + m_fireOffset, m_content));

                fireType++;
                if (fireType > 2)
                    fireType = 0;
            }

            // Bob trace: from 0 it rises 1, 2 … 5, sets the switch at 5, then falls back to 0 and
            // clears it, a ten-update cycle.
            if ((m_yOffset <= 5) && (!m_offsetSwitch))
            {
                m_yOffset++;
                if (m_yOffset >= 5)
                    m_offsetSwitch = true;
            }
            else if ((m_yOffset >= 0) && (m_offsetSwitch))
            {
                m_yOffset--;
                if (m_yOffset <= 0)
                    m_offsetSwitch = false;
            }

            //Move up and down
            if (!m_bMoveUp)
            {
                // Moves 4 pixels per update: going down until Y passes 500 (for example 504), then
                // up until Y drops below 0, then down again.
                m_position.Y += 4;
                if (m_position.Y > 500)
                    m_bMoveUp = !m_bMoveUp;        
            }
            else
            {
                m_position.Y -= 4;
                if (m_position.Y < 0)
                    m_bMoveUp = ! m_bMoveUp;
            }

            //Update Bounding rect incase we moved
            m_boundingRectangle.Y = (int)m_position.Y + m_yOffset;
            // Head and body get the same bob offset as the bounding rectangle, so drawing and
            // collision stay aligned.
            m_HeadAnimation.Position = m_position + new Vector2(0, m_yOffset);
            m_body.Position = m_position + new Vector2(0, m_yOffset);

            // Cleared every normal update; collision code must set IsHit again for the red tint to
            // show.
            m_isHit = false;

            //Bring Dolphin on
            if (m_position.X > 900)
            {
                // Moves 2 pixels per update from 1300 until X reaches 900, which takes 200
                // updates, and then stays there.
                m_position.X -= 2;
            }

            m_boundingRectangle.X = (int)m_position.X;
            m_HeadAnimation.Update();
            m_body.Update();

            // Only m_isDying is set here; m_isDead stays false until UpdateDying moves the boss
            // off screen.
            if(m_life <= 0)
            {
                Sound.Play("Cat");
                m_Color = Color.White;
                m_isDying = true;
            }

        }

        /// <summary>
        /// Moves left 2 pixels per update and adds blood every time; the head is neither updated
        /// nor drawn in this phase.
        /// </summary>
        public virtual void UpdateDying(GameTime gameTime)
        {
            m_position.X -= 2;

            //Set Colour
            m_body.RenderColour = Color.White;
            m_body.Position = m_position;
            m_HeadAnimation.Position = m_position;

            m_bloodEngine.AddBlood(m_position + BloodOffset);
            // The boss counts as dead once X drops below -260, just past its own 250-pixel width
            // off the left edge.
            if (m_position.X < -260)
            {
                m_isDead = true;
            }
            m_body.Update();
        }

        public virtual void UpdateDead(GameTime gameTime)
        {
        }
        #endregion

        #region Draw
        public void Draw(SpriteBatch spriteBatch)
        {
            if (!m_isDying&&!m_isDead)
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

        /// <summary>
        /// The tint is chosen at draw time from m_isHit, so a hit shows for a single frame unless
        /// it is set again.
        /// </summary>
        public virtual void DrawNormal(SpriteBatch spriteBatch)
        {
            if (m_isHit)
            {
                m_Color = Color.Red;
            }
            else
            {
                m_Color = Color.White;
            }

            //Set Render Colour
            m_HeadAnimation.RenderColour = m_Color;
            m_body.RenderColour = m_Color;

            //Draw Dolphin
            m_body.Draw();
            m_HeadAnimation.Draw();
        }

        /// <summary>
        /// Only the body is drawn while dying, in the white colour set in UpdateDying.
        /// </summary>
        public virtual void DrawDying(SpriteBatch spriteBatch)
        {
            m_body.Draw();
        }

        public virtual void DrawDead(SpriteBatch spriteBatch)
        {
        }
        #endregion
        #endregion
    }
}
