/*
 * Plays the main game screen through the Play helpers inside TestGame.Run and checks what happens
 * as levels pass: the 35-second level timer with its life bonus and banners, the bosses of levels
 * 5, 9 and 12, the trial stop at level 6 and the bought game's ending. Play.PlayToLevel kills only
 * the bosses below the level it is given, so a call that names a boss level stops with that boss
 * still alive. Tests that turn trial mode off set the static Guide.SimulateTrialMode back to true
 * in a finally block, even when an assertion fails.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace OhNoes.Tests
{
    public class LevelTests
    {
        [Fact]
        public void Every35SecondsTheLevelRisesWithBannersAndFiftyLifeUpTo300()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                Play.Player.Life = 200;
                // Life is set to 200 so the bonus is visible: 34 seconds keep level 1, and the
                // next second completes the 35, giving level 2 and 200 + 50 = 250 life.
                Play.Step(TestGame.Pad(), TimeSpan.FromSeconds(34));
                Assert.Equal(1, Play.Factory.GetLevel());
                Play.Step(TestGame.Pad(), TimeSpan.FromSeconds(1));
                Assert.Equal(2, Play.Factory.GetLevel());
                Assert.Equal(250, Play.Player.Life);
                // Both banner positions are private fields read by reflection; an X above 0 is
                // taken as the banner having slid in.
                Assert.True(((Vector2)TestGame.Field(Play.Game, "LevelUpPos")).X > 0, "the level-up banner did not slide in");
                Assert.True(((Vector2)TestGame.Field(Play.Game, "LifeUpPos")).X > 0, "the life-up banner did not slide in");

                // From 280 the bonus would give 330, so the expected 300 shows the cap.
                Play.Player.Life = 280;
                Play.Step(TestGame.Pad(), TimeSpan.FromSeconds(35));
                Assert.Equal(3, Play.Factory.GetLevel());
                Assert.Equal(300, Play.Player.Life);
            });
        }

        [Fact]
        public void EachBossStopsTheSpawnsFiresHurtsAndBleedsOffWhenKilled()
        {
            try
            {
                TestGame.Run(() =>
                {
                    Guide.SimulateTrialMode = false;
                    Play.Start();
                    // Each entry pairs a boss level with the factory field that holds that boss
                    // and the projectile type it should fire. PlayToLevel stops at the named level
                    // with its boss alive, and each later pass starts from the level where the
                    // previous boss was killed.
                    foreach (var boss in new[] { Tuple.Create(5, "m_BossDolphin", typeof(Fish1)),
                        Tuple.Create(9, "m_BossRabbit", typeof(Carrot)), Tuple.Create(12, "m_BossDuck", typeof(Bread)) })
                    {
                        Play.PlayToLevel(boss.Item1);
                        object theBoss = Play.Boss(boss.Item2);
                        Assert.True(Play.Factory.BossMode);
                        int life = Play.BossLife(theBoss);

                        // nothing else spawns, and the boss fires its own
                        Play.Factory.Enemies().Clear();
                        Play.Projectiles.ClearAll();
                        // Enemies and projectiles were cleared first, and the player is held alive
                        // at (1000, 0) for 200 steps of 20 ms, four seconds in all, so any
                        // projectile found afterwards came from the boss and any enemy would be a
                        // new spawn.
                        for (int i = 0; i < 200; i++)
                        {
                            Play.Player.Life = 300;
                            Play.Player.Position = new Vector2(1000, 0);
                            Play.Step(TestGame.Pad(), TimeSpan.FromMilliseconds(20));
                        }
                        Assert.Empty(Play.Factory.Enemies());
                        Assert.Contains(Play.Projectiles.Projectiles(), p => p.GetType() == boss.Item3);
                        Assert.Equal(boss.Item1, Play.Factory.GetLevel());
                        // One draw with the boss on screen makes the boss's drawing part of the
                        // test, since any exception fails it.
                        TestGame.Machine.Draw(TestGame.Frame);

                        // touching it costs life
                        Rectangle body = Play.BossBody(theBoss);
                        Play.Projectiles.ClearAll();
                        Play.Player.Life = 300;
                        // The player is put at the top-left corner of the boss's bounding
                        // rectangle, so the two overlap on the next step.
                        Play.Player.Position = new Vector2(body.X, body.Y);
                        Play.Step(TestGame.Pad());
                        Assert.True(Play.Player.Life < 300, "touching the boss cost no life");

                        // a laser and a gherkin hurt it
                        Play.Player.Position = new Vector2(0, 0);
                        Play.Step(TestGame.Pad());
                        body = Play.BossBody(theBoss);
                        // A standing laser and a standing gherkin, both ChickenLasers, are placed
                        // at the body's centre; each is expected to take one life, hence life - 2.
                        Play.Player.LaserList.Add(Play.Laser(new Vector2(body.Center.X, body.Center.Y)));
                        Play.Player.GherkinList.Add(Play.Laser(new Vector2(body.Center.X, body.Center.Y)));
                        Play.Step(TestGame.Pad());
                        Assert.Equal(life - 2, Play.BossLife(theBoss));

                        // KillBoss shoots until the boss reports IsDead, which comes after its
                        // life runs out and it has bled off; one more step then ends boss mode.
                        Play.KillBoss(theBoss);
                        Play.Step(TestGame.Pad());
                        Assert.False(Play.Factory.BossMode);
                        Play.Step(TestGame.Pad(), TimeSpan.FromSeconds(1));
                        // The expected 34 is a fresh 35-second level timer less the one second
                        // just stepped.
                        Assert.Equal(34, Play.Factory.TimeLeft());
                    }
                });
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        [Fact]
        public void TheTrialStopsAtLevelSixWhereAAsksToBuyAndBReturnsToTheMenu()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                // In trial mode play stops at level 6: the step after arriving records the timer,
                // and 35 more seconds change neither the level nor the timer.
                Play.PlayToLevel(6);
                Play.Step(TestGame.Pad());
                int time = (int)TestGame.Field(Play.Game, "time");
                Play.Step(TestGame.Pad(), TimeSpan.FromSeconds(35));
                Assert.Equal(6, Play.Factory.GetLevel());
                Assert.Equal(time, (int)TestGame.Field(Play.Game, "time"));
                TestGame.Machine.Draw(TestGame.Frame);

                // cantbuy is cleared first, so its turning true shows that A asked to buy; B then
                // leaves for the main menu.
                Statics.cantbuy = false;
                Play.Step(TestGame.Pad(Buttons.A));
                Assert.True(Statics.cantbuy);
                Play.Step(TestGame.Pad(Buttons.B));
                TestGame.StepUntil("MAIN_MENU");
            });
            // This wait runs after TestGame.Run has returned, and passes once cantbuy is false
            // again, which the test takes as the message box having answered.
            Assert.True(TestGame.WaitFor(() => !Statics.cantbuy, 30), "the message box never answered");
        }

        [Fact]
        public void TheBoughtGameEndsWithThePigeonAndTheFinishedScore()
        {
            try
            {
                TestGame.Run(() =>
                {
                    Guide.SimulateTrialMode = false;
                    Statics.highscore = 0;
                    Play.Start();
                    // Every boss on the way is killed, and the score is set to a known 4321
                    // afterwards so the final score can be checked against it.
                    Play.PlayToLevel(13);
                    TestGame.SetField(Play.Game, "score", 4321);
                    // the pigeon comes down, then the screen whites out (as it is drawn)
                    for (int i = 0; i < 1000 && ((Vector2)TestGame.Field(Play.Game, "PigeonPos")).Y < 395; i++)
                    {
                        Play.Player.Life = 300;
                        Play.Step(TestGame.Pad());
                    }
                    // The loop before this one steps up to 1000 times until the pigeon's Y reaches
                    // 395. This one steps and draws up to 100 times while MAIN_GAME remains,
                    // because the white-out advances as it is drawn. Life is held at 300 in both
                    // loops so the player cannot die meanwhile.
                    for (int i = 0; i < 100 && TestGame.State.GetID == "MAIN_GAME"; i++)
                    {
                        Play.Player.Life = 300;
                        Play.Step(TestGame.Pad());
                        TestGame.Machine.Draw(TestGame.Frame);
                    }
                    // A PigeonColor alpha of 255 means the white-out has finished.
                    Assert.Equal(255, ((Color)TestGame.Field(Play.Game, "PigeonColor")).A);
                    TestGame.StepUntil("FINISHED");
                    int score = Statics.score;
                    Assert.True(score >= 4321);
                    TestGame.Machine.Draw(TestGame.Frame);
                    TestGame.Press(Buttons.A);
                    TestGame.StepUntil("MAIN_MENU");
                    // highscore was zeroed at the start, so the finished score, 4321 plus whatever
                    // was earned, becomes the high score once A returns to the menu.
                    Assert.Equal(score, Statics.highscore);
                });
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
