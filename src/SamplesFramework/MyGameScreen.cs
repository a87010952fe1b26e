/*
 * Runs one timed round of a tile-digging game on a physics world. LoadContent builds the level by
 * reading pixel colours from a level texture, looking them up in a legend texture, and creating
 * the walls, players and intro text. Update and Draw take turns through the draw flag: Update
 * returns early while a frame is still waiting to be drawn, so the game advances at most once per
 * drawn frame. Each Update counts down the round, spawns crates, runs the shared Globals entity
 * lists and applies queued removals. When time runs out it opens the score screen.
 */
#region Using Statements
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Common.PolygonManipulation;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Text;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;

#endregion Using Statements

namespace FarseerPhysics.SamplesFramework
{
	internal class MyGameScreen : PhysicsGameScreen, IDemoScreen
	{
		/// <summary>
		/// The round lasts 4 * 60 * 60 = 14400 frames, counted at 60 frames per second.
		/// </summary>
		const int tot_duration_sec = 4 * 60;
		const int frame_rate = 60;
		const int tot_duration = tot_duration_sec * frame_rate;
		/// <summary>
		/// Base frames between crate spawns, indexed by the number of players. Each wait is drawn
		/// at random from [base - 60, base + 60), so with 2 players it falls between 480 and 599
		/// frames.
		/// </summary>
		int[] time_btw_crates = new int[] { 1, 660, 540, 480, 420, 390, 360, 330, 300 };
		/// <summary>
		/// The richest players are tracked only while fewer than this many seconds remain, which is
		/// the last three minutes.
		/// </summary>
		int tempo_comparsa_gold_max = 180;

		Color semi_trasparent = new Color(128, 128, 128, 128);
		Random _ran = new Random();
		Texture2D crack;
		PolygonShape pbox;
		Body pbody;
		public float g = 10 * 7;
		bool draw = false;
		int level_index;
		int total_frames = 0;
		int w = Globals.w;
		int h = Globals.h;
		RenderTarget2D back_texture;
		Texture2D back_pattern;
		Color pink_of_time = new Color(255, 127, 237, 255);
		/// <summary>
		/// Holds remaining frames until the first counted Update, after which it holds remaining
		/// whole seconds.
		/// </summary>
		int tot_sec = tot_duration;
		/// <summary>
		/// Frames left until the next countdown beep.
		/// </summary>
		int to_next_beep = frame_rate;

		int time_to_next_crate;

		public MyGameScreen(int level)
		{
			level_index = level;
		}

		public override void Draw(GameTime gameTime)
		{
			if (draw)
			{
				// Point sampling keeps the 16-pixel tile art sharp.
				ScreenManager.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
				ScreenManager.SpriteBatch.Draw(back_texture, Vector2.Zero, Color.White);
				Draw_Terrain(Color.White);

				// tot_sec holds seconds, so this splits it into minutes and seconds: 125 gives
				// "02:05".
				int sec = tot_sec / frame_rate;
				int cs = (tot_sec % frame_rate);
				string s = string.Format("{0:00}:{1:00}", sec, cs);

				Vector2 origin = Globals.font.MeasureString(s) / 2;

				foreach (Vector2 t in Globals.timer_positions)
				{
					// The timer text turns red once 15 seconds or fewer remain.
					ScreenManager.SpriteBatch.DrawString(Globals.font, s, t.ToDisplayUnits(), tot_sec > 15 ? Color.White : Color.Red, 0, origin, 1, SpriteEffects.None, 0.5f);
				}

				for (int i = Globals.draw_entities.Count - 1; i >= 0; i--)
					Globals.draw_entities[i].Draw();

				ScreenManager.SpriteBatch.End();

				// Clearing the flag lets the next Update run.
				draw = false;
			}

			base.Draw(gameTime);
		}

		private void Draw_Terrain(Color c)
		{
			Vector2 Position_grid = Vector2.Zero;
			Vector2 Offset_sprites = Vector2.Zero;

			// Grid cell (x, y) is drawn at display position (x - 1, y - 1), because the grid has a
			// one-cell border on every side.
			for (int x = 1; x <= w + 1; x++)
			{
				Position_grid.X = (x - 1).ToDisplayUnits();
				for (int y = 1; y <= h + 1; y++)
				{
					if (Globals.grid[x, y])
					{
						Position_grid.Y = (y - 1).ToDisplayUnits();
						Globals.SpriteBatch.Draw(
							Globals.atlas.Texture,
							Position_grid,
							Globals.s16_rects[Globals.type_grid[x, y] % 8, Globals.type_grid[x, y] / 8],
							c, 0, Offset_sprites, 1, SpriteEffects.None, 0);
						// Cells start at life 30. Cracks appear below 28: life 14 to 27 uses crack
						// frame 0 and life 0 to 13 uses frame 1.
						if (Globals.life_grid[x, y] < 28)
						{
							ScreenManager.SpriteBatch.Draw(
							crack,
							Position_grid,
							Globals.s16_rects[1 - Globals.life_grid[x, y] / 14, 0],
							c, 0, Offset_sprites, 1, SpriteEffects.None, 0.05f);
						}
					}
				}
			}
		}

