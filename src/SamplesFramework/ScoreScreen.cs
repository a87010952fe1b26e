/*
 * Counts each player's money up from zero over 180 frames to a drum roll, then gives the single
 * richest player a victory and applause. The winner is settled in LoadContent from
 * Globals.players. end_count runs once, either when the frame counter reaches its end or when a
 * slot presses A or Start early. The screen then gives way to the victory lobby with the same
 * winner.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// The round's result: each player's money counted up to a drum roll, their score counts and
    /// the gold nobody holds; A or Start goes on to the victory lobby.
    /// </summary>
    class ScoreScreen : GameScreen
    {
        private const int count_time = 180;
        private int _total_gold;
        private int _winner;
        private int _frames;

        public ScoreScreen(int total_gold)
        {
            _total_gold = total_gold;
        }

        /// <summary>
        /// The one player with the most money, or 8 ("no winner") when two or more share it.
        /// </summary>
        public static int decide_winner()
        {
            // 8 is the index of the ninth colour, the no-winner one; it stays 8 if player_index is
            // empty.
            int winner = 8;
            int most = int.MinValue;
            // Money 5, 9, 9 makes the second player the winner at 9, then gives 8 at the tie; a
            // later 12 would win outright, since a new top replaces a tie.
            foreach (int i in Globals.player_index)
            {
                if (Globals.players[i].money > most)
                {
                    most = Globals.players[i].money;
                    winner = i;
                }
                else if (Globals.players[i].money == most)
                    winner = 8;
            }
            return winner;
        }

        public override void LoadContent()
        {
            _winner = decide_winner();
            Sounds.drum.Play();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // The first test stops counting at count_time; the pre-increment fires end_count on
            // the frame _frames becomes 180.
            if (_frames < count_time && ++_frames == count_time)
                end_count();
        }

        private void end_count()
        {
            // Pinning _frames to the end shows the full amounts at once and keeps the Update guard
            // from calling end_count a second time.
            _frames = count_time;
            Sounds.drum_end.Play();
            if (_winner < 8)
            {
                Globals.victories[_winner]++;
                Sounds.applause.Play();
            }
        }

        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            // Any of the four slots may continue; the first with a new press acts and the loop
            // returns.
            for (int i = 0; i < 4; i++)
            {
                input.selected_index = i;
                if (input.IsNewButtonPress(Buttons.A) || input.IsNewButtonPress(Buttons.Start))
                {
                    // Skipping the count still awards the victory and plays the end sounds before
                    // the lobby opens.
                    if (_frames < count_time)
                        end_count();
                    ExitScreen();
                    ScreenManager.AddScreen(new VictoryScreen(_winner));
                    return;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            draw_string(Globals.vocabs[3], new Vector2(640, 50), 3);
            int count = Globals.player_index.Count;
            for (int j = 0; j < count; j++)
            {
                int i = Globals.player_index[j];
                Player p = Globals.players[i];
                // Columns split the 1280 px width evenly: with 3 players their centres sit at
                // about 213, 640 and 1067.
                float x = 1280f / count * (j + 0.5f);
                // Multiplying before dividing matters in integer math: money 50 at frame 90 shows
                // 50*90/180 = 25.
                int shown = p.money * _frames / count_time;
                draw_string(Globals.playernames[i], new Vector2(x, 130), 1, Globals.colors[i]);
                // Gold marks the winner only once the count has finished.
                draw_string("$" + shown, new Vector2(x, 175), 2, _frames == count_time && i == _winner ? Color.Gold : Color.White);
                // The score text starts 8 px inside its column's left edge. It scales to the
                // column width over 260, capped at 0.8, so with 8 players it is 160/260, about
                // 0.62.
                ScreenManager.SpriteBatch.DrawString(Globals.font, p.score.text, new Vector2(x - 1280f / count / 2 + 8, 220), Color.LightGray,
                    0, Vector2.Zero, Math.Min(0.8f, 1280f / count / 260), SpriteEffects.None, 0);
            }
            draw_string(Globals.vocabs[4] + "$" + _total_gold, new Vector2(640, 620), 1.5f, Color.Goldenrod);
            draw_string(Globals.vocabs[5], new Vector2(640, 680), 1);
            ScreenManager.SpriteBatch.End();
        }
    }
}
