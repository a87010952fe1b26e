/*
 * Sets up the start lobby screen. For each player slot it builds a menu character with three
 * animations, places it in a row across the screen and loads its costumes. It then draws the title
 * text, which is split into two smaller lines when Globals.is_demo is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FarseerPhysics.SamplesFramework
{
    class StartScreen : LobbyScreen
    {
        protected override void Load_Character_Contents()
        {
            for (int i = 0; i < Globals.max_players; i++)
            {
                _chars[i] =
                    new Entity(
                        new Sprite2D(ScreenManager.Content.Load<Texture2D>("Graphics\\Characters\\menu_char_" + (i + 1)),
                                     new Vector2(15, 18)));
                _ani[i] = new Animation_Controller_Plugin(new[]
                {
                    new AnimationData(30, 36, 12, 108, 3),
                    new AnimationData(30, 36, 12,   0, 3),
                    new AnimationData(30, 36, 12,  30, 36, 8, 1)
                });
                _chars[i].add_plugin(_ani[i]);
                _ani[i].current_ani_indx = 0;
                _chars[i].scale = Globals.max_players == 4 ? 8 : 3;
                // With more than four players, slots are interleaved: for eight players, slots 0–3
                // take positions 0, 2, 4 and 6, and slots 4–7 take positions 1, 3, 5 and 7.
                int pos_ind = Globals.max_players > 4 ? i % 4 * 2 + i / 4 : i;
                // Integer division splits the 1280-wide row into equal cells and centres each
                // character in its cell. For eight players, position 2 sits at 80 + 160*2 = 400,
                // and dividing by 16 gives 25.
                _chars[i].position = new Vector2(640 / Globals.max_players + 1280 / Globals.max_players * pos_ind, 328) / 16.0f;
                LoadCostumi(i);
            }
            _menu_front = ScreenManager.Content.Load<Texture2D>("Graphics\\HUD\\menu_front");
        }

        protected override void Draw_Custom_Text()
        {
            if (!Globals.is_demo)
            {
                draw_string(Globals.vocabs[42], new Vector2(640, 90), 4);
            }
            else
            {
                draw_string(Globals.vocabs[42], new Vector2(640, 76), 2);
                draw_string(Globals.vocabs[43], new Vector2(640, 122), 2);
            }
        }
    }
}
