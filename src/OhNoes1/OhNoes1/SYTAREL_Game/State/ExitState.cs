using System;
using Microsoft.Xna.Framework;

namespace OhNoes
{
    class ExitState : SYTAREL_State
    {
        public ExitState(SYTAREL_StateMachine machine, String identifier) : base(machine, identifier)
        {

        }

        public override void OnEntry()
        {
            m_machine.Game.Exit();
        }
    }
}
