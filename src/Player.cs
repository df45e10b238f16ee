/*
 * Drives the player-controlled burger from gamepad state that Statics holds for this frame and the
 * previous one. Update moves the sprite within a 1280x720 box and fires lasers from alternating
 * eyes on a cooldown. It also drains the blood lust meter while one of three modes is active and
 * updates the projectile lists. Draw then paints the pulsing tractor beam, projectiles, body,
 * rotating eyes, an optional shield, and the life and blood lust bars. Update must run before Draw
 * because Draw reads m_pos. StatPosition republishes the position on every update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

//We're using XNA input stuff
using Microsoft.Xna.Framework.Input;

namespace OhNoes
{
    class Player
    {
        /// <summary>
        /// The animation's Position is the authoritative location; m_pos is a copy refreshed from
        /// it in Update and written back after movement.
        /// </summary>
        Animation m_playerAnimation;

        Texture2D m_texEye;
        Texture2D m_texTractor;

        Texture2D m_collisionTexture;

        Texture2D m_HUD;
        Texture2D m_lifeBar;
        Rectangle m_lifeBox;

        Texture2D m_shield;
        /// <summary>
        /// Shield angle in radians, advanced by elapsed time on each update.
        /// </summary>
        float m_fShieldRot = 0;

        Color m_hitColor;
        Color m_normalColor;
        Color m_invincible;
        /// <summary>
        /// Toggled on every update, so StrobeColor alternates blue and white from one frame to the
        /// next.
        /// </summary>
        bool m_bStrobeIsOn = false;

        Color[] m_colData;

        Rectangle m_boundingRect;

        List<ChickenLaser> m_lasers;
        /// <summary>
        /// Holds both the gherkins from mode 1 and the falling people from mode 3.
        /// </summary>
        List<ChickenLaser> m_gherkins;

        Vector2 m_vecEye1Offset;
        Vector2 m_vecEye2Offset;


        Vector2 m_pos;

        /// <summary>
        /// Per-update movement from the left stick, up to 8 px on each axis at full deflection.
        /// </summary>
        float m_yDiff;
        float m_xDiff;

        float m_fEyeRotation = 0;

        TimeSpan m_bulletTimer;
        /// <summary>
        /// A shot is allowed once m_bulletTimer exceeds this delay: 250 ms normally and 125 ms in
        /// blood lust mode 1.
        /// </summary>
        TimeSpan m_bulletDelay;

        /// <summary>
        /// Life runs from 0 to 300 and doubles as the life bar width in pixels.
        /// </summary>
        int m_life;
        Color m_colBeam;

        Vector2 m_bloodBoxPos;
        Vector2 m_bloodBoxOffset;
        Rectangle m_bloodBox;
        /// <summary>
        /// Blood lust meter. Thresholds of 300, 450 and 600 unlock modes 1, 2 and 3, and the bar
        /// shows half the value.
        /// </summary>
        int m_bloodLust;

        /// <summary>
        /// Index 0 is the prompt shown when the meter is ready; indices 1–3 match m_bloodNum.
        /// </summary>
        Texture2D[] m_BloodLustTxt = new Texture2D[4];

        bool m_bloodLustActive;
        /// <summary>
        /// 0 means no mode. 1 doubles the fire rate and spawns gherkins, 2 shows the strobing
        /// shield, and 3 rains random people.
        /// </summary>
        int m_bloodNum;

        float GherkinTimer = 0.0f;

        /// <summary>
        /// Both spawn timers count updates, not seconds.
        /// </summary>
        float PeopleTimer = 0.0f;

        float temprot = 0.0f;

        Texture2D[] m_people;

        ContentManager m_content;
        SpriteBatch m_spritebatch;

        bool bSwitchEye = false;

        /// <summary>
        /// Movement is allowed only while the shifted hitbox stays inside this box.
        /// </summary>
        Rectangle m_ScreenBox;

        Random random = new Random();

        bool colorDown = true;

        public static int StatLife;

        /// <summary>
        /// Static copies give other code access to life and position without a Player reference;
        /// StatLife is set only in the constructor.
        /// </summary>
        public static Vector2 StatPosition;


        public Player(ContentManager content, SpriteBatch spriteBatch)
        {
            // Load all people textures
            m_people = new Texture2D[8];
            m_people[0] = content.Load<Texture2D>(@"People/Woman1");
            m_people[1] = content.Load<Texture2D>(@"People/Woman2");
            m_people[2] = content.Load<Texture2D>(@"People/Woman3");
            m_people[3] = content.Load<Texture2D>(@"People/Woman4");
            m_people[4] = content.Load<Texture2D>(@"People/Man1");
            m_people[5] = content.Load<Texture2D>(@"People/Man2");
            m_people[6] = content.Load<Texture2D>(@"People/Man3");
            m_people[7] = content.Load<Texture2D>(@"People/Man4");
            m_shield = content.Load<Texture2D>("PeopleShield");

            m_playerAnimation = new Animation(@"AnimSheets/Burger", new Point(256, 256), new Point(0, 0),
                new Point(0,0), new Vector2(515,235), true, content, ref spriteBatch );

            m_texEye = content.Load<Texture2D>(@"AnimSheets/BurgerEye");
            m_texTractor = content.Load<Texture2D>(@"AnimSheets/Tractor");

            // The eye draw points sit on the sprite; the eyes are drawn with a (32, 32) origin so
            // they spin around their centres.
            m_vecEye1Offset = new Vector2(122, 32);
            m_vecEye2Offset = new Vector2(192, 32);
            m_ScreenBox = new Rectangle(0, 0, 1280, 720);

            m_collisionTexture = content.Load<Texture2D>(@"AnimSheets/Burger");

            m_boundingRect = new Rectangle((int)m_playerAnimation.Position.X, (int)m_playerAnimation.Position.Y, 250, 250);

            m_colBeam = new Color(1.0f, 1.0f, 1.0f, 1.0f);

            m_lifeBar = content.Load<Texture2D>(@"misc/redblock");
            m_lifeBox = new Rectangle(150, 75, 300, 25);

            m_bloodBoxPos = new Vector2(1130, 75);
            m_bloodBoxOffset = new Vector2(0, 0);
            // The negative width is placeholder only; the first Update recomputes the bar's X and
            // width from the meter.
            m_bloodBox = new Rectangle(1130, 75, -300, 25);
            
            m_HUD = content.Load<Texture2D>(@"misc/Lifebar");

            m_BloodLustTxt[0] = content.Load<Texture2D>(@"misc/usebloodlust");
            m_BloodLustTxt[1] = content.Load<Texture2D>(@"misc/rapidlaser");
            m_BloodLustTxt[2] = content.Load<Texture2D>(@"misc/invulnerable");
            m_BloodLustTxt[3] = content.Load<Texture2D>(@"misc/eggstorm");


            m_bulletDelay = new TimeSpan(0, 0, 0, 0, 250);
            m_bulletTimer = new TimeSpan(0, 0, 0, 0, 0);

            m_content = content;
            m_spritebatch = spriteBatch;

            // Pixel colours of the body sheet, read once here and exposed through CollisionData.
            m_colData = new Color[m_collisionTexture.Width * m_collisionTexture.Height];
            m_collisionTexture.GetData<Color>(m_colData);

            m_yDiff = 0;

            m_life = 300;

            m_bloodLust = 0;

            m_bloodLustActive = false;

            m_bloodNum = 0;

            m_lasers = new List<ChickenLaser>();
            m_gherkins = new List<ChickenLaser>();

            m_hitColor = Color.Red;
            m_normalColor = Color.White;

            m_invincible = Color.Blue;

            StatLife = Life;
            StatPosition = Position;
        }

        public void Update(GameTime gameTime)
        {

            m_bStrobeIsOn = !m_bStrobeIsOn;
            // Uses the Milliseconds component, so a frame of about 16 ms turns the shield about
            // 0.021 radians.
            m_fShieldRot += gameTime.ElapsedGameTime.Milliseconds / 750.0f;

            GherkinTimer++;

            // The counter resets to 0 and spawns when it passes 10, so in mode 1 a gherkin drops
            // every 11th update from the sprite centre at 4 px per update. Outside mode 1 the
            // counter keeps climbing, so the first gherkin appears at once.
            if (GherkinTimer > 10 && m_bloodNum == 1)
            {
                GherkinTimer = 0;
                Texture2D tex = m_content.Load<Texture2D>("projectiles/gherkin");
                Texture2D bHit = m_content.Load<Texture2D>("projectiles/gherkin");

                ChickenLaser l = new ChickenLaser(m_playerAnimation.Position + new Vector2(125, 125), new Vector2(0, 4), tex, bHit, 250, 0);
                m_gherkins.Add(l);
            }

            
            PeopleTimer++;

            // In mode 3 a random person spawns every 3rd update with x speed in [-4.5, 4.5) and a
            // downward speed of 4.
            if (PeopleTimer > 2 && m_bloodNum == 3)
            {
                PeopleTimer = 0;
                
                Texture2D p = m_people[random.Next(0, m_people.Length)];
                

                ChickenLaser l = new ChickenLaser(m_playerAnimation.Position + new Vector2(125, 125), new Vector2(9*(float)(random.NextDouble()-0.5), 4), p, p, 250, 0);
                m_gherkins.Add(l);


            }
            

            StatPosition = Position;
 
            m_playerAnimation.RenderColour = m_normalColor;

            // Cleared and then set from the left stick below; the reset keeps it at 0 if the stick
            // read is skipped.
            m_xDiff = 0;
            //update life bars
            //life bar has a max value of 300px and reduces as we lose health
            m_lifeBox.Width = m_life;

            //bloodlust goes in reverse to show how much time we have left
            //has a max value of 300px
            m_bloodBoxOffset.X = m_bloodLust / 2;
            m_bloodBox.Width = m_bloodLust / 2;
            // The right edge stays pinned at 1130 while the bar grows leftward. For example, a
            // meter of 600 gives width 300 and X 830.
            m_bloodBox.X = (int)(m_bloodBoxPos.X - m_bloodBoxOffset.X);
           

            m_bulletTimer += gameTime.ElapsedGameTime;
            m_xDiff = Statics.newState.ThumbSticks.Left.X *8;
            // Y is negated because stick up is positive while screen Y grows downward.
            m_yDiff = -Statics.newState.ThumbSticks.Left.Y *8;

            Vector2 vecRightStickNormal = new Vector2(-(Statics.newState.ThumbSticks.Right.X), Statics.newState.ThumbSticks.Right.Y);

            //allow for the rotation of the eyes
            vecRightStickNormal.Normalize();

            // Normalizing a zero vector yields NaN, and NaN > 0 is false, so a centred right stick
            // keeps the last eye angle. For example, full right gives (-1, 0), so Atan2 returns π,
            // and minus π/2 leaves π/2.
            if(vecRightStickNormal.Length() > 0)
            {
                m_fEyeRotation = (float)Math.Atan2(vecRightStickNormal.Y, vecRightStickNormal.X) - (float)Math.Atan2(1, 0);
                
            }

            //if right trigger pressed use blood lust!
            if (Statics.newState.IsButtonDown(Buttons.RightTrigger) && !Statics.oldState.IsButtonDown(Buttons.RightTrigger))
            {
                UseBloodLust();
            }

            //If blood lust counter is higher than 0 update blood lust!
            if (m_bloodLustActive == true)
            {
                UpdateBloodLust();
            }
     
            //is we go real fast movement speed feels a little wrong. limit to 8 fps for x y
            
            m_pos = m_playerAnimation.Position;
            
            m_boundingRect.X = (int)m_playerAnimation.Position.X;
            m_boundingRect.Y = (int)m_playerAnimation.Position.Y;

            // Each axis is tested on its own. The horizontal test box is shifted by xDiff and
            // trimmed 50 px top and bottom, and the vertical test box is shifted by yDiff and
            // trimmed 50 px on each side. This lets the player slide along an edge instead of
            // sticking when one axis would leave the screen.
            Rectangle leftrect = new Rectangle(m_boundingRect.X + (int)m_xDiff, m_boundingRect.Y+50, m_boundingRect.Width, m_boundingRect.Height-100);
            Rectangle rightrect = new Rectangle(m_boundingRect.X+50, m_boundingRect.Y + (int)m_yDiff, m_boundingRect.Width-100, m_boundingRect.Height);

            

            if (m_ScreenBox.Contains(leftrect)) m_pos.X += m_xDiff;            
            if (m_ScreenBox.Contains(rightrect)) m_pos.Y += m_yDiff;
            
            //add movement discrepancies as new position

            m_playerAnimation.Position = m_pos;

            // Fire reads m_playerAnimation.Position, so shots leave from the position just moved
            // to.
            Fire();

            m_playerAnimation.Update();

            foreach (ChickenLaser l in m_lasers)
            {
                l.Update();
            }
            
            foreach (ChickenLaser l in m_gherkins)
            {
                l.Update();
            }
            

            for (int i = 0; i < m_lasers.Count; i++)
            {
                // The post-decrement keeps i on the element that shifted down after removal.
                if (m_lasers[i].CanRemove) m_lasers.RemoveAt(i--);
            }

            for (int i = 0; i < m_gherkins.Count; i++)
            {
                // Gherkins and people spin 0.1 radians per update while they fall.
                m_gherkins[i].Rotation += 0.1f;
                if (m_gherkins[i].CanRemove) m_gherkins.RemoveAt(i--);
            }

        }

        public void Draw()
        {
            temprot += 0.1f;
            // Advances the beam pulse once per draw.
            PulseColor();

            // The beam spans from the burger's top down to y = 700, the same rectangle
            // GetTractorRect returns; at Y 235 its height is 465.
            m_spritebatch.Draw(m_texTractor, new Rectangle((int)m_pos.X,(int)m_pos.Y,256 ,(int)(700-m_pos.Y)), this.m_colBeam);
                     
            // Beam and gherkins are issued before the body, and lasers after the eyes.
            foreach (ChickenLaser l in m_gherkins)
            {
                l.Draw(m_spritebatch);
            }

            m_playerAnimation.Draw();

            m_spritebatch.Draw(m_texEye,
                m_pos + m_vecEye2Offset,
                null,
                Color.White,
                m_fEyeRotation,
                new Vector2(32, 32),
                1.0f,
                SpriteEffects.None,
                0);

            m_spritebatch.Draw(m_texEye,
                m_pos +m_vecEye1Offset,
                null,
                Color.White,
                m_fEyeRotation,
                new Vector2(32, 32),
                1.0f,
                SpriteEffects.None,
                0);
            

           foreach (ChickenLaser l in m_lasers)
            {
                l.Draw(m_spritebatch);
            }


            // The shield appears only in mode 2, centred on the sprite and strobing with the body.
            if (m_bloodNum == 2)
            {
                m_spritebatch.Draw(m_shield,
                m_pos + new Vector2(125,125),
                null,
                StrobeColor(),
                m_fShieldRot,
                new Vector2(m_shield.Width / 2, m_shield.Height / 2),
                1.0f,
                SpriteEffects.None,
                0);
            }

            //draw red bar and blood bar
            m_spritebatch.Draw(m_lifeBar,
                m_lifeBox,
                Color.White);

           // The blood bar reuses the red block texture with the leftward-growing rectangle.
           m_spritebatch.Draw(m_lifeBar,
                m_bloodBox,
                Color.White);

            // The HUD frame is drawn last, at the screen origin.
            m_spritebatch.Draw(m_HUD, Vector2.Zero, Color.White);
        }

        private void Fire()
        {                 
            ////if the right stick is pressed fire! generates action vectors for bullet
            if (Statics.newState.ThumbSticks.Right.Y > .25||
            Statics.newState.ThumbSticks.Right.Y < -.25||
            Statics.newState.ThumbSticks.Right.X > .25||
            Statics.newState.ThumbSticks.Right.X < -.25)
            {
                // The test is strictly greater, so a shot needs more than 250 ms (125 ms in mode
                // 1) since the last one.
                if (m_bulletTimer > m_bulletDelay)
                {
                    Sound.Play("Laser"); 

                    Vector2 vecDir = new Vector2(Statics.newState.ThumbSticks.Right.X, -Statics.newState.ThumbSticks.Right.Y);
                    vecDir = Vector2.Normalize(vecDir);
                    // Fixed speed of 10 px per update: a stick at (0.5, 0.5) becomes (7.07,
                    // -7.07).
                    vecDir *= 10;
                    Vector2 rightEyeOffset = new Vector2(195, 30);
                    Vector2 leftEyeOffset = new Vector2( 120, 30);

                    // ContentManager caches loaded assets, so repeated loads return the same
                    // textures.
                    Texture2D tex = m_content.Load<Texture2D>(@"AnimSheets/laser");
                    Texture2D bHit = m_content.Load<Texture2D>(@"AnimSheets/laserColl");
                    
                    // Alternate firing out of the eyes
                    ChickenLaser l;
                    if(bSwitchEye)
                        l = new ChickenLaser(m_playerAnimation.Position + rightEyeOffset, vecDir, tex, bHit, 250, m_fEyeRotation);
                    else
                        l = new ChickenLaser(m_playerAnimation.Position + leftEyeOffset, vecDir, tex, bHit, 250, m_fEyeRotation);

                    // Flips after every shot, so lasers leave the two eyes in turn.
                    bSwitchEye = !bSwitchEye;

                    m_lasers.Add(l);
                    // Reset only when a shot fires, so the timer builds up while the stick is
                    // idle.
                    m_bulletTimer = TimeSpan.Zero;
                    
                }
            }
        }


        /// <summary>
        /// Decrements the blood lust bar to give us an idea about how long we have to use the blood lust
        /// </summary>
        private void UpdateBloodLust()
        {
            //Blood Lust:Laser
            if (m_bloodNum == 1)
            {
                m_bloodLust--;
            }
            //Blood Lust:Flying Chicken

            if (m_bloodNum == 2)
            {
                // The strobe tints the whole body blue and white on alternate updates.
                m_playerAnimation.RenderColour = StrobeColor();
                m_bloodLust--;
            }
            //Blood Lust:People
            if (m_bloodNum == 3)
            {
                m_bloodLust--;
            }

            //Ending Sequence
            if (m_bloodLust <= 0)
            {
                m_bulletDelay = new TimeSpan(0, 0, 0, 0, 250);//Put Firerate Back to Normal
                m_bloodLustActive = false;
                m_bloodNum = 0;
            }
        }

        

        /// <summary>
        /// Activate the specified blood lust transition
        /// </summary>
        private void UseBloodLust()
        {
            ////Blood Lust:People
            if (m_bloodLust >= 600 && m_bloodLustActive == false)
            {
                m_bloodNum = 3;
                Sound.Play("Raid");//People Raid Sound
                m_bloodLustActive = true;
            }

            //Blood Lust:Flying Chicken
            if (m_bloodLust >= 450 && m_bloodLustActive == false)
            {

                m_bloodNum = 2;
                m_bloodLustActive = true;
            }

            //Blood Lust:Laser
            if (m_bloodLust >= 300 && m_bloodLustActive == false)
            {
                m_bulletDelay = new TimeSpan(0, 0, 0, 0, 125);//Double Fire Rate
                m_bloodNum = 1;

                m_bloodLustActive = true;
            }
        }

        /// <summary>
        /// Channels step by 5 between 255 and 150, so the beam fades over 21 calls and brightens
        /// back over 21. The direction flips only on exact matches, which line up because 105 is a
        /// multiple of 5.
        /// </summary>
        public void PulseColor()
        {
            if (colorDown)
            {
                this.m_colBeam.A -= 5;
                this.m_colBeam.R -= 5;
                this.m_colBeam.G -= 5;
                this.m_colBeam.B -= 5;
            }
            else
            {
                this.m_colBeam.A += 5;
                this.m_colBeam.R += 5;
                this.m_colBeam.G += 5;
                this.m_colBeam.B += 5;
            }

            if (m_colBeam.A == 150)
                colorDown = false;

            if (m_colBeam.A == 255)
                colorDown = true;
 
        }

        //accessors
        #region

        public List<ChickenLaser> LaserList
        {
            get { return m_lasers; }
            set { m_lasers = value; }
        }

        public List<ChickenLaser> GherkinList
        {
            get { return m_gherkins; }
            set { m_gherkins = value; }
        }

        public Rectangle CollisionRect
        {
            get { return m_boundingRect; }
        }

        public Vector2 Position
        {
            get { return m_pos; }
            set { m_pos = value; m_playerAnimation.Position = value; }
        }

        public bool BloodLustActive
        {
            get { return m_bloodLustActive; }
        }

        public Texture2D CollisionTexture
        {
            get { return m_collisionTexture; }
        }
        public Color[] CollisionData
        {
            set { m_colData = value; }
            get { return m_colData; }
        }

        public int Life
        {
            get { return m_life; }
            set 
            { 
                m_life = value;
        
                // Sets the hit tint for this update only; Update resets it to normal at its start.
                m_playerAnimation.RenderColour = m_hitColor;

                //make sure the life is clamped to max of 300
                if (m_life > 300) m_life = 300;
                //if = 0 life Bar off
                if (m_life <= 0) m_lifeBox.Width = 0;//game over will happen
            }
        }

        public int BloodNum
        {
            get { return m_bloodNum; }
            //no set because we will use the accessor to action bloodlust
        }


        public int Bloodlust
        {
            get { return m_bloodLust; }
            set { m_bloodLust = value; }
        }

        
        
        //returns the texture that will be drawn dependent on the bloodlust state
        public Texture2D BloodLustText
        {
            get 
            {
                // When a mode is active its label is chosen by m_bloodNum (1–3). Otherwise the
                // prompt appears only above 300, and null means there is no label to draw.
                if (m_bloodLustActive == true)
                {
                    return m_BloodLustTxt[m_bloodNum];
                }
                else if (m_bloodLust > 300)
                {
                    return m_BloodLustTxt[0];
                }
                else
                {
                    return null;
                }
            
            }
        }

       

        public Rectangle GetTractorRect()
        {

            // Matches the beam rectangle drawn in Draw, so callers can test what the beam covers.
            return new Rectangle((int)m_pos.X, (int)m_pos.Y, 256, (int)(700 - m_pos.Y));
        }


        #endregion
        #region StrobeControl

        /// <summary>
        /// Flips between blue and white on each update via m_bStrobeIsOn.
        /// </summary>
        public Color StrobeColor()
        {
            Color col;
            if(m_bStrobeIsOn)
            {
                col = Color.Blue;
            }
            else
            {
                col = Color.White;
            }

            return col;
        }
        #endregion


        
    }
}
