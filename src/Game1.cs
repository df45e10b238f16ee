using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace OhNoes
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        StateMachine stateMachine;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            // Finished and GameOver hard-code 1280x720 for their full-screen rect. Changing this
            // size means changing them too.
            graphics.PreferredBackBufferWidth = 1280; //480p, 854x480, HD = 1280x720
            graphics.PreferredBackBufferHeight = 720; //HD: 1280x720

            graphics.ApplyChanges();

            // Enemies move, bob and fade by fixed amounts per update, so game speed is tied to the
            // fixed step rate, 60 per second by default.
            this.IsFixedTimeStep = true;

            //Gamer Services
            Components.Add(new GamerServicesComponent(this));

            //content folder in solution explorer
            Content.RootDirectory = "Content";

        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Add an event handler to be called when the current gamer signs out.
            SignedInGamer.SignedOut +=
                new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

            // Add an event handler to be called when a gamer signs in to
            // the dashboard on a Live enabled device
            SignedInGamer.SignedIn +=
                new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            
            // Every state draws through this one SpriteBatch and GraphicsDevice.
            stateMachine = new StateMachine(this, this.Content, spriteBatch, this.GraphicsDevice);

            //add game states
            stateMachine.AddState(new SplashScreen(stateMachine, "SPLASH"));
            // These identifiers must match the strings passed to SetState and ChangeState, such as
            // "MAIN_MENU".
            stateMachine.AddState(new MainMenu(stateMachine, "MAIN_MENU", "Menus/OhNoesMainMenu"));
            stateMachine.AddState(new MainGame(stateMachine, "MAIN_GAME"));
            stateMachine.AddState(new HelpScreen(stateMachine, "HELP"));
            stateMachine.AddState(new ExitState(stateMachine, "EXIT"));
            stateMachine.AddState(new Finished(stateMachine, "FINISHED"));
            stateMachine.AddState(new GameOver(stateMachine, "GAMEOVER"));
            stateMachine.AddState(new OurGames(stateMachine, "OURGAMES"));
            // Sound is set up before SetState starts the splash state.
            Sound.Initialize(Content);
            stateMachine.SetState("SPLASH"); // players start off by default NOTE: start this from the splash screen/main menu

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// game-specific content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {

            // Input and all state updates pause while the Guide overlay is visible.
            if (!Guide.IsVisible)
            {
                // newState is read before the state machine runs and copied to oldState after.
                // That lets states compare this update's buttons with the previous update's.
                Statics.newState = GamePad.GetState(Statics.playerOne);
                //step through the state machine
                stateMachine.Update(gameTime);
                Statics.oldState = Statics.newState;
            }


            // Checked every update, so the message keeps coming back until cantbuy is cleared.
            if (Guide.IsTrialMode && Statics.cantbuy)
            {
                int? choice = MessageBox.ShowMessageBox("Sorry", "You need to be signed in with an Xbox live account with no restrictions to purchase this content. If you have a full live account please sign into it and try again", new String[] { "Ok" }, 0, MessageBoxIcon.None);
                // A result of 0 or -1 clears cantbuy. Any other result leaves it set.
                if (choice == 0 || choice == -1) Statics.cantbuy = false;

            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the screen
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clears to gray before the state machine draws, so any area a state leaves undrawn
            // shows gray.
            GraphicsDevice.Clear(Color.Gray);  

            stateMachine.Draw(gameTime);

            base.Draw(gameTime);
        }




        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // Only player one signing out matters. The selection and storage device state are
            // dropped, and the game returns to the main menu.
            if (e.Gamer.PlayerIndex == Statics.playerOne)
            {
                Statics.playerOneSelected = false;
                Statics.device = null;
                Statics.deviceInitialised = false;
                Statics.gameLoaded = false;
                stateMachine.ChangeState("MAIN_MENU");
            }
        }

        void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
        }
    }
}
