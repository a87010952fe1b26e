/*
 * Shows a lobby screen that announces a result. The constructor stores the winning index.
 * Character loading follows the start screen, but uses a fixed scale of 2 and takes its animations
 * from CreaAnimazioneOmino. The header names the winner.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    class VictoryScreen : LobbyScreen
    {
        /// <summary>
        /// Player index passed to the constructor: values below 8 name a player, and any other
        /// value selects the alternative text.
        /// </summary>
        int winner;

        public VictoryScreen(int winning_player)
        {
            winner = winning_player;
        }
        protected override void Load_Character_Contents()
        {
            for (var c = 0; c < Globals.max_players; c++)
            {
                _chars[c] =
                    new Entity(
                        new Sprite2D(
                            ScreenManager.Content.Load<Texture2D>(string.Format("Graphics\\Characters\\menu_char_{0}",
                                                                                c + 1)),
                            new Vector2(15, 18)));
                _ani[c] = CreaAnimazioneOmino();
                _chars[c].add_plugin(_ani[c]);
                _ani[c].current_ani_indx = 0;
                _chars[c].scale = 2;
                // Uses the same interleaved slot order as the start screen when more than four
                // players take part.
                var pos_ind = Globals.max_players > 4 ? c % 4 * 2 + c / 4 : c;
                _chars[c].position = new Vector2(640 / Globals.max_players + 1280 / Globals.max_players * pos_ind, 328) / 16.0f;
                LoadCostumi(c);
            }
            _menu_front = ScreenManager.Content.Load<Texture2D>("Graphics\\HUD\\menu_front");
        }
        protected override void Draw_Custom_Text()
        {
            // Both branches index Globals.colors with winner, so the colour table needs an entry
            // for any value passed in, including values of 8 or more.
            if (winner < 8)
            {
                draw_string(Globals.vocabs[41] + Globals.playernames[winner], new Vector2(640, 96), 4,
                            Globals.colors[winner]);
            }
            else
                draw_string(Globals.vocabs[39], new Vector2(640, 96), 4, Globals.colors[winner]);
        }
    }
}
