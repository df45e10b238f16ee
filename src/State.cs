// I Exist to make your life easier
// - For further details see Readme.txt

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace OhNoes
{
    /// <summary>
    /// Each screen moves through ENTER, ENTERING, UPDATING, EXITING and FINISHED.
    /// StateMachine.ChangeState sets EXITING from outside, and StateMachine.Update calls OnExit and
    /// the next state's OnEntry once FINISHED is reached. StateMachine.Draw skips states that are
    /// in ENTER or FINISHED.
    /// </summary>
    class State
    {
        protected StateMachine m_machine;
        protected string m_identifier;
        protected StateEnum m_stateEnum;

        #region StateMachine Properties
        protected SpriteBatch spriteBatch;
        protected ContentManager Content;
        protected GraphicsDevice graphicsDevice;
        #endregion

        //  -- PROPERTIES
        #region Accessors
        #region Read Only
        public string GetID
        {
            get { return m_identifier; }
        }
        #endregion
        #region Read Write
        public StateEnum Status
        {
            get { return m_stateEnum; }
            set { m_stateEnum = value; }
        }
        #endregion
        #endregion

        public State(StateMachine machine, string identifier)
        {
            m_machine = machine;
            // Caches the machine's shared SpriteBatch, ContentManager and GraphicsDevice, so the
            // machine must hold them before any state is built.
            spriteBatch = machine.Sprite;
            Content = machine.Content;
            graphicsDevice = machine.Graphics;
            m_identifier = identifier;
            m_stateEnum = StateEnum.ENTER;
        }

        public virtual void OnEntry()
        {
            // Subclasses that override OnEntry must call this, or the status stays ENTER and
            // Update does nothing for that state; it also stops player one's rumble.
            GamePad.SetVibration(Statics.playerOne, 0f, 0f);
            m_stateEnum = StateEnum.ENTERING;
        }

        /// <summary>
        /// Returning to ENTER lets the same instance be entered again later through OnEntry.
        /// </summary>
        public virtual void OnExit()
        {
            // Reset enumeration
            m_stateEnum = StateEnum.ENTER;
        }

        protected virtual void Entering(GameTime gameTime)
        {
            // The default has no transition effect and moves to UPDATING on the first update.
            m_stateEnum = StateEnum.UPDATING;
        }
        protected virtual void Updating(GameTime gameTime)
        {

        }
        protected virtual void Exiting(GameTime gameTime)
        {
            m_stateEnum = StateEnum.FINISHED;
        }

        public virtual void Update(GameTime gameTime)
        {
            switch (m_stateEnum)
            {
                case StateEnum.ENTERING:
                    Entering(gameTime);
                    break;
                case StateEnum.UPDATING:
                    Updating(gameTime);
                    break;
                case StateEnum.EXITING:
                    Exiting(gameTime);
                    break;
                case StateEnum.FINISHED:
                // ENTER and FINISHED do nothing here; FINISHED is left for StateMachine.Update to
                // act on after this call returns.
                default:
                    break;
            }
        }

        public virtual void Draw(GameTime gameTime) { }
    }
}
