/*
 * Runs one player's gun: firing, projectile simulation, hit resolution and the score bookkeeping
 * those hits cause. Firing spawns one of two kinds of projectile. Ordinary ammo becomes list
 * bullets that this class steps by hand each tick against the terrain grid and the other players.
 * Grenade ammo becomes physics bodies, handed to the global entity list with a timer wired to
 * Explode. Explosive list bullets and grenades share one explosion routine that damages grid cells
 * and pushes dynamic bodies. Update must be called once per tick: it advances the firing
 * animation, steps list bullets, counts down the refire delay and tells the owner when everything
 * is spent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Collision;
using FarseerPhysics.Common;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using FarseerPhysics.Collision.Shapes;

namespace FarseerPhysics
{
    class Weapon
    {
        /// <summary>
        /// A hand-stepped projectile with position and speed in simulation units, whose life counts
        /// the update_bullets calls it has left.
        /// </summary>
        private class Bullet
        {
            public Vector2 speed;
            public Vector2 Position;
            public int life;
            public Bullet(Vector2 pos, Vector2 speed, int life)
            {
                this.Position = pos;
                this.life = life;
                this.speed = speed;
            }
        }
        #region Definitions
        
        Player player;
        WeaponData data;
        AmmunitionData ammo_data;
        SoundEffect on_shoot_sound;
        SoundEffectInstance on_shoot_sound_instance;
        SoundEffect on_hit_sound;
        Shape bullet_shape;
        public Sprite2D bullet_sprite;
        public float angle;
        public Sprite2D sprite;
        int pattern;
        int anime;
        /// <summary>
        /// Indexes the frame grid as [pattern % 4, pattern / 4], four frames per row; e.g. pattern
        /// 5 gives [1, 1] and pattern 6 gives [2, 1].
        /// </summary>
        public Rectangle src_rect
        {
            get
            {
                return Globals.s32_rects[pattern % 4, pattern / 4];
            }
        }
        
        /// <summary>
        /// Refire delay in ticks: update_bullets lowers it by one per call down to 0, and shooting
        /// needs 0. The constructor replaces this 12 with data.rec_time, so a new weapon waits that
        /// many ticks before its first shot.
        /// </summary>
        protected int curr_rec_time = 12;
        /// <summary>
        /// The number of fires before Change
        /// </summary>
        public int shootsInClip = 1;

        #endregion

        /// <summary>
        /// Loads all assets up front and starts with a full clip of data.clipCapacity. The sound
        /// name "none" and the ammo texture name "null" mean no asset and leave the matching field
        /// null.
        /// </summary>
        public Weapon(WeaponData data, Player owner)
        {
            sprite = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Weapon\\" + data.texFileName));
            this.player = owner;
            this.data = data;
            this.shootsInClip = data.clipCapacity;

            //Sound
            if (data.shootinSoundName != "none")
            {
                on_shoot_sound = Globals.Content.Load<SoundEffect>("Audio\\SE\\"+data.shootinSoundName);
            }
            curr_rec_time = data.rec_time;

            //Bullet
            ammo_data = data.ammo;
            if (ammo_data.on_hit_sound_name != "none")
            {
                on_hit_sound = Globals.Content.Load<SoundEffect>("Audio\\SE\\" + ammo_data.on_hit_sound_name);
            }
            // With no ammo texture no bullet shape is built either, so bullet_shape stays null.
            if (data.ammo.texFileName != "null")
            {
                bullet_sprite = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Ammo\\" + data.ammo.texFileName));
                // Static ammo gets a circle of half the texture width, converted to simulation
                // units. Animated ammo is centred at pixel (16, 16) and gets a fixed 14-pixel
                // radius.
                if (ammo_data.frame_duration == 0)
                {
                    bullet_shape = new CircleShape(ConvertUnits.ToSimUnits(bullet_sprite.Texture.Width / 2), 0.2f);
                }
                else
                {
                    bullet_sprite.Origin = Vector2.One * 16;
                    bullet_shape = new CircleShape(ConvertUnits.ToSimUnits(14), 0.2f);
                }

                //Generate Bullet Shape in different way if needed.
                if (data.ammo.texFileName =="Boom - TNT")
                {
                    // These texture names swap the computed circle for a shared shape from Shapes.
                    // The names are distinct, so at most one override applies.
                    bullet_shape = Shapes.DynamiteShape;
                }
                if (data.ammo.texFileName == "Boom - Bomb")
                {
                    bullet_shape = Shapes.BombShape;
                    bullet_sprite.Origin = new Vector2(16, 20);
                }
                if (data.ammo.texFileName == "Boom - Shuriken")
                {
                    bullet_shape = Shapes.Shuriken;
                    bullet_sprite.Origin = new Vector2(16, 20);
                }
                if (data.ammo.texFileName == "Boom - Muco")
                {
                    bullet_shape = Shapes.BombShape;
                    bullet_sprite.Origin = new Vector2(16, 20);
                }
                if (data.ammo.texFileName == "Boom - Nuke_1")
                {
                    bullet_shape = Shapes.NuclearShape;
                }
                if (data.ammo.texFileName == "Boom - Banana")
                {
                    bullet_shape = Shapes.BombShape;
                    bullet_sprite.Origin = new Vector2(16, 20);
                }
            }
        }

        /// <summary>
        /// Holds list bullets only; grenade bodies live in Globals.draw_entities and are not
        /// tracked here.
        /// </summary>
        private List<Bullet> bullets = new List<Bullet>();
        private List<Bullet> remove_bullets = new List<Bullet>();
        /// <summary>
        /// A bullet moves in up to two half-steps of dt per update, about 1/60 of its speed in all.
        /// BounceBullet and BulletGenerator roll back that same distance.
        /// </summary>
        private float dt = 0.0083f;
        /// <summary>
        /// Fires only when can_shoot holds and reports whether it did; shoot itself performs no
        /// check.
        /// </summary>
        public bool try_shoot()
        {
            if (can_shoot)
            {
                shoot();
                return true;
            }
            else
            {
                return false;
            }
        }


        //This is for minigun weapons.
        internal void stop_shooting()
        {
            // Pauses rather than stops the looping shot sound, so the next shoot resumes it.
            if(on_shoot_sound_instance != null)
                if(on_shoot_sound_instance.State == SoundState.Playing)
                    on_shoot_sound_instance.Pause();
        }

        /// <summary>
        /// Pauses, then releases, the looping shot sound instance if one was created.
        /// </summary>
        public void dispose()
        {
            // call if this weapon may stop to fire sound effect.
            stop_shooting();
            if (on_shoot_sound_instance != null)
                on_shoot_sound_instance.Dispose();
        }
        
        /// <summary>
        /// Determines whether this instance can shoot.
        /// </summary>
        private bool can_shoot
        {
            get
            {
                // The refire delay must have run out and at least one shot must remain. Blade ammo
                // never lowers shootsInClip, so for it only the delay matters.
                return (curr_rec_time <= 0 && shootsInClip > 0);
            }
        }

        /// <summary>
        /// Shoots Bullet.
        /// </summary>
        public void shoot()
        {
            // Each pass spawns one projectile, so manyshot projectiles share one refire delay, one
            // clip decrement and one score update. A manyshot of 0 or less spawns nothing but
            // still costs the shot.
            for (int i = data.manyshot; i > 0; i--)
            {
                float angle;
                Vector2 direction;
                Vector2 speed;
                Vector2 position;
                //Determine Angle
                angle = this.angle + (float)(Globals.Random.NextDouble() * 2 - 1) * data.accuracy;

                //Determine Direction and scale
                direction = Vector2.Transform(Vector2.UnitX, Matrix.CreateRotationZ(angle));
                // The angle jitter above is uniform within ±accuracy radians of the aim; e.g. aim
                // 0 and accuracy 0.1 rotates +X by up to 0.1 either way. The unit direction is
                // then scaled to exitSpeed.
                speed = direction * data.exitSpeed;
                // The spawn point lies exitDistance along the fired direction from the owner's
                // body centre.
                position = direction * data.exitDistance + player.body.Position;

                add_bullet(position, speed);
            }
            curr_rec_time = data.rec_time;

            // caller record states
            if (data.type == 2)
            {
                // Counted once per shot, not once per projectile.
                player.score.bombs_thrown++;
            }
            else if (data.type == 1 && ammo_data.damage > 1)
            {
                // Only type 1 weapons whose ammo does more than 1 damage count as bullets fired.
                player.score.bullets_fired++;
            }

            // blade bullet has no amount
            if (ammo_data.type != AmmunitionType.Blade)
            {
                shootsInClip--;
            }

            //Sound effect. String may sound multiple times according to the flag. 
            if (on_shoot_sound != null)
            {
                // With soundPlayOnce, the first shot creates one looped instance at volume 0.75,
                // and later shots only resume it after stop_shooting. Otherwise each shot plays
                // its own copy with volume 0.6 to 0.7 and pitch -0.2 to 0.2.
                if (data.soundPlayOnce)
                {
                    if (on_shoot_sound_instance == null)
                    {
                        on_shoot_sound_instance = on_shoot_sound.CreateInstance();
                        on_shoot_sound_instance.IsLooped = true;
                        on_shoot_sound_instance.Volume = 0.75f;
                        on_shoot_sound_instance.Play();
                    }
                    else if (on_shoot_sound_instance.State == SoundState.Paused)
                        on_shoot_sound_instance.Resume();
                }
                else
                    on_shoot_sound.Play(0.6f + 0.1f * (float)Globals.Random.NextDouble(), -0.2f + 0.4f * (float)Globals.Random.NextDouble(), 0);
            }

            //Update animation.
            pattern++;
            

        }

        int delta_x;
        int delta_y;
        /// <summary>
        /// Scratch values reused for each bullet inside update_bullets; they carry nothing between
        /// calls.
        /// </summary>
        bool collided;

        // called from global . for in game update.
        public void update_bullets()
        {
            // One call is one tick, so with rec_time 12 the next shot becomes possible after 12
            // calls.
            curr_rec_time = Math.Max(curr_rec_time - 1, 0);
            float curr_dt = dt;
            for (int i = 0; i < bullets.Count; i++)
            {
                collided = false;
                // calculate gravity
                if (ammo_data.gravity_effect == true)
                {
                    // Gravity adds 35 / 0.5 = 70 units/s² along +Y, about 0.58 units/s per
                    // half-step of 0.0083.
                    bullets[i].speed = bullets[i].speed + Vector2.UnitY * 35.0f / 0.5f * curr_dt;
                }

                // near-linear but stable travelling...?
                bullets[i].Position += bullets[i].speed * curr_dt;
                //Process position to be involved in w, h, index.
                int x = (int)(bullets[i].Position.X + 1.0f);
                // Grid cells come from position + 1, truncated; e.g. position (3.4, 7.9) maps to
                // cell (4, 8). The bounds test below accepts w and h themselves.
                int y = (int)(bullets[i].Position.Y + 1.0f);

                // Search whether it hits terrain
                if (x >= 0 && y >= 0 && x <= Globals.w && y <= Globals.h && Globals.grid[x, y])
                {
                    // Only non-explosive ammo damages the struck cell directly; explosive ammo
                    // leaves terrain to Explode at removal. The score uses the cell's life before
                    // minus after, so it counts only what the cell actually lost.
                    if (ammo_data.explosionRange == 0)
                    {
                        short life_diff;
                        short life_pre = Globals.life_grid[x, y];

                        Globals.damage_grid(x, y, ammo_data.damage_to_terrain, true);

                        short life_current = Globals.life_grid[x, y];
                        life_diff = (short)(life_pre - life_current);

                        if (life_diff > 0)
                        {

                            // treats bomb separately.
                            if (this.data.type == 2)
                            {
                                player.score.damage_caused_by_bombs += life_diff;
                            }

                            // when the grid at x,y becomes destroyed, record dig score.
                            if (life_current == 0)
                            {
                                player.score.terrain_dug++;
                            }
                        }
                    }
                    // Ghost ammo still damages terrain but keeps flying through it.
                    if (ammo_data.special != AmmoSpecial.Ghost)
                    {
                        collided = true;
                    }
                }
                // A bullet stopped by terrain skips the second half-step and the player check.
                if (!collided)
                {
                    bullets[i].Position += bullets[i].speed * curr_dt;
                    //Process position to be involved in w, h, index.
                    x = (int)(bullets[i].Position.X + 1.0f);
                    y = (int)(bullets[i].Position.Y + 1.0f);

                    // search which players hits
                    foreach (int index in Globals.player_index)
                    {
                        // The owner is never hit by its own list bullets.
                        if (index == player.index) { continue; }
                        // Truncating the offset to int makes 0 mean |dx| < 1, and likewise for dy,
                        // so the hit area is a 2 by 2 unit box around the player's centre. The
                        // loop does not stop at a hit, so one bullet can hit several players in
                        // one step.
                        delta_x = (int)(Globals.players[index].body.Position.X - bullets[i].Position.X);
                        if (delta_x == 0)
                        {
                            delta_y = (int)(Globals.players[index].body.Position.Y - bullets[i].Position.Y);
                            if (delta_y == 0)
                            {
                                // Ghost bullets pass through players, yet they still deal damage
                                // and push them below.
                                if (ammo_data.special != AmmoSpecial.Ghost)
                                {
                                    collided = true;
                                }
                                // Direct damage applies only to living players, so a kill is
                                // recorded once, on the hit that takes hp to 0 or below. The
                                // impulse of speed times mass that follows applies on every hit,
                                // explosive or not.
                                if (ammo_data.explosionRange == 0 && Globals.players[index].hp > 0)
                                {
                                    Globals.players[index].hp -= ammo_data.damage_to_players;
                                    
                                    if(Globals.players[index].hp <= 0)
                                    {
                                        record_kill_bullet(index);
                                    }
                                    
                                }
                                // const bullet mass * speed
                                Globals.players[index].body.ApplyLinearImpulse(bullets[i].speed * ammo_data.mass);
                            }
                        }
                    }
                    

                    // search whether it hits terrain again
                    if (x >= 0 && y >= 0 && x <= Globals.w && y <= Globals.h && Globals.grid[x, y])
                    {
                        // Second terrain check after the extra half-step, scored the same way as
                        // the first.
                        if (ammo_data.explosionRange == 0)
                        {
                            short life_diff;
                            short life_pre = Globals.life_grid[x, y];

                            Globals.damage_grid(x, y, ammo_data.damage_to_terrain, true);

                            short life_current = Globals.life_grid[x, y];
                            life_diff = (short)(life_pre - life_current);

                            if (life_diff > 0)
                            {
                                if (this.data.type == 2)
                                {
                                    player.score.damage_caused_by_bombs += life_diff;
                                }
                                if (life_current == 0)
                                {
                                    player.score.terrain_dug++;
                                }
                            }
                        }
                        if (ammo_data.special != AmmoSpecial.Ghost)
                        {
                            collided = true;
                        }
                        
                    }
                }
                // Life counts down every tick, whether or not the bullet hit.
                bullets[i].life--;
                // A bullet is removed when it expired or collided. Bouncing ammo that collided is
                // kept and redirected instead, so once its life is at or below 0 it survives only
                // while it keeps colliding every tick.
                if (bullets[i].life <= 0 || collided)
                {
                    if (on_hit_sound != null)
                    {
                        on_hit_sound.Play();
                    }

                    // not Ghost -> if ghost, should not bounce
                    if (ammo_data.special == AmmoSpecial.Bouncing && collided)
                    {
                        BounceBullet(i);
                    }
                    else
                    {
                        // Generator and explosion effects run before RemoveAt, while bullets[i]
                        // still refers to this bullet.
                        if (ammo_data.special == AmmoSpecial.Generator && collided)
                        {
                            BulletGenerator(i);
                        }
                        
                        // boom boom boom boom boom..
                        if (ammo_data.explosionRange > 0)
                        {
                            Explode(bullets[i]);
                        }
                        // Stepping i back keeps the next bullet from being skipped after RemoveAt
                        // shifts the list.
                        bullets.RemoveAt(i);
                        i--;
                    }
                }

            }
        }

        /// <summary>
        /// Kill bookkeeping for direct hits, where j is the victim's index in Globals.players.
        /// farthest_kill uses the owner-to-victim distance at the moment of the kill.
        /// </summary>
        void record_kill_bullet(int j)
        {
            this.record_kill();
            if (this.data.name == "MinePick")
            {
                player.score.kills_with_minepick++;
            }
            float distance = (player.position - Globals.players[j].position).Length();
            if (distance > player.score.farthest_kill)
            {
                player.score.farthest_kill = distance;
            }
            
        }

        /// <summary>
        /// The streak only rises here, and kill_streak_max keeps the highest value it has reached.
        /// </summary>
        void record_kill()
        {
            // case of self-kill, this is not reached (bullets of itself doesn't exists)
            player.score.kills++;
            player.score.kill_streak_current++;
            if (player.score.kill_streak_current > player.score.kill_streak_max)
            {
                player.score.kill_streak_max = player.score.kill_streak_current;
            }
        }

        /// <summary>
        /// Adds terrain at the grid cell where a generator bullet landed.
        /// </summary>
        private void BulletGenerator(int i)
        {
            // When collision is detected, the current coordinate is located in terrain, thus it should roll back
            Vector2 removedVelocity = bullets[i].speed * 1f / 60f;
            // Stepping back one full tick of travel (speed / 60) moves the point back along the
            // path the bullet took into the terrain.
            Vector2 rollbackedPosition = bullets[i].Position - removedVelocity;

            // round it to nearest integer grid
            int x = Mathf.Clamp((int)(rollbackedPosition.X + 0.5f), 0, Globals.w);
            // Rounds to nearest instead of using the +1 offset of the hit test; e.g. rollback
            // (9.3, 5.6) gives cell (9, 6). Clamping keeps the cell within 0..w and 0..h.
            int y = Mathf.Clamp((int)(rollbackedPosition.Y + 0.5f), 0, Globals.h);

            // Passing -30 as damage is what makes this landing add terrain instead of removing it.
            Globals.damage_grid(x, y, -30, false);
        }

        

        /// <summary>
        /// Bounces a bullet by index
        /// </summary>
        /// <param name="i">The bullet index.</param>
        private void BounceBullet(int i)
        {

            // When collision is detected, the current coordinate is located in terrain, thus it should roll back
            Vector2 removedVelocity = bullets[i].speed * 1f / 60f;
            // Same rollback as BulletGenerator; the ray then runs from here to the current
            // position.
            Vector2 rollbackedPosition = bullets[i].Position - removedVelocity;

            // inquire the ray
            float fraction = 100.0f;
            // fraction starts above 1 as a no-hit marker, since real hit fractions lie in 0..1.
            Vector2 normal = Vector2.Zero;
            // Returning -1 makes Farseer ignore each reported fixture and continue, so every
            // fixture on the segment is visited. The callback keeps the closest hit (smallest
            // fraction) and its normal itself.
            Globals.world.RayCast((fixture, point, normal_r, fraction_r) =>
            {
                if (fraction_r < fraction)
                    {
                        fraction = fraction_r;
                        normal = normal_r;
                    }
                    return -1;
                }, rollbackedPosition, bullets[i].Position);
            // No fixture on the segment (a player's hit box is wider than its body): the bullet
            // goes back the way it came, from the rolled-back point.
            if (fraction > 1)
            {
                // With fraction 0 the bullet lands exactly on the rolled-back point, and normal
                // stays zero, so no axis is flipped again below.
                fraction = 0;
                bullets[i].speed *= -1.0f;
            }
            // input is in sim unit.
            bullets[i].Position = rollbackedPosition + removedVelocity * fraction * 0.95f;
            
            // set new direction
            // apply x-normal and y-normal
            // There are some bullets with tangent.
            if (Math.Abs(normal.X) >= 0.9f)
            {
                // The position above stops 5% short of the hit; e.g. fraction 0.5 places it 47.5%
                // along the step. An axis flips only when the normal is within about 26° of it, so
                // a 45° normal such as (0.707, 0.707) flips neither and the velocity is kept.
                bullets[i].speed.X *= -1.0f;
            }
            if (Math.Abs(normal.Y) >= 0.9f)
            {
                bullets[i].speed.Y *= -1.0f;
            }
        }

        /// <summary>
        /// Draws All current bullets (by Frame)
        /// </summary>
        public void draw_bullets()
        {
            // Draws list bullets only, unrotated, at integer display-unit positions; grenades are
            // drawn through their entity.
            if (bullet_sprite.Texture != null)
            {
                for (int i = 0; i < bullets.Count; i++)
                {
                    Globals.SpriteBatch.Draw(bullet_sprite.Texture,
                        ConvertUnits.ToIntDisplayUnits(bullets[i].Position), null, Color.White, 0f,
                        bullet_sprite.Origin, 1f, SpriteEffects.None, 0.1f);
                }
            }
        }

        /// <summary>
        /// Spawn bullets. Also apply reaction to owner(recoil)
        /// </summary>
        private void add_bullet(Vector2 pos, Vector2 speed)
        {
            // Only "NON-Grenade-Bullet" logically remains bullets 
            // because Grenade-Bullet is treated as body, not fire-sprite.
            if (ammo_data.type != AmmunitionType.Grenade)
            {
                // Speed is jittered to 90–110% of its value, while the owner's recoil uses the
                // unjittered speed. Grenades below get no recoil.
                bullets.Add(new Bullet(pos, speed * (0.9f + 0.2f * (float)Globals.Random.NextDouble()), ammo_data.life));
                player.body.ApplyLinearImpulse(-ammo_data.mass * speed);
                return;
            }
            
            // Grenade ammo becomes a physics body owned by the global entity list instead.
            Body body = new Body(Globals.world);
            body.CreateFixture(bullet_shape);
            // Inertia is scaled by ammo mass over the fixture's own mass before the mass is
            // replaced, which keeps the shape's inertia-to-mass ratio.
            body.Inertia = body.Inertia / body.Mass * ammo_data.mass;
            body.Mass = ammo_data.mass;
            body.BodyType = BodyType.Dynamic;

            body.Position = pos;
            // Grenades inherit the thrower's velocity on top of the jittered launch speed.
            body.LinearVelocity = speed *
                (0.9f + 0.2f * (float)Globals.Random.NextDouble()) + player.body.LinearVelocity;
            body.AngularVelocity = 4f;
            // Rotation follows the launch direction, turned back by π for leftward throws; e.g.
            // straight left gives π - π = 0.
            body.Rotation = (float)Math.Atan2(speed.Y, speed.X);

            body.IgnoreGravity = !ammo_data.gravity_effect;
            if (speed.X < 0)
            {
                body.Rotation -= MathHelper.Pi;
            }

            Base_Body bullet = null;
            if (data.ammo.frame_duration == 0)
            {
                bullet = new Base_Body(body, bullet_sprite);
            }
            else
            {
                bullet = new Base_Body(body, bullet_sprite );
                AnimationData anime = new AnimationData(ammo_data.frame_duration);
                bullet.add_plugin(new Animation_Controller_Plugin(anime));
            }
            // Stick is subscribed only once the 3-count timer fires, so contacts before then do
            // not weld.
            if (ammo_data.special == AmmoSpecial.Sticky)
            {
                bullet.add_plugin(new Timer_Plugin((ent) =>
                    {
                        (ent as Base_Body).body.OnCollision += this.Stick;
                    }, 3, false));
            }
            // The timer is built from Explode and the ammo life, and its on_expire also removes
            // the entity from the game. The flashing plugin is given the same timer.
            Timer_Plugin tp = new Timer_Plugin(Explode, (int)ammo_data.life);
            tp.on_expire += Entity.remove_from_game;
            bullet.add_plugin(tp);
            Bomb_Flashing_Plugin bombTime = new Bomb_Flashing_Plugin(tp);
            bullet.add_plugin(bombTime);
            bullet.props[1] = 1;
            // From here the global list owns the grenade and this class keeps no reference to it,
            // so Update's empty-list check never waits for grenades.
            Globals.draw_entities.Add(bullet);
        }

        /// <summary>
        /// Welds A's body to B's at the first world contact point, but only while A's body has no
        /// joints, so it sticks once. Returning true keeps the contact enabled.
        /// </summary>
        public bool Stick(Fixture A,Fixture B, Contact c)
        {
            if (A.Body.JointList == null)
            {
                FixedArray2<Vector2> points;
                Vector2 normal;
                c.GetWorldManifold(out normal, out points);
                JointFactory.CreateWeldJoint(Globals.world, A.Body, B.Body, points[0], points[0], true);
            }
            return true;
        }


        /// <summary>
        /// For Timer_Plugin's on_expire subscription
        /// </summary>
        public void Explode(Entity caller)
        {
            // An ammo with hit sound "none" leaves on_hit_sound null and explodes silently.
            if (on_hit_sound != null)
                on_hit_sound.Play();
            // Timer path: the blast is centred on the grenade entity's current position.
            apply_explosion(caller.position);
        }

        /// <summary>
        /// Overrided Version For Explode 
        /// </summary>
        /// <param name="caller"></param>
        private void Explode(Bullet caller)
        {
            if (on_hit_sound != null)
                on_hit_sound.Play();
            // List-bullet path: the blast is centred where the bullet was removed.
            apply_explosion(caller.Position);
        }

        /// <summary>
        /// Applies the explosion of bullet and shoots effect
        /// </summary>
        /// <returns>The explosion center</returns>
        private Vector2 apply_explosion(Vector2 cursorPos)
        {
            // The scan covers a square reaching range cells on each side of the centre, clamped to
            // the grid. The loops below exclude the upper ends.
            Vector2 start = cursorPos - new Vector2(data.ammo.explosionRange, data.ammo.explosionRange);
            Vector2 end = cursorPos + new Vector2(data.ammo.explosionRange, data.ammo.explosionRange);

            start.X = Mathf.Clamp(start.X, 0, Globals.w);
            start.Y = Mathf.Clamp(start.Y, 0, Globals.h);
            end.X = Mathf.Clamp(end.X, 0, Globals.w);
            end.Y = Mathf.Clamp(end.Y, 0, Globals.h);
            float norm2 = 0;
            float power = 0;
            short life_diff;
            short life_pre;
            short life_current;
            for (int i = (int)start.X; i < (int)end.X; i++)
            {
                norm2 = (i - cursorPos.X) * (i - cursorPos.X);
                for (int j = (int)start.Y; j < (int)end.Y; j++)
                {
                    // Power falls linearly from 1 at the centre to 0 at range distance. E.g. with
                    // range 4, a cell 2 units away gets 0.5 and takes half of damage_to_terrain,
                    // truncated to short.
                    power = Mathf.Clamp(1 - (float)Math.Sqrt(norm2 +
                            (j - cursorPos.Y) * (j - cursorPos.Y)) / ammo_data.explosionRange, 0, 1);
                    if (power < 1 && Globals.grid[i, j])
                    {
                        life_pre = Globals.life_grid[i, j];

                        // Scored like a direct hit, as life before minus life after.
                        Globals.damage_grid(i, j, (short)(ammo_data.damage_to_terrain * power), false);
                        
                        life_current = Globals.life_grid[i, j];
                        life_diff = (short)(life_pre - life_current);

                        if (life_diff > 0)
                        {
                            if(data.type == 2)
                            {
                                player.score.damage_caused_by_bombs += life_diff;
                            }
                            if (life_current == 0)
                            {
                                player.score.terrain_dug++;
                            }
                        }
                        
                    }
                }
            }
            Globals.process_added_coins();
            // Farseer's AABB(center, width, height) gives the same square as the grid scan, so
            // bodies in its corners lie beyond range and get power 0.
            AABB target_net = new AABB(cursorPos, data.ammo.explosionRange * 2, data.ammo.explosionRange * 2);
            Globals.world.QueryAABB(fixt =>
            {
                float body_power;
                if (fixt.Body.BodyType == BodyType.Dynamic)
                {
                    // Dynamic bodies are pushed away from the centre with explosionPower scaled by
                    // the same linear falloff.
                    body_power = Mathf.Clamp(1 - ((fixt.Body.Position - cursorPos).Length()) / (data.ammo.explosionRange), 0, 1);
                    fixt.Body.ApplyLinearImpulse(Vector2.Normalize(fixt.Body.Position - cursorPos) * ammo_data.explosionPower * body_power);
                    int damage;
                    if (fixt.Body.UserData is Player)
                    {
                        Player p = fixt.Body.UserData as Player;
                        // Damage is clamped to at least 1, so any living player with a fixture in
                        // the query box loses hp even at power 0.
                        damage = Mathf.Clamp((int)(ammo_data.damage_to_players * body_power), 1, 1000);
                        if (p.hp > 0)
                        {
                            p.hp -= damage;
                            
                            if (data.type == 2)
                            {
                                player.score.damage_caused_by_bombs += damage;
                            }
                            if (p.hp <= 0)
                            {
                                // Blast kills of others go through record_kill, not
                                // record_kill_bullet, so they change neither farthest_kill nor the
                                // MinePick count. Killing oneself counts as a suicide.
                                if (p.index != player.index)
                                {
                                    this.record_kill();
                                }
                                else
                                {
                                    player.score.suicides++;
                                }
                            }
                        }
                    }
                }
                // Returning true keeps the query going over every fixture in the box.
                return true;
            }, ref target_net);

            Globals.add_explosion_animation(cursorPos, ammo_data.explosionRange);
            return cursorPos;
        }

        /// <summary>
        /// Update Weapons
        /// </summary>
        public void Update()
        {
            // shoot lifts pattern above 0. From then on each frame_duration ticks advance one
            // frame, until frame_count wraps pattern to 0 and halts the animation until the next
            // shot. E.g. duration 3 and count 4 hold frames 1, 2 and 3 for 3 ticks each, then
            // return to 0.
            if (pattern > 0)
            {
                anime++;
                if (anime >= data.frame_duration)
                {
                    pattern++;
                    if (pattern >= data.frame_count)
                    {
                        pattern = 0;
                    }
                    anime = 0;
                }
            }
            update_bullets();
            // The owner is told once the clip is empty and no list bullets remain, and again on
            // every later tick while that holds.
            if (shootsInClip <= 0 && bullets.Count == 0) { player.weapon_ammo_depleted(); }
        }

    }
}
