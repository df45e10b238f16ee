/*
 * Runs the main gameplay as a state in a StateMachine. OnEntry loads content and builds the shared
 * engines, and the EnemyFactory receives the blood engine, the projectile list and the player.
 * Entering clears the fade overlay and goes straight to UPDATING, Updating runs either the alive
 * or the dead path each frame, and Exiting fades the overlay back in before reporting FINISHED.
 * EnemyFactory supplies time, level and boss mode, which MainGame uses for the HUD, for the
 * level-up life bonus and for the pigeon finale after level 12. Draw also changes state, by
 * running the pigeon fade and the pause overlay fade, and it copies the score into Statics.score
 * before leaving for "FINISHED"; UpdateDead does the same before "GAMEOVER".
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using System.Xml.Serialization;

namespace OhNoes
{
    /// <summary>
    /// MAIN GAME MAGICK
    /// </summary>
    class MainGame : State
    {
        #region Variables
        SpriteFont mainFont;
        BackGroundScroller bg;
        Player player;

        /// <summary>
        /// Passed to Sound.PlayRandomExplosion when a gherkin hits.
        /// </summary>
        Random rnd = new Random();

        BloodEngine bloodEng;

        //PERSON ENGINE VARIABLES
        EnemyFactory personFactory;

        //Booms
        ProjectileList projectileList;

        RecyclingList eggList;

        //Building Variables
        TimeSpan BuildingDelay;
        /// <summary>
        /// Accumulates frame time until it exceeds BuildingDelay, then a building is added and the
        /// timer restarts.
        /// </summary>
        TimeSpan BuildingTimer;
        /// <summary>
        /// HUD anchors are text centres; the matching offsets hold half the measured text size, so
        /// subtracting them centres the number.
        /// </summary>
        Vector2 scorePos;
        Vector2 timePos;
        Vector2 levelPos;

        Vector2 scoreOffset;
        Vector2 timeOffset;
        Vector2 levelOffset;

        int time;
        int score;
        int level;

        /// <summary>
        /// Toggled on each fresh press of Start; while set, nothing in the game world updates
        /// except the pigeon's descent.
        /// </summary>
        bool isPaused;
        Texture2D paused;
        /// <summary>
        /// All four channels are stepped together by 15 in Draw, fading the pause texture between
        /// transparent black and opaque white.
        /// </summary>
        Color pausedColor;

        Vector2 bloodlustPos;
        Vector2 centreOffset;

        //Fade in shiz.
        Texture2D tween;
        Texture2D background;
        /// <summary>
        /// Alpha of the full-screen overlay drawn last; 0 shows the game, 255 covers it.
        /// </summary>
        Color tweenColor;

        Rectangle screenRect;

        Texture2D pigeon;
        Texture2D pigeonLogo;

        Texture2D TheEnd;

        Texture2D BuyNow;

        Texture2D LifeUp;
        Texture2D LevelUp;
        /// <summary>
        /// The banners wait off screen to the left; a level-up moves them right by 2080 pixels and
        /// updates slide them back.
        /// </summary>
        Vector2 LifeUpPos;
        Vector2 LevelUpPos;

        /// <summary>
        /// Each dead update adds this to the player position, pushing the player left 2 pixels.
        /// </summary>
        Vector2 moveSpeed = new Vector2(-2, 0);

        Vector2 PigeonPos;
        /// <summary>
        /// Alpha serves both as the finale fade and as the trigger for the one-time nuke sound
        /// while it is still 0.
        /// </summary>
        Color PigeonColor;

        Vector2 bloodOffset = new Vector2(125, 125);
        int otherFrame;
        #endregion

        /// <summary>
        /// All setup happens in OnEntry rather than here.
        /// </summary>
        public MainGame(StateMachine machine, string identifier)
            : base(machine, identifier)
        {

        }

        #region OnEntry
        /// <summary>
        /// The player is created before the EnemyFactory and projectileList before it too, because
        /// the factory takes both.
        /// </summary>
        public override void OnEntry()
        {
            player = new Player(Content, spriteBatch);

            mainFont = Content.Load<SpriteFont>("mainText");
            paused = Content.Load<Texture2D>("misc/paused");
            tween = Content.Load<Texture2D>("misc/BlackBlock");
            background = Content.Load<Texture2D>("misc/OhNoesSign");

            TheEnd = Content.Load<Texture2D>("Bosses/pigeonexplode");

            BuyNow = Content.Load<Texture2D>("Misc/BuyNow");

            LevelUp = Content.Load<Texture2D>("Misc/LevelUp");
            LifeUp = Content.Load<Texture2D>("Misc/LifeUp");
            LevelUpPos = new Vector2(-800, 260);
            LifeUpPos = new Vector2(-400, 260);



            pigeon = Content.Load<Texture2D>("Bosses/ThermoNuclearPidgeon");
            PigeonPos = new Vector2(515, -500);
            // Alpha 0 makes the nuke sound play on the first draw where the pigeon is low enough.
            PigeonColor = new Color(255, 255, 255, 0);

            bg = new BackGroundScroller(Content);
            bloodEng = new BloodEngine(Content);
            projectileList = new ProjectileList();
            eggList = new RecyclingList(Content);

            // 250 ms between building spawns.
            BuildingDelay = new TimeSpan(0, 0, 0, 0, 250);
            BuildingTimer = new TimeSpan(0, 0, 0, 0, 0);

            //Person Factory
            personFactory = new EnemyFactory(bloodEng, Content, projectileList, spriteBatch, player);

            //Variable Init

            levelPos = new Vector2(778, 125);
            levelOffset = new Vector2();

            scorePos = new Vector2(510, 125);
            scoreOffset = new Vector2();

            timePos = new Vector2(642, 125);
            timeOffset = new Vector2();

            time = 0;
            score = 0;
            level = 0;

            bloodlustPos = new Vector2(0, 160);
            centreOffset = new Vector2(1280/2, 0);

            isPaused = false;
            pausedColor = new Color(0, 0, 0, 0);

            tweenColor = new Color(255, 255, 255, 255);

            screenRect = new Rectangle(0, 0, 1280, 720);



            // Read from the factory now, so the first draw already has correct values and centring
            // offsets.
            time = personFactory.TimeLeft();
            timeOffset = mainFont.MeasureString(time.ToString()) / 2;
            level = personFactory.GetLevel();
            levelOffset = mainFont.MeasureString(level.ToString()) / 2;
            scoreOffset = mainFont.MeasureString(score.ToString()) / 2;

            base.OnEntry();
        }
        #endregion

        #region Entering Exiting
        protected override void Entering(GameTime gameTime)
        {
            // No fade-in is run: the overlay is cleared at once and updating starts on the same
            // frame.
            tweenColor.A = 0;
            m_stateEnum = StateEnum.UPDATING;
        }

        protected override void Exiting(GameTime gameTime)
        {
            //Fade out.
            if (tweenColor.A != 255)
            {
                // Starting from the 0 set in Entering, 51 steps of 5 land exactly on 255, the
                // value this branch checks for.
                tweenColor.A += 5;
            }
            else
            {
                m_stateEnum = StateEnum.FINISHED;
            }
        }
        #endregion

        #region Updating
        protected override void Updating(GameTime gameTime)
        {
            

            // Collision and finale code reset this countdown with vibration; the rumble stops once
            // it falls below zero.
            Statics.TimeToShake -= gameTime.ElapsedGameTime;
            if (Statics.TimeToShake < TimeSpan.Zero)
            {
                GamePad.SetVibration(Statics.playerOne, 0f, 0f);
            }
            
            //If our life is less than 0 run the dead code, aka push him off to the left!
            if (player.Life >= 0)
            {
                UpdateAlive(gameTime);
            }
            else
            {
                // Only strictly negative life counts as dead; at exactly 0 the alive path still
                // runs.
                UpdateDead(gameTime);
                
            }

            base.Updating(gameTime);
        }

        /// <summary>
        /// No input or collisions are handled here; the world keeps scrolling and blood sprays from
        /// the player until it drifts past x = 250.
        /// </summary>
        protected void UpdateDead(GameTime gameTime)
        {
            player.Position += moveSpeed;

            bloodEng.Update();
            
            //Add 1 lot of blood
            bloodEng.AddBlood(player.Position + bloodOffset);

            SpawnBuildings(gameTime);
            bg.Update();

            if (player.Position.X < 250)
            {
                // The score is stored before the state change so the next state can read it.
                Statics.score = score;
                m_machine.ChangeState("GAMEOVER");
            }

        }

        protected void UpdateAlive(GameTime gameTime)
        {

            // In trial mode, reaching level 6 stops play and only the buy and back buttons work;
            // the full version always takes this branch.
            if (!Guide.IsTrialMode || level != 6)
            {
                // Captured before the factory update so a level change during this frame can be
                // detected below.
                int prevLevel = level;

                //Move pigeon into view.
                if (personFactory.GetLevel() > 12)
                {
                    // The pigeon falls 2 pixels per update from -500 to 400, which takes 450
                    // updates; this runs even while paused.
                    if (PigeonPos.Y < 400)
                        PigeonPos.Y += 2;
                }

                // Edge detection: comparing the new and old pad states makes one press toggle
                // once, not every frame the button is held.
                if (Statics.newState.IsButtonDown(Buttons.Start) && !Statics.oldState.IsButtonDown(Buttons.Start))
                {
                    isPaused = !isPaused;
                }

                // Back only leaves to the menu while paused.
                if (isPaused && Statics.newState.IsButtonDown(Buttons.Back) && !Statics.oldState.IsButtonDown(Buttons.Back))
                {
                    m_machine.ChangeState("MAIN_MENU");
                }

                if (!isPaused)
                {
                    SpawnBuildings(gameTime);

                    //Update Player
                    player.Update(gameTime);

                    //Update Blood
                    bloodEng.Update();

                    //Update Background
                    bg.Update();

                    //Update The People
                    personFactory.Update(gameTime);

                    //Get TimeLeft
                    time = personFactory.TimeLeft();

                    // Recomputed every update because the text width changes as the number of
                    // digits grows.
                    timeOffset = mainFont.MeasureString(time.ToString()) / 2;
                    level = personFactory.GetLevel();
                    levelOffset = mainFont.MeasureString(level.ToString()) / 2;
                    scoreOffset = mainFont.MeasureString(score.ToString()) / 2;

                    eggList.Update();




                    //Check For Collisions
                    CheckAllCollisions();


                    // The banners slide left 10 pixels per update, for example from 1280 back to
                    // -800 in 208 updates, and LifeUp stays 400 pixels to the right.
                    if (LevelUpPos.X > -800)
                    {
                        LevelUpPos.X -= 10;
                        LifeUpPos.X -= 10;
                    }

                    // Clamps Bloodlust to 600 after the player update and the collision gains.
                    if (player.Bloodlust > 600)
                    {
                        player.Bloodlust = 600;
                    }

                    if (prevLevel != level)
                    {
                        // Moves both banners right by the screen width plus 800, bringing them on
                        // screen so they can slide back.
                        LevelUpPos.X += 1280 + 800;
                        LifeUpPos.X += 1280 + 800;

                        player.Life += 50;
                    }
                }
            }
            else
            {

                if (Statics.newState.IsButtonDown(Buttons.A) && !Statics.oldState.IsButtonDown(Buttons.A))
                {
                    try
                    {
                        // If the marketplace call throws, the failure is recorded in
                        // Statics.cantbuy instead of being passed on.
                        Guide.ShowMarketplace(Statics.playerOne);
                    }
                    catch
                    {
                        Statics.cantbuy = true;
                    }
                }

                if (Statics.newState.IsButtonDown(Buttons.B) && !Statics.oldState.IsButtonDown(Buttons.B))
                {
                    m_machine.ChangeState("MAIN_MENU");
                }
            }
        }
        #endregion

        #region Drawing
        /// <summary>
        /// One Begin/End pair; later draws cover earlier ones, so the pause overlay, the buy screen
        /// and the fade overlay stay on top of the game.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            //Place Background
            spriteBatch.Begin();
            bg.DrawSky(spriteBatch);
            spriteBatch.Draw(background, screenRect, Color.White); 
            bg.DrawRoad(spriteBatch);
            bg.DrawBuildings(spriteBatch);

            //Draw Our Player For Him To Watch
            player.Draw();

            //Score Text
            spriteBatch.DrawString(mainFont, score.ToString(), scorePos - scoreOffset, Color.DarkRed);
            if (!personFactory.BossMode)
            {
                spriteBatch.DrawString(mainFont, time.ToString(), timePos - timeOffset, Color.DarkRed);
                spriteBatch.DrawString(mainFont, level.ToString(), levelPos - levelOffset, Color.DarkRed);
            }
            else
            {
                // In boss mode the time is hidden and "BOSS" takes the level slot; levelOffset is
                // overwritten here and restored at the next update.
                levelOffset = mainFont.MeasureString("BOSS") / 2;
                spriteBatch.DrawString(mainFont, "BOSS", levelPos - levelOffset, Color.DarkRed);
            }

            if (player.BloodLustText != null)
            {
                // 640 is half of the 1280-pixel screen, so the bloodlust image is centred
                // horizontally.
                bloodlustPos.X = 640 - player.BloodLustText.Width / 2;
                spriteBatch.Draw(player.BloodLustText, bloodlustPos, Color.White);
            }

            //Draw She Shites
            personFactory.Draw(spriteBatch);

            //Draw Boom!
            projectileList.Draw(spriteBatch);

            eggList.Draw(spriteBatch);

            spriteBatch.Draw(LevelUp, LevelUpPos, Color.White);
            spriteBatch.Draw(LifeUp, LifeUpPos, Color.White);

            if (personFactory.GetLevel() > 12)
            {
                spriteBatch.Draw(pigeon, PigeonPos, Color.White);
            }


            // The pigeon stops at Y 400, so this holds from the frame it gets within 5 pixels of
            // that stop.
            if (PigeonPos.Y >= 395)
            {
                if (PigeonColor.A == 0)
                {
                    Sound.Play("Nuke");
                }
                // Alpha rises by 5 per draw, reaching 255 after 51 draws; vibration is re-armed
                // for 500 ms on every one of those draws.
                if (PigeonColor.A < 255)
                    PigeonColor.A += 5;

                spriteBatch.Draw(TheEnd, Vector2.Zero, PigeonColor);

                Statics.TimeToShake = new TimeSpan(0, 0, 0, 0, 500);
                GamePad.SetVibration(Statics.playerOne, 1f, 1f);

                if (PigeonColor.A >= 255)
                {
                    Statics.score = score;
                    // The state changes once the explosion image is fully opaque, after the score
                    // is saved.
                    m_machine.ChangeState("FINISHED");
                }
            }

            //Draw Blood
            bloodEng.Draw(spriteBatch);


            //Darken on pause.
            if (isPaused)
            {
                //Fade in.
                if (pausedColor.A < 255)
                {
                    // 15 x 17 = 255, so the pause fade-in ends exactly at full opacity and
                    // fade-out steps back to 0 in 17 draws.
                    pausedColor.A += 15;
                    pausedColor.R += 15;
                    pausedColor.G += 15;
                    pausedColor.B += 15;
                }
            }
            else if (pausedColor.A != 0)
            {
                pausedColor.A -= 15;
                pausedColor.R -= 15;
                pausedColor.G -= 15;
                pausedColor.B -= 15;
            }

            spriteBatch.Draw(paused, Vector2.Zero, pausedColor);

            // Same condition as the trial gate in UpdateAlive, so the buy screen shows exactly
            // while play is halted.
            if (Guide.IsTrialMode && level == 6)
            {
                spriteBatch.Draw(BuyNow, screenRect, Color.White);
            }

            //Fade in/out.
            spriteBatch.Draw(tween, screenRect, tweenColor);

            spriteBatch.End();
        }
        #endregion

        #region Methods

        #region CollisionOMagick
        /// <summary>
        /// Order: tractor, boss contact, enemy contact, lasers, gherkins, then the projectile
        /// update and its damage. When player.BloodNum is 2, every damage step is skipped, but
        /// scoring still happens.
        /// </summary>
        private void CheckAllCollisions()
        {
            //Tractor trying to backstab me!
            personFactory.CheckTractorCollision(player.GetTractorRect());

            
            if (personFactory.BossMode && player.BloodNum != 2 && personFactory.CheckBossCollision(player.CollisionRect, player.CollisionData, true))
            {
                // Boss contact costs 1 life for every frame the player overlaps the boss.
                player.Life-=1;
                Statics.TimeToShake = new TimeSpan(0, 0, 0, 0, 750);
                GamePad.SetVibration(Statics.playerOne, 0.5f, 0.5f);
            }

            if (personFactory.CheckCollision(player.CollisionRect, player.CollisionData, true)) 
                {
                    if (player.BloodNum != 2)
                    {
                        int damageDealt = personFactory.GetCollisionDamage();
                        // Only damage above 1 is applied, so a value of 1 costs nothing.
                        if (damageDealt > 1)
                        {
                            player.Life -= damageDealt;
                            Statics.TimeToShake = new TimeSpan(0, 0, 0, 0, 750);
                            GamePad.SetVibration(Statics.playerOne, 0.5f, 0.5f);
                        }
                    }
                    // Every frame of contact with an enemy adds 1 to the score and 2 to bloodlust,
                    // even when no damage is applied.
                    score++;
                    player.Bloodlust += 2;
                }

            //Check Lasers for Collisions
            foreach (ChickenLaser laser in player.LaserList)
            {
                if (personFactory.CheckCollision(laser.BoundingRect, laser.CollisionData, false))
                {
                    score++;
                    // Life 0 uses up the laser; the enemy and boss checks are separate, so one
                    // laser can score twice in a frame.
                    laser.Life = 0;
                }
                if (personFactory.BossMode && personFactory.CheckBossCollision(laser.BoundingRect, laser.CollisionData, false))
                {
                    score++;
                    laser.Life = 0;
                }
            }


            foreach (ChickenLaser laser in player.GherkinList)
            {
                if (personFactory.CheckCollision(laser.BoundingRect, laser.CollisionData, false))
                {
                    // Gherkins behave like lasers but also spawn an explosion at the gherkin's
                    // position and play a random explosion sound.
                    personFactory.Explosions.AddExplosion(laser.Position);

                    score++;
                    Sound.PlayRandomExplosion(rnd);
                    laser.Life = 0;
                }
                if (personFactory.BossMode && personFactory.CheckBossCollision(laser.BoundingRect, laser.CollisionData, false))
                {
                    personFactory.Explosions.AddExplosion(laser.Position);

                    score++;
                    Sound.PlayRandomExplosion(rnd);
                    laser.Life = 0;
                }
            }

            //Check For Person Collision and update Booms
            projectileList.Update();
            if (player.BloodNum != 2)
            {
                // Damage is summed over every overlapping projectile, for example two projectiles
                // worth 3 each deal 6 at once.
                int damageDealt = projectileList.CollisionDamage(player.CollisionRect, player.CollisionData);
                if (damageDealt > 1)
                {
                    GamePad.SetVibration(Statics.playerOne, 0.5f, 0.5f);
                    Statics.TimeToShake = new TimeSpan(0, 0, 0, 0, 750);
                    player.Life -= damageDealt;
                }
            }

            
        }
        #endregion

        #region Spawn Buildings
        /// <summary>
        /// Shared by the alive and dead paths; at most one building is added per call, and
        /// resetting to zero drops any overshoot past 250 ms.
        /// </summary>
        private void SpawnBuildings(GameTime gameTime)
        {
            //Place A New Random Building
            BuildingTimer += gameTime.ElapsedGameTime;

            if (BuildingTimer > BuildingDelay)
            {
                bg.AddBuilding();
                BuildingTimer = TimeSpan.Zero;
            }

        }
        #endregion

        #endregion

    }
}
