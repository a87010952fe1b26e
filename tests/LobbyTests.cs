/*
 * Runs the start screen through the shared game, one test at a time. The constructor clears the
 * game back to the background screen and pushes a new lobby. Each test then runs its whole body on
 * the game's thread through Do and drives the lobby with Press, where each press costs two frames:
 * one held and one released. Results are read from the Globals slot arrays and from the lobby's
 * private fields through the fixture's reflection helpers. The last test leaves the shared game
 * alone and starts the game as a separate process driven by xdotool.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using FarseerPhysics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class LobbyTests
    {
        private readonly GameFixture _game;
        /// <summary>
        /// Set inside the constructor's Do call and read by the tests, so each test sees the screen
        /// added for it and no earlier test's one.
        /// </summary>
        private StartScreen _lobby;

        /// <summary>
        /// Each test starts on a new start screen with nobody joined; the keyboard plays in slot
        /// 0, as no pad is connected.
        /// </summary>
        public LobbyTests(GameFixture game)
        {
            _game = game;
            _game.Do(() =>
            {
                _game.Reset();
                _lobby = new StartScreen();
                _game.Game.ScreenManager.AddScreen(_lobby);
                // Five frames let the new screen take input before the first key press.
                _game.Frames(5);
            });
        }

        [Fact]
        public void The_keyboard_joins_in_the_first_slot_without_a_pad_and_sets_its_options()
        {
            _game.Do(() =>
            {
                Assert.Equal(0, InputHelper.keyboard_index);
                // Enter with nobody joined puts the keyboard in slot 0 only; slot 1 must stay
                // empty.
                _game.Press(Keys.Enter);
                Assert.True(Globals.joined[0]);
                Assert.False(Globals.joined[1]);

                // Favourite level: 0 (any) wraps to 20 going left and back to 0 going right.
                _game.Press(Keys.Right);
                Assert.Equal(1, Globals.fav_level[0]);
                _game.Press(Keys.Left);
                _game.Press(Keys.Left);
                Assert.Equal(20, Globals.fav_level[0]);
                _game.Press(Keys.Right);
                Assert.Equal(0, Globals.fav_level[0]);

                // Up moves to the costume row; left from costume 0 wraps to 35 and reloads it.
                _game.Press(Keys.Up);
                // The costume entity is kept so that the wrap to 35 can be shown to build a new
                // one rather than change the old one.
                var costume = GameFixture.Get<Entity[]>(_lobby, "_costumes")[0];
                _game.Press(Keys.Left);
                Assert.Equal(35, Globals.costume_numbers[0]);
                Assert.NotSame(costume, GameFixture.Get<Entity[]>(_lobby, "_costumes")[0]);

                // Y's key gives the slot a second character with its own costume row.
                _game.Press(Keys.Tab);
                Assert.True(Globals.double_mode[0]);
                _game.Press(Keys.Up);
                _game.Press(Keys.Right);
                // The test reads the second character's costume from index 4 of costume_numbers,
                // not from a slot next to 0.
                Assert.Equal(5, Globals.costume_numbers[4]);
                _game.Press(Keys.Up);
                Assert.Equal(0, GameFixture.Get<int[]>(_lobby, "cursor_pos")[0]);

                _game.Press(Keys.Back);
                Assert.False(Globals.joined[0]);
            });
        }

        [Fact]
        public void Ready_counts_down_and_starts_the_round_on_the_chosen_level_unless_cancelled()
        {
            _game.Do(() =>
            {
                _game.Press(Keys.Enter);
                _game.Press(Keys.Right);
                _game.Press(Keys.Right);
                // Two presses of Right set the favourite level to 2, which the round started later
                // must use.
                _game.Press(Keys.Space);
                Assert.True(Globals.ready[0]);
                _game.Frames(60);
                _game.Press(Keys.Back);
                Assert.False(Globals.ready[0]);
                // 200 frames is longer than the countdown, so no round appearing shows that Back
                // stopped it rather than delaying it.
                _game.Frames(200);
                Assert.Null(_game.Top<MyGameScreen>());

                _game.Press(Keys.Space);
                // The countdown is bounded from both sides. Counting the press's two frames, no
                // round exists 102 frames after Space, and one exists 192 frames after it.
                _game.Frames(100);
                Assert.Null(_game.Top<MyGameScreen>());
                _game.Frames(90);
                MyGameScreen round = _game.Top<MyGameScreen>();
                Assert.NotNull(round);
                Assert.Equal(2, GameFixture.Get<int>(round, "level_index"));
                Assert.False(Globals.ready[0]);

                // "Any level" (0) is a random one of the twenty.
                Globals.fav_level[0] = 0;
                MethodInfo decide = typeof(LobbyScreen).GetMethod("decide_level", BindingFlags.NonPublic | BindingFlags.Instance);
                // Fifty draws must all fall within 1 to 20, so a 0 or a 21 from any draw fails the
                // test.
                Assert.All(Enumerable.Range(0, 50), i => Assert.InRange((int)decide.Invoke(_lobby, null), 1, 20));
            });
        }

        [Fact]
        public void Function_keys_toggle_the_help_panels()
        {
            _game.Do(() =>
            {
                // Each key is pressed twice: once to open its panel, giving the mode paired with
                // it, and once more to close it, giving 0. F4 gives -1.
                foreach (var (key, mode) in new[] { (Keys.F1, 1), (Keys.F2, 2), (Keys.F4, -1) })
                {
                    _game.Press(key);
                    Assert.Equal(mode, GameFixture.Get<int>(_lobby, "title_mode"));
                    _game.Press(key);
                    Assert.Equal(0, GameFixture.Get<int>(_lobby, "title_mode"));
                }
            });
        }

        [Fact]
        public void The_weapon_editor_puts_weapons_in_crate_tiers_that_crates_then_draw_from()
        {
            _game.Do(() =>
            {
                _game.Press(Keys.F3);
                Assert.Equal(3, GameFixture.Get<int>(_lobby, "title_mode"));
                _game.Press(Keys.Down);
                _game.Press(Keys.Down);
                _game.Press(Keys.Left);
                // Left of the first crate column goes to the last crate of the same row in the
                // page's last weapon column.
                WeaponData weapon = WeaponData.allWeapons_sorted[32];
                Assert.DoesNotContain(weapon, WeaponData.level4Wps);
                _game.Press(Keys.Enter);
                Assert.Contains(weapon, WeaponData.level4Wps);
                // Tier 3 of randomWeapon is expected to draw from level4Wps. Across 100 draws, the
                // weapon just added must come up at least once.
                Assert.Contains(Enumerable.Range(0, 100).Select(i => WeaponData.randomWeapon(3).name), name => name == weapon.name);
                _game.Press(Keys.Space);
                Assert.DoesNotContain(weapon, WeaponData.level4Wps);
                _game.Press(Keys.F3);
                Assert.Equal(0, GameFixture.Get<int>(_lobby, "title_mode"));
            });
        }

        /// <summary>
        /// Started as a user would, in its own window: Escape on the start screen, with nobody
        /// joined in slot 0, closes the game.
        /// </summary>
        [Fact]
        public void Escape_on_the_start_screen_closes_the_game()
        {
            // Runs the built game in its own process from the test output folder, apart from the
            // fixture's game.
            var start = new ProcessStartInfo("dotnet", "Game.dll") { WorkingDirectory = AppContext.BaseDirectory };
            using (Process game = Process.Start(start))
            {
                // Seven seconds let the new process get through its startup screens before any
                // input.
                System.Threading.Thread.Sleep(7000);
                Process.Start("xdotool", "mousemove 640 360").WaitForExit();
                // The key is held for 0.3 seconds so that the game's frames see it down before it
                // is released.
                Process.Start("xdotool", "keydown Escape sleep 0.3 keyup Escape").WaitForExit();
                Assert.True(game.WaitForExit(10000));
                // The process has to end by itself within ten seconds, and with exit code 0.
                Assert.Equal(0, game.ExitCode);
            }
        }
    }
}