		public string GetTitle()
		{
			return "Troll Craft";
		}

		public string GetDetails()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("TODO: Add sample description!");
			sb.AppendLine(string.Empty);
			sb.AppendLine("GamePad:");
			sb.AppendLine("  - Exit to menu: Back button");
			sb.AppendLine(string.Empty);
			sb.AppendLine("Keyboard:");
			sb.AppendLine("  - Exit to menu: Escape");

			return sb.ToString();
		}

		/// <summary>
		/// LoadContent will be called once per game and is the place to load
		/// all of your content.
		/// </summary>
		public override void LoadContent()
		{
			base.LoadContent();

			for (int i = 0; i < Globals.max_players; i++)
				Globals.spawns[i].X = float.NaN;

			// Later code reaches the world through Globals, so it must be set before any body or
			// entity is created.
			Globals.world = World;
			Globals.update_entities = new List<Entity>();
			Globals.draw_entities = new List<Entity>();
			Globals.remove_entities = new List<Entity>();

			// The rectangle tables are built only once and reused by later rounds. Entry [i, j] is
			// column i, row j.
			if (Globals.s16_rects == null)
			{
				Globals.s16_rects = new Rectangle[8, 8];
				Globals.s32_rects = new Rectangle[8, 8];

				for (int i = 0; i < 8; i++)
				{
					for (int j = 0; j < 8; j++)
					{
						Globals.s16_rects[i, j] = new Rectangle(16 * i, 16 * j, 16, 16);
						Globals.s32_rects[i, j] = new Rectangle(32 * i, 32 * j, 32, 32);
					}
				}
			}

			World.Gravity = new Vector2(0f, g);
			EnableCameraControl = false;
			Globals.richest_index = new List<int>();

			Globals.cratebox = Shapes.makeBox(1.44f, 1.18f, 1);
			Globals.babybox = Shapes.makeBox(0.4f, 0.4f, 1);
			Globals.edges = new EdgeShape[]
							{
								new EdgeShape(-Vector2.UnitY * 0.49f, Vector2.UnitY * 0.49f),
								new EdgeShape(Vector2.UnitY * 0.49f, -Vector2.UnitY * 0.49f),
								new EdgeShape(-Vector2.UnitX / 2f, Vector2.UnitX / 2f),
								new EdgeShape(Vector2.UnitX / 2f, -Vector2.UnitX / 2f)
							};

			// The two static edges are 45 units tall. Centred at y = 22.5, they span y = 0 to 45
			// at x = 0 and x = 80.
			Body left_wall = BodyFactory.CreateEdge(World, -Vector2.UnitY * 22.5f, Vector2.UnitY * 22.5f);
			Body left_fake_wall = BodyFactory.CreateEdge(World, -Vector2.UnitY * 22.5f, Vector2.UnitY * 22.5f);
			left_wall.BodyType = BodyType.Static;
			left_fake_wall.BodyType = BodyType.Static;
			left_wall.Position = new Vector2(0, 22.5f);
			left_fake_wall.Position = new Vector2(80, 22.5f);

			Init_Sprites();
			Init_Boxes();
			Init_Player();
			// This must come after Init_Player, because the spawn interval is chosen by
			// player_index.Count.
			time_to_next_crate = Globals.Random.Next(time_btw_crates[Globals.player_index.Count] - frame_rate, time_btw_crates[Globals.player_index.Count] + frame_rate);

			Text_Entity te = new Text_Entity("DIG FOR GOLD!!");
			te.scale = 2;
			te.color = Color.Goldenrod;
			// 640x720-style screen centre (640, 360) divided by 16 gives world position (40,
			// 22.5).
			te.position = new Vector2(640, 360) / 16f;
			// After 2 seconds the intro text queues itself for removal. Update then takes it out
			// of the lists.
			te.add_plugin(new Timer_Plugin(ent =>
			{
				Globals.remove_entities.Add(ent);
			}, 2 * frame_rate));
			
			Globals.draw_entities.Add(te);
			


			Camera.Zoom = 1;
			Camera.Position = new Vector2(w / 2f * 16 + 8, h / 2f * 16 + 8);
			Camera.Jump2Target();
		}

