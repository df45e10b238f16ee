// Starts the real Game1 with a virtual controller (the stand-in for an Xbox 360 pad) and
// drives it from standard input, one command a line (a tap holds the button, then the release,
// for half a second each, since MonoGame reads the pad once per drawn frame):
//   tap A | press RT | release RT | stick left 1 0 | wait 500 | signout
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace OhNoes
{
    static class Launcher
    {
        #region Attributes
        static readonly Dictionary<string, Buttons> s_names = new Dictionary<string, Buttons>(StringComparer.OrdinalIgnoreCase)
        {
            { "LT", Buttons.LeftTrigger }, { "RT", Buttons.RightTrigger },
            { "LB", Buttons.LeftShoulder }, { "RB", Buttons.RightShoulder },
            { "Up", Buttons.DPadUp }, { "Down", Buttons.DPadDown },
            { "Left", Buttons.DPadLeft }, { "Right", Buttons.DPadRight }
        };

        // work that must run on the game's own thread, between two updates
        static readonly ConcurrentQueue<Action> s_onGameThread = new ConcurrentQueue<Action>();
        #endregion

        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                VirtualGamePad pad = new VirtualGamePad();
                game.Components.Add(new GameThreadRunner(game));
                Thread reader = new Thread(() => ReadCommands(pad));
                reader.IsBackground = true;
                reader.Start();
                game.Run();
            }
        }

        static void ReadCommands(VirtualGamePad pad)
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                try
                {
                    Run(pad, words);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("cannot run '" + line + "': " + e.Message);
                }
            }
        }

        static void Run(VirtualGamePad pad, string[] words)
        {
            switch (words[0].ToLowerInvariant())
            {
                case "tap":
                    pad.Press(ParseButton(words[1]));
                    Thread.Sleep(500);
                    pad.Release(ParseButton(words[1]));
                    Thread.Sleep(500);
                    break;
                case "press":
                    pad.Press(ParseButton(words[1]));
                    break;
                case "release":
                    pad.Release(ParseButton(words[1]));
                    break;
                case "stick":
                    pad.SetStick(words[1].ToLowerInvariant() == "right",
                        float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
                    break;
                case "wait":
                    Thread.Sleep(int.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "signout":
                    s_onGameThread.Enqueue(() => SignedInGamer.SimulateSignOut(PlayerIndex.One));
                    break;
                default:
                    throw new ArgumentException("unknown command");
            }
        }

        static Buttons ParseButton(string name)
        {
            Buttons button;
            return s_names.TryGetValue(name, out button) ? button : (Buttons)Enum.Parse(typeof(Buttons), name, true);
        }

        class GameThreadRunner : GameComponent
        {
            public GameThreadRunner(Game game)
                : base(game)
            {
            }

            public override void Update(GameTime gameTime)
            {
                Action action;
                while (s_onGameThread.TryDequeue(out action))
                {
                    action();
                }
            }
        }
    }
}
