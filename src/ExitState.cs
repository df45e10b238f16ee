/*
 * Closes the game as soon as the state machine enters this state.
 */
using System;
using Microsoft.Xna.Framework;

namespace OhNoes
{
    class ExitState : State
    {
        public ExitState(StateMachine machine, String identifier) : base(machine, identifier)
        {

        }

        public override void OnEntry()
        {
            m_machine.Game.Exit();
        }
    }
}
