/*
 * Drives the menu screens through TestGame, either with pad states made per step by TestGame.Pad
 * or, on the start screen, with a real VirtualGamePad that MonoGame reads while the test polls
 * with WaitFor. Private fields such as the menu selection, the button list and the help page are
 * read by reflection. Several tests put shared static state back in finally blocks: trial mode,
 * the console writer and playerOne. NewStartOfTheProgram makes the next main menu act as the first
 * after launch. One test starts the launcher as its own process and scripts it on standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace OhNoes.Tests
{
    public class MenuTests
    {
        static int Selection()
        {
            return (int)TestGame.Field(TestGame.State, "m_selection");
        }

        [Fact]
        public void StartOnAnyPadChoosesPlayerOneAndTheMenuFadesInWithMusic()
        {
            TestGame.Run(() => TestGame.GoTo("SPLASH"));
            // The second pad is created on the game's thread, after the Game constructor has set
            // up SDL, and the test expects MonoGame to read it as PlayerIndex.Two.
            VirtualGamePad second = TestGame.Run(() => new VirtualGamePad());
            // Music is stopped first, so a Playing state afterwards shows that the menu started
            // it.
            TestGame.Run(() => MediaPlayer.Stop());
            // Start stays held while WaitFor polls outside TestGame.Run, first for the main menu
            // and then for its fade-in to reach UPDATING.
            second.Press(Buttons.Start);
            try
            {
                Assert.True(TestGame.WaitFor(() => TestGame.State.GetID == "MAIN_MENU", 60), "the main menu never came");
                Assert.Equal(PlayerIndex.Two, Statics.playerOne);
                Assert.True(TestGame.WaitFor(() => TestGame.State.Status == StateEnum.UPDATING, 60), "the menu never faded in");
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
            }
            finally
            {
                // The pad is released and playerOne is set back to One even if an assertion fails.
                second.Release(Buttons.Start);
                Statics.playerOne = PlayerIndex.One;
            }
        }

        [Fact]
        public void DPadWrapsRoundTheMenuAndAOrYOpensTheScreens()
        {
            TestGame.Run(() =>
            {
                TestGame.GoTo("MAIN_MENU");
                Assert.Equal(0, Selection());
                // Selection 0 is Start. Up from it wraps to 3 and down from 3 wraps back to 0; one
                // more down gives 1, which A opens as the help screen.
                TestGame.Press(Buttons.DPadUp);
                Assert.Equal(3, Selection()); // round to Exit, at the bottom
                TestGame.Press(Buttons.DPadDown);
                Assert.Equal(0, Selection()); // round to Start, at the top
                TestGame.Press(Buttons.DPadDown);
                TestGame.Press(Buttons.A);
                TestGame.StepUntil("HELP");

                TestGame.GoTo("MAIN_MENU");
                // A freshly entered main menu starts on 0, so A alone starts the game, and Y opens
                // OURGAMES without moving the selection.
                TestGame.Press(Buttons.A);
                TestGame.StepUntil("MAIN_GAME");

                TestGame.GoTo("MAIN_MENU");
                TestGame.Press(Buttons.Y);
                TestGame.StepUntil("OURGAMES");
            });
        }

        [Fact]
        public void ExitOnTheMainMenuEndsTheProgram()
        {
            // Runs the launcher from the test output folder, with XDG_DATA_HOME pointed at the
            // tests' save folder.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "OhNoesLauncher.dll");
            start.WorkingDirectory = AppContext.BaseDirectory;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.Environment["XDG_DATA_HOME"] = TestGame.SaveFolder;
            using (Process launcher = Process.Start(start))
            {
                // Start until the splash has surely passed (the menu ignores it), then Exit
                launcher.StandardInput.Write("wait 3000\ntap Start\ntap Start\ntap Start\ntap Start\ntap Start\nwait 4000\n" +
                    "tap Down\ntap Down\ntap Down\ntap A\n");
                // Each scripted tap takes a second, half held and half released. The opening wait,
                // five Start taps and the second wait last about 12 seconds in all; three downs
                // then move the selection from 0 to 3, Exit, and A chooses it.
                launcher.StandardInput.Flush();
                // The timeout is 120000 ms, two minutes. A launcher still running is killed so no
                // process outlives the test, and the assertion then fails; a clean end must also
                // give exit code 0.
                bool exited = launcher.WaitForExit(120000);
                if (!exited)
                {
                    launcher.Kill();
                }
                Assert.True(exited, "the program did not end");
                Assert.Equal(0, launcher.ExitCode);
            }
        }

        [Fact]
        public void HelpTurnsFivePagesThenReturnsToTheMenu()
        {
            TestGame.Run(() =>
            {
                TestGame.GoTo("HELP");
                // helpNum counts pages from 1, so four presses of A go from page 1 to page 5. On
                // page 5, with the screen UPDATING, one more A returns to the menu.
                for (int page = 1; page < 5; page++)
                {
                    Assert.Equal(page, (int)TestGame.Field(TestGame.State, "helpNum"));
                    TestGame.Press(Buttons.A);
                }
                Assert.Equal(5, (int)TestGame.Field(TestGame.State, "helpNum"));
                Assert.Equal(StateEnum.UPDATING, TestGame.State.Status);
                TestGame.Press(Buttons.A);
                TestGame.StepUntil("MAIN_MENU");
            });
        }

        [Fact]
        public void OurGamesShowsItsScreenAndAReturnsToTheMenu()
        {
            TestGame.Run(() =>
            {
                TestGame.GoTo("OURGAMES");
                // One draw makes the screen's rendering part of the test before A leaves it.
                TestGame.Machine.Draw(TestGame.Frame);
                TestGame.Press(Buttons.A);
                TestGame.StepUntil("MAIN_MENU");
            });
        }

        [Fact]
        public void BuyIsOnlyInTrialModeAndTheRefusalShowsTheSorryBoxOnce()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            try
            {
                TestGame.Run(() =>
                {
                    // The menu is entered again after each change of trial mode: m_buttons should
                    // hold three buttons when the game is bought and four in trial, the extra one
                    // being Buy.
                    Guide.SimulateTrialMode = false;
                    TestGame.GoTo("MAIN_MENU");
                    Assert.Equal(3, ((System.Collections.IList)TestGame.Field(TestGame.State, "m_buttons")).Count);
                    Guide.SimulateTrialMode = true;
                    TestGame.GoTo("MAIN_MENU");
                    Assert.Equal(4, ((System.Collections.IList)TestGame.Field(TestGame.State, "m_buttons")).Count);

                    // Console output is captured from here so the refusal message can be counted;
                    // the original writer is restored in finally.
                    Console.SetOut(output);
                    // Two downs from 0 select 2, which is Buy in the trial menu; A sets cantbuy
                    // while the screen stays on MAIN_MENU.
                    TestGame.Press(Buttons.DPadDown);
                    TestGame.Press(Buttons.DPadDown);
                    TestGame.Press(Buttons.A);
                    Assert.True(Statics.cantbuy);
                    Assert.Equal("MAIN_MENU", TestGame.State.GetID);
                });
                Assert.True(TestGame.WaitFor(() => !Statics.cantbuy, 30), "the message box never answered");
                // After the box has answered, one more step runs, so any repeat of the message
                // would also be captured.
                TestGame.Run(() => TestGame.Step(TestGame.Pad(), TestGame.Pad()));
            }
            finally
            {
                Guide.SimulateTrialMode = true;
                Console.SetOut(console);
            }
            string shown = output.ToString();
            Assert.Contains("Sorry", shown);
            // Equal first and last positions mean Sorry was written exactly once; the Contains
            // check before it rules out both positions being -1.
            Assert.Equal(shown.IndexOf("Sorry"), shown.LastIndexOf("Sorry"));
        }

        /// <summary>
        /// Resets the statics the game keeps across screens, so the next main menu behaves as the
        /// first after launch: device and load flags unset, highscore zero and player one selected.
        /// </summary>
        static void NewStartOfTheProgram()
        {
            Statics.device = null;
            Statics.deviceInitialised = false;
            Statics.gameLoaded = false;
            Statics.highscore = 0;
            Statics.playerOneSelected = true;
        }

        [Fact]
        public void TheHighScoreIsLoadedOnTheFirstMenuAndABeatenOneIsSaved()
        {
            // Writes the save the game should load: the int 1234 serialized as XML in a folder
            // named by Statics.saveString under the save folder.
            string save = Path.Combine(TestGame.SaveFolder, Statics.saveString, "save");
            Directory.CreateDirectory(Path.GetDirectoryName(save));
            using (FileStream stream = File.Create(save))
            {
                new XmlSerializer(typeof(int)).Serialize(stream, 1234);
            }

            TestGame.Run(() =>
            {
                NewStartOfTheProgram();
                TestGame.GoTo("MAIN_MENU");
                Assert.Equal(1234, Statics.highscore);
                TestGame.Machine.Draw(TestGame.Frame);

                // a score that does not beat it is not saved
                Statics.score = 1000;
                // 1000 does not beat 1234, so A on the game-over screen leaves the high score at
                // 1234; 5000 does beat it and is kept.
                TestGame.GoTo("GAMEOVER");
                TestGame.Press(Buttons.A);
                Assert.Equal(1234, Statics.highscore);

                Statics.score = 5000;
                TestGame.GoTo("GAMEOVER");
                TestGame.Press(Buttons.A);
                TestGame.StepUntil("MAIN_MENU");
                Assert.Equal(5000, Statics.highscore);

                // NewStartOfTheProgram zeroes highscore again, so reading 5000 here shows it was
                // loaded back from the save file.
                NewStartOfTheProgram();
                TestGame.GoTo("MAIN_MENU");
                Assert.Equal(5000, Statics.highscore);
            });
        }

        [Fact]
        public void SigningOutClearsPlayerOneAndReturnsToTheMenu()
        {
            TestGame.Run(() =>
            {
                Statics.playerOneSelected = true;
                TestGame.GoTo("MAIN_MENU");
                // Going through the main menu to HELP sets Statics.device, which player one's
                // sign-out should then clear.
                TestGame.GoTo("HELP");
                Assert.NotNull(Statics.device);

                // A sign-out on PlayerIndex.Two should change nothing. Only player one's sign-out
                // returns to the menu and clears the selection, the device and the load flags.
                SignedInGamer.SimulateSignOut(PlayerIndex.Two);
                Assert.True(Statics.playerOneSelected);

                SignedInGamer.SimulateSignOut(PlayerIndex.One);
                TestGame.StepUntil("MAIN_MENU");
                Assert.False(Statics.playerOneSelected);
                Assert.Null(Statics.device);
                Assert.False(Statics.deviceInitialised);
                Assert.False(Statics.gameLoaded);
            });
        }
    }
}
