using System;
using System.Linq;
using FarseerPhysics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class PlayerTests
    {
        private readonly GameFixture _game;

        public PlayerTests(GameFixture game)
        {
            _game = game;
        }

        private static string WeaponName(Player p)
        {
            return GameFixture.Get<WeaponData>(p.weapon, "data").name;
        }

        /// <summary>
        /// The grid cell (x, y) that a point lies in.
        /// </summary>
        private static Point Cell(Vector2 v)
        {
            return new Point((int)(v.X + 1), (int)(v.Y + 1));
        }

        [Fact]
        public void The_keyboard_player_runs_jumps_aims_with_the_mouse_and_digs()
        {
            _game.Do(() =>
            {
                _game.StartRound(2);
                Player p = Globals.players[0];
                Assert.True(p.alive);
                Assert.Equal(Globals.spawns[0], p.position);
                Assert.Equal("MinePick", WeaponName(p));

                float x = p.position.X;
                _game.Hold(20, Keys.D);
                Assert.True(p.position.X > x + 0.5f);
                // Back on its spawn point, which stands on ground with room above.
                p.body.Position = Globals.spawns[0];
                p.body.LinearVelocity = Vector2.Zero;
                _game.Frames(20);
                float ground = p.position.Y;
                _game.Hold(3, Keys.W);
                _game.Frames(8);
                Assert.True(p.position.Y < ground - 1);
                _game.Frames(60);
                Assert.InRange(p.position.Y, ground - 0.1f, ground + 0.1f);

                // Pointing the mouse under the player and holding the button digs that cell.
                Point below = Cell(p.position + new Vector2(0, 1.3f));
                Assert.True(Globals.grid[below.X, below.Y]);
                Mouse.SetPosition((int)(p.position.X * 16), (int)(p.position.Y * 16) + 40);
                _game.Frames(1);
                Assert.Equal(MathHelper.PiOver2, p.weapon.angle, 0.1f);
                _game.MouseButton(true);
                _game.Frames(40);
                _game.MouseButton(false);
                _game.Frames(5);
                Assert.False(Globals.grid[below.X, below.Y]);
                Assert.True(p.score.terrain_dug > 0);
            });
        }

        [Fact]
        public void Digging_gold_gives_its_coins_to_the_player()
        {
            _game.Do(() =>
            {
                _game.StartRound(8, true);
                Player p = Globals.players[0];
                Point below = Cell(p.position + new Vector2(0, 1.3f));
                Globals.type_grid[below.X, below.Y] = 5;
                // S aims the first keyboard player down, Space swings.
                _game.Hold(40, Keys.S, Keys.Space);
                Assert.False(Globals.grid[below.X, below.Y]);
                _game.Frames(90);
                // Every coin freed, from that tile and any other gold the swings hit, is picked up.
                Assert.True(p.money >= Globals.coins_per_type[5]);
                Assert.Equal(Globals.coins_added, p.money);
                Assert.DoesNotContain(Globals.draw_entities, e => e.props[0] == Globals.coin_prop);
            });
        }

        [Fact]
        public void A_crate_gives_a_weapon_of_its_tier_until_its_clip_is_spent()
        {
            _game.Do(() =>
            {
                _game.StartRound(6, true);
                Player p = Globals.players[0];
                Globals.crate_point_list.Clear();
                Point at = Cell(p.position);
                Globals.crate_point_list.Add(at);
                Globals.add_new_crate(0);
                _game.Frames(60);
                Assert.Equal(1, p.score.crates_opened);
                Assert.Contains(WeaponName(p), WeaponData.level1Wps.Select(w => w.name));
                // The round's own crates drop nowhere from now on.
                Globals.crate_point_list.Clear();

                // Fires as long as Space is held, until the clip is spent.
                int frames = 0;
                for (; frames < 3000 && WeaponName(p) != "MinePick"; frames++)
                    _game.Hold(1, Keys.Space);
                Assert.Equal("MinePick", WeaponName(p));

                // The top tier holds Gold only. (A grenade of the spent weapon may have killed the
                // player, or may yet: all of them go off, and the player is back, first.)
                for (int i = 0; i < 300 && (p.hp <= 0 || Globals.draw_entities.Any(e => e.props[1] == 1 && e.props[0] != Globals.crate_prop)); i++)
                    _game.Frames(1);
                Globals.super_crate_point_list.Clear();
                Globals.super_crate_point_list.Add(Cell(p.position));
                Globals.add_new_crate(3);
                _game.Frames(3);
                Assert.Equal("Gold", WeaponName(p));
            });
        }

        [Fact]
        public void Two_players_on_the_keyboard_fight_and_the_loser_drops_its_gold_and_respawns()
        {
            _game.Do(() =>
            {
                _game.StartRound(9, true);
                Player first = Globals.players[0], second = Globals.players[4];
                Assert.NotEqual(Globals.spawns[0], Globals.spawns[4]);

                float x = second.position.X;
                _game.Hold(10, Keys.Left);
                Assert.True(second.position.X < x - 0.3f);

                second.money = 4;
                second.body.Position = first.position + new Vector2(1.5f, 0);
                for (int i = 0; i < 120 && second.alive; i++)
                {
                    second.body.Position = first.position + new Vector2(1.5f, 0);
                    _game.Hold(1, Keys.D, Keys.Space);
                }
                Assert.False(second.alive);
                Assert.Equal(1, second.score.deaths);
                Assert.Equal(1, first.score.kills);
                Assert.Equal(0, second.money);
                // Its 4 coins, and any the swings freed from gold tiles, lie about or went to the
                // winner.
                Assert.Equal(4 + Globals.coins_added, Globals.draw_entities.Count(e => e.props[0] == Globals.coin_prop) + first.money);

                _game.Frames(125);
                Assert.True(second.alive);
                Assert.Equal(Player.max_hp, second.hp);
                Assert.Equal(Globals.spawns[4], second.position);
            });
        }

        [Fact]
        public void A_mirror_bullet_that_grazes_a_player_hits_and_bounces_back()
        {
            _game.Do(() =>
            {
                _game.StartRound(9, true);
                Player first = Globals.players[0], second = Globals.players[4];
                first.weapon = new Weapon(WeaponData.Mirrow, first);
                var bullets = GameFixture.Get<System.Collections.IList>(first.weapon, "bullets");
                // Its path runs 0.87 under the second player's centre (once it has fallen for a
                // frame): in its hit box, under its body. The spread is fixed.
                Globals.Random = new Random(0);
                for (int i = 0; i < 30 && second.hp == Player.max_hp; i++)
                {
                    second.body.Position = first.position + new Vector2(2.2f, -0.93f);
                    second.body.LinearVelocity = Vector2.Zero;
                    _game.Hold(1, bullets.Count == 0 ? new[] { Keys.D, Keys.Space } : new Keys[0]);
                }
                Assert.True(second.hp < Player.max_hp);
                object bullet = Assert.Single(bullets.Cast<object>());
                Assert.True(((Vector2)bullet.GetType().GetField("Position").GetValue(bullet)).X < second.position.X);
                Assert.True(((Vector2)bullet.GetType().GetField("speed").GetValue(bullet)).X < 0);
            });
        }

        [Fact]
        public void Falling_out_of_the_level_kills_and_respawns()
        {
            _game.Do(() =>
            {
                _game.StartRound(10);
                Player p = Globals.players[0];
                p.body.Position = new Vector2(p.position.X, Globals.h + 3);
                _game.Frames(2);
                Assert.False(p.alive);
                Assert.Equal(1, p.score.deaths);
                _game.Frames(125);
                Assert.True(p.alive);
                Assert.Equal(Globals.spawns[0], p.position);
            });
        }
    }
}
