/*
 * Runs enemy spawning, stage progression, boss fights and collision checks for the game world.
 * Update moves a stage timer forward, raises the stage every 35 seconds of non-boss play, and at
 * stages 5, 9 and 12 pauses spawning while the matching boss is alive. Otherwise it rolls random
 * spawns from the stage's table into one shared enemy list, then updates, culls and re-sorts that
 * list. The collision methods are called from outside against that list or the current boss and
 * record the damage total that GetCollisionDamage later reads. Every spawn method flips one shared
 * side flag, so successive spawns of any kind alternate between the right edge and the left edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OhNoes
{

    /// <summary>
    /// Owns all live enemies and the three bosses; the rest of the game reaches them only through
    /// Update, Draw, the collision checks and the small accessors at the bottom.
    /// </summary>
    class EnemyFactory
    {
        //duration of a time interval. This will affect game speed progression
        const int INTERVAL_SECONDS = 35;

        //list of all active enemy items
        List<Enemy> m_enemyList;

        //projectile list reference
        ProjectileList m_projectileList;

        //object for randomizing
        Random m_random;
        
        /// <summary>
        /// Passed to people, soldiers and bosses when they are created.
        /// </summary>
        BloodEngine m_engine;
        /// <summary>
        /// Passed to cars, tanks, guns, planes and helicopters when they are created, and updated
        /// and drawn here each frame.
        /// </summary>
        ExplosionsEngine m_exEngine;

        /// <summary>
        /// Kept so that soldiers, tanks, guns, planes and helicopters can load their own content
        /// when they are spawned.
        /// </summary>
        ContentManager m_content;

        //all the possible textures that an enemy can have
        Texture2D[] m_people;
        /// <summary>
        /// Each plain array is used for spawns at x 1350 or 1351 with the flag set, and the
        /// matching "B" array is used for the other side of the flip.
        /// </summary>
        Texture2D[] m_cars;
        Texture2D[] m_tanks;
        Texture2D[] m_tanksB;
        Texture2D[] m_planes;
        Texture2D[] m_planesB;
        Texture2D[] m_helicopters;
        Texture2D[] m_helicoptersB;
        Texture2D[] m_soldiers;
        Texture2D[] m_soldiersB;
        Texture2D[] m_staticWeapons;
        Texture2D[] m_staticWeaponsB;

        //player reference
        Player m_playerRef;

        //current game stage level
        int m_gameStage;

        //duration of the game. Used as a timer
        TimeSpan m_playTime;
        /// <summary>
        /// True only while a boss for the current stage is alive; it freezes the stage timer, stops
        /// spawning and lets Draw show the boss.
        /// </summary>
        bool m_bossFight;

        /// <summary>
        /// Damage summed by the most recent CheckCollision call, reset to zero at the start of each
        /// call.
        /// </summary>
        int m_collisionDamage;

        /// <summary>
        /// All three bosses exist from construction onward, and a boss is updated, drawn or
        /// collided only while the stage number matches it (5, 9 or 12).
        /// </summary>
        BossDolphin m_BossDolphin;
        BossRabbit m_BossRabbit;
        BossDuck m_BossDuck;

        /// <summary>
        /// Starts false, so the first spawn of any kind takes the else branch and uses the
        /// left-side position of -190 or the backwards texture.
        /// </summary>
        bool m_spawnFlip;
        /// <summary>
        /// Loads every enemy texture up front so spawning during play never hits the content
        /// pipeline for these arrays, then builds the bosses and the explosion engine.
        /// </summary>
        public EnemyFactory(BloodEngine engine, ContentManager content, ProjectileList projList, SpriteBatch spriteBatch, Player playerRef)
        {
			// One generator serves every spawn roll, texture pick, position jitter and speed
			// value.
			m_random = new Random ();

            m_engine = engine;
            m_projectileList = projList;
            m_content = content;

            // Eight people textures, indexed 0 to 7 by the person spawn roll Next(0, 8).
            m_people = new Texture2D[8];

            //load content for every enemy type
            m_people[0] = content.Load<Texture2D>("People/Woman1");
            m_people[1] = content.Load<Texture2D>("People/Woman2");
            m_people[2] = content.Load<Texture2D>("People/Woman3");
            m_people[3] = content.Load<Texture2D>("People/Woman4");
            m_people[4] = content.Load<Texture2D>("People/Man1");
            m_people[5] = content.Load<Texture2D>("People/Man2");
            m_people[6] = content.Load<Texture2D>("People/Man3");
            m_people[7] = content.Load<Texture2D>("People/Man4");

            m_cars = new Texture2D[5];
            
            m_cars[0] = content.Load<Texture2D>("Cars/Car1");
            m_cars[1] = content.Load<Texture2D>("Cars/Car2");
            m_cars[2] = content.Load<Texture2D>("Cars/Car3");
            m_cars[3] = content.Load<Texture2D>("Cars/Car4");
            m_cars[4] = content.Load<Texture2D>("Cars/Car5");

            m_soldiers = new Texture2D[5];

            m_soldiers[0] = content.Load<Texture2D>("Soldiers/Soldier1");
            m_soldiers[1] = content.Load<Texture2D>("Soldiers/Soldier2");
            m_soldiers[2] = content.Load<Texture2D>("Soldiers/Soldier3");
            m_soldiers[3] = content.Load<Texture2D>("Soldiers/Soldier4");
            m_soldiers[4] = content.Load<Texture2D>("Soldiers/Soldier5");

            m_soldiersB = new Texture2D[5];

            m_soldiersB[0] = content.Load<Texture2D>("SoldiersBackwards/Soldier1");
            m_soldiersB[1] = content.Load<Texture2D>("SoldiersBackwards/Soldier2");
            m_soldiersB[2] = content.Load<Texture2D>("SoldiersBackwards/Soldier3");
            m_soldiersB[3] = content.Load<Texture2D>("SoldiersBackwards/Soldier4");
            m_soldiersB[4] = content.Load<Texture2D>("SoldiersBackwards/Soldier5");

            m_tanks = new Texture2D[5];

            
            m_tanks[0] = content.Load<Texture2D>("Tanks/Tank1");
            m_tanks[1] = content.Load<Texture2D>("Tanks/Tank2");
            m_tanks[2] = content.Load<Texture2D>("Tanks/Tank3");
            m_tanks[3] = content.Load<Texture2D>("Tanks/Tank4");
            m_tanks[4] = content.Load<Texture2D>("Tanks/Tank5");
            
            m_tanksB = new Texture2D[5];

            m_tanksB[0] = content.Load<Texture2D>("TanksBackwards/Tank1");
            m_tanksB[1] = content.Load<Texture2D>("TanksBackwards/Tank2");
            m_tanksB[2] = content.Load<Texture2D>("TanksBackwards/Tank3");
            m_tanksB[3] = content.Load<Texture2D>("TanksBackwards/Tank4");
            m_tanksB[4] = content.Load<Texture2D>("TanksBackwards/Tank5");

            // Slot 0 holds the artillery texture and slot 1 the machine gun texture, matching the
            // fixed indices used by SpawnArtillery and SpawnMachineGun.
            m_staticWeapons = new Texture2D[4];
            m_staticWeapons[0] = content.Load<Texture2D>("statics/AAGun1");
            m_staticWeapons[1] = content.Load<Texture2D>("statics/AAGun2");

            m_staticWeaponsB = new Texture2D[4];

            m_staticWeaponsB[0] = content.Load<Texture2D>("staticsBackwards/AAGun1");
            m_staticWeaponsB[1] = content.Load<Texture2D>("staticsBackwards/AAGun2");

            m_planes = new Texture2D[3];
            m_planes[0] = content.Load<Texture2D>("Planes/Plane1");
            m_planes[1] = content.Load<Texture2D>("Planes/Plane2");
            m_planes[2] = content.Load<Texture2D>("Planes/Plane3");

            m_planesB = new Texture2D[3];
            m_planesB[0] = content.Load<Texture2D>("PlanesBackwards/Plane1");
            m_planesB[1] = content.Load<Texture2D>("PlanesBackwards/Plane2");
            m_planesB[2] = content.Load<Texture2D>("PlanesBackwards/Plane3");

            m_helicopters = new Texture2D[3];
            m_helicopters[0] = content.Load<Texture2D>("Helis/Heli1");
            m_helicopters[1] = content.Load<Texture2D>("Helis/Heli2");

            m_helicoptersB = new Texture2D[3];
            m_helicoptersB[0] = content.Load<Texture2D>("HelisBackwards/Heli1");
            m_helicoptersB[1] = content.Load<Texture2D>("HelisBackwards/Heli2");

            // Play begins at stage 1 with no boss, no damage recorded and a zero timer.
            m_enemyList = new List<Enemy>();   
            m_bossFight = false;
            m_gameStage = 1;
            m_collisionDamage = 0;
            m_playTime = TimeSpan.Zero;

            // Engine, content and projectile list are stored above first, because the bosses
            // receive these fields and would get null if the assignments came later.
            m_BossDolphin = new BossDolphin(m_content, m_engine, spriteBatch, m_projectileList);
            m_BossRabbit = new BossRabbit(m_content, m_engine, spriteBatch, m_projectileList);
            m_BossDuck = new BossDuck(m_content, m_engine, spriteBatch, m_projectileList);

            // Created after the bosses and before any spawn, since cars, tanks, guns and aircraft
            // are handed this engine when spawned.
            m_exEngine = new ExplosionsEngine(m_content, spriteBatch);

            m_playerRef = playerRef;
        }

        //param gametime to be used for change in time in the game
        public void Update(GameTime gameTime)
        {
            //check if it is BOSS TIME!!
            if(m_bossFight && m_gameStage == 5 && !m_BossDolphin.IsDead)
            {
                // A boss updates only while the flag is set, the stage matches and it is alive;
                // once it dies, the final else clears the flag on the next call, so the timer and
                // spawning resume at the same stage.
                m_BossDolphin.Update(gameTime);
            }
            else if(m_bossFight && m_gameStage == 9 && !m_BossRabbit.IsDead)
            {
                m_BossRabbit.Update(gameTime);
            }
            else if(m_bossFight && m_gameStage == 12 && !m_BossDuck.IsDead)
            {
                m_BossDuck.Update(gameTime);
            }
            else
            {
                // Also runs on ordinary stages, so the flag can only stay true through one of the
                // three branches above.
                m_bossFight = false;
            }

            //dont spawn enemies in boss level
            if (!m_bossFight)
            {
                //track playtime
                m_playTime += gameTime.ElapsedGameTime;

                //check to change levels
                if (m_playTime.Seconds >= INTERVAL_SECONDS)
                {
                    //reset the timer, and increment the game level
                    m_playTime = TimeSpan.Zero;
                    // Seconds is the seconds component of the TimeSpan, which cannot pass 59;
                    // since the timer is reset at 35 it never reaches a full minute, so the
                    // component equals the elapsed seconds here.
                    m_gameStage++;

                    // The flag is raised on the same call that changes the stage, but the spawn
                    // switch below still runs once for the new stage before the boss takes over on
                    // the next Update.
                    if (m_gameStage == 5 && !m_BossDolphin.IsDead)
                        m_bossFight = true;
                    if (m_gameStage == 9 && !m_BossRabbit.IsDead)
                        m_bossFight = true;
                    if (m_gameStage == 12 && !m_BossDuck.IsDead)
                        m_bossFight = true;

                }

                //Enemy spawning cases based on game level
                switch (m_gameStage)
                {
                    // Each Spawn call is an independent random roll, so calling one twice in a
                    // case, as stage 10 does with planes and stage 12 with people, doubles that
                    // type's chance per Update; stages above 12 fall to default and spawn nothing
                    // while the stage keeps rising.
                    case 1:
                        SpawnPerson();
                        SpawnCars();
                        break;
                    case 2:
                        SpawnPerson();
                        SpawnCars();
                        SpawnSoldierTierOne();
                        break;
                    case 3:
                        SpawnPerson();
                        SpawnCars();
                        SpawnSoldierTierOne();
                        SpawnMachineGun();
                        break;
                    case 4:
                        SpawnPerson();

                        SpawnPlaneTierOne();

                        SpawnSoldierTierOne();
                        SpawnMachineGun();
                        break;
                    case 5:
                        SpawnPerson();
                        SpawnTanksTierOne();
                        SpawnSoldierTierOne();
                        SpawnMachineGun();

                        SpawnPlaneTierOne();
                        break;
                    case 6:
                        SpawnPerson();
                        SpawnTanksTierOne();
                        SpawnSoldierTierTwo();

                        SpawnPlaneTierOne();
                        SpawnMachineGun();
                        break;
                    case 7:
                        SpawnPerson();
                        SpawnTanksTierOne();
                        SpawnSoldierTierTwo();
                        SpawnPlaneTierOne();

                        SpawnHelicopterTierOne();

                        SpawnArtillery();
                        break;
                    case 8:
                        SpawnPerson();
                        SpawnTanksTierOne();
                        SpawnSoldierTierOne();
                        SpawnSoldierTierTwo();

                        SpawnHelicopterTierOne();
                        SpawnArtillery();
                        break;
                    case 9:
                        SpawnPerson();
                        SpawnTanksTierTwo();
                        SpawnSoldierTierTwo();

                        SpawnHelicopterTierOne();
                        SpawnHelicopterTierTwo();
                        SpawnArtillery();
                        break;
                    case 10:
                        SpawnPerson();
                        SpawnTanksTierTwo();
                        SpawnSoldierTierTwo();

                        SpawnPlaneTierTwo();

                        SpawnHelicopterTierTwo();
                        SpawnHelicopterTierOne();

                        SpawnPlaneTierTwo();
                        SpawnArtillery();
                        break;
                    case 11:
                        SpawnPerson();
                        SpawnTanksTierTwo();
                        SpawnSoldierTierTwo();

                        SpawnHelicopterTierOne();
                        SpawnHelicopterTierTwo();
                        SpawnPlaneTierTwo();
                        SpawnArtillery();
                        SpawnMachineGun();
                        break;
                    case 12:
                        SpawnPerson();
                        SpawnPerson();
                        SpawnTanksTierOne();
                        SpawnTanksTierTwo();
                        SpawnSoldierTierOne();
                        SpawnSoldierTierTwo();
                        SpawnHelicopterTierOne();
                        SpawnHelicopterTierTwo();
                        SpawnPlaneTierOne();
                        SpawnPlaneTierTwo();
                        SpawnArtillery();
                        SpawnMachineGun();
                        SpawnCars();
                        break;
                    default:
                        break;
                }
            }


            //update all the enemies
            for (int i = 0; i < m_enemyList.Count; i++)
            {
                // Enemies keep updating during boss fights, so those already on screen finish
                // their paths while no new ones arrive.
                m_enemyList[i].Update(gameTime);

                //if enemies are out of view, delete it
                if(m_enemyList[i].Position.X < -200 ||  m_enemyList[i].Position.X > 1280+200 || m_enemyList[i].IsDead)
                {
                    // The cull window runs from -200 to 1480, which contains both spawn x values
                    // of -190 and 1350, so new enemies are not removed on their first update.
                    m_enemyList.RemoveAt(i);
                    // Stepping back keeps the element that shifted into slot i from being skipped;
                    // removing index 3 of 6 moves the old index 4 to 3, and i-- makes the loop
                    // revisit 3.
                    i--;
                }
            }

            //enemy explosions
            m_exEngine.Update(gameTime);

            //sorting list by Y bottom
            m_enemyList.Sort((p1, p2) => (p1.Position.Y + p1.CollisionRect.Height).CompareTo(p2.Position.Y + p2.CollisionRect.Height));
        }

        //check if player has collided with an enemy, and returns a bool
        public bool CheckCollision(Rectangle playerRect)
        {
            // Damage is recorded only for the single enemy that returns true below, so this
            // overload reports at most one enemy's CollisionDamage.
            m_collisionDamage = 0;
            // Uses bounding rectangles only, so transparent corners of a sprite still count as a
            // hit here.
            foreach (Enemy enemy in m_enemyList)
            {
                if (enemy.CollisionRect.Intersects(playerRect) && !enemy.IsDead && !enemy.IsDying)
                {
                    //get the damage of player for this overlapping activities
                    m_collisionDamage += enemy.CollisionDamage;

                    //if there is an overlap, kill enemy
                    enemy.Health -= 1;
                    enemy.IsHit = true;

                    // Returning on the first overlap means later overlapping enemies in the list
                    // are neither damaged nor counted on this call.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets IsBeaming on every EnemyPerson each call, true when its rectangle overlaps the
        /// tractor area and it is not dying, and false otherwise, so the flag always reflects the
        /// latest tractor rectangle.
        /// </summary>
        public void CheckTractorCollision(Rectangle tractorRect)
        {
            foreach (Enemy enemy in m_enemyList)
            {
                // Only people can be beamed, so every other enemy type is skipped by the failed
                // cast.
                EnemyPerson enemyPerson = enemy as EnemyPerson;
                if (enemyPerson != null)
                {
                    if (enemyPerson.CollisionRect.Intersects(tractorRect) && !enemyPerson.IsDying)
                    {
                        enemyPerson.IsBeaming = true;
                    }
                    else
                    {
                        enemyPerson.IsBeaming = false;
                    }
                }
            }
        }
        // check if player has collided with an enemy, and returns a bool
        public bool CheckCollision(Rectangle playerRect, Color[] colData, bool isPlayer)
        {
            // Unlike the rectangle-only overload, this one tests every overlapping enemy and sums
            // the damage of all of them before returning.
            bool collision = false;
            m_collisionDamage = 0;
            foreach (Enemy enemy in m_enemyList)
            {
                if (enemy.CollisionRect.Intersects(playerRect) && !enemy.IsDead && !enemy.IsDying
                    && IntersectPixels(playerRect, colData, enemy.CollisionRect, enemy.CollisionData))
                {
                    //get the damage of player for this overlapping activities
                    m_collisionDamage += enemy.CollisionDamage;

                    //if there is an overlap, kill enemy
                    enemy.Health -= 1;
                    enemy.IsHit = true;
                    //set colide to true
                    collision = true;
                    // The bloodlust bonus depends on IsBeaming, so CheckTractorCollision needs to
                    // run before this for the current frame's beam state to apply.
                    if(isPlayer && enemy is EnemyPerson)
                    {
                        EnemyPerson enemyPerson = enemy as EnemyPerson;
                        if(enemyPerson.IsBeaming)
                        {
                            enemyPerson.IsBeamed = true;
 
                            // Each beamed person hit while the caller passes isPlayer adds 3 to
                            // the player's Bloodlust, so two beamed people in one call add 6.
                            m_playerRef.Bloodlust += 3;
                        }
                    }
                }
            }
            return collision;
        }
        /// <summary>
        /// Chooses the boss by stage number alone; when isPlayer is true an overlap is reported
        /// without hurting the boss, and when it is false the boss loses one Life point and is
        /// marked hit.
        /// </summary>
        public bool CheckBossCollision(Rectangle playerRect, Color[] colData, bool isPlayer)
        {
            if (m_gameStage == 5)
            {
                // The rectangle test runs first and short-circuits the per-pixel scan, which only
                // runs for a live, non-dying boss whose bounds overlap.
                Rectangle target = m_BossDolphin.BoundingRectangle;

                if ((target.Intersects(playerRect) && !m_BossDolphin.IsDead && !m_BossDolphin.IsDying)
                    && IntersectPixels(playerRect, colData, m_BossDolphin.BoundingRectangle, m_BossDolphin.CollisionData))
                {
                    //if there is an overlap, kill enemy
                    //check if isPlayer
                    if(!isPlayer)
                    {
                        // Only a non-player caller damages the boss, so the player body touching
                        // it is reported as a collision but takes nothing from its Life.
                        m_BossDolphin.Life -= 1;
                        m_BossDolphin.IsHit = true;
                    }
                    return true;
                }
            }
            if (m_gameStage == 9)
            {
                Rectangle target = m_BossRabbit.BoundingRectangle;

                if ((target.Intersects(playerRect) && !m_BossRabbit.IsDead && !m_BossRabbit.IsDying)
                    && IntersectPixels(playerRect, colData, m_BossRabbit.BoundingRectangle, m_BossRabbit.CollisionData))
                {
                    //if there is an overlap, kill enemy
                    //check if isPlayer
                    if (!isPlayer)
                    {
                        m_BossRabbit.Life -= 1;
                        m_BossRabbit.IsHit = true;
                    }
                    return true;
                }
            }
            if (m_gameStage == 12)
            {
                if ((m_BossDuck.BoundingRectangle.Intersects(playerRect) && !m_BossDuck.IsDead && !m_BossDuck.IsDying)
                && IntersectPixels(playerRect, colData, m_BossDuck.BoundingRectangle, m_BossDuck.CollisionData))
                {
                    //if there is an overlap, kill enemy
                    //check if isPlayer
                    if (!isPlayer)
                    {
                        m_BossDuck.Life -= 1;
                        m_BossDuck.IsHit = true;
                    }
                    return true;
                }
            }
            
            return false;
        }
        /// <summary>
        /// Pixel-perfect overlap test; each color array must hold one entry per pixel of its
        /// rectangle in row-major order, because the indices are built from the rectangle's own
        /// Left, Top and Width, with no scaling or rotation considered.
        /// </summary>
        public static bool IntersectPixels(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB)
        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            // When the rectangles do not overlap, bottom is not above top or right is not past
            // left, so the loops run zero times and the method returns false.
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            // Check every point within the intersection bounds
            for (int y = top; y < bottom; y++)
            {
                // Scans the shared area row by row and stops at the first pixel where both sprites
                // are opaque, so the cost is at most the overlap's width times height.
                for (int x = left; x < right; x++)
                {
                    // Get the color of both pixels at this point
                    Color colorA = dataA[(x - rectangleA.Left) +
                                         (y - rectangleA.Top) * rectangleA.Width];
                    // Converts screen coordinates into each array's local index; for a rectangle
                    // at (100, 50) with width 40, the point (110, 60) maps to 10 + 10 * 40 = 410.
                    Color colorB = dataB[(x - rectangleB.Left) +
                                         (y - rectangleB.Top) * rectangleB.Width];

                    // If both pixels are not completely transparent,
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        // then an intersection has been found
                        return true;
                    }
                }
            }

            // No intersection found
            return false;
        }

        /// <summary>
        /// Update sorts the list by each enemy's bottom edge, Position.Y plus collision height, in
        /// ascending order, so enemies lower on screen are drawn later in this loop.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Explosions are drawn before the enemies in this method.
            m_exEngine.Draw();

            //draw all members of the list that are alive
            foreach (Enemy enemy in m_enemyList)
            {
                enemy.Draw(spriteBatch);
            }

            //if it is boss time!!
            if(m_bossFight && m_gameStage == 5)
            {
                // The boss is drawn only while the fight flag holds, so a defeated boss disappears
                // once Update clears the flag.
                m_BossDolphin.Draw(spriteBatch);
            }
            if(m_bossFight && m_gameStage == 9)
            {
                m_BossRabbit.Draw(spriteBatch);
            }
            if(m_bossFight && m_gameStage == 12)
            {
                m_BossDuck.Draw(spriteBatch);
            }
        }

        //return collision damage for player
        public int GetCollisionDamage()
        {
            // Holds the total from the last CheckCollision call, so it needs reading after that
            // call and before the next one resets it.
            return m_collisionDamage;
        }

        //return the list of active enemies
        public List<Enemy> Enemies()
        {
            return m_enemyList;
        }

        //returns current game level
        public int GetLevel()
        {
            return m_gameStage;
        }

        /// <summary>
        /// Read-only view of the boss flag, true from the stage change at 5, 9 or 12 until that
        /// boss is dead.
        /// </summary>
        public bool BossMode{
            get{return m_bossFight;}
        }

        /// <summary>
        /// Seconds left in the current stage; after 12 seconds it returns 35 - 12 = 23, and during
        /// a boss fight the frozen zero timer makes it return 35.
        /// </summary>
        public int TimeLeft()
        {
            return INTERVAL_SECONDS - m_playTime.Seconds;
        }

        /// <summary>
        /// Replacing the engine changes what this class updates, draws and hands to enemies spawned
        /// afterwards.
        /// </summary>
        public ExplosionsEngine Explosions
        {
            get { return m_exEngine; }
            set { m_exEngine = value; }
        }


        //spawn regulation
        void SpawnPerson()
        {

            // Next(1, 20) returns 1 to 19, so a person spawns on about 1 in 19 calls; the other
            // spawn methods use the same pattern with larger upper bounds and rarer spawns.
            int rand = m_random.Next(1, 20);

            if (rand == 1)
            {
                // The flag side starts at x 1350 with a speed from 0.5 up to 1.5, while the other
                // side starts at x -190 with the mirrored range of -1.5 up to -0.5.
                if (m_spawnFlip)
                {
                    m_enemyList.Add(new EnemyPerson(m_people[m_random.Next(0, 8)], m_engine, new Vector2(1350, 500 + m_random.Next(0, 50)), 0.5f + (float)m_random.NextDouble()));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemyPerson(m_people[m_random.Next(0, 8)], m_engine, new Vector2(-190, 500 + m_random.Next(0, 50)), -0.5f + -(float)m_random.NextDouble()));
                    m_spawnFlip = true;
                }
            }
        }


        /// <summary>
        /// Cars come only from the x 1350 position and do not read or flip the side flag, so they
        /// leave the alternation of the other types unchanged.
        /// </summary>
        void SpawnCars()
        {

            // Next(1, 200) gives 1 to 199, so a car spawns on about 1 in 199 calls.
            int rand = m_random.Next(1, 200);

            if (rand == 1)
            {
                m_enemyList.Add(new EnemyCar(m_cars[m_random.Next(0, 5)], new Vector2(1350,500 + m_random.Next(0,50)), 0.2f + (float)m_random.NextDouble(), m_exEngine));
            }
        }

        /// <summary>
        /// Tier one soldiers pick textures 0 to 2, since Next(0, 3) excludes 3; tier two uses the
        /// remaining indices 3 and 4.
        /// </summary>
        void SpawnSoldierTierOne()
        {

            // About 1 in 169 calls spawn a soldier.
            int rand = m_random.Next(1, 170);

            if (rand == 1)
            {
                // The soldier from the flag side gets the value 3 and the backwards soldier gets
                // -3, each with the matching texture array.
                if (m_spawnFlip)
                {
                    //spawn soldier tier one
                    m_enemyList.Add(new EnemySoldier(m_soldiers[m_random.Next(0, 3)], m_engine, new Vector2(1350, 500 + m_random.Next(0, 50)), 3, m_projectileList, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemySoldierBackwards(m_soldiersB[m_random.Next(0, 3)], m_engine, new Vector2(-190, 500 + m_random.Next(0, 50)), -3, m_projectileList, m_content));
                    m_spawnFlip = true;
                }

            }
        }

        /// <summary>
        /// Same roll and sides as tier one, differing only in the texture range 3 to 4.
        /// </summary>
        void SpawnSoldierTierTwo()
        {

            int rand = m_random.Next(1, 170);

            if (rand == 1)
            {
                if (m_spawnFlip)
                {
                    //spawn soldier tier two
                    m_enemyList.Add(new EnemySoldier(m_soldiers[m_random.Next(3, 5)], m_engine, new Vector2(1350, 500 + m_random.Next(0, 50)), 3, m_projectileList, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemySoldierBackwards(m_soldiersB[m_random.Next(3, 5)], m_engine, new Vector2(-190, 500 + m_random.Next(0, 50)), -3, m_projectileList, m_content));
                    m_spawnFlip = true;
                }
            }
        }

        /// <summary>
        /// Tier one tanks use textures 0 to 2 and spawn on about 1 in 199 calls.
        /// </summary>
        void SpawnTanksTierOne()
        {

            // The tier two roll below uses 300, so tier one tanks are the more frequent of the
            // two.
            int rand = m_random.Next(1, 200);

            if (rand == 1)
            {
                if (m_spawnFlip)
                {
                    m_enemyList.Add(new EnemyTank(m_tanks[m_random.Next(0, 3)], new Vector2(1350, 500 + m_random.Next(0, 50)), 3, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    // The backwards tank gets -1.5, half the 3 given to the tank from the flag
                    // side.
                    m_enemyList.Add(new EnemyTankBackwards(m_tanksB[m_random.Next(0, 3)], new Vector2(-190, 500 + m_random.Next(0, 50)), -3.0f / 2.0f, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = true;
                }
            }
        }

        /// <summary>
        /// Tier two tanks use textures 3 and 4 and spawn on about 1 in 299 calls, with the same
        /// side values as tier one.
        /// </summary>
        void SpawnTanksTierTwo()
        {
            int rand = m_random.Next(1, 300);

            if (rand == 1)
            {
                if (m_spawnFlip)
                {
                    m_enemyList.Add(new EnemyTank(m_tanks[m_random.Next(3, 5)], new Vector2(1350, 500 + m_random.Next(0, 50)), 3, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemyTankBackwards(m_tanksB[m_random.Next(3, 5)], new Vector2(-190, 500 + m_random.Next(0, 50)), -3.0f / 2.0f, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = true;
                }
            }
        }

        /// <summary>
        /// Both branches use x 1351 and the value 4 and differ only in the class and in the texture
        /// array, both at index 1.
        /// </summary>
        void SpawnMachineGun()
        {
            int rand = m_random.Next(1, 300);

            if (rand == 1)
            {
                if (m_spawnFlip)
                {
                    // About 1 in 299 calls reach this point.
                    m_enemyList.Add(new EnemyGun(m_staticWeapons[1], new Vector2(1351, 500 + m_random.Next(0, 50)), 4, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemyGunBackwards(m_staticWeaponsB[1], new Vector2(1351, 500 + m_random.Next(0, 50)), 4, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = true;
                }

            }
        }

        /// <summary>
        /// Uses texture slot 0 in both arrays and spawns on about 1 in 499 calls, with the same
        /// positions and values as the machine gun.
        /// </summary>
        void SpawnArtillery()
        {
            int rand = m_random.Next(1, 500);

            if (rand == 1)
            {
                if (m_spawnFlip)
                {
                    m_enemyList.Add(new EnemyArty(m_staticWeapons[0], new Vector2(1351, 500 + m_random.Next(0, 50)), 4, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemyArtyBackwards(m_staticWeaponsB[0], new Vector2(1351, 500 + m_random.Next(0, 50)), 4, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = true;
                }
            }
        }
        /// <summary>
        /// Aircraft spawn higher up, between y 100 and 199, than ground enemies, which use y 500 to
        /// 549.
        /// </summary>
        void SpawnPlaneTierOne()
        {
            // About 1 in 399 calls spawn a plane.
            int rand = m_random.Next(1, 400);

            if (rand == 1)
            {
                if (m_spawnFlip)
                {
                    // Next(0, 2) picks texture 0 or 1, keeping slot 2 for tier two; the flag side
                    // uses 4 and the other side -3, both built as EnemyPlane.
                    m_enemyList.Add(new EnemyPlane(m_planes[m_random.Next(0, 2)], new Vector2(1350, 100 + m_random.Next(0, 100)), 4, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemyPlane(m_planesB[m_random.Next(0, 2)], new Vector2(-190, 100 + m_random.Next(0, 100)), -3, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = true;
                }
            }
        }
        /// <summary>
        /// Tier two planes always use texture slot 2 and spawn on about 1 in 499 calls.
        /// </summary>
        void SpawnPlaneTierTwo()
        {
            int rand = m_random.Next(1, 500);

            if (rand == 1)
            {
                if (m_spawnFlip)
                {
                    m_enemyList.Add(new EnemyPlane(m_planes[2], new Vector2(1350, 100 + m_random.Next(0, 100)), 4, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemyPlane(m_planesB[2], new Vector2(-190, 100 + m_random.Next(0, 100)), -3, m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = true;
                }
            }
        }

        /// <summary>
        /// Uses helicopter texture 0; the flag side gets 0.5 up to 1.5 and the backwards side -0.3
        /// down to just above -1.3.
        /// </summary>
        void SpawnHelicopterTierOne()
        {
            // At about 1 in 749 calls this is the rarest single roll in the class.
            int rand = m_random.Next(1, 750);

            if (rand == 1)
            {
                if (m_spawnFlip)
                {
                    m_enemyList.Add(new EnemyHelicopter(m_helicopters[0], new Vector2(1350, 100 + m_random.Next(0, 100)), 0.5f + (float)m_random.NextDouble(), m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemyHelicopterBackwards(m_helicoptersB[0], new Vector2(-190, 100 + m_random.Next(0, 100)), -0.3f - (float)m_random.NextDouble(), m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = true;
                }
            }
        }

        /// <summary>
        /// Same as tier one but with texture 1 and a roll of about 1 in 599.
        /// </summary>
        void SpawnHelicopterTierTwo()
        {

            int rand = m_random.Next(1, 600);

            if (rand == 1)
            {
                if (m_spawnFlip)
                {
                    m_enemyList.Add(new EnemyHelicopter(m_helicopters[1], new Vector2(1350, 100 + m_random.Next(0, 100)), 0.5f + (float)m_random.NextDouble(), m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = false;
                }
                else
                {
                    m_enemyList.Add(new EnemyHelicopterBackwards(m_helicoptersB[1], new Vector2(-190, 100 + m_random.Next(0, 100)), -0.3f - (float)m_random.NextDouble(), m_projectileList, m_exEngine, m_content));
                    m_spawnFlip = true;
                }
            }
        }
    }

}
