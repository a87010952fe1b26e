using System;
using System.Collections.Generic;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics
{
	/// <summary>
	/// State shared by the screens: the lobby's choices for the four input slots and eight
	/// players, and the running round's level, entities and physics.
	/// </summary>
	static class Globals
	{
		#region Lobby

		public const int max_players = 8;
		public static bool[] joined = new bool[4];
		public static bool[] ready = new bool[4];
		public static bool[] connected = new bool[4];
		public static bool[] double_mode = new bool[4];
		public static int[] fav_level = new int[4];
		public static int[] costume_numbers = { 0, 1, 2, 3, 4, 5, 6, 7 };
		public static int[] victories = new int[max_players];
		public static string[] playernames = { "PLAYER 1", "PLAYER 2", "PLAYER 3", "PLAYER 4", "PLAYER 5", "PLAYER 6", "PLAYER 7", "PLAYER 8" };
		/// <summary>
		/// One colour a player, and a ninth for "no winner".
		/// </summary>
		public static Color[] colors = { Color.Red, Color.DodgerBlue, Color.LimeGreen, Color.Yellow, Color.Orange, Color.Cyan, Color.Magenta, Color.White, Color.LightGray };
		public static Sprite2D[] crates;
		public static bool is_demo;
		public static bool mute;
		public static MediaMode media_mode = MediaMode.Auto;
		public static Language language;
		public static Vocabs vocabs;
		public static SpriteFont font;
		public static ContentManager Content;
		public static SpriteBatch SpriteBatch;
		public static Random Random = new Random();

		#endregion

		#region Round

		/// <summary>
		/// The level in 16 px cells: the 1280x720 screen.
		/// </summary>
		public const int w = 80;
		public const int h = 45;
		public const short max_life = 30;
		/// <summary>
		/// Coins released by a destroyed tile, by tile type (the legend's pixel index): types 4 and
		/// 5 are gold ore.
		/// </summary>
		public static int[] coins_per_type = { 0, 0, 0, 0, 3, 6, 0, 0 };
		/// <summary>
		/// props[0] of the entities a player can touch.
		/// </summary>
		public const int coin_prop = 1;
		public const int crate_prop = 2;

		public static bool[,] grid;
		public static short[,] life_grid;
		public static short[,] type_grid;
		public static Body[,][] segment_grid;
		public static List<Point> grid_to_update = new List<Point>();
		public static Color[] legend_data;
		public static List<Point> spawn_point_list;
		public static List<Point> crate_point_list;
		public static List<Point> super_crate_point_list;
		public static Vector2[] spawns = new Vector2[max_players];
		public static List<Vector2> timer_positions;
		public static List<Entity> update_entities;
		public static List<Entity> draw_entities;
		public static List<Entity> remove_entities;
		public static Player[] players;
		public static List<int> player_index;
		public static List<int> richest_index;
		public static int coins_added;
		/// <summary>
		/// Where the coins released since the last process_added_coins will appear, one entry a
		/// coin.
		/// </summary>
		public static List<Vector2> coins_to_add = new List<Vector2>();
		public static World world;
		public static EdgeShape[] edges;
		public static PolygonShape cratebox;
		public static PolygonShape babybox;
		public static Rectangle[,] s16_rects;
		public static Rectangle[,] s32_rects;
		public static Sprite2D mono, atlas, gold, dirt_explode, gore, explosion, jump, portal;

		#endregion

		/// <summary>
		/// Rebuilds the edge bodies of each queued cell and its four neighbours, so that exactly
		/// the sides between a solid and an empty cell carry one.
		/// </summary>
		public static void update_level()
		{
			foreach (Point p in grid_to_update)
			{
				update_cell(p.X, p.Y);
				update_cell(p.X - 1, p.Y);
				update_cell(p.X + 1, p.Y);
				update_cell(p.X, p.Y - 1);
				update_cell(p.X, p.Y + 1);
			}
			grid_to_update.Clear();
		}

		/// <summary>
		/// Cell (x, y) covers x-1..x by y-1..y; its sides are left, right, top and bottom, each
		/// exposed when the cell is solid and its neighbour on that side, inside the level, is
		/// not.
		/// </summary>
		static void update_cell(int x, int y)
		{
			if (x < 1 || y < 1 || x > w || y > h)
				return;
			Point[] neighbours = { new Point(x - 1, y), new Point(x + 1, y), new Point(x, y - 1), new Point(x, y + 1) };
			Vector2[] sides = { new Vector2(x - 1, y - 0.5f), new Vector2(x, y - 0.5f), new Vector2(x - 0.5f, y - 1), new Vector2(x - 0.5f, y) };
			Body[] segments = segment_grid[x, y];
			for (int k = 0; k < 4; k++)
			{
				Point n = neighbours[k];
				bool exposed = grid[x, y] && n.X >= 1 && n.Y >= 1 && n.X <= w && n.Y <= h && !grid[n.X, n.Y];
				if (exposed && segments[k] == null)
				{
					segments[k] = new Body(world);
					segments[k].CreateFixture(edges[k]);
					segments[k].Position = sides[k];
				}
				else if (!exposed && segments[k] != null)
				{
					world.RemoveBody(segments[k]);
					segments[k] = null;
				}
			}
		}

		/// <summary>
		/// Lowers a cell's life; at 0 the cell is gone and a gold tile releases its coins, which
		/// appear at once when flag is set and otherwise wait for process_added_coins. A negative
		/// damage adds life and turns an empty cell into terrain.
		/// </summary>
		public static void damage_grid(int x, int y, short damage, bool flag)
		{
			if (x < 1 || y < 1 || x > w || y > h)
				return;
			Vector2 centre = new Vector2(x - 0.5f, y - 0.5f);
			if (damage < 0)
			{
				if (!grid[x, y])
				{
					grid[x, y] = true;
					type_grid[x, y] = 0;
					life_grid[x, y] = 0;
					grid_to_update.Add(new Point(x, y));
				}
				life_grid[x, y] = (short)Math.Min(max_life, life_grid[x, y] - damage);
				return;
			}
			if (!grid[x, y])
				return;
			life_grid[x, y] = (short)Math.Max(0, life_grid[x, y] - damage);
			if (life_grid[x, y] > 0)
				return;
			grid[x, y] = false;
			grid_to_update.Add(new Point(x, y));
			add_effect(dirt_explode, centre, 20).add_plugin(new Scale_Transition_Plugin(0, 20));
			int coins = coins_per_type[type_grid[x, y] % coins_per_type.Length];
			coins_added += coins;
			for (int i = 0; i < coins; i++)
				coins_to_add.Add(centre);
			if (flag)
				process_added_coins();
		}

		/// <summary>
		/// Puts the waiting coins into the round, each a small body drawn toward nearby players.
		/// </summary>
		public static void process_added_coins()
		{
			foreach (Vector2 position in coins_to_add)
			{
				Body body = new Body(world);
				body.CreateFixture(babybox);
				body.BodyType = BodyType.Dynamic;
				body.Position = position;
				body.LinearVelocity = new Vector2((float)Random.NextDouble() * 8 - 4, -(float)Random.NextDouble() * 8);
				Base_Body coin = new Base_Body(body, gold);
				coin.props[0] = coin_prop;
				coin.add_plugin(new Player_Attraction_Plugin(10, 6));
				draw_entities.Add(coin);
			}
			coins_to_add.Clear();
		}

		/// <summary>
		/// Drops a crate of the given tier (0-3) at a free crate point; the highest tier only at
		/// the super-crate points.
		/// </summary>
		public static void add_new_crate(int tier)
		{
			List<Point> points = tier == 3 ? super_crate_point_list : crate_point_list;
			List<Point> free = points.FindAll(p => !draw_entities.Exists(e =>
				e.props[0] == crate_prop && (e.position - new Vector2(p.X - 0.5f, p.Y - 0.5f)).Length() < 1.5f));
			if (free.Count == 0)
				return;
			Point point = free[Random.Next(free.Count)];
			Body body = new Body(world);
			body.CreateFixture(cratebox);
			body.BodyType = BodyType.Dynamic;
			body.Position = new Vector2(point.X - 0.5f, point.Y - 0.5f);
			Base_Body crate = new Base_Body(body, crates[tier]);
			crate.src_rect = s32_rects[0, 0];
			crate.props[0] = crate_prop;
			crate.props[1] = tier;
			crate.scale = 0;
			crate.add_plugin(new Scale_Transition_Plugin(1, 20));
			draw_entities.Add(crate);
		}

		/// <summary>
		/// The explosion sprite, as wide as the blast, played once and then removed.
		/// </summary>
		public static void add_explosion_animation(Vector2 position, float range)
		{
			int size = explosion.Texture.Height;
			int frames = Math.Max(1, explosion.Texture.Width / size);
			Entity e = add_effect(explosion, position, frames * 4);
			e.scale = range * 2 * 16 / size;
			e.add_plugin(new Animation_Controller_Plugin(new AnimationData((short)size, (short)size, 4, 0, 0, (short)frames, false)));
		}

		/// <summary>
		/// An entity showing a sprite at a place for a number of frames, then removed.
		/// </summary>
		public static Entity add_effect(Sprite2D sprite, Vector2 position, int frames)
		{
			Entity e = new Entity(sprite);
			e.position = position;
			e.add_plugin(new Timer_Plugin(Entity.remove_from_game, frames, false));
			draw_entities.Add(e);
			return e;
		}
	}
}