		private void Init_Sprites()
		{
			crack = ScreenManager.Content.Load<Texture2D>("Cracks");
			back_pattern = ScreenManager.Content.Load<Texture2D>("Graphics\\Back x2");
			Globals.font.DefaultCharacter = 'A';
			Globals.mono = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\mono"));
			Globals.atlas = new Sprite2D(ScreenManager.Content.Load<Texture2D>("Graphics\\atlas"));
			Globals.gold = new Sprite2D(ScreenManager.Content.Load<Texture2D>("Graphics\\gold"), Vector2.One * 4);
			Globals.dirt_explode = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\dirt_explode"), new Vector2(16, 16));
			Globals.gore = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\gore"), new Vector2(32, 32));
			Globals.explosion = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\explosion"), new Vector2(64, 64));
			Globals.jump = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\jump"), new Vector2(16, 16));
			Globals.portal = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\portal"), new Vector2(32, 32));


			if (!Globals.mute && Globals.media_mode == MediaMode.Auto)
			{
				if (MediaPlayer.State == MediaState.Playing) MediaPlayer.Stop();
				try
				{
					// Picks music track 1 or 2 at random. Any exception from playback is ignored,
					// so the round still starts.
					MediaPlayer.Play(Sounds.musics[Globals.Random.Next(2) + 1]);
					MediaPlayer.IsRepeating = true;
				}
				catch
				{

				}
			}
		}

		private void Init_Boxes()
		{
			// Each non-black pixel of the legend gives a tile type: its index in the legend's
			// pixel array.
			Texture2D legend = Globals.Content.Load<Texture2D>("Graphics\\Levels\\legend");
			Texture2D level_texture = Globals.Content.Load<Texture2D>("Graphics\\Levels\\level_" + level_index);


			Globals.legend_data = new Color[legend.Width * legend.Height];
			legend.GetData(Globals.legend_data);

			Dictionary<Color, short> legend_map = new Dictionary<Color, short>();

			for (short i = 0; i < Globals.legend_data.Length; i++)
			{
				if (Globals.legend_data[i] != Color.Black)
				{
					// Add throws if two legend pixels share the same non-black colour.
					legend_map.Add(Globals.legend_data[i], i);
				}
			}

			Color[] level_data = new Color[level_texture.Width * level_texture.Height];
			level_texture.GetData(level_data);

			Globals.spawn_point_list = new List<Point>();
			Globals.crate_point_list = new List<Point>();
			Globals.super_crate_point_list = new List<Point>();
			// The grids have a one-cell border on every side. Only cells 1..w and 1..h are filled
			// from the level.
			Globals.grid = new bool[w + 2, h + 2];
			Globals.life_grid = new short[w + 2, h + 2];
			Globals.type_grid = new short[w + 2, h + 2];
			Globals.segment_grid = new Body[w + 2, h + 2][];
			Globals.timer_positions = new List<Vector2>();

			for (int x = 1; x < w + 1; x++)
			{
				for (int y = 1; y < h + 1; y++)
				{
					Globals.segment_grid[x, y] = new Body[4];
					Globals.life_grid[x, y] = 30;
					// Reads level pixels row by row, which assumes the level texture is w pixels
					// wide.
					Color c = level_data[(x - 1) + (y - 1) * w];
					if (c != Color.Black)
					{
						// Special colours mark timer, crate, super-crate and spawn positions and
						// leave the cell empty. A blue cell counts both as a crate point and as a
						// super-crate point. A colour that is neither special nor in the legend
						// also stays empty.
						if (c == pink_of_time)
						{
							Globals.timer_positions.Add(new Vector2(x, y - 0.5f));
						}
						else if (c == Color.Red)
						{
							Globals.crate_point_list.Add(new Point(x, y));
						}
						else if (c == Color.Blue)
						{
							Globals.crate_point_list.Add(new Point(x, y));
							Globals.super_crate_point_list.Add(new Point(x, y));
						}
						else if (c == Color.Green)
						{
							Globals.spawn_point_list.Add(new Point(x, y));
						}
						else if (legend_map.ContainsKey(c))
						{
							Globals.grid[x, y] = true;
							Globals.type_grid[x, y] = legend_map[c];
						}
					}
				}
			}

			// Every empty cell is queued so that update_level processes it on the first pass.
			for (int x = 1; x < w + 1; x++)
				for (int y = 1; y < h + 1; y++)
					if (!Globals.grid[x, y])
						Globals.grid_to_update.Add(new Point(x, y));


			Globals.update_level();
		}

