using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace OhNoes.Tests
{
    /// <summary>
    /// MainGame's own objects, as it joins them, and steps of play (on the game's thread).
    /// </summary>
    static class Play
    {
        /// <summary>
        /// Each property reads the field through TestGame on every call, so it follows whatever
        /// MainGame screen is current.
        /// </summary>
        public static State Game { get { return TestGame.Screen("MAIN_GAME"); } }
        public static Player Player { get { return (Player)TestGame.Field(Game, "player"); } }
        public static EnemyFactory Factory { get { return (EnemyFactory)TestGame.Field(Game, "personFactory"); } }
        public static ProjectileList Projectiles { get { return (ProjectileList)TestGame.Field(Game, "projectileList"); } }
        public static BloodEngine Blood { get { return (BloodEngine)TestGame.Field(Game, "bloodEng"); } }
        public static int Score { get { return (int)TestGame.Field(Game, "score"); } }

        /// <summary>
        /// A new game, started from the main menu and played for a step, with nothing on the road yet.
        /// </summary>
        public static void Start()
        {
            TestGame.GoTo("MAIN_MENU");
            TestGame.Press(Buttons.A);
            TestGame.StepUntil("MAIN_GAME");
            // A first step, then the enemies spawned by it are cleared, leaving an empty road.
            Step(TestGame.Pad());
            Factory.Enemies().Clear();
        }

        public static GameTime Elapsed(TimeSpan elapsed)
        {
            // Total time is zero; only the elapsed part of each step is set.
            return new GameTime(TimeSpan.Zero, elapsed);
        }

        public static void Step(GamePadState pad)
        {
            // The second pad is given in its neutral state.
            TestGame.Step(pad, TestGame.Pad());
        }

        public static void Step(GamePadState pad, TimeSpan elapsed)
        {
            TestGame.Step(pad, TestGame.Pad(), Elapsed(elapsed));
        }

        public static GamePadState Sticks(Vector2 left, Vector2 right)
        {
            // No triggers and no buttons pressed.
            return new GamePadState(left, right, 0f, 0f, new Buttons[0]);
        }

        public static T Place<T>(T enemy) where T : Enemy
        {
            Factory.Enemies().Add(enemy);
            return enemy;
        }

        public static object Boss(string name)
        {
            return TestGame.Field(Factory, name);
        }

        public static int BossLife(object boss)
        {
            return (int)boss.GetType().GetProperty("Life").GetValue(boss);
        }

        public static bool BossDead(object boss)
        {
            return (bool)boss.GetType().GetProperty("IsDead").GetValue(boss);
        }

        public static Rectangle BossBody(object boss)
        {
            return (Rectangle)boss.GetType().GetProperty("BoundingRectangle").GetValue(boss);
        }

        /// <summary>
        /// Hits the boss with the player's lasers until its life runs out, then steps until it has
        /// bled off the screen. The player is kept alive and out of its way meanwhile.
        /// </summary>
        public static void KillBoss(object boss)
        {
            // The bound of 3000 steps makes a boss that never dies fail the assert instead of
            // hanging the test.
            for (int i = 0; i < 3000 && !BossDead(boss); i++)
            {
                Player.Life = 300;
                Player.Position = Vector2.Zero;
                // Lasers are added only while it has life. After that the steps only wait for
                // IsDead, while it bleeds off the screen.
                if (BossLife(boss) > 0)
                {
                    Rectangle target = BossBody(boss);
                    Player.LaserList.Add(Laser(new Vector2(target.Center.X, target.Center.Y)));
                }
                Step(TestGame.Pad());
            }
            Assert.True(BossDead(boss), "the boss did not die");
        }

        /// <summary>
        /// Plays 35-second levels until the level named, killing each boss on the way.
        /// </summary>
        public static void PlayToLevel(int level)
        {
            while (Factory.GetLevel() < level)
            {
                Player.Life = 300;
                // 35 seconds reaches the next level. A plain step follows before BossMode is read.
                Step(TestGame.Pad(), TimeSpan.FromSeconds(35));
                Step(TestGame.Pad());
                // The boss of the target level itself is left alive for the caller.
                if (Factory.BossMode && Factory.GetLevel() < level)
                {
                    // Boss mode at a level other than 5, 9 or 12 has no entry here and throws.
                    KillBoss(Boss(new Dictionary<int, string> { { 5, "m_BossDolphin" }, { 9, "m_BossRabbit" }, { 12, "m_BossDuck" } }[Factory.GetLevel()]));
                }
            }
        }

        /// <summary>
        /// A laser standing still, with the textures that Player.Fire loads.
        /// </summary>
        public static ChickenLaser Laser(Vector2 position)
        {
            return new ChickenLaser(position, Vector2.Zero, TestGame.Machine.Content.Load<Texture2D>("AnimSheets/laser"),
                TestGame.Machine.Content.Load<Texture2D>("AnimSheets/laserColl"), 250, 0);
        }
    }
}
