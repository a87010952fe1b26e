using System;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FarseerPhysics
{
	/// <summary>
	/// One player in the round: its body, weapon, money and score, moved by the input of its slot.
	/// </summary>
	class Player : Base_Body
	{
		public const int max_hp = 100;
		const float run_speed = 12f;
		const float jump_speed = 22f;
		/// <summary>
		/// Frames between a death and the spawn that follows it.
		/// </summary>
		const int respawn_time = 120;

		public int index;
		public int hp;
		public int money;
		public PlayerScore score;
		public Weapon weapon;
		public bool alive;

		Sprite2D costume;
		Sprite2D soul;
		Texture2D dollar;
		int last_hp;
		int respawn_timer;
		bool facing_left;
		bool on_ground;
		float move;
		bool jump;
		bool fire;

		public Player(int index, Body body, Sprite2D com_sprite, Sprite2D costume)
			: base(body, com_sprite)
		{
			this.index = index;
			this.costume = costume;
			soul = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\soul"));
			dollar = Globals.Content.Load<Texture2D>("Graphics\\HUD\\dollar");
			weapon = new Weapon(WeaponData.MinePick, this);
			body.OnCollision += on_collision;
			add_plugin(new Animation_Controller_Plugin(AnimationData.StandardAnime));
		}

		/// <summary>
		/// A player with made-up scores, built the way the round builds one.
		/// </summary>
		public static Player make_test_player(int i)
		{
			Body body = new Body(Globals.world);
			body.BodyType = BodyType.Dynamic;
			body.CreateFixture(new PolygonShape(PolygonTools.CreateRoundedRectangle(1.56f, 1.6f, 0.4f, 0.4f, 0), 0.12f));
			body.Friction = 0.001f;
			body.FixedRotation = true;
			Texture2D costume = Globals.Content.Load<Texture2D>("Graphics\\Costumi\\" + Globals.costume_numbers[i]);
			Player p = new Player(i, body,
				new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\omino_" + (i + 1)), new Vector2(16, 16)),
				new Sprite2D(costume, new Vector2(costume.Width / 6, costume.Height / 2 - 16)));
			p.color = Globals.colors[i];
			p.score = PlayerScore.make_test_score();
			p.money = Globals.Random.Next(100);
			return p;
		}

		/// <summary>
		/// Appears at its own spawn point, chosen the first time from the level's spawn points
		/// that no other player has.
		/// </summary>
		void spawn()
		{
			if (float.IsNaN(Globals.spawns[index].X))
			{
				var free = Globals.spawn_point_list.FindAll(p => Array.TrueForAll(Globals.spawns,
					s => s.X != p.X - 0.5f || s.Y != p.Y - 0.8f));
				Point point = free[Globals.Random.Next(free.Count)];
				Globals.spawns[index] = new Vector2(point.X - 0.5f, point.Y - 0.8f);
			}
			body.Position = Globals.spawns[index];
			body.LinearVelocity = Vector2.Zero;
			body.IgnoreGravity = false;
			hp = last_hp = max_hp;
			alive = true;
			Sounds.player_spawns.Play();
		}

		void die()
		{
			alive = false;
			hp = 0;
			score.deaths++;
			score.kill_streak_current = 0;
			weapon.dispose();
			weapon = new Weapon(WeaponData.MinePick, this);
			Globals.add_effect(Globals.gore, position, 40).add_plugin(new Scale_Transition_Plugin(2, 40));
			Entity rising = Globals.add_effect(soul, position, 60);
			rising.add_plugin(new Linear_Velocity_Plugin(-Vector2.UnitY * 4));
			rising.add_plugin(new Fade_Plugin(120));
			for (int i = 0; i < money; i++)
				Globals.coins_to_add.Add(position);
			money = 0;
			Globals.process_added_coins();
			respawn_timer = respawn_time;
		}

		public override void Update()
		{
			base.Update();
			if (!alive)
			{
				// Waits at its spawn point out of play until the portal brings it back.
				body.IgnoreGravity = true;
				body.LinearVelocity = Vector2.Zero;
				respawn_timer--;
				if (respawn_timer == 40)
				{
					Globals.add_effect(Globals.portal, Globals.spawns[index], 40).add_plugin(new Fade_Plugin(80));
					Sounds.portal_appears.Play();
				}
				if (respawn_timer <= 0)
					spawn();
				weapon.Update();
				return;
			}
			if (hp < last_hp)
				Sounds.player_damage.Play();
			last_hp = hp;
			if (position.Y > Globals.h + 2)
			{
				Sounds.fall_and_die.Play();
				die();
				return;
			}
			if (hp <= 0)
			{
				die();
				return;
			}

			on_ground = standing();
			if (!on_ground)
				score.time_flying++;
			Vector2 v = body.LinearVelocity;
			v.X += (move * run_speed - v.X) * (on_ground ? 0.3f : 0.1f);
			if (jump && on_ground)
			{
				v.Y = -jump_speed;
				Globals.add_effect(Globals.jump, position + Vector2.UnitY * 0.8f, 15);
			}
			body.LinearVelocity = v;
			if (move != 0)
				facing_left = move < 0;

			if (fire)
				weapon.try_shoot();
			else
				weapon.stop_shooting();
			weapon.Update();
		}

		/// <summary>
		/// On terrain (a solid cell just under the feet) or resting on a body.
		/// </summary>
		bool standing()
		{
			int y = (int)(position.Y + 0.85f + 1);
			for (float dx = -0.7f; dx <= 0.7f; dx += 0.7f)
			{
				int x = (int)(position.X + dx + 1);
				if (x >= 0 && x <= Globals.w + 1 && y >= 0 && y <= Globals.h + 1 && Globals.grid[x, y])
					return true;
			}
			return Math.Abs(body.LinearVelocity.Y) < 0.05f;
		}

		bool on_collision(Fixture own, Fixture other, Contact contact)
		{
			Base_Body thing = other.Body.UserData as Base_Body;
			if (!alive)
				return false;
			if (thing == null)
				return true;
			if (thing.props[0] == Globals.coin_prop)
			{
				thing.props[0] = 0;
				money++;
				Sounds.coin_pick_up.Play();
				remove_from_game(thing);
				return false;
			}
			if (thing.props[0] == Globals.crate_prop)
			{
				thing.props[0] = 0;
				Sounds.crate_opens.Play();
				score.crates_opened++;
				weapon.dispose();
				weapon = new Weapon(WeaponData.randomWeapon(thing.props[1]), this);
				remove_from_game(thing);
				return false;
			}
			return true;
		}

		public void weapon_ammo_depleted()
		{
			weapon.dispose();
			weapon = new Weapon(WeaponData.MinePick, this);
		}

		public void stop_shooting()
		{
			weapon.stop_shooting();
		}

		/// <summary>
		/// A slot with a pad of its own: left stick moves, A jumps, right stick aims, RT fires. The
		/// keyboard: A/D move, W or Space jumps, the mouse aims and its left button fires.
		/// </summary>
		public void HandleInput(InputHelper input)
		{
			if (input.selected_index == InputHelper.keyboard_index)
			{
				KeyboardState k = input.KeyboardState;
				move = (k.IsKeyDown(Keys.D) || k.IsKeyDown(Keys.Right) ? 1 : 0) - (k.IsKeyDown(Keys.A) || k.IsKeyDown(Keys.Left) ? 1 : 0);
				jump = k.IsKeyDown(Keys.W) || k.IsKeyDown(Keys.Space) || k.IsKeyDown(Keys.Up);
				Vector2 aim = new Vector2(input.MouseState.X, input.MouseState.Y) - input.keyboard_player_pos.ToDisplayUnits();
				if (aim != Vector2.Zero)
					weapon.angle = (float)Math.Atan2(aim.Y, aim.X);
				fire = input.MouseState.LeftButton == ButtonState.Pressed;
				return;
			}
			GamePadState pad = input.GamePadState;
			move = pad.ThumbSticks.Left.X;
			jump = pad.IsButtonDown(Buttons.A);
			aim_at(pad.ThumbSticks.Right);
			fire = pad.Triggers.Right > 0.5f;
		}

		/// <summary>
		/// Two players on one slot. On a pad the first has the left stick (move and aim), LB
		/// (jump) and LT (fire), the second the right stick, RB and RT. On the keyboard the first
		/// has W/A/S/D (move, jump and aim) and Space (fire), the second the arrows and Enter.
		/// </summary>
		public void HandleInputSplit(InputHelper input, bool second)
		{
			Vector2 stick;
			if (input.selected_index == InputHelper.keyboard_index && input.keyboard_split_mode)
			{
				KeyboardState k = input.KeyboardState;
				Keys[] keys = second ? new[] { Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.Enter } : new[] { Keys.A, Keys.D, Keys.W, Keys.S, Keys.Space };
				stick = new Vector2((k.IsKeyDown(keys[1]) ? 1 : 0) - (k.IsKeyDown(keys[0]) ? 1 : 0), (k.IsKeyDown(keys[2]) ? 1 : 0) - (k.IsKeyDown(keys[3]) ? 1 : 0));
				jump = k.IsKeyDown(keys[2]);
				fire = k.IsKeyDown(keys[4]);
			}
			else
			{
				GamePadState pad = input.GamePadState;
				stick = second ? pad.ThumbSticks.Right : pad.ThumbSticks.Left;
				jump = pad.IsButtonDown(second ? Buttons.RightShoulder : Buttons.LeftShoulder);
				fire = (second ? pad.Triggers.Right : pad.Triggers.Left) > 0.5f;
			}
			move = stick.X;
			aim_at(stick);
			if (stick.Length() <= 0.3f)
				weapon.angle = facing_left ? MathHelper.Pi : 0;
		}

		/// <summary>
		/// Aims along a stick held far enough (its Y points up).
		/// </summary>
		void aim_at(Vector2 stick)
		{
			if (stick.Length() > 0.3f)
				weapon.angle = (float)Math.Atan2(-stick.Y, stick.X);
		}

		public override void Draw()
		{
			weapon.draw_bullets();
			if (!alive)
				return;
			Vector2 at = ConvertUnits.ToIntDisplayUnits(position);
			base.Draw();
			Globals.SpriteBatch.Draw(costume.Texture, at, new Rectangle(0, 0, costume.Texture.Width / 3, costume.Texture.Height / 2), color,
				0, costume.Origin, 1, facing_left ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0);
			bool left = Math.Abs(weapon.angle) > MathHelper.PiOver2;
			Globals.SpriteBatch.Draw(weapon.sprite.Texture, at, weapon.src_rect, Color.White, weapon.angle,
				new Vector2(8, 16), 1, left ? SpriteEffects.FlipVertically : SpriteEffects.None, 0);
			string text = hp + "  $" + money;
			Globals.SpriteBatch.DrawString(Globals.font, text, at - new Vector2(0, 30), color, 0, Globals.font.MeasureString(text) / 2, 0.75f, SpriteEffects.None, 0);
			if (Globals.richest_index.Contains(index))
				Globals.SpriteBatch.Draw(dollar, at - new Vector2(0, 48), null, Color.White, 0, new Vector2(dollar.Width, dollar.Height) / 2, 1, SpriteEffects.None, 0);
		}
	}
}