		private void Init_Player()
		{
			Globals.coins_added = 0;
			// Slots 0-3 hold the joined controllers. Slot i + 4 holds the second character of a
			// controller in double mode.
			Globals.players = new Player[8];
			Globals.player_index = new List<int>();

			for (int index = 0; index < 4; index++)
			{
				int i = index;
				if (Globals.joined[i])
				{
					add_player(i);
					if (Globals.double_mode[index])
					{
						add_player(i + 4);
					}
				}
			}
		}

		private void add_player(int index)
		{
			pbox = new PolygonShape(PolygonTools.CreateRoundedRectangle(1.56f, 1.6f, 0.4f, 0.4f, 0), 0.12f);
			pbody = new Body(World);
			pbody.BodyType = BodyType.Dynamic;
			// Players start at y = 0, spaced 10 units apart by slot: slot 2 starts at x = 25.
			pbody.Position = new Vector2(5 + 10 * index, 0);
			pbody.CreateFixture(pbox);
			pbody.Friction = 0.001f;

			Sprite2D tutto;
			tutto = new Sprite2D();
			{
				Texture2D Sprite_image = Globals.Content.Load<Texture2D>(String.Format("Graphics\\Costumi\\{0}", Globals.costume_numbers[index]));
				// These locals hide the grid-size fields. The costume sheet is 3 frames wide and 2
				// high, and the origin sits at the bottom-centre minus 16 pixels.
				int w = Sprite_image.Width / 3;
				int h = Sprite_image.Height / 2;
				tutto = new Sprite2D(Sprite_image, new Vector2(w / 2, h - 16));
			}
			Sprite2D com_sprite = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\omino_" + (index + 1)), new Vector2(16, 16));

			var p = new Player(index, pbody, com_sprite, tutto);
			p.color = Globals.colors[index];
			Globals.players[index] = p;
			pbody.FixedRotation = true;
			Globals.draw_entities.Add(p);
			Globals.player_index.Add(index);
		}

		/// <summary>
		/// Allows the game to run logic such as updating the world,
		/// checking for collisions, gathering input, and playing audio.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			// Skips this update until Draw has shown the last one, which keeps updates and draws
			// one-to-one.
			if (draw) return;
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			// On the first update, the background pattern and a darkened copy of the starting
			// terrain are baked once into a 1280x720 target. Draw then blits that target every
			// frame.
			if (back_texture == null)
			{
				back_texture = new RenderTarget2D(ScreenManager.GraphicsDevice, 1280, 720);
				ScreenManager.GraphicsDevice.SetRenderTarget(back_texture);

				ScreenManager.SpriteBatch.Begin(SpriteSortMode.Deferred,
					 BlendState.AlphaBlend, SamplerState.PointWrap, null, null, null,
					 Matrix.Identity);

				ScreenManager.SpriteBatch.Draw(back_pattern, Vector2.Zero, new Rectangle(0, 0, 1280, 720), Color.White);

				Draw_Terrain(new Color(148, 148, 148, 255));

				ScreenManager.SpriteBatch.End();

				ScreenManager.GraphicsDevice.SetRenderTarget(null);
			}

