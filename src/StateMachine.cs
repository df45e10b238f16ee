// I Exist to make your life easier
// - For further details see Readme.txt

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace OhNoes
{
    /// <summary>
    /// StateMachineManager 
    /// Used to manage different GameStates, makes it easier to separate Updates and Draws
    /// Has a State Enumerator for this purpose
    /// </summary>
    /// ---------
    /// Benefits:
    /// ---------
    /// => because each state is changed when a call of 'Change' is made,
    ///    you can always rely on StateMachine returning the State you're in
    ///    State -> ReturnState(gameTime); = Gets curState from StateMachine
    /// 
    /// => Allows for easy management of States, Content does not Unload at change times
    ///    which implies that there should not be slowdown when changing states, provided
    ///    atypical amounts of code in each OnEntry() etc.
    class StateMachine
    {
        private List<State> m_states;
        private State m_currentState;
        private State m_nextState;
        private Game1 m_Game;

        private ContentManager m_content;
        private SpriteBatch m_spriteBatch;
        private GraphicsDevice m_graphicsDevice;

        #region StateMachine Properties
        public Game1 Game { get { return m_Game; } }
        public ContentManager Content { get { return m_content; } }
        public SpriteBatch Sprite { get { return m_spriteBatch; } }
        public GraphicsDevice Graphics { get { return m_graphicsDevice; } }
        #endregion

        public StateMachine(Game1 game, ContentManager content, SpriteBatch spritebatch, 
            GraphicsDevice graphicsDevice)
        {
            m_Game = game;
            m_content = content;
            m_spriteBatch = spritebatch;
            m_graphicsDevice = graphicsDevice;
            m_states = new List<State>();
        }

        // Add A State to the list of states
        public void AddState(State state) { m_states.Add(state); }

        // Set the curState
        public void SetState(string stateID)
        {
            // Every match runs OnEntry, and with duplicate IDs the last match stays current. An
            // unknown ID leaves the current state unchanged.
            foreach (State Current in m_states)
            {
                if (Current.GetID == stateID) // Check if GetID is same as string, set current state of statemachine to found current
                {
                    m_currentState = Current;
                    m_currentState.OnEntry();
                }
            }
        }

        // Change Curstate of StateMachine
        public void ChangeState(string stateID)
        {
            // An unknown ID does nothing. The switch is deferred: the current state only starts
            // exiting here, and Update swaps states once it reports FINISHED.
            foreach (State Current in m_states)
            {
                if (Current.GetID == stateID)
                {
                    m_nextState = Current;
                    // Requires SetState to have run first, since m_currentState is null until
                    // then.
                    m_currentState.Status = StateEnum.EXITING;
                }
            }
        }


        //  =============== UPDATE & DRAW ===============
        public void Update(GameTime gameTime)
        {
            m_currentState.Update(gameTime);

            if (m_currentState.Status == StateEnum.FINISHED)
            {
                // Exit must come before entry. When the next state is the same object, OnExit
                // resets it to ENTER and OnEntry then leaves it in ENTERING, so it is re-entered.
                m_currentState.OnExit();
                m_nextState.OnEntry();
                m_currentState = m_nextState;
                m_nextState = null;
            }
        }
        public void Draw(GameTime gameTime)
        {
            // States in ENTER or FINISHED are skipped, so a state is drawn only between OnEntry
            // and the end of its exit.
            if (m_currentState.Status != StateEnum.ENTER &&  // Check we're not in ENTER || FINISHED
                m_currentState.Status != StateEnum.FINISHED)
            {
                m_currentState.Draw(gameTime);
            }
        }
    }
}
