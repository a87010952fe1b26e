using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// The state of the four pads, the keyboard and the mouse, this frame and the last. The
    /// keyboard and mouse are a player of their own, in the first slot with no pad.
    /// </summary>
    public class InputHelper
    {
        /// <summary>
        /// The slot the keyboard plays in: the first one with no pad connected, 4 when all four
        /// have pads.
        /// </summary>
        public static int keyboard_index;

        public int selected_index;
        public bool keyboard_split_mode;
        public Vector2 keyboard_player_pos;
        public bool[] Connected_Pads = new bool[4];

        public GamePadState[] GamePadStates = new GamePadState[4];
        private GamePadState[] _lastGamePadStates = new GamePadState[4];
        public KeyboardState KeyboardState;
        private KeyboardState _lastKeyboardState;
        public MouseState MouseState;

        public GamePadState GamePadState { get { return GamePadStates[selected_index]; } }

        public void Update()
        {
            _lastKeyboardState = KeyboardState;
            KeyboardState = Keyboard.GetState();
            MouseState = Mouse.GetState();

            keyboard_index = 4;
            for (int i = 3; i >= 0; i--)
            {
                _lastGamePadStates[i] = GamePadStates[i];
                GamePadStates[i] = GamePad.GetState(i);
                if (!GamePadStates[i].IsConnected)
                    keyboard_index = i;
            }
            for (int i = 0; i < 4; i++)
                Connected_Pads[i] = GamePadStates[i].IsConnected || i == keyboard_index;
        }

        public bool IsNewKeyPress(Keys key)
        {
            return KeyboardState.IsKeyDown(key) && _lastKeyboardState.IsKeyUp(key);
        }

        /// <summary>
        /// A button just pressed by the slot in selected_index. In the keyboard's slot the keys
        /// standing for the buttons answer instead.
        /// </summary>
        public bool IsNewButtonPress(Buttons button)
        {
            if (selected_index == keyboard_index)
            {
                switch (button)
                {
                    case Buttons.Start: return IsNewKeyPress(Keys.Enter);
                    case Buttons.A: return IsNewKeyPress(Keys.Space);
                    case Buttons.B: return IsNewKeyPress(Keys.Back);
                    case Buttons.Back: return IsNewKeyPress(Keys.Escape);
                    case Buttons.Y: return IsNewKeyPress(Keys.Tab);
                    case Buttons.LeftThumbstickLeft: return IsNewKeyPress(Keys.Left);
                    case Buttons.LeftThumbstickRight: return IsNewKeyPress(Keys.Right);
                    case Buttons.LeftThumbstickUp: return IsNewKeyPress(Keys.Up);
                    case Buttons.LeftThumbstickDown: return IsNewKeyPress(Keys.Down);
                }
                return false;
            }
            return GamePadStates[selected_index].IsButtonDown(button) && _lastGamePadStates[selected_index].IsButtonUp(button);
        }

        /// <summary>
        /// Keeps the mouse pointer inside the window.
        /// </summary>
        public static void Fix_Mouse()
        {
            MouseState m = Mouse.GetState();
            int x = MathHelper.Clamp(m.X, 0, Globals.w * 16 - 1);
            int y = MathHelper.Clamp(m.Y, 0, Globals.h * 16 - 1);
            if (x != m.X || y != m.Y)
                Mouse.SetPosition(x, y);
        }
    }
}
