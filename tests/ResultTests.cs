/*
 * Drives a running round through the screens around it: pausing and resuming with Escape, quitting
 * through the pause menu, and ending the round by its clock so the score and victory screens
 * settle on a winner or on none. Each test runs inside the fixture's Do call on the shared "game"
 * collection, reads private fields such as total_frames and winner through GameFixture.Get, and
 * writes them with GameFixture.Set.
 */
using System.Linq;
using FarseerPhysics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class ResultTests
    {
        private readonly GameFixture _game;

        public ResultTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void Escape_pauses_the_round_and_again_resumes_it()
        {
            _game.Do(() =>
            {
                MyGameScreen round = _game.StartRound(11);
                Player p = Globals.players[0];
                _game.Press(Keys.Escape);
                Assert.NotNull(_game.Top<PauseScreen>());
                // The counter is read after pausing, so the 30 held frames below can show that it
                // stands still. The velocity is set while paused, so any movement would show that
                // physics is still stepping.
                int frames = GameFixture.Get<int>(round, "total_frames");
                p.body.LinearVelocity = new Vector2(5, -10);
                Vector2 at = p.position;
                _game.Hold(30, Keys.D);
                Assert.Equal(frames, GameFixture.Get<int>(round, "total_frames"));
                Assert.Equal(at, p.position);

                _game.Press(Keys.Escape);
                Assert.Null(_game.Top<PauseScreen>());
                _game.Frames(30);
                // Once resumed, 30 frames must move the counter by more than 20, and the player
                // moves under the velocity set while paused.
                Assert.True(GameFixture.Get<int>(round, "total_frames") > frames + 20);
                Assert.NotEqual(at, p.position);
            });
        }

        [Fact]
        public void Quitting_from_the_pause_menu_goes_back_to_the_start_screen()
        {
            _game.Do(() =>
            {
                _game.StartRound(12);
                _game.Press(Keys.Escape);
                // Down moves the pause menu's selection to its second entry, which Enter then
                // chooses to leave the round.
                _game.Press(Keys.Down);
                _game.Press(Keys.Enter);
                _game.Frames(2);
                Assert.Null(_game.Top<MyGameScreen>());
                Assert.Null(_game.Top<PauseScreen>());
                Assert.NotNull(_game.Top<StartScreen>());
                Assert.Same(Sounds.musics[0], MediaPlayer.Queue.ActiveSong);
            });
        }

        /// <summary>
        /// The clock is put a few seconds before its end, then the frames run out.
        /// </summary>
        private void RunOutTheClock(MyGameScreen round)
        {
            // 240 * 60 = 14400 is the frame count at which the round's clock runs out, as the
            // clock check in the round tests also uses. Setting the counter 180 frames short lets
            // the 200 frames below run past the end.
            GameFixture.Set(round, "total_frames", 240 * 60 - 3 * 60);
            _game.Frames(200);
            Assert.Null(_game.Top<MyGameScreen>());
            Assert.NotNull(_game.Top<ScoreScreen>());
        }

        [Fact]
        public void At_the_end_the_richest_wins_and_the_victory_lobby_starts_the_next_round()
        {
            _game.Do(() =>
            {
                MyGameScreen round = _game.StartRound(13, true);
                Globals.players[0].money = 3;
                Globals.players[4].money = 8;
                // With money 3 and 8, player 4 is the richest, so its victory count must rise by
                // one once the score screen has run its 200 frames.
                Globals.coins_added = 15;
                int wins = Globals.victories[4];
                RunOutTheClock(round);
                Assert.Equal(4, GameFixture.Get<int>(_game.Top<ScoreScreen>(), "_total_gold"));
                _game.Frames(200);
                Assert.Equal(wins + 1, Globals.victories[4]);

                _game.Press(Keys.Enter);
                _game.Frames(60);
                VictoryScreen victory = _game.Top<VictoryScreen>();
                Assert.Equal(4, GameFixture.Get<int>(victory, "winner"));
                // Enter leaves the score screen for the victory lobby, where player 0 is still
                // marked as joined.
                Assert.True(Globals.joined[0]);

                _game.Press(Keys.Space);
                _game.Frames(200);
                Assert.NotNull(_game.Top<MyGameScreen>());
                // Space in the lobby starts a new round, and every listed player begins it with no
                // money.
                Assert.All(Globals.player_index, i => Assert.Equal(0, Globals.players[i].money));
            });
        }

        [Fact]
        public void A_tie_has_no_winner_and_counts_no_victory()
        {
            _game.Do(() =>
            {
                MyGameScreen round = _game.StartRound(14, true);
                Globals.players[0].money = 5;
                // Equal money is a tie: no victory count changes, and the lobby records 8 as its
                // winner.
                Globals.players[4].money = 5;
                int[] wins = (int[])Globals.victories.Clone();
                RunOutTheClock(round);
                _game.Frames(200);
                Assert.Equal(wins, Globals.victories);
                _game.Press(Keys.Space);
                _game.Frames(60);
                Assert.Equal(8, GameFixture.Get<int>(_game.Top<VictoryScreen>(), "winner"));
            });
        }
    }
}
