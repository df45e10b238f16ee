using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

// Only one Game1 may run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OhNoes.Tests
{
    /// <summary>
    /// One Game1 for the whole test run, running its own loop on a thread of its own with the
    /// virtual pad attached. Tests run their bodies on the game's thread, between two updates.
    /// </summary>
    static class TestGame
    {
        #region Attributes
        static readonly ConcurrentQueue<Action> s_work = new ConcurrentQueue<Action>();
        static readonly ManualResetEventSlim s_started = new ManualResetEventSlim();
        static Game1 s_game;
        static Exception s_failure;

        /// <summary>
        /// The process id keeps the saves of two test runs going at once apart.
        /// </summary>
        public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "ohnoes-tests-" + Environment.ProcessId);
        static VirtualGamePad s_pad;
        static string s_firstState;
        /// <summary>
        /// Each step is one 60th of a second: 10,000,000 / 60 gives 166,666 ticks elapsed, and
        /// total time stays zero.
        /// </summary>
        public static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60));
        #endregion

        static void EnsureStarted()
        {
            // Only the first caller starts the game. Any others wait inside the lock until it has
            // started or two minutes have passed.
            lock (s_work)
            {
                if (s_game == null)
                {
                    // keep the tests' saves apart from the user's own
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveFolder);
                    Thread thread = new Thread(RunGame);
                    thread.IsBackground = true;
                    thread.Start();
                    s_started.Wait(TimeSpan.FromMinutes(2));
                }
            }
            // This covers both a timeout and a failure while constructing or running Game1.
            if (!s_started.IsSet || s_failure != null)
            {
                throw new InvalidOperationException("Game1 did not start", s_failure);
            }
        }

        static void RunGame()
        {
            try
            {
                s_game = new Game1();
                s_pad = new VirtualGamePad();
                s_game.Components.Add(new Driver(s_game));
                s_game.Run();
            }
            catch (Exception e)
            {
                s_failure = e;
                // Setting this here lets EnsureStarted stop waiting at once instead of after two
                // minutes.
                s_started.Set();
            }
        }

        class Driver : GameComponent
        {
            public Driver(Game game)
                : base(game)
            {
            }

            public override void Update(GameTime gameTime)
            {
                // The first update comes after LoadContent. So the state is recorded, and the
                // start signalled, only once content is loaded and before any queued work can
                // change the state.
                if (s_firstState == null)
                {
                    s_firstState = State.GetID;
                    s_started.Set();
                }
                Action action;
                // All queued bodies run within this one update, in the order they were queued.
                while (s_work.TryDequeue(out action))
                {
                    action();
                }
            }
        }

        /// <summary>
        /// Runs the body on the game's thread between two of its updates, and waits for it.
        /// </summary>
        public static T Run<T>(Func<T> body)
        {
            EnsureStarted();
            T result = default(T);
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                s_work.Enqueue(() =>
                {
                    // A body's exception is carried back to the test thread instead of ending the
                    // game's loop.
                    try { result = body(); }
                    catch (Exception e) { failure = e; }
                    done.Set();
                });
                // If no update drains the queue within two minutes, the test fails here.
                Assert.True(done.Wait(TimeSpan.FromMinutes(2)), "the game's loop stopped");
            }
            if (failure != null)
            {
                throw new Exception("failed on the game's thread", failure);
            }
            return result;
        }

        public static void Run(Action body)
        {
            Run(() => { body(); return 0; });
        }

        /// <summary>
        /// Waits, while the game's own loop runs, until the condition holds.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                // Each check runs on the game's thread, and the sleep lets the loop run updates
                // between checks.
                if (Run(condition))
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }

        #region Game's own parts
        public static VirtualGamePad VirtualPad
        {
            get { EnsureStarted(); return s_pad; }
        }

        public static string FirstState
        {
            get { EnsureStarted(); return s_firstState; }
        }

        public static Game1 Game
        {
            get { return s_game; }
        }

        public static StateMachine Machine
        {
            get { return (StateMachine)Field(s_game, "stateMachine"); }
        }

        public static State State
        {
            get { return (State)Field(Machine, "m_currentState"); }
        }

        public static State Screen(string id)
        {
            return ((System.Collections.Generic.List<State>)Field(Machine, "m_states")).Find(s => s.GetID == id);
        }

        /// <summary>
        /// The name must match a private instance field of the owner's type, or GetField gives null
        /// and this throws.
        /// </summary>
        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
        }
        #endregion

        #region Stepping
        public static GamePadState Pad(params Buttons[] buttons)
        {
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, buttons);
        }

        /// <summary>
        /// One step of the state machine with this pad, as Game1.Update takes it (on the game's thread).
        /// </summary>
        public static void Step(GamePadState pad, GamePadState old)
        {
            Step(pad, old, Frame);
        }

        public static void Step(GamePadState pad, GamePadState old, GameTime gameTime)
        {
            Statics.newState = pad;
            Machine.Update(gameTime);
            Statics.oldState = old;
        }

        /// <summary>
        /// A press: one step with the buttons down, then one with them up.
        /// </summary>
        public static void Press(params Buttons[] buttons)
        {
            // Passing the buttons as old as well means the second step's update sees oldState with
            // them down and newState with them up.
            Step(Pad(buttons), Pad(buttons));
            Step(Pad(), Pad());
        }

        /// <summary>
        /// Steps with the pad released until the screen is the one named and it takes input.
        /// </summary>
        public static void StepUntil(string id)
        {
            // This stops after at most 500 steps, so the asserts below then report the screen
            // actually reached.
            for (int i = 0; i < 500 && !(State.GetID == id && State.Status == StateEnum.UPDATING); i++)
            {
                Step(Pad(), Pad());
            }
            Assert.Equal(id, State.GetID);
            Assert.Equal(StateEnum.UPDATING, State.Status);
        }

        /// <summary>
        /// Enters the screen named afresh, leaving whatever screen an earlier test left.
        /// </summary>
        public static void GoTo(string id)
        {
            Machine.ChangeState(id);
            StepUntil(id);
        }
        #endregion
    }
}
