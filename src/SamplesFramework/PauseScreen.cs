/*
 * A popup that pauses the round screen as soon as it is built and reads only the slot that opened
 * it, pointing selected_index at that slot each frame. Up or down moves a two-entry cursor. B or
 * Back resumes the round. A or Start also resumes on the first entry; on the second it closes the
 * round and adds a new StartScreen. Close unpauses before exiting.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// A popup over the round that stops it; only the slot that opened it controls it: resume,
    /// or quit the round to the start screen.
    /// </summary>
    class PauseScreen : GameScreen
    {
        private int _index;
        private MyGameScreen _screen;
        private int _cursor;

        public PauseScreen(int index, MyGameScreen screen)
        {
            IsPopup = true;
            _index = index;
            _screen = screen;
            _screen.pause();
        }

        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            input.selected_index = _index;
            // With only two entries, up and down both flip the cursor between 0 and 1.
            if (input.IsNewButtonPress(Buttons.LeftThumbstickUp) || input.IsNewButtonPress(Buttons.LeftThumbstickDown))
                _cursor = 1 - _cursor;
            else if (input.IsNewButtonPress(Buttons.B) || input.IsNewButtonPress(Buttons.Back))
                Close();
            else if (input.IsNewButtonPress(Buttons.A) || input.IsNewButtonPress(Buttons.Start))
            {
                // The round is unpaused first, even when it is about to exit.
                Close();
                if (_cursor == 1)
                {
                    _screen.ExitScreen();
                    ScreenManager.AddScreen(new StartScreen());
                }
            }
        }

        private void Close()
        {
            _screen.unpause();
            ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(Globals.mono.Texture, new Rectangle(0, 0, 1280, 720), new Color(0, 0, 0, 160));
            // vocabs[0] is the title, drawn in the opener's colour; vocabs[1] and vocabs[2] are
            // the entries, 48 px apart, with the chosen one in angle brackets.
            draw_string(Globals.vocabs[0], new Vector2(640, 260), 3, Globals.colors[_index]);
            for (int i = 0; i < 2; i++)
                draw_string(string.Format(_cursor == i ? "< {0} >" : "{0}", Globals.vocabs[1 + i]), new Vector2(640, 360 + 48 * i), 1.5f);
            ScreenManager.SpriteBatch.End();
        }
    }
}
