/*
 * Game-over screen state that shows the final score over a background, fading in from and out to
 * black using a full-screen black block whose alpha steps by 5 per frame. A new press of A sends
 * the state machine to MAIN_MENU and, if the score beats the high score, stores it and saves.
 * OnEntry loads the assets and clears the player-selected flag, which SplashScreen checks.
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
    class GameOver : State
    {
        

        public GameOver(StateMachine machine, string identifier)
            : base(machine, identifier)
        {

        }

        Texture2D tween;
        Color tweenColor;

        Rectangle screenRect;

        Vector2 midscreen;
        SpriteFont font;

        Texture2D bg;

        public override void OnEntry()
        {
            Statics.playerOneSelected = false;
            tween = Content.Load<Texture2D>("misc/blackBlock");
            tweenColor = new Color(255, 255, 255, 255);
            screenRect = new Rectangle(0, 0, 1280, 720);

            bg = Content.Load<Texture2D>("misc/gameover");

            font = Content.Load<SpriteFont>("bigscore");
            midscreen = new Vector2(graphicsDevice.Viewport.Width / 2, graphicsDevice.Viewport.Height / 2);
            base.OnEntry();
        }

        protected override void Entering(GameTime gameTime)
        {

            // Alpha starts at 255 and drops by 5; 255 divides by 5, so it lands exactly on 0 after
            // 51 frames and the != test ends the fade.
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
            if (tweenColor.A != 255)
            {
                tweenColor.A += 5;
            }
            else
            {
                m_stateEnum = StateEnum.FINISHED;
            }
        }

        protected override void Updating(GameTime gameTime)
        {
            // Only a fresh press counts: A down in the current state and up in the previous one,
            // so a button held from gameplay does not skip the screen.
            if (Statics.newState.IsButtonDown(Buttons.A) && Statics.oldState.IsButtonDown(Buttons.A) == false)
            {
                m_machine.ChangeState("MAIN_MENU");
                if (Statics.score > Statics.highscore)
                {
                    Statics.highscore = Statics.score;
                    Statics.DoSaveGame();
                }

            }
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(bg, Vector2.Zero, Color.White);
            // Centres the score by shifting the screen midpoint back by half the measured text
            // size.
            spriteBatch.DrawString(font, Statics.score.ToString(), midscreen - (font.MeasureString(Statics.score.ToString()) / 2), Color.DarkRed);
            // The black overlay is drawn last so it covers everything during the fades.
            spriteBatch.Draw(tween, screenRect, tweenColor);
            spriteBatch.End();
            base.Draw(gameTime);
        }

    }
}
