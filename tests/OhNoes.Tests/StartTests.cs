/*
 * Tests the game's startup through the one shared TestGame: it begins on the splash screen, and
 * pressing A on the virtual pad, read by the game's own loop, reaches the main menu with player
 * one selected.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace OhNoes.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartsOnTheSplashScreenWithItsContentLoaded()
        {
            Assert.Equal("SPLASH", TestGame.FirstState);
            // Sound.Initialize ran in LoadContent: playing a sound finds it
            TestGame.Run(() => Sound.Play("Laser"));
        }

        [Fact]
        public void APressedOnTheVirtualPadPassesTheSplashToTheMainMenu()
        {
            // The single game may sit on any screen an earlier test left, so re-enter the splash
            // first.
            TestGame.Run(() => TestGame.GoTo("SPLASH"));
            Assert.False(Statics.playerOneSelected);

            TestGame.VirtualPad.Press(Buttons.A);
            try
            {
                Assert.True(TestGame.WaitFor(() => TestGame.State.GetID == "MAIN_MENU", 60), "the main menu never came");
            }
            finally
            {
                // Released even on failure, so a held A cannot reach later tests sharing this
                // game.
                TestGame.VirtualPad.Release(Buttons.A);
            }
            Assert.True(Statics.playerOneSelected);
        }
    }
}
