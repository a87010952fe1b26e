/*
 * Checks how a round builds its level and how the level changes: the solid grid read from the
 * level image, the edge bodies along solid cells, cells that are damaged away or grown back, gold
 * tiles that free coins, crates that drop on the timer, and grenades that blast holes. Each test
 * starts a round through the fixture, edits Globals directly (grid, type_grid, the coin queue, the
 * crate point lists) and steps frames. It then compares the grids and draw_entities, where
 * props[0] names an entity's kind, as with coin_prop and crate_prop. Cells are indexed from 1 to w
 * and 1 to h, and the edge checks made after damage follow a call to Globals.update_level.
 */
using System;
using System.Linq;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class RoundTests
    {
        private readonly GameFixture _game;

        public RoundTests(GameFixture game)
        {
            _game = game;
        }

        /// <summary>
        /// Every cell of the box has an edge body on exactly the sides between it, when solid,
        /// and an empty neighbour in the level.
        /// </summary>
        private static void AssertEdgesFollowTerrain(int x0, int y0, int x1, int y1)
        {
            // The four directions run left, right, up, down, and index k also picks the matching
            // side in segment_grid[x, y].
            var dx = new[] { -1, 1, 0, 0 };
            var dy = new[] { 0, 0, -1, 1 };
            // The box is clamped to the level's cells, so a caller may pass a box reaching past
            // the border, such as c.X - 2 near the left edge.
            for (int x = Math.Max(1, x0); x <= Math.Min(Globals.w, x1); x++)
                for (int y = Math.Max(1, y0); y <= Math.Min(Globals.h, y1); y++)
                    for (int k = 0; k < 4; k++)
                    {
                        int nx = x + dx[k], ny = y + dy[k];
                        // A neighbour outside the level counts as none: a solid cell at x = 1 gets
                        // no left edge, since nx = 0 fails this test.
                        bool inside = nx >= 1 && ny >= 1 && nx <= Globals.w && ny <= Globals.h;
                        Assert.Equal(Globals.grid[x, y] && inside && !Globals.grid[nx, ny], Globals.segment_grid[x, y][k] != null);
                    }
        }

        private static int Count(int prop)
        {
            return Globals.draw_entities.Count(e => e.props[0] == prop);
        }

        [Fact]
        public void The_round_starts_on_its_level_with_the_clock_and_music()
        {
            _game.Do(() =>
            {
                MyGameScreen round = _game.StartRound(7);
                var level = new Color[Globals.w * Globals.h];
                Globals.Content.Load<Texture2D>("Graphics\\Levels\\level_7").GetData(level);
                // A pixel is solid when its colour is in legend_data and is not black. The image
                // fills a w by h array, one pixel per cell, so the count of such pixels must equal
                // the solid cells in the grid.
                int solid = level.Count(c => Globals.legend_data.Contains(c) && c != Color.Black);
                int cells = 0;
                foreach (bool b in Globals.grid) if (b) cells++;
                Assert.Equal(solid, cells);
                Assert.True(Globals.spawn_point_list.Count >= 8);
                Assert.NotEmpty(Globals.timer_positions);
                AssertEdgesFollowTerrain(1, 1, Globals.w, Globals.h);
                Assert.Contains(Globals.draw_entities, e => e is Text_Entity);
                Assert.Contains(MediaPlayer.Queue.ActiveSong, new[] { Sounds.musics[1], Sounds.musics[2] });

                _game.Frames(100);
                Assert.DoesNotContain(Globals.draw_entities, e => e is Text_Entity);
                // The clock shows whole seconds left of 14400 frames at 60 a second. After 100
                // frames, (14400 - 100) / 60 = 238, and the range leaves room for frames counted
                // while the round starts.
                Assert.Equal((14400 - GameFixture.Get<int>(round, "total_frames")) / 60, GameFixture.Get<int>(round, "tot_sec"));
                Assert.InRange(GameFixture.Get<int>(round, "tot_sec"), 236, 238);
            });
        }

        [Fact]
        public void Destroyed_and_grown_cells_rebuild_their_edges_at_once()
        {
            _game.Do(() =>
            {
                _game.StartRound(4);
                // A solid cell with solid ground below it, far from the player.
                Player p = Globals.players[0];
                // Searches columns 2 to w - 2 and rows 10 to 39 for a solid cell with a solid
                // right neighbour, nothing above either of them, and solid ground below. It must
                // also lie more than 12 columns from the player.
                Point c = Enumerable.Range(2, Globals.w - 3).SelectMany(x => Enumerable.Range(10, 30).Select(y => new Point(x, y)))
                    .First(q => Globals.grid[q.X, q.Y] && Globals.grid[q.X + 1, q.Y] && !Globals.grid[q.X, q.Y - 1] && !Globals.grid[q.X + 1, q.Y - 1]
                        && Globals.grid[q.X, q.Y + 1] && Math.Abs(q.X - p.position.X) > 12);

                Globals.damage_grid(c.X, c.Y, 10, true);
                // A cell here starts with 30 life: 10 damage leaves 20, and it stays solid. The
                // next 25 would take it below zero, which removes the cell and leaves its life at
                // 0, not at a negative value.
                Assert.Equal(20, Globals.life_grid[c.X, c.Y]);
                Assert.True(Globals.grid[c.X, c.Y]);
                Globals.damage_grid(c.X, c.Y, 25, true);
                Assert.False(Globals.grid[c.X, c.Y]);
                Assert.Equal(0, Globals.life_grid[c.X, c.Y]);
                Globals.update_level();
                AssertEdgesFollowTerrain(c.X - 2, c.Y - 2, c.X + 2, c.Y + 2);

                // Negative damage with false grows the empty cell back to solid, with 30 life.
                Globals.damage_grid(c.X, c.Y, -30, false);
                Assert.True(Globals.grid[c.X, c.Y]);
                Assert.Equal(30, Globals.life_grid[c.X, c.Y]);
                Globals.update_level();
                AssertEdgesFollowTerrain(c.X - 2, c.Y - 2, c.X + 2, c.Y + 2);

                // A coin resting on the cell falls into the hole once it is gone.
                Globals.coins_to_add.Add(new Vector2(c.X - 0.5f, c.Y - 1.5f));
                // Queued positions become coin bodies when process_added_coins runs. Cell (x, y)
                // has its centre at (x - 0.5, y - 0.5), so this coin starts at the centre of the
                // cell above c.
                Globals.process_added_coins();
                Base_Body coin = (Base_Body)Globals.draw_entities.Last(e => e.props[0] == Globals.coin_prop);
                coin.body.LinearVelocity = Vector2.Zero;
                // The 30 frames let the coin settle on the cell; then damage of 30 removes the
                // cell from its full 30 life in one call.
                _game.Frames(30);
                float rest = coin.position.Y;
                Globals.damage_grid(c.X, c.Y, 30, true);
                _game.Frames(30);
                Assert.True(coin.position.Y > rest + 0.5f);
            });
        }

        [Fact]
        public void Gold_tiles_release_coins_at_once_for_a_bullet_and_together_after_a_blast()
        {
            _game.Do(() =>
            {
                _game.StartRound(1);
                // Takes the first solid cell, scanning column by column.
                Point c = Enumerable.Range(1, Globals.w).SelectMany(x => Enumerable.Range(1, Globals.h).Select(y => new Point(x, y)))
                    .First(q => Globals.grid[q.X, q.Y]);
                Globals.type_grid[c.X, c.Y] = 4;
                int coins = Count(Globals.coin_prop);
                // Type 4 holds three coins, and with true they join draw_entities at once. The
                // check expects coins_added to be 0 when the round starts.
                Globals.damage_grid(c.X, c.Y, 30, true);
                Assert.Equal(3, Globals.coins_added);
                Assert.Equal(coins + 3, Count(Globals.coin_prop));

                Globals.damage_grid(c.X, c.Y, -30, false);
                Globals.type_grid[c.X, c.Y] = 5;
                // Type 5 holds six more, bringing coins_added to 9. With false they wait in the
                // queue, so the drawn count stays the same until process_added_coins runs.
                Globals.damage_grid(c.X, c.Y, 30, false);
                Assert.Equal(9, Globals.coins_added);
                Assert.Equal(coins + 3, Count(Globals.coin_prop));
                Globals.process_added_coins();
                Assert.Equal(coins + 9, Count(Globals.coin_prop));

                // Plain soil holds none.
                Globals.type_grid[c.X, c.Y] = 0;
                Globals.damage_grid(c.X, c.Y, -30, false);
                Globals.damage_grid(c.X, c.Y, 30, true);
                Assert.Equal(9, Globals.coins_added);
            });
        }

        [Fact]
        public void Crates_drop_on_the_rounds_timer_and_the_top_tier_only_at_super_crate_points()
        {
            _game.Do(() =>
            {
                _game.StartRound(3);
                // After 720 frames there must be exactly one timed crate, of tier 0 or 1, within
                // 1.5 columns of a crate point's centre (q.X - 0.5).
                _game.Frames(720);
                Entity first = Globals.draw_entities.Single(e => e.props[0] == Globals.crate_prop);
                Assert.InRange(first.props[1], 0, 1);
                Assert.Contains(Globals.crate_point_list, q => Math.Abs(q.X - 0.5f - first.position.X) < 1.5f);

                foreach (int tier in new[] { 3, 3, 3 })
                    Globals.add_new_crate(tier);
                var super = Globals.draw_entities.Where(e => e.props[0] == Globals.crate_prop && e.props[1] == 3).ToList();
                // One crate a free point: no more than there are super-crate points.
                Assert.Equal(Math.Min(3, Globals.super_crate_point_list.Count), super.Count);
                // Each tier-3 crate must sit within half a unit of a super-crate point's centre
                // and use the tier-3 crate texture.
                foreach (Entity crate in super)
                    Assert.Contains(Globals.super_crate_point_list, q => (new Vector2(q.X - 0.5f, q.Y - 0.5f) - crate.position).Length() < 0.5f);
                Assert.Equal(Globals.crates[3].Texture, super[0].sprite.Texture);
            });
        }

        [Fact]
        public void A_grenade_blows_a_hole_pushes_bodies_and_hurts_players_in_range()
        {
            _game.Do(() =>
            {
                _game.StartRound(5, true);
                Player thrower = Globals.players[0], victim = Globals.players[4];
                thrower.weapon = new Weapon(WeaponData.Bomb, thrower);

                // Space fires the first of the keyboard's two players, D aims to the right; a
                // new weapon is ready after its recovery time.
                _game.Hold(WeaponData.Bomb.rec_time + 2, Keys.Space, Keys.D);
                // A thrown grenade carries 1 in props[1].
                Assert.Contains(Globals.draw_entities, e => e.props[1] == 1);
                Entity blast = null;
                // Waits up to 80 frames for the fuse, finding the blast by its explosion texture.
                for (int i = 0; i < 80 && blast == null; i++)
                {
                    // The victim stays just right of the grenade until it goes off.
                    Entity grenade = Globals.draw_entities.FirstOrDefault(e => e.props[1] == 1);
                    if (grenade != null)
                        victim.body.Position = grenade.position + new Vector2(2, -0.5f);
                    _game.Frames(1);
                    blast = Globals.draw_entities.FirstOrDefault(e => e.sprite.Texture == Globals.explosion.Texture);
                }
                // The explosion sprite's height times its scale equals explosionRange * 32.
                Assert.Equal(WeaponData.Bomb.ammo.explosionRange * 32f / Globals.explosion.Texture.Height, blast.scale);
                // A Bomb (175 damage, range 7) leaves no cell within 5 of its centre (blasts
                // reach up to the last column and row but not into them).
                for (int i = 1; i < Globals.w; i++)
                    for (int j = 1; j < Globals.h; j++)
                        if ((new Vector2(i, j) - blast.position).Length() <= 5)
                            Assert.False(Globals.grid[i, j]);
                // The victim was held 2 units to the right of the grenade, so the push must point
                // towards positive x.
                Assert.True(victim.hp < Player.max_hp);
                Assert.True(victim.body.LinearVelocity.X > 0, "pushed away from the blast");
                Assert.Equal(1, thrower.score.bombs_thrown);
            });
        }

        [Fact]
        public void A_light_grenade_thrown_down_goes_off_at_the_throwers_feet()
        {
            _game.Do(() =>
            {
                _game.StartRound(2, true);
                Player thrower = Globals.players[0];
                // From each spawn point away from the other player, S aims the first player down
                // and Space throws one Banana.
                foreach (Point spawn in Globals.spawn_point_list.Where(q => Math.Abs(q.X - 0.5f - Globals.players[4].position.X) > 4))
                {
                    // The thrower is centred in the spawn column, 0.8 above the bottom edge of the
                    // spawn cell.
                    thrower.body.Position = new Vector2(spawn.X - 0.5f, spawn.Y - 0.8f);
                    thrower.body.LinearVelocity = Vector2.Zero;
                    thrower.hp = Player.max_hp;
                    thrower.weapon = new Weapon(WeaponData.Banana, thrower);
                    _game.Hold(WeaponData.Banana.rec_time + 2, Keys.Space, Keys.S);
                    // A tier-1 crate also has 1 in props[1], so crates are left out to find the
                    // single banana.
                    Entity banana = Globals.draw_entities.Single(e => e.props[1] == 1 && e.props[0] != Globals.crate_prop);
                    Vector2 blast = banana.position;
                    // Where the banana went off is taken as its last position before it leaves
                    // draw_entities.
                    while (Globals.draw_entities.Contains(banana))
                    {
                        blast = banana.position;
                        _game.Frames(1);
                    }
                    // It must go off within 2 units of the spawn cell's bottom edge, and the cell
                    // under the spawn must be gone.
                    Assert.InRange((blast - new Vector2(spawn.X - 0.5f, spawn.Y)).Length(), 0, 2);
                    Assert.False(Globals.grid[spawn.X, spawn.Y + 1]);
                }
            });
        }
    }
}