			if (!coveredByOtherScreen && !paused)
			{
				// Remaining whole seconds: after 14000 frames, (14400 - 14000) / 60 = 6.
				tot_sec = (tot_duration - total_frames) / frame_rate;
				if (tot_sec <= 16)
				{
					to_next_beep--;
					if (to_next_beep == 0)
					{
						Sounds.timer.Play();
						// Beeps come every 60 frames from 16 seconds down, and every 45 frames
						// from 6 seconds down.
						to_next_beep = tot_sec <= 6 ? frame_rate * 3 / 4 : frame_rate;
					}
				}
				if (tot_sec > 0)
				{
					total_frames++;
					update_crates();

					// Indexing re-reads Count each time, so entities added during this pass are
					// updated in the same frame.
					for (int i = 0; i < Globals.update_entities.Count; i++)
						Globals.update_entities[i].Update();

					// Removals are applied only after every entity has updated, so the list is not
					// changed during the loop. Physics bodies are taken out of the world as well.
					foreach (Entity e in Globals.remove_entities)
					{
						if (Globals.draw_entities.Contains(e))
							Globals.draw_entities.Remove(e);

						if (Globals.update_entities.Contains(e))
							Globals.update_entities.Remove(e);

						if (e is Base_Body)
							Globals.world.RemoveBody((e as Base_Body).body);
					}
					Globals.remove_entities.Clear();
					Globals.update_level();
				}
				else
				{
					ExitScreen();
					Globals.richest_index.Clear();
					int max_score = 0;
					// The gold passed to the score screen is the total coins added minus all
					// players' money.
					int total_gold = Globals.coins_added;
					for (int j = 0; j < Globals.player_index.Count; j++)
					{
						int i = Globals.player_index[j];
						Globals.players[i].stop_shooting();
						total_gold -= Globals.players[i].money;
						if (Globals.players[i].money > max_score) max_score = Globals.players[i].money;
					}

					ScreenManager.AddScreen(new ScoreScreen(total_gold));
				}
				// This runs even on the frame the round ends, so the richest list reflects the
				// final scores.
				update_max_gold();
			}
			draw = true;
		}

		private void update_max_gold()
		{
			if (tot_sec < tempo_comparsa_gold_max)
			{
				// Every player tied at the highest money is kept. With money 5, 8 and 8 in slots
				// 0, 1 and 2, the list holds 1 and 2.
				int max_score = int.MinValue;
				Globals.richest_index.Clear();
				for (int j = 0; j < Globals.player_index.Count; j++)
				{
					int i = Globals.player_index[j];
					if (Globals.players[i].money > max_score)
					{
						Globals.richest_index.Clear();
						max_score = Globals.players[i].money;
						Globals.richest_index.Add(i);
					}
					else if (Globals.players[i].money == max_score)
					{
						Globals.richest_index.Add(Globals.players[i].index);
					}
				}
			}
		}

		public override void UnloadContent()
		{
			foreach (int i in Globals.player_index)
				Globals.players[i].stop_shooting();
			// The render target is created lazily in Update, so it may not exist yet.
			if (back_texture != null)
				back_texture.Dispose();
			base.UnloadContent();
		}

		private void update_crates()
		{
			time_to_next_crate--;
			if (time_to_next_crate <= 0)
			{
				// Crate tier rises every 4500 frames (75 seconds): 9000 frames gives 2. A d6 roll
				// of 6 adds one and a roll of 1 takes one away, and the result is clamped to 0..3.
				int min = total_frames / (15 * 60 * 5);
				int n = Globals.Random.Next(6) + 1;
				if (n == 6) min++;
				if (n == 1) min--;

				min = Mathf.Clamp(min, 0, 3);

				Globals.add_new_crate(min);
				time_to_next_crate = Globals.Random.Next(time_btw_crates[Globals.player_index.Count] - frame_rate, time_btw_crates[Globals.player_index.Count] + frame_rate);
			}
		}

		public override void HandleInput(InputHelper input, GameTime gameTime)
		{
			base.HandleInput(input, gameTime);
			if (paused) return;

			// Only controller slots 0-3 are polled. A slot in double mode also drives slot + 4.
			for (int index = 0; index < 4; index++)
				if (Globals.joined[index])
				{
					input.selected_index = index;
					if (InputHelper.keyboard_index == index)
					{
						// The keyboard player's position and split mode go to the input helper,
						// and Back opens the pause screen for that player.
						input.keyboard_player_pos = Globals.players[index].position;
						input.keyboard_split_mode = Globals.double_mode[index];
						if (input.IsNewButtonPress(Buttons.Back))
						{
							ScreenManager.AddScreen(new PauseScreen(index, this));
							// Opening the pause screen stops input handling for the remaining
							// players this frame.
							break;
						}
					}
					else if (input.IsNewButtonPress(Buttons.Start))
					{
						ScreenManager.AddScreen(new PauseScreen(index, this));
						break;
					}

					if (Globals.double_mode[index])
					{
						Globals.players[index].HandleInputSplit(input, false);
						Globals.players[index+4].HandleInputSplit(input, true);
					}
					else
					{
						Globals.players[index].HandleInput(input);
					}
					
				}

			// The mouse is fixed only when the keyboard belongs to a controller slot that is not
			// in double mode.
			if (InputHelper.keyboard_index < 4 && !Globals.double_mode[InputHelper.keyboard_index])
				InputHelper.Fix_Mouse();
		}
		/// <summary>
		/// While set, it blocks the countdown, entity updates and player input.
		/// </summary>
		bool paused = false;
		internal void pause()
		{
			paused = true;
		}
		internal void unpause()
		{
			paused = false;
		}
	}
}
