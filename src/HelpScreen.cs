/*
 * Help screen state that pages through five help images laid over a shared background, with the
 * same black-overlay fade in and out as the other screens. Each new press of A moves to the next
 * page, and a press on the last page returns to MAIN_MENU.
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
    class HelpScreen : State
    {
        public HelpScreen(StateMachine machine, string identifier)
            : base(machine, identifier)
        {

        }

        Texture2D tween;
        Color tweenColor;

        Rectangle screenRect;

        Texture2D[] helpTexture;
        int helpNum;

        public override void OnEntry()
        {
            tween = Content.Load<Texture2D>("misc/blackBlock");
            tweenColor = new Color(255, 255, 255, 255);
            screenRect = new Rectangle(0, 0, 1280, 720);

            // Index 0 is the shared backdrop; 1 to 5 are the pages that helpNum selects.
            helpTexture = new Texture2D[6];
            helpTexture[0] = Content.Load<Texture2D>("help/helpBG");
            helpTexture[1] = Content.Load<Texture2D>("help/helpscreen1");
            helpTexture[2] = Content.Load<Texture2D>("help/helpscreen2");
            helpTexture[3] = Content.Load<Texture2D>("help/helpscreen3");
            helpTexture[4] = Content.Load<Texture2D>("help/helpscreen4");
            helpTexture[5] = Content.Load<Texture2D>("help/helpscreen5");
            // Starts at the first page, not the backdrop at index 0.
            helpNum = 1;
            base.OnEntry();
        }

        protected override void Entering(GameTime gameTime)
        {

            // Fades in by lowering the overlay alpha 5 per frame until it is exactly 0.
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
            // Fades out by raising alpha back to exactly 255, then reports the state as finished.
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
            if (Statics.newState.IsButtonDown(Buttons.A) && Statics.oldState.IsButtonDown(Buttons.A) == false)
            {
                // Page 5 is the last; a press there leaves instead of moving helpNum past the end
                // of helpTexture.
                if (helpNum < 5)
                {
                    helpNum++;
                }
                else
                {
                    m_machine.ChangeState("MAIN_MENU");
                }

            }

        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(helpTexture[0], Vector2.Zero, Color.White);
            // The current page is drawn over the backdrop, and the fade overlay goes over both.
            spriteBatch.Draw(helpTexture[helpNum], Vector2.Zero, Color.White);
            spriteBatch.Draw(tween, screenRect, tweenColor);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }

}
