/*
 * Builds the title menu's buttons, plays looping music and shows the high score. A black overlay
 * fades out on entry and back in on exit. Buttons are added before base.OnEntry, because Menu
 * computes their layout from the list there. OnEntry, Entering and Update each retry Statics
 * device setup and then loading, each only while its flag is unset, so either can complete on a
 * later frame once a player is selected.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;

namespace OhNoes
{
    class MainMenu : Menu
    {
        private Vector2 scorePos = new Vector2(1100, 110);
        private Texture2D tween;
        private Color tweenColor;
        private Rectangle screenRect;
        private SpriteFont font;
        private Song mainMusic;

        public MainMenu(StateMachine machine, String identifier, String background)
            : base(machine, identifier, background)
        {

        }

        public override void OnEntry()
        {
            mainMusic = Content.Load<Song>("Music/IronHorse");
           
            tween = Content.Load<Texture2D>("misc/blackBlock");
            // Fully opaque at first, so the overlay covers the screen until Entering fades it.
            tweenColor = new Color(255, 255, 255, 255);

            screenRect = new Rectangle(0, 0, 1280, 720);

            m_buttons.Add(new MenuButton("Menus/btnStartA", "Menus/btnStartB", "MAIN_GAME", this.Content));
            m_buttons.Add(new MenuButton("Menus/btnHelpA", "Menus/btnHelpB", "HELP", this.Content));
            // The Buy button appears only in trial mode and is given no target state; Menu treats
            // a null Target as a request to open the marketplace.
            if (Guide.IsTrialMode)
            {
                m_buttons.Add(new BuyButton("Menus/btnBuyA", "Menus/btnBuyB", this.Content));
            }
            m_buttons.Add(new MenuButton("Menus/btnExitA", "Menus/btnExitB", "EXIT", this.Content));

            m_buttons[0].IsActive = true;
            m_selection = 0;
            font = Content.Load<SpriteFont>("scoreText");
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(mainMusic);

            if (!Statics.deviceInitialised && Statics.playerOneSelected)
            {
                Statics.InitDevice();
            }
            if (!Statics.gameLoaded && Statics.deviceInitialised)
            {
                Statics.InitLoad();
            }

            base.OnEntry();
        }

        protected override void Entering(GameTime gameTime)
        {
            if (!Statics.deviceInitialised && Statics.playerOneSelected)
            {
                Statics.InitDevice();
               
            }
            if (!Statics.gameLoaded && Statics.deviceInitialised)
            {
               Statics.InitLoad();
            }

            // Alpha is a byte lowered by 5 per update, so 255 reaches exactly 0 after 51 updates;
            // a step that does not divide 255 would skip past 0 and wrap around.
            if (tweenColor.A != 0)
            {
                tweenColor.A -= 5;
            }
            else
            {
                m_stateEnum = StateEnum.UPDATING;
            }
        }

        protected override void Exiting(GameTime gameTime)
        {
            // Mirror of Entering: 51 updates of +5 take alpha from 0 back to 255 before the state
            // reports FINISHED.
            if (tweenColor.A != 255)
            {
                tweenColor.A += 5;
            }
            else
            {
                m_stateEnum = StateEnum.FINISHED;
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (!Statics.deviceInitialised && Statics.playerOneSelected)
            {
                Statics.InitDevice();

            }
            if (!Statics.gameLoaded && Statics.deviceInitialised)
            {
                Statics.InitLoad();
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            spriteBatch.Begin();

            // Subtracting half the measured size centres the score text on (1100, 110).
            spriteBatch.DrawString(font, Statics.highscore.ToString(), scorePos - font.MeasureString(Statics.highscore.ToString()) / 2, Color.DarkRed);

            // Drawn last and full-screen, so the overlay covers the background, buttons and score
            // while it fades.
            spriteBatch.Draw(tween, screenRect, tweenColor);
            spriteBatch.End();
        }
    }
}
