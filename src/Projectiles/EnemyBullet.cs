/*
 * Defines the game's fixed projectile kinds, each differing only in the texture asset, damage,
 * direction and speed set in its constructor. Movement, bounds checks and collision all come from
 * Projectile, which adds direction times speed to the position every update. A direction longer
 * than one therefore makes the shot faster than its speed value. Because the texture is assigned
 * only here, InitialiseCollision has to be called after construction before collision checks can
 * use it.
 */
using System;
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
    /// Moves (-7, -3.5) px per update: left and upward, since screen Y grows downward.
    /// </summary>
    class EnemyBullet : Projectile
    {
        public EnemyBullet(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Bullet");
            m_damage = 5;
            m_direction = new Vector2(-1, -0.5f);
            m_speed = 7f;
        }
    }
    /// <summary>
    /// Mirror of EnemyBullet, moving (7, -3.5) px per update.
    /// </summary>
    class EnemyBackwardsBullet : Projectile
    {
        public EnemyBackwardsBullet(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Bullet");
            m_damage = 5;
            m_direction = new Vector2(1, -0.5f);
            m_speed = 7f;
        }
    }
    /// <summary>
    /// A faster, steeper shot: (-14, -10.5) px per update.
    /// </summary>
    class EnemyMBullet : Projectile
    {
        public EnemyMBullet(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Bullet");
            m_damage = 5;
            m_direction = new Vector2(-1, -0.75f);
            m_speed = 14f;
        }
    }
    /// <summary>
    /// Moves (9, -5.4) px per update, so it is not an exact mirror of EnemyMBullet.
    /// </summary>
    class EnemyBackwardsMBullet : Projectile
    {
        public EnemyBackwardsMBullet(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Bullet");
            m_damage = 5;
            m_direction = new Vector2(1, -0.6f);
            m_speed = 9f;
        }
    }
    /// <summary>
    /// Flies straight left at 7 px per update.
    /// </summary>
    class EnemyMissile : Projectile
    {
        public EnemyMissile(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            m_texture = content.Load<Texture2D>("Projectiles/Missile");
            m_damage = 3;
            m_direction = new Vector2(-1, 0);
            m_speed = 7f;
        }
    }
    /// <summary>
    /// Flies straight left at 16 px per update.
    /// </summary>
    class EnemyShell : Projectile
    {
        public EnemyShell(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Shell");
            m_damage = 7;
            m_direction = new Vector2(-1, 0);
            m_speed = 16f;
        }
    }
    /// <summary>
    /// Uses the flipped shell texture and flies right at 12 px per update, slower than EnemyShell.
    /// </summary>
    class EnemyShellBackwards : Projectile
    {
        public EnemyShellBackwards(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Shellflip");
            m_damage = 7;
            m_direction = new Vector2(1, 0);
            m_speed = 12f;
        }
    }
    /// <summary>
    /// Diagonal up-left shot moving (-16, -16) px, about 22.6 px of travel per update.
    /// </summary>
    class EnemyFlak : Projectile
    {
        public EnemyFlak(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Shell");
            m_damage = 7;
            m_direction = new Vector2(-1, -1);
            m_speed = 16f;
        }
    }
    /// <summary>
    /// Up-right counterpart of EnemyFlak, using the flipped texture and moving (16, -16) px per
    /// update.
    /// </summary>
    class EnemyFlakBackwards : Projectile
    {
        public EnemyFlakBackwards(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Shellflip");
            m_damage = 7;
            m_direction = new Vector2(1, -1);
            m_speed = 16f;
        }
    }
    /// <summary>
    /// Falls down-left at (-5, 5) px per update and shares the highest damage here with Carrot.
    /// </summary>
    class EnemyBomb : Projectile
    {
        public EnemyBomb(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Bomb");
            m_damage = 10;
            m_direction = new Vector2(-1, 1);
            m_speed = 5f;
        }
    }
    /// <summary>
    /// Moves (-14, 3.5) px per update, drifting slowly downward as it travels left.
    /// </summary>
    class EnemyCannon : Projectile
    {
        public EnemyCannon(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Bullet");
            m_damage = 4;
            m_direction = new Vector2(-2, 0.5f);
            m_speed = 7f;
        }
    }
    /// <summary>
    /// Mirror of EnemyCannon, moving (14, 3.5) px per update.
    /// </summary>
    class EnemyCannonBackwards : Projectile
    {
        public EnemyCannonBackwards(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Bullet");
            m_damage = 4;
            m_direction = new Vector2(2, 0.5f);
            m_speed = 7f;
        }
    }
    /// <summary>
    /// Drops down and to the right at (3.5, 7) px per update.
    /// </summary>
    class EggBomb : Projectile
    {
        public EggBomb(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Egg");
            m_damage = 3;
            m_direction = new Vector2(0.5f, 1);
            m_speed = 7f;
        }
    }
    /// <summary>
    /// Fish1, Fish2 and Fish3 form a three-way spread: (-10, 8), (-10, 0) and (-10, -8) px per
    /// update.
    /// </summary>
    class Fish1 : Projectile
    {
        public Fish1(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Fish");
            m_damage = 6;
            m_direction = new Vector2(-1, 0.8f);
            m_speed = 10f;
        }
    }
    class Fish2 : Projectile
    {
        public Fish2(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Fish");
            m_damage = 6;
            m_direction = new Vector2(-1, 0f);
            m_speed = 10f;
        }
    }
    class Fish3 : Projectile
    {
        public Fish3(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Fish");
            m_damage = 6;
            m_direction = new Vector2(-1, -0.8f);
            m_speed = 10f;
        }
    }
    class Carrot : Projectile
    {
        public Carrot(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Carrot");
            m_damage = 10;
            // Aimed once, at construction, toward a point 125 px right of and below
            // Player.StatPosition. Normalising makes each step exactly 7 px whatever the distance,
            // and the shot does not steer afterwards.
            m_direction = Vector2.Normalize(Player.StatPosition + new Vector2(125, 125) - pos);
            m_speed = 7f; 
            
        }
    }
    class Bread : Projectile
    {
        public Bread(Vector2 pos, ContentManager content)
            : base(pos, content)
        {
            // Load Texture, set damage and direction
            m_texture = content.Load<Texture2D>("Projectiles/Bread");
            m_damage = 7;
            // Same aiming as Carrot, but at 10 px per update.
            m_direction = Vector2.Normalize(Player.StatPosition + new Vector2(125, 125) - pos);
            m_speed = 10f;

        }
    }
}
