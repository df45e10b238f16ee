/*
 * Plays the main game screen one step at a time through the Play helpers, which reach MainGame's
 * player, enemy factory, projectiles and blood by reflection. The tests check scrolling and the
 * timer, movement, firing, the tractor beam, spawns and damage, the bloodlust powers, pausing and
 * dying. Play.Start leaves the road empty, so enemies and lasers are placed by hand at chosen
 * points and the hits are known in advance. A step is given an elapsed time where a test depends
 * on time, and loops often hold life at 300 so the player cannot die partway.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace OhNoes.Tests
{
    public class PlayTests
    {
        [Fact]
        public void ThePlayFieldScrollsAndCountsDown()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                BackGroundScroller bg = (BackGroundScroller)TestGame.Field(Play.Game, "bg");
                Vector2 sky = (Vector2)TestGame.Field(bg, "m_skyPosA");
                Vector2 road = (Vector2)TestGame.Field(bg, "m_roadPosA");
                Assert.Equal(35, (int)TestGame.Field(Play.Game, "time"));

                // 1.3 seconds over two steps lower the 35-second timer by one whole second to 34,
                // leave the level at 1, and move both sky and road to the left.
                Play.Step(TestGame.Pad(), TimeSpan.FromMilliseconds(300));
                Play.Step(TestGame.Pad(), TimeSpan.FromSeconds(1));
                TestGame.Machine.Draw(TestGame.Frame);

                Assert.True(((Vector2)TestGame.Field(bg, "m_skyPosA")).X < sky.X);
                Assert.True(((Vector2)TestGame.Field(bg, "m_roadPosA")).X < road.X);
                Assert.NotEmpty((System.Collections.IList)TestGame.Field(bg, "m_ForegroundBuildings"));
                Assert.Equal(34, (int)TestGame.Field(Play.Game, "time"));
                Assert.Equal(1, (int)TestGame.Field(Play.Game, "level"));
            });
        }

        [Fact]
        public void TheLeftStickMovesThePlayerWhoStaysOnTheScreen()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                Vector2 start = Play.Player.Position;
                // Two steps at full right on the left stick are expected to move the player 16
                // pixels in all.
                Play.Step(Play.Sticks(new Vector2(1, 0), Vector2.Zero));
                Play.Step(Play.Sticks(new Vector2(1, 0), Vector2.Zero));
                Assert.Equal(start.X + 16, Play.Player.Position.X);

                // 300 steps up and to the right (stick Y points up) should end in the top-right
                // corner with the collision rectangle still inside the 1280 by 720 screen.
                for (int i = 0; i < 300; i++)
                {
                    Play.Player.Life = 300;
                    Play.Step(Play.Sticks(new Vector2(1, 1), Vector2.Zero));
                }
                Rectangle screen = new Rectangle(0, 0, 1280, 720);
                Assert.True(screen.Contains(Play.Player.CollisionRect), "the player left the screen");
                Assert.True(Play.Player.Position.X > 1000 && Play.Player.Position.Y < 10, "the player did not reach the corner");
            });
        }

        [Fact]
        public void TheRightStickFiresFromEachEyeInTurnAndLasersKillEnemies()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                GamePadState fire = Play.Sticks(Vector2.Zero, new Vector2(1, 0));
                Vector2 start = Play.Player.Position;
                // Holding the right stick fires after a delay: 200 ms give no laser, 400 ms give
                // one and 600 ms give two. The second laser starts further right than the first,
                // which the test takes as the other eye.
                Play.Step(fire, TimeSpan.FromMilliseconds(200));
                Assert.Empty(Play.Player.LaserList);
                Play.Step(fire, TimeSpan.FromMilliseconds(100));
                Play.Step(fire, TimeSpan.FromMilliseconds(100));
                Assert.Single(Play.Player.LaserList);
                Play.Step(fire, TimeSpan.FromMilliseconds(200));
                Assert.Equal(2, Play.Player.LaserList.Count);
                Assert.True(Play.Player.LaserList[0].Position.X < Play.Player.LaserList[1].Position.X, "both lasers came from one eye");

                // a soldier bleeds to death, a car explodes
                BloodEngine blood = Play.Blood;
                Texture2D soldierTexture = TestGame.Machine.Content.Load<Texture2D>("Soldiers/Soldier1");
                Texture2D carTexture = TestGame.Machine.Content.Load<Texture2D>("Cars/Car1");
                Play.Player.LaserList.Clear();
                // The soldier at (1000, 300) and the car at (1000, 0) are each hit by lasers set
                // 30 pixels right of and below their positions. The first hit scores 1, leaves the
                // soldier at Health 1 and uses up the laser's life.
                EnemySoldier soldier = Play.Place(new EnemySoldier(soldierTexture, blood, new Vector2(1000, 300), 0, Play.Projectiles, TestGame.Machine.Content));
                EnemyCar car = Play.Place(new EnemyCar(carTexture, new Vector2(1000, 0), 0, Play.Factory.Explosions));
                int score = Play.Score;
                Play.Player.LaserList.Add(Play.Laser(new Vector2(1030, 330)));
                Play.Step(TestGame.Pad());
                Assert.Equal(score + 1, Play.Score);
                Assert.Equal(1, soldier.Health);
                Assert.Equal(0, Play.Player.LaserList[0].Life);

                // One more laser finishes the soldier and three hit the car. Four steps leave the
                // soldier dying and the car dead with an explosion running; 30 more steps remove
                // both from the enemies while the blood stays.
                Play.Player.LaserList.Add(Play.Laser(new Vector2(1030, 330)));
                Play.Player.LaserList.Add(Play.Laser(new Vector2(1030, 30)));
                Play.Player.LaserList.Add(Play.Laser(new Vector2(1030, 30)));
                Play.Player.LaserList.Add(Play.Laser(new Vector2(1030, 30)));
                for (int i = 0; i < 4; i++)
                {
                    Play.Step(TestGame.Pad());
                }
                Assert.True(soldier.IsDying && car.IsDead);
                List<Animation> explosions = (List<Animation>)TestGame.Field(Play.Factory.Explosions, "m_explosions");
                Assert.NotEmpty(explosions);
                for (int i = 0; i < 30; i++)
                {
                    Play.Step(TestGame.Pad());
                }
                Assert.DoesNotContain(soldier, Play.Factory.Enemies());
                Assert.DoesNotContain(car, Play.Factory.Enemies());
                Assert.NotEmpty((System.Collections.IList)TestGame.Field(blood, "m_blood"));
            });
        }

        [Fact]
        public void TheTractorBeamLiftsAPersonWhoIsEatenForScoreAndBloodlust()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                BloodEngine blood = Play.Blood;
                Texture2D texture = TestGame.Machine.Content.Load<Texture2D>("People/Man1");
                // The person at x 600 stands under the player's beam and the one at x 100 does
                // not, so two steps should start lifting only the first.
                EnemyPerson under = Play.Place(new EnemyPerson(texture, blood, new Vector2(600, 520), 0));
                EnemyPerson aside = Play.Place(new EnemyPerson(texture, blood, new Vector2(100, 520), 0));
                int score = Play.Score;

                Play.Step(TestGame.Pad());
                Play.Step(TestGame.Pad());
                Assert.True(under.IsBeaming);
                Assert.True(under.Position.Y < 520);
                Assert.False(aside.IsBeaming);
                Assert.Equal(520, aside.Position.Y);

                // Up to 30 steps are allowed for the lift to finish. Eating the person scores 1,
                // adds 5 bloodlust and leaves life at 300.
                for (int i = 0; i < 30 && !under.IsBeamed; i++)
                {
                    Play.Step(TestGame.Pad());
                }
                Assert.True(under.IsBeamed, "the person was not eaten");
                Assert.Equal(score + 1, Play.Score);
                Assert.Equal(5, Play.Player.Bloodlust);
                Assert.Equal(300, Play.Player.Life);
            });
        }

        [Fact]
        public void EachLevelSpawnsItsEnemiesWhichFireAndHurtThePlayer()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                // no time passes, so the level stays
                GameTime still = Play.Elapsed(TimeSpan.Zero);
                // Only the factory is updated, not MainGame, and every enemy type ever present is
                // collected; on level 1 that should be exactly people and cars.
                HashSet<Type> seen = new HashSet<Type>();
                for (int i = 0; i < 3000; i++)
                {
                    Play.Factory.Update(still);
                    seen.UnionWith(Play.Factory.Enemies().Select(e => e.GetType()));
                }
                Assert.Equal(new HashSet<Type> { typeof(EnemyPerson), typeof(EnemyCar) }, seen);

                // m_gameStage is forced to 4. Over 6000 updates every type seen must be among the
                // person, the plane and both soldiers (Superset takes the expected set first), and
                // no car or tank may appear.
                TestGame.SetField(Play.Factory, "m_gameStage", 4);
                Play.Factory.Enemies().Clear();
                seen.Clear();
                for (int i = 0; i < 6000; i++)
                {
                    Play.Factory.Update(still);
                    seen.UnionWith(Play.Factory.Enemies().Select(e => e.GetType()));
                }
                Assert.Superset(new HashSet<Type> { typeof(EnemyPerson), typeof(EnemyPlane), typeof(EnemySoldier), typeof(EnemySoldierBackwards) }, seen);
                Assert.DoesNotContain(typeof(EnemyCar), seen);
                Assert.DoesNotContain(typeof(EnemyTank), seen);

                // a soldier fires every three seconds
                Play.Step(TestGame.Pad()); // MainGame takes the level up
                Play.Factory.Enemies().Clear();
                Play.Projectiles.ClearAll();
                Texture2D soldierTexture = TestGame.Machine.Content.Load<Texture2D>("Soldiers/Soldier1");
                BloodEngine blood = Play.Blood;
                // A new soldier updated once by three seconds should add exactly one EnemyBullet
                // to the projectile list.
                EnemySoldier soldier = new EnemySoldier(soldierTexture, blood, new Vector2(1000, 500), 0, Play.Projectiles, TestGame.Machine.Content);
                soldier.Update(Play.Elapsed(TimeSpan.FromSeconds(3)));
                Assert.IsType<EnemyBullet>(Assert.Single(Play.Projectiles.Projectiles()));

                // a bullet (5) costs life and shakes the pad, a person (0) does not
                Play.Projectiles.ClearAll();
                // TimeToShake is zeroed, so a value above zero afterwards shows the hit started a
                // shake. The bullet costs 5 (300 to 295), the person placed next costs nothing,
                // and the car costs 5 more, down to 290.
                Statics.TimeToShake = TimeSpan.Zero;
                Play.Projectiles.AddProjectile(new EnemyBullet(Play.Player.Position + new Vector2(100, 100), TestGame.Machine.Content));
                Play.Step(TestGame.Pad());
                Assert.Equal(295, Play.Player.Life);
                Assert.True(Statics.TimeToShake > TimeSpan.Zero);

                Play.Place(new EnemyPerson(TestGame.Machine.Content.Load<Texture2D>("People/Man1"), blood, Play.Player.Position + new Vector2(100, 50), 0));
                Play.Step(TestGame.Pad());
                Assert.Equal(295, Play.Player.Life);

                Play.Place(new EnemyCar(TestGame.Machine.Content.Load<Texture2D>("Cars/Car1"), Play.Player.Position + new Vector2(50, 100), 0, Play.Factory.Explosions));
                Play.Step(TestGame.Pad());
                Assert.Equal(290, Play.Player.Life);
            });
        }

        [Fact]
        public void TheRightTriggerSpendsBloodlustOnRapidLasersShieldOrRaidUntilItDrains()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                Texture2D[] text = (Texture2D[])TestGame.Field(Play.Player, "m_BloodLustTxt");
                // A pad state with the right trigger fully held. At 200 bloodlust no power can be
                // started, so pulling the trigger does nothing.
                GamePadState trigger = new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 1f, Buttons.RightTrigger);
                Play.Player.Bloodlust = 200;
                Play.Step(trigger);
                Assert.False(Play.Player.BloodLustActive);
                Assert.Null(Play.Player.BloodLustText);

                // 300: rapid lasers and gherkins, until it drains
                Play.Player.Bloodlust = 301;
                // At 301 a step without the trigger already shows the first text. Pulling the
                // trigger then starts power 1 and halves m_bulletDelay from 250 ms to 125 ms.
                Play.Step(TestGame.Pad());
                Assert.Same(text[0], Play.Player.BloodLustText);
                Play.Step(trigger);
                Assert.Equal(1, Play.Player.BloodNum);
                Assert.Same(text[1], Play.Player.BloodLustText);
                Assert.Equal(TimeSpan.FromMilliseconds(125), (TimeSpan)TestGame.Field(Play.Player, "m_bulletDelay"));
                // Steps without the trigger, at most 1000, until the bloodlust drains. By step 20
                // gherkins should be flying; afterwards the delay is back to 250 ms and no text is
                // shown.
                for (int i = 0; i < 1000 && Play.Player.BloodLustActive; i++)
                {
                    Play.Step(TestGame.Pad());
                    if (i == 20)
                    {
                        Assert.NotEmpty(Play.Player.GherkinList);
                    }
                }
                Assert.False(Play.Player.BloodLustActive, "the bloodlust never drained");
                Assert.Equal(0, Play.Player.BloodNum);
                Assert.Equal(TimeSpan.FromMilliseconds(250), (TimeSpan)TestGame.Field(Play.Player, "m_bulletDelay"));
                Assert.Null(Play.Player.BloodLustText);

                // 450: the shield takes the hits
                Play.Player.Bloodlust = 450;
                // At 450 the trigger starts power 2, the shield: a bomb placed at the same offset
                // where a bullet hurt the player leaves life at 300.
                Play.Step(trigger);
                Assert.Equal(2, Play.Player.BloodNum);
                Assert.Same(text[2], Play.Player.BloodLustText);
                Play.Player.Life = 300;
                Play.Projectiles.AddProjectile(new EnemyBomb(Play.Player.Position + new Vector2(100, 100), TestGame.Machine.Content));
                Play.Step(TestGame.Pad());
                Assert.Equal(300, Play.Player.Life);

                // 600: the people raid
                Play.Player.Bloodlust = 1;
                Play.Step(TestGame.Pad());
                Play.Player.Bloodlust = 600;
                // At 600 power 3 starts. With the gherkin list cleared, three steps later exactly
                // one gherkin exists, drawn with a People texture.
                Play.Step(trigger);
                Assert.Equal(3, Play.Player.BloodNum);
                Assert.Same(text[3], Play.Player.BloodLustText);
                Play.Player.GherkinList.Clear();
                Play.Step(TestGame.Pad());
                Play.Step(TestGame.Pad());
                Play.Step(TestGame.Pad());
                Assert.StartsWith("People/", Assert.Single(Play.Player.GherkinList).Texture.Name);
            });
        }

        [Fact]
        public void StartPausesAndResumesAndBackWhilePausedReturnsToTheMenu()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                // Back during play should not leave the game. Start then pauses it, two paused
                // seconds leave the timer unchanged, and drawing shows the overlay.
                Play.Step(TestGame.Pad(Buttons.Back));
                Play.Step(TestGame.Pad(Buttons.Start));
                Assert.True((bool)TestGame.Field(Play.Game, "isPaused"));
                int time = (int)TestGame.Field(Play.Game, "time");
                Play.Step(TestGame.Pad(), TimeSpan.FromSeconds(2));
                Assert.Equal(time, (int)TestGame.Field(Play.Game, "time"));
                TestGame.Machine.Draw(TestGame.Frame);
                Assert.True(((Color)TestGame.Field(Play.Game, "pausedColor")).A > 0, "the paused overlay is not shown");

                // Start resumes play and two seconds lower the timer by 2. After Start pauses
                // again, Back returns to the main menu.
                Play.Step(TestGame.Pad(Buttons.Start));
                Play.Step(TestGame.Pad(), TimeSpan.FromSeconds(2));
                Assert.Equal(time - 2, (int)TestGame.Field(Play.Game, "time"));

                Play.Step(TestGame.Pad(Buttons.Start));
                Play.Step(TestGame.Pad(Buttons.Back));
                TestGame.StepUntil("MAIN_MENU");
            });
        }

        [Fact]
        public void APlayerWithNoLifeDriftsOffBleedingToTheGameOverScore()
        {
            TestGame.Run(() =>
            {
                Play.Start();
                TestGame.SetField(Play.Game, "score", 7);
                // With life below zero, one step drifts the player 2 pixels left and spills blood.
                // The game then reaches GAMEOVER with the score of 7 copied to Statics.score, and
                // A returns to the menu.
                Play.Player.Life = -1;
                float x = Play.Player.Position.X;
                Play.Step(TestGame.Pad());
                Assert.Equal(x - 2, Play.Player.Position.X);
                Assert.NotEmpty((System.Collections.IList)TestGame.Field(Play.Blood, "m_blood"));

                TestGame.StepUntil("GAMEOVER");
                Assert.Equal(7, Statics.score);
                TestGame.Machine.Draw(TestGame.Frame);
                TestGame.Press(Buttons.A);
                TestGame.StepUntil("MAIN_MENU");
            });
        }
    }
}
