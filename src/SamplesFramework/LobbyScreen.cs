/*
 * Runs a lobby where up to four input slots connect, join, pick a favourite level and costumes,
 * and mark themselves ready. When every connected, joined slot is ready, a countdown starts a game
 * screen on a level drawn from the joined slots' favourites. HandleInput first toggles the overlay
 * mode (title_mode), then sends input either to per-slot lobby handling or, in weapon mode, to a
 * grid editor that adds or removes weapons from four crate lists, and finally advances the ready
 * timer. Update animates each character's hop and ticks the demo timer; Draw renders either the
 * character lineup with per-slot text or the weapon grid, then the overlay. Slot state lives in
 * Globals arrays, and a double-mode slot i also drives the second character stored at index i + 4.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace FarseerPhysics.SamplesFramework
{
    class LobbyScreen : GameScreen
    {
        /// <summary>
        /// Ticks of countdown once all joined slots are ready. The text shows timer / 60 + 1, so
        /// 180 shows 4, 179 to 120 show 3, and 59 down to 1 show 1.
        /// </summary>
        private const int ready_time = 180;
        /// <summary>
        /// The weapon grid is four columns of ten rows. A cursor position p sits in column p / 10
        /// and row p % 10.
        /// </summary>
        private const int max_weapons_per_column = 10;
        private const int max_weapons_per_page = 40;
        protected Texture2D _menu_front;
        protected Texture2D _pad;
        protected Texture2D _pad_dual;
        protected Texture2D _keyb;
        protected Texture2D _keyb_dual;

        /// <summary>
        /// True only while title_mode is 3, which F3 or RightShoulder toggles from mode 0.
        /// </summary>
        private bool weapon_mode { get { return title_mode == 3; } }

        protected Entity[] _chars;
        protected Entity[] _costumes;
        protected Animation_Controller_Plugin[] _ani;
        private int _weapon_cursor_pos;
        /// <summary>
        /// Index of the highlighted weapon within the drawn page; also used directly as the index
        /// into WeaponData.allWeapons_sorted when A toggles a weapon.
        /// </summary>
        private int weapon_cursor_pos
        {
            get 
            {
                return _weapon_cursor_pos; 
            }
            set
            {
                _weapon_cursor_pos = value;
                // The cursor wraps across one page of 40 weapon slots: -1 becomes 39, -5 becomes
                // 35 and 45 becomes 5.
                if (_weapon_cursor_pos <= -1)
                    _weapon_cursor_pos += max_weapons_per_page;
                else if (_weapon_cursor_pos >= max_weapons_per_page)
                    _weapon_cursor_pos -= max_weapons_per_page;
            }
        }
        private int _crate_cursor_pos;
        /// <summary>
        /// Selects one of the four crate lists (0 to 3). Callers only step by one, so only -1 and 4
        /// need handling: stepping past either edge wraps the crate and moves the weapon cursor one
        /// column of ten the same way.
        /// </summary>
        private int crate_cursor_pos
        {
            get { return _crate_cursor_pos; }
            set
            {
                _crate_cursor_pos = value;
                // Example: weapon 13 at crate 0, then left, gives weapon 3 at crate 3. Weapon 5 at
                // crate 0, then left, gives -5, which the weapon setter wraps to 35.
                if (_crate_cursor_pos == -1)
                {
                    weapon_cursor_pos -= max_weapons_per_column;
                    _crate_cursor_pos = 3;
                }
                else
                    if (crate_cursor_pos == 4)
                    {
                        weapon_cursor_pos += max_weapons_per_column;
                        _crate_cursor_pos = 0;
                    }
            }
        }

        /// <summary>
        /// Highlighted option row per slot: 0 is the favourite level, 1 the first costume, 2 the
        /// second costume (shown only in double mode).
        /// </summary>
        protected int[] cursor_pos = new int[4];
        /// <summary>
        /// Number of option rows per slot. Handle_PlayerInput keeps it at 2, or at 3 while that
        /// slot's double mode is on.
        /// </summary>
        protected int[] max_options = new int[] { 2, 2, 2, 2 };
        /// <summary>
        /// Per-slot anchor. LoadContent fills it with pixel positions divided by 16. Text and icons
        /// are drawn at pos4 * 16, while character entities take pos4 directly.
        /// </summary>
        private Vector2[] pos4 = new Vector2[4];
        /// <summary>
        /// Loaded in field initializers, so Globals.Content must already be usable when a
        /// LobbyScreen is constructed, before LoadContent runs.
        /// </summary>
        private Texture2D[] controls_back = new Texture2D[] { 
            Globals.Content.Load<Texture2D>("Graphics\\HUD\\Tutorial_01"),
            Globals.Content.Load<Texture2D>("Graphics\\HUD\\Tutorial_02"),
            Globals.Content.Load<Texture2D>("Graphics\\HUD\\Tutorial_03")};

        /// <summary>
        /// Keyboard counterparts of controls_back, used by Draw_controls_keyb in title_mode 2.
        /// </summary>
        private Texture2D[] controls_back_W = new Texture2D[]{
            Globals.Content.Load<Texture2D>("Graphics\\HUD\\Tutorial_PC_01"),
            Globals.Content.Load<Texture2D>("Graphics\\HUD\\Tutorial_PC_02"),
            Globals.Content.Load<Texture2D>("Graphics\\HUD\\Tutorial_PC_03")};
        
        private Texture2D credits_tip_kb = Globals.Content.Load<Texture2D>("Graphics\\HUD\\Credits_PC");
        private Texture2D controls_tip_kb = Globals.Content.Load<Texture2D>("Graphics\\HUD\\Controls_PC");
        private Texture2D credits_tip = Globals.Content.Load<Texture2D>("Graphics\\HUD\\Credits");
        private Texture2D controls_tip = Globals.Content.Load<Texture2D>("Graphics\\HUD\\Controls");
        private Vector2 control_start = new Vector2(40f, 32f);
        /// <summary>
        /// Six text columns for the controls overlay. Even indexes get one set of three lines and
        /// odd indexes another; index / 2 picks which of the three background panels' colours the
        /// column shares.
        /// </summary>
        private Vector2[] column_start = new Vector2[] { 
            new Vector2(196f, 18f), 
            new Vector2(364f, 18f),
            new Vector2(600f, 18f),
            new Vector2(756f, 18f),
            new Vector2(984f, 18f),
            new Vector2(1152f,18f)};
        private Vector2 line_height = new Vector2(0f, 36f);
        private Vector2 credits_start = new Vector2(608f, 50f);
        private Vector2 line_height_credits = new Vector2(0f, 24f);
        /// <summary>
        /// semi_light lights a controls column; almost_visible dims it.
        /// </summary>
        private Color semi_light = new Color(210, 210, 210, 210);
        private Color almost_visible = new Color(64, 64, 64, 64);
        /// <summary>
        /// Recomputed on every Draw_controls or Draw_controls_keyb call, so the starting values
        /// only matter before the first such call.
        /// </summary>
        private Color[] column_colors = new Color[] { Color.White, Color.White, Color.White };
        /// <summary>
        /// Per-character hop offset, subtracted from the drawn Y position.
        /// </summary>
        private float[] salti;
        /// <summary>
        /// Per-character hop velocity: positive while rising, negative while falling, 0 when not
        /// hopping.
        /// </summary>
        private float[] dirsalto;
        /// <summary>
        /// Hop peak. With velSalto at 0.5 the offset climbs to 4.5 in nine updates, passes 4,
        /// reverses, and reaches -0.5 ten updates later, where Update resets it to 0.
        /// </summary>
        private float altezzaSalto = 4f;
        
        private float velSalto = .5f;
        /// <summary>
        /// -1 means not everyone is ready. Values from 180 down to 1 are the running countdown, and
        /// 0 triggers start_game on the next tick.
        /// </summary>
        private int timer = ready_time;
        /// <summary>
        /// Update calls left before Globals.is_demo is cleared. It counts 120 down to 0, clears the
        /// flag on that call, then stops at -1.
        /// </summary>
        private int demo_timer = 120;
        /// <summary>
        /// -1 shows credits, 0 the default tips, 1 gamepad controls, 2 keyboard controls, and 3 the
        /// weapon editor.
        /// </summary>
        private int title_mode = 0;
        private Color semitransparent_color = new Color(96, 96, 96, 96);
        /// <summary>
        /// Refreshed every HandleInput; chooses between the gamepad and keyboard versions of the
        /// bottom hint and tips.
        /// </summary>
        private bool gamepad_help = false;
        /// <summary>
        /// First weapon index drawn. It stays 0 in this class, so draw_weaponMode draws entries 0
        /// to 39 of allWeapons_sorted.
        /// </summary>
        private int start_id = 0;
        private int end_id { get { return start_id + max_weapons_per_page; } }

        public LobbyScreen()
        {
            // Screen fade in and out each take 0.7 seconds.
            TransitionOnTime = TimeSpan.FromSeconds(0.7);
            TransitionOffTime = TimeSpan.FromSeconds(0.7);
        }


        /// <summary>
        /// Crea l'animazione usata per disegnare l'omino
        /// </summary>
        protected Animation_Controller_Plugin CreaAnimazioneOmino()
        {
            // The order of the three clips sets their indexes 0, 1 and 2. Handle_PlayerInput
            // switches characters between 0 and 1 on join and leave, and skips starting a hop
            // while a character is on 2.
            AnimationData a = new AnimationData(30, 36, 12, 108, 3);
            AnimationData b = new AnimationData(30, 36, 12, 0, 3);
            AnimationData c = new AnimationData(30, 36, 12, 30, 36, 8, 1);

            a.name = "grigio";
            b.name = "fermo";
            c.name = "salto";
            return new Animation_Controller_Plugin(new AnimationData[] { a, b, c });
        }

        /// <summary>
        /// Builds a fresh entity for costume slot i from the texture numbered by
        /// Globals.costume_numbers[i], replacing the old entity. Frames are a third of the width
        /// and half the height. For example, a 90x72 texture gives 30x36 frames and an origin of
        /// (15, 17): centred horizontally, 19 pixels above the frame's bottom.
        /// </summary>
        protected void LoadCostumi(int i)
        {
            Texture2D txt = ScreenManager.Content.Load<Texture2D>(string.Format("Graphics\\Costumi\\{0}", Globals.costume_numbers[i]));
            int fw = txt.Width / 3;
            int fh = txt.Height / 2;
            Sprite2D spr = new Sprite2D(txt, new Vector2(fw / 2, fh - 19));
            _costumes[i] = new Entity(spr);
            _costumes[i].add_plugin(CreaAnimazioneCostume(_costumes[i].sprite.Texture.Bounds));
        }
        /// <summary>
        /// One clip whose frame size matches LoadCostumi's third-width, half-height split, so the
        /// clip lines up with the same sheet.
        /// </summary>
        protected Animation_Controller_Plugin CreaAnimazioneCostume(Rectangle texture_bounds)
        {
            AnimationData a = new AnimationData(
                (short)(texture_bounds.Width / 3),
                (short)(texture_bounds.Height / 2),
                (short)12,
                (short)0,
                (short)3);
            a.name = "fermo";
            return new Animation_Controller_Plugin(new AnimationData[] { a });
        }

        /// <summary>
        /// Allocates the per-player arrays before Load_Character_Contents, so that hook can fill
        /// them. WeaponData.init runs before any weapon input or drawing reads its lists.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            _pad = Globals.Content.Load<Texture2D>("Graphics\\HUD\\GamePad");
            _pad_dual = Globals.Content.Load<Texture2D>("Graphics\\HUD\\GamePad2");
            _keyb = Globals.Content.Load<Texture2D>("Graphics\\HUD\\Keyboard_W");
            _keyb_dual = Globals.Content.Load<Texture2D>("Graphics\\HUD\\Keyboard_2");

            Viewport vp = ScreenManager.GraphicsDevice.Viewport;

            // Slot i uses indexes i and i + 4 in these arrays, so Globals.max_players must be at
            // least 8 for four slots.
            _chars = new Entity[Globals.max_players];
            _costumes = new Entity[Globals.max_players];
            salti = new float[Globals.max_players];
            dirsalto = new float[Globals.max_players];
            _ani = new Animation_Controller_Plugin[Globals.max_players];
            Load_Character_Contents();
            WeaponData.init();

            
            // Crate sprites are stored globally and loaded only the first time, so later lobby
            // visits reuse them.
            if (Globals.crates == null)
            {
                Globals.crates = new Sprite2D[4];
                Globals.crates[0] = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\crate_1"), new Vector2(16, 22));
                Globals.crates[1] = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\crate_2"), new Vector2(16, 22));
                Globals.crates[2] = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\crate_3"), new Vector2(16, 22));
                Globals.crates[3] = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Characters\\crate_4"), new Vector2(16, 22));
            }

            // Example: slot 0 gets (178, 328) / 16 = (11.125, 20.5), and slot 3 gets (1102, 328) /
            // 16. Slots sit 308 text pixels apart.
            for (int i = 0; i < 4; i++)
                pos4[i] = (new Vector2(178f + 308f * i, 328f)) / 16f;

            // Stopping first makes track 0 start from its beginning. Any playback exception is
            // swallowed, so the lobby still loads without music.
            if (!Globals.mute && Globals.media_mode == MediaMode.Auto)
            {
                if (MediaPlayer.State == MediaState.Playing) MediaPlayer.Stop();
                try
                {
                    MediaPlayer.Play(Sounds.musics[0]);
                    MediaPlayer.IsRepeating = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Hook called from LoadContent after the per-player arrays exist. Update dereferences
        /// every _chars and _costumes entry up to max_players, and Draw_chars and HandleInput use
        /// _ani, so these must be filled before the first Update, HandleInput or Draw.
        /// </summary>
        protected virtual void Load_Character_Contents()
        { }

        /// <summary>
        /// Title toggles run first, so an F-key press switches modes before this tick's input
        /// routing is chosen. The ready timer advances every tick in either mode.
        /// </summary>
        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            Update_TitleMode(input);
            // Back from slot 0's input while slot 0 has not joined leaves the game entirely.
            if (input.IsNewButtonPress(Buttons.Back) && !Globals.joined[0]) MinerWarfareGame.ExitGame();

            if (!weapon_mode)
                Update_Lobby_State(input);
            else
                Handle_Weapon_Input(input);
            Update_Ready_Timer();
        }

        /// <summary>
        /// Steps the countdown state. Leaving the all-ready state drops a running countdown to -1.
        /// Entering it from -1 loads 180, which then counts down, and the tick after it reaches 0
        /// calls start_game.
        /// </summary>
        private void Update_Ready_Timer()
        {
            if (!all_ready)
            {
                if (timer > 0)
                    timer = -1;
            }
            else
                if (timer < 0)
                    timer = ready_time;
                else if (timer > 0)
                    timer--;
                else
                {
                    // The timer is reset and ready flags are replaced with four false values after
                    // the game screen is added, so returning to a lobby starts with nobody ready.
                    start_game();
                    timer = ready_time;
                    Globals.ready = new bool[4];
                }
        }

        private void Update_Lobby_State(InputHelper input)
        {
            for (int i = 0; i < 4; i++)
                Handle_PlayerInput(input, i);
        }

        private void Update_TitleMode(InputHelper input)
        {
            // Clears keyboard split mode and points input at slot 0 before the toggle checks.
            // Handle_PlayerInput later repoints it per slot.
            input.keyboard_split_mode = false;
            input.selected_index = 0;

            gamepad_help = (InputHelper.keyboard_index != 0);

            // Each key or button pair opens its own mode from 0, and pressing any of the four
            // while a mode is open returns to 0. For example, F1 during credits (-1) gives 0, not
            // 1.
            if (input.IsNewKeyPress(Keys.F1) || input.IsNewButtonPress(Buttons.LeftShoulder))
                if (title_mode == 0)
                    title_mode = 1;
                else title_mode = 0;
            else if (input.IsNewKeyPress(Keys.F2) || input.IsNewButtonPress(Buttons.LeftTrigger))
                if (title_mode == 0)
                    title_mode = 2;
                else title_mode = 0;
            else if (input.IsNewKeyPress(Keys.F3) || input.IsNewButtonPress(Buttons.RightShoulder))
                if (title_mode == 0)
                    title_mode = 3;
                else
                    title_mode = 0;
            else if (input.IsNewKeyPress(Keys.F4) || input.IsNewButtonPress(Buttons.RightTrigger))
                if (title_mode == 0)
                    title_mode = -1;
                else title_mode = 0;
        }

        /// <summary>
        /// Per-slot state machine. A disconnected slot is cleared; a connected slot that has not
        /// joined joins on Start; a joined slot that is not ready edits options, leaves or readies;
        /// a ready slot only un-readies. The else chain lets at most one of these edits happen per
        /// tick.
        /// </summary>
        private void Handle_PlayerInput(InputHelper input, int i)
        {
            input.selected_index = i;
            // Connection is refreshed from the pads every tick, so unplugging clears joined and
            // ready in the final branch.
            Globals.connected[i] = input.Connected_Pads[i];
            if (Globals.connected[i])
            {
                if (Globals.joined[i])
                {
                    if (Globals.ready[i])
                    {
                        if (input.IsNewButtonPress(Buttons.B) || input.IsNewButtonPress(Buttons.Back))
                            Globals.ready[i] = false;

                    }
                    else
                    {
                        if (input.IsNewButtonPress(Buttons.Y))
                        {
                            // Double mode adds the second-costume row, raising max_options from 2
                            // to 3.
                            Globals.double_mode[i] = !Globals.double_mode[i];
                            if (Globals.double_mode[i])
                                max_options[i] = 3;
                            else
                                max_options[i] = 2;
                        }
                        // B or Back before A takes precedence, so pressing both on one tick leaves
                        // rather than readies.
                        if (input.IsNewButtonPress(Buttons.B) || input.IsNewButtonPress(Buttons.Back))
                            Globals.joined[i] = false;
                        else
                            if (input.IsNewButtonPress(Buttons.A))
                            {
                                Globals.ready[i] = true;
                                if (_ani[i].current_ani_indx != 2)   //salto se non sto gia saltando
                                {
                                    // Both characters of the slot start hopping, including the
                                    // second one at i + 4, which is only drawn in double mode.
                                    dirsalto[i] = velSalto;
                                    dirsalto[i + 4] = velSalto;
                                }
                            }
                            else
                                if (input.IsNewButtonPress(Buttons.LeftThumbstickLeft))
                                {
                                    int num = cursor_pos[i];
                                    switch (num)
                                    {
                                        case 0:
                                            // Steps left through 0 to MAX_LEVELS, where 0 lets
                                            // decide_level choose randomly. With MAX_LEVELS 20: 0
                                            // becomes (0 + 20) % 21 = 20, and 5 becomes 25 % 21 =
                                            // 4.
                                            Globals.fav_level[i] = (Globals.fav_level[i] + MAX_LEVELS) % (MAX_LEVELS + 1);
                                            break;
                                        case 1:
                                            // Costume numbers wrap through 0 to 35; adding 36
                                            // keeps 0 - 1 from going negative, so 0 becomes 35.
                                            Globals.costume_numbers[i] = (Globals.costume_numbers[i] - 1 + 36) % 36;

                                            // LoadCostumi replaces the costume entity, and the
                                            // character is put back on clip 1.
                                            LoadCostumi(i);
                                            _ani[i].current_ani_indx = 1;
                                            break;
                                        case 2:
                                            Globals.costume_numbers[i + 4] = (Globals.costume_numbers[i + 4] - 1 + 36) % 36;
                                            LoadCostumi(i + 4);
                                            _ani[i + 4].current_ani_indx = 1;
                                            break;
                                    }
                                }
                                else
                                    if (input.IsNewButtonPress(Buttons.LeftThumbstickRight))
                                    {
                                        switch (cursor_pos[i])
                                        {
                                            case 0:
                                                // Stepping right from MAX_LEVELS wraps to 0: with
                                                // MAX_LEVELS 20, 20 becomes 21 % 21 = 0.
                                                Globals.fav_level[i] = (Globals.fav_level[i] + 1) % (MAX_LEVELS + 1);
                                                break;
                                            case 1:
                                                Globals.costume_numbers[i] = (Globals.costume_numbers[i] + 1) % 36;
                                                LoadCostumi(i);
                                                _ani[i].current_ani_indx = 1;

                                                break;
                                            case 2:
                                                Globals.costume_numbers[i + 4] = (Globals.costume_numbers[i + 4] + 1) % 36;
                                                LoadCostumi(i + 4);
                                                _ani[i + 4].current_ani_indx = 1;
                                                break;
                                        }
                                    }
                                    else
                                        if (input.IsNewButtonPress(Buttons.LeftThumbstickUp))
                                            cursor_pos[i] = (cursor_pos[i] + 1) % max_options[i];
                                        else
                                            if (input.IsNewButtonPress(Buttons.LeftThumbstickDown))
                                                cursor_pos[i] = (cursor_pos[i] - 1 + max_options[i]) % max_options[i];
                    }

                    // A joined slot whose character is still on clip 0 is moved to clip 1 for both
                    // characters. Costume entities have only one clip, so theirs stays at 0.
                    if (_ani[i].current_ani_indx == 0)
                    {
                        _ani[i].current_ani_indx = 1;
                        _ani[i + 4].current_ani_indx = 1;
                        _costumes[i].find_plugin<Animation_Controller_Plugin>().current_ani_indx = 0;
                        _costumes[i + 4].find_plugin<Animation_Controller_Plugin>().current_ani_indx = 0;
                    }
                }
                else
                {
                    if (input.IsNewButtonPress(Buttons.Start))
                        Globals.joined[i] = true;
                    // The reverse of the joined case: a slot that has not joined shows its
                    // characters on clip 0.
                    if (_ani[i].current_ani_indx == 1)
                    {
                        _ani[i].current_ani_indx = 0;
                        _ani[i + 4].current_ani_indx = 0;
                        _costumes[i].find_plugin<Animation_Controller_Plugin>().current_ani_indx = 0;
                        _costumes[i + 4].find_plugin<Animation_Controller_Plugin>().current_ani_indx = 0;
                    }
                }
            }
            else
            {
                Globals.joined[i] = false;
                Globals.ready[i] = false;
            }
        }

        /// <summary>
        /// Only slot 0's pad and the keyboard drive the editor. Up and down move one weapon with
        /// page wrap, left and right move across crates with column carry, and A or Start toggles
        /// the highlighted weapon in the selected crate's list.
        /// </summary>
        private void Handle_Weapon_Input(InputHelper input)
        {
            input.selected_index = 0;
            Globals.connected[0] = input.Connected_Pads[0];
            if (input.IsNewButtonPress(Buttons.LeftThumbstickUp) || input.IsNewButtonPress(Buttons.DPadUp) || input.IsNewKeyPress(Keys.Up))
            {
                weapon_cursor_pos--;
            }
            else if (input.IsNewButtonPress(Buttons.LeftThumbstickDown) || input.IsNewButtonPress(Buttons.DPadDown) || input.IsNewKeyPress(Keys.Down))
            {
                weapon_cursor_pos++;
            }
            else if (input.IsNewButtonPress(Buttons.LeftThumbstickLeft) || input.IsNewButtonPress(Buttons.DPadLeft) || input.IsNewKeyPress(Keys.Left))
            {
                crate_cursor_pos--;
            }
            else if (input.IsNewButtonPress(Buttons.LeftThumbstickRight) || input.IsNewButtonPress(Buttons.DPadRight) || input.IsNewKeyPress(Keys.Right))
            {
                crate_cursor_pos++;
            }
            else if (input.IsNewButtonPress(Buttons.A) || input.IsNewButtonPress(Buttons.Start))
            {
                // The cursor can reach 39, so allWeapons_sorted must hold at least as many entries
                // as the page shows for this index to exist.
                WeaponData wd = WeaponData.allWeapons_sorted[weapon_cursor_pos];
                List<WeaponData> wps;
                // Crate index 3 and any other value both map to the fourth list.
                switch (crate_cursor_pos)
                {
                    case 0:
                        wps = WeaponData.level1Wps;
                        break;
                    case 1:
                        wps = WeaponData.level2Wps;
                        break;
                    case 2:
                        wps = WeaponData.level3Wps;
                        break;
                    case 3:
                    default:
                        wps = WeaponData.level4Wps;
                        break;
                }
                // Toggling keeps a weapon at most once in a list through this path: a second press
                // removes what the first added.
                if (wps.Contains(wd))
                {
                    wps.Remove(wd);
                }
                else
                {
                    wps.Add(wd);
                }
            }
            else if (input.IsNewKeyPress(Keys.F4))
                title_mode = 0;

        }

        /// <summary>
        /// Ticks the demo countdown, then, unless covered or in weapon mode, advances hop offsets
        /// and updates every character and costume entity.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            int r = Globals.Random.Next(2);

            if (demo_timer >= 0)
            {
                // Once is_demo is cleared, MAX_LEVELS rises from 2 to 20.
                if (demo_timer == 0)
                    Globals.is_demo = false;
                demo_timer--;
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (!coveredByOtherScreen && !weapon_mode)
            {
                for (int t = 0; t < Globals.max_players; t++)
                {
                    if (dirsalto[t] != 0)
                    {
                        salti[t] += dirsalto[t];
                        // Reverses at the peak and stops once the offset drops below zero,
                        // snapping it back to exactly 0.
                        if (dirsalto[t] > 0 && salti[t] > altezzaSalto)
                            dirsalto[t] = -dirsalto[t];
                        else if (dirsalto[t] < 0 && salti[t] < 0)
                        {
                            dirsalto[t] = 0;
                            salti[t] = 0;
                        }
                    }

                    _chars[t].Update();
                    _costumes[t].Update();
                }
            }
        }

        /// <summary>
        /// Marks slots 0 to 2 connected, joins slots 0 and 1, and readies slot 0.
        /// </summary>
        private static void Setup_Test_Connection()
        {

            Globals.connected[0] = true;
            Globals.connected[1] = true;
            Globals.connected[2] = true;

            Globals.joined[0] = true;
            Globals.joined[1] = true;
            Globals.ready[0] = true;
        }

        /// <summary>
        /// Allocates eight player entries and fills slots 0 to 3 with test players, listing their
        /// indexes in Globals.player_index.
        /// </summary>
        private static void Setup_Test_Players()
        {
            Globals.players = new Player[8];

            Globals.player_index = new List<int>();

            for (int i = 0; i < 4; i++)
            {
                Globals.players[i] = Player.make_test_player(i);
                Globals.player_index.Add(i);
            }
        }

        /// <summary>
        /// Picks the level before adding the game screen, then removes the lobby from the screen
        /// manager.
        /// </summary>
        private void start_game()
        {
            int num = decide_level();

            ScreenManager.AddScreen(new MyGameScreen(num));
            ExitScreen();
        }

        

        /// <summary>
        /// Joins all four slots without touching their connected or ready flags.
        /// </summary>
        private void Setup_test_4players()
        {
            Globals.joined[0] = true;
            Globals.joined[1] = true;
            Globals.joined[2] = true;
            Globals.joined[3] = true;
        }

        /// <summary>
        /// Collects each joined slot's favourite and picks one at random, where 0 means any level.
        /// For example, favourites [0, 7] give 7 half the time, and otherwise Random.Next(20) + 1,
        /// a level from 1 to 20 outside demo mode. With no joined slot, l stays 0 and a random
        /// level is chosen.
        /// </summary>
        private int decide_level()
        {
            int l = 0;
            List<int> possibili = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                if (Globals.joined[i])
                    possibili.Add(Globals.fav_level[i]);
            }

            if (possibili.Count > 0)
                l = possibili[Globals.Random.Next(possibili.Count)];
            if (l == 0)
                l = Globals.Random.Next(MAX_LEVELS) + 1;
            return l;
        }
        /// <summary>
        /// Upper bound for favourite levels and random picks: 2 while in demo mode, otherwise 20.
        /// </summary>
        private int MAX_LEVELS
        {
            get
            {
                if (Globals.is_demo)
                    return 2;
                return 20;
            }
        }
        public override void Draw(GameTime gameTime)
        {
            // One deferred batch draws in call order, so later calls land on top; PointClamp
            // samples textures without filtering.
            ScreenManager.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);

            ScreenManager.SpriteBatch.Draw(_menu_front, Vector2.Zero, Color.White);

            // The bottom hint switches with gamepad_help, which is set in Update_TitleMode.
            if (gamepad_help) draw_string(Globals.vocabs[75], new Vector2(640f, 702f), 1f);
            else draw_string(Globals.vocabs[44], new Vector2(640f, 702f), 1f);

            if (weapon_mode)
            {
                draw_weaponMode();
            }
            else
            {
                Vector2 pos;
                // All characters are drawn before any slot text, so the text sits over the
                // sprites. The out position is not used here.
                for (int i = 0; i < 4; i++)
                    Draw_chars(i, out pos);

                for (int i = 0; i < 4; i++)
                    DrawLobbyRoom(i);
            }


            DrawTitleBar();
            ScreenManager.SpriteBatch.End();
        }

        /// <summary>
        /// Writes a slot's status lines below its anchor at pos4 * 16 + 256, + 288 and + 320
        /// pixels. The keyboard's slot uses its own prompt strings and skips the connected check;
        /// other slots show a not-connected message first.
        /// </summary>
        private void DrawLobbyRoom(int i)
        {

            if (InputHelper.keyboard_index == i)
                if (!Globals.joined[i])
                {
                    draw_string(Globals.vocabs[45], pos4[i] * 16 + Vector2.UnitY * 256f, 1f);
                    draw_string(Globals.vocabs[46], pos4[i] * 16 + Vector2.UnitY * 288f, 1f);
                }
                else
                    if (!Globals.ready[i])
                    {
                        for (int c = 0; c < max_options[i]; c++)
                        {
                            string fs = (cursor_pos[i] == c) ? "< {0} >" : "{0}";
                            string s = "";
                            switch (c)
                            {
                                case 0:
                                    if (Globals.fav_level[i] > 0)
                                        s = Globals.vocabs[47] + Globals.fav_level[i];
                                    else
                                        s = Globals.vocabs[48];
                                    break;
                                case 1:
                                    s = "COSTUME 1: " + Globals.costume_numbers[i];
                                    break;
                                case 2:
                                    s = "COSTUME 2: " + Globals.costume_numbers[i + 4];
                                    break;
                            }

                            // Option rows stack upward 24 pixels apart: row 0 at +256, row 1 at
                            // +232, row 2 at +208. The highlighted row is wrapped as "< text >".
                            draw_string(string.Format(fs, s), pos4[i] * 16 + Vector2.UnitY * (256 - 24 * c), 1f);
                        }
                        draw_string(Globals.vocabs[49], pos4[i] * 16 + Vector2.UnitY * 288f, 1f);
                        draw_string(Globals.double_mode[i] ? Globals.vocabs[50] : Globals.vocabs[51], pos4[i] * 16 + Vector2.UnitY * 320f, 1f);
                    }
                    else
                    {
                        // timer is above 0 only during the countdown, which shows whole seconds
                        // left. Otherwise a ready slot shows its waiting text.
                        if (timer > 0)
                        {
                            draw_string(Globals.vocabs[52], pos4[i] * 16 + Vector2.UnitY * 256f, 1f);
                            draw_string((timer / 60 + 1).ToString() + " " + Globals.vocabs[53], pos4[i] * 16 + Vector2.UnitY * 288, 1f);
                        }
                        else
                        {
                            draw_string(Globals.vocabs[54], pos4[i] * 16 + Vector2.UnitY * 256f, 1f);
                            draw_string(Globals.vocabs[55], pos4[i] * 16 + Vector2.UnitY * 288, 1f);
                            draw_string(Globals.vocabs[56], pos4[i] * 16 + Vector2.UnitY * 320, 1f);
                        }
                    }
            else
            {
                // A slot that is not connected only shows how to connect, whatever its joined or
                // ready flags say.
                if (!Globals.connected[i])
                {
                    draw_string(Globals.vocabs[57], pos4[i] * 16 + Vector2.UnitY * 256f, 1f);
                    draw_string(Globals.vocabs[58], pos4[i] * 16 + Vector2.UnitY * 288f, 1f);
                }
                else
                    if (!Globals.joined[i])
                    {
                        draw_string(Globals.vocabs[59], pos4[i] * 16 + Vector2.UnitY * 256f, 1f);
                        draw_string(Globals.vocabs[46], pos4[i] * 16 + Vector2.UnitY * 288f, 1f);
                    }
                    else
                        if (!Globals.ready[i])
                        {
                            for (int c = 0; c < max_options[i]; c++)
                            {
                                string fs = (cursor_pos[i] == c) ? "< {0} >" : "{0}";
                                string s = "";
                                switch (c)
                                {
                                    case 0:
                                        if (Globals.fav_level[i] > 0)
                                            s = Globals.vocabs[47] + Globals.fav_level[i];
                                        else
                                            s = Globals.vocabs[48];
                                        break;
                                    case 1:
                                        s = "COSTUME " + Globals.costume_numbers[i];
                                        break;
                                    case 2:
                                        s = "COSTUME " + Globals.costume_numbers[i + 4];
                                        break;
                                }

                                draw_string(string.Format(fs, s), pos4[i] * 16 + Vector2.UnitY * (256 - 24 * c), 1f);
                            }
                            draw_string(Globals.vocabs[60], pos4[i] * 16 + Vector2.UnitY * 288f, 1f);
                            draw_string(Globals.double_mode[i] ? Globals.vocabs[61] : Globals.vocabs[62], pos4[i] * 16 + Vector2.UnitY * 320f, 1f);
                        }
                        else
                        {
                            if (timer > 0)
                            {
                                draw_string(Globals.vocabs[52], pos4[i] * 16 + Vector2.UnitY * 256f, 1f);
                                draw_string((timer / 60 + 1).ToString() + Globals.vocabs[63] + " " + Globals.vocabs[53], pos4[i] * 16 + Vector2.UnitY * 288, 1f);
                            }
                            else
                            {
                                draw_string(Globals.vocabs[54], pos4[i] * 16 + Vector2.UnitY * 256f, 1f);
                                draw_string(Globals.vocabs[55], pos4[i] * 16 + Vector2.UnitY * 288, 1f);
                                draw_string(Globals.vocabs[56], pos4[i] * 16 + Vector2.UnitY * 320, 1f);
                            }
                        }
            }
        }

        /// <summary>
        /// Draws the overlay chosen by title_mode. In mode 0, the controls and credits tips sit at
        /// the top corners, followed by the subclass text hook.
        /// </summary>
        private void DrawTitleBar()
        {
            switch (title_mode)
            {
                case -1:
                    Draw_credits();
                    break;
                case 0:
                    if (gamepad_help)
                    {
                        Globals.SpriteBatch.Draw(controls_tip, control_start + new Vector2(16f, 16f), semi_light);
                        // The credits tip is right-aligned: x = 40 + 1280 - 20 - 64 - width - 16 =
                        // 1220 - width, so its right edge sits at 1220.
                        Globals.SpriteBatch.Draw(credits_tip, control_start + new Vector2(1280f - control_start.X / 2f - 64f - credits_tip.Width - 16f, 16f), semi_light);
                    }
                    else
                    {
                        Globals.SpriteBatch.Draw(controls_tip_kb, control_start + new Vector2(16f, 16f), semi_light);
                        Globals.SpriteBatch.Draw(credits_tip_kb, control_start + new Vector2(1280 - control_start.X / 2 - 64 - credits_tip.Width - 16, 16), semi_light);
                    }
                    Draw_Custom_Text();
                    break;
                case 1:
                    Draw_controls();
                    break;
                case 2:
                    Draw_controls_keyb();
                    break;
                case 3:
                    Draw_controls_weapons();
                    break;
            }
        }
        /// <summary>
        /// Help text for the weapon editor, with a green "&lt;    &gt;" marker drawn on the second
        /// line.
        /// </summary>
        private void Draw_controls_weapons()
        {
            Globals.SpriteBatch.DrawString(Globals.font, Globals.vocabs[76].ToUpper(), new Vector2(50f, 40), Color.White);
            Globals.SpriteBatch.DrawString(Globals.font, Globals.vocabs[77].ToUpper(), new Vector2(50f, 70), Color.White);
            Globals.SpriteBatch.DrawString(Globals.font, "<    >".ToUpper(), new Vector2(257f, 70), Color.Green);
            Globals.SpriteBatch.DrawString(Globals.font, Globals.vocabs[78].ToUpper(), new Vector2(50f, 95), Color.White);
            Globals.SpriteBatch.DrawString(Globals.font, Globals.vocabs[79].ToUpper(), new Vector2(50f, 115), Color.White);
        }
        /// <summary>
        /// Lays out weapons in columns of ten. Each entry has its name, its icon 12 pixels lower,
        /// then four crate cells, lit with frame (0, 0) if the weapon is in that crate's list and
        /// otherwise drawn with frame (64, 0) plus a dark overlay. For example, weapon 13 sits in
        /// row 3 at y = 3 * 53 + 163 = 322, in column 1 at x = 40 + 310 = 350.
        /// </summary>
        private void draw_weaponMode()
        {
            Vector2 pos = new Vector2(40f, 160f);
            int curY = 0;
            int ySize = 53;
            int xSize = 300 + 10;
            int i = 0;
            foreach (WeaponData w in WeaponData.allWeapons_sorted)
            {
                if (i >= start_id && i < end_id)
                {
                    pos.Y = (i % max_weapons_per_column) * ySize + 160f + 003f;
                    Globals.SpriteBatch.DrawString(Globals.font, w.name.ToUpper(), pos, semi_light);
                    pos.Y += 12;
                    Sprite2D spr = new Sprite2D(Globals.Content.Load<Texture2D>("Graphics\\Weapon\\" + w.texFileName));
                    Globals.SpriteBatch.Draw(spr.Texture, new Vector2(pos.X, pos.Y + 5), new Rectangle(0, 0, 32, 32), Color.White);
                    for (int j = 0; j < 4; j++)
                    {
                        // The first crate sits 40 pixels right of the icon (max_weapons_per_page's
                        // value), the next three 60 apart. The subtraction after the loop removes
                        // that 220-pixel total.
                        pos.X += (j == 0) ? max_weapons_per_page : 60;
                        Sprite2D spr2 = Globals.crates[j];
                        if (WeaponData.level1Wps.Contains(w) && j == 0)
                            Globals.SpriteBatch.Draw(spr2.Texture, new Rectangle((int)pos.X, (int)pos.Y - 12, 48, 48), new Rectangle(0, 0, 32, 32), Color.White);
                        else if (WeaponData.level2Wps.Contains(w) && j == 1)
                            Globals.SpriteBatch.Draw(spr2.Texture, new Rectangle((int)pos.X, (int)pos.Y - 12, 48, 48), new Rectangle(0, 0, 32, 32), Color.White);
                        else if (WeaponData.level3Wps.Contains(w) && j == 2)
                            Globals.SpriteBatch.Draw(spr2.Texture, new Rectangle((int)pos.X, (int)pos.Y - 12, 48, 48), new Rectangle(0, 0, 32, 32), Color.White);
                        else if (WeaponData.level4Wps.Contains(w) && j == 3)
                            Globals.SpriteBatch.Draw(spr2.Texture, new Rectangle((int)pos.X, (int)pos.Y - 12, 48, 48), new Rectangle(0, 0, 32, 32), Color.White);
                        else
                        {
                            Globals.SpriteBatch.Draw(spr2.Texture, new Rectangle((int)pos.X, (int)pos.Y - 12, 48, 48), new Rectangle(64, 00, 32, 32), Color.White);
                            // The same frame is drawn a second time with a mostly opaque black
                            // tint, darkening crates the weapon is not in.
                            Globals.SpriteBatch.Draw(spr2.Texture, new Rectangle((int)pos.X, (int)pos.Y - 12, 48, 48), new Rectangle(64, 00, 32, 32), new Color(0, 0, 0, 200));

                        }
                    }
                    pos.X -= 40 + 60 * 3;
                    curY++;
                    // After ten drawn entries the layout moves to the next column 310 pixels right
                    // and restarts the row count.
                    if (curY == max_weapons_per_column)
                    {
                        pos.Y = 160;
                        pos.X += xSize;
                        curY = 0;
                    }
                }
                // The cursor marker sits at x = 72 + crate * 60 + column * 310 and y = 184 + row *
                // 53. For example, weapon 13 at crate 2 gives (502, 343).
                Vector2 position = new Vector2(72 + crate_cursor_pos * 60, 160f + 24f);
                position.X += ((int)(weapon_cursor_pos / max_weapons_per_column )) * xSize;
                position.Y += (weapon_cursor_pos % max_weapons_per_column) * ySize;
                Globals.SpriteBatch.DrawString(Globals.font, "<      >", position, Color.Green);
                i++;
            }
        }

        /// <summary>
        /// Four credit lines from (608, 50), 24 pixels apart.
        /// </summary>
        private void Draw_credits()
        {
            draw_string(Globals.vocabs[64], credits_start, 1f, semi_light);
            draw_string(Globals.vocabs[65], credits_start + line_height_credits, 1f, semi_light);
            draw_string(Globals.vocabs[66], credits_start + line_height_credits * 2, 1f, semi_light);
            draw_string(Globals.vocabs[67], credits_start + line_height_credits * 3, 1f, semi_light);
        }

        /// <summary>
        /// Dims control columns based on joined slots other than the keyboard's. Columns 1 and 2
        /// light up if any such slot is in double mode, and column 0 dims only when all of them
        /// are. For example, one double slot and one single slot light all three columns; no such
        /// slots light only column 0.
        /// </summary>
        private void Draw_controls()
        {

            bool double_mode = false;
            bool complete = true;
            for (int i = 0; i < 4; i++)
                if (Globals.joined[i] && InputHelper.keyboard_index != i)
                    if (Globals.double_mode[i])
                        double_mode = true;
                    else complete = false;
            complete &= double_mode;
            column_colors[0] = complete ? almost_visible : semi_light;
            column_colors[1] = double_mode ? semi_light : almost_visible;
            column_colors[2] = column_colors[1];
            // The three panels are placed side by side, each shifted right by the widths of the
            // ones before it.
            Globals.SpriteBatch.Draw(controls_back[0], control_start, column_colors[0]);
            Globals.SpriteBatch.Draw(controls_back[1], control_start + Vector2.UnitX * controls_back[0].Width, column_colors[1]);
            Globals.SpriteBatch.Draw(controls_back[2], control_start + Vector2.UnitX * (controls_back[0].Width + controls_back[1].Width), column_colors[2]);
            int which_column = 0;
            // Even indexes 0, 2, 4 map through index / 2 to panels 0, 1, 2. The second line
            // appears only in the first column.
            int[] indxs = { 0, 2, 4 };
            foreach (int indx in indxs)
            {
                which_column = indx / 2;
                draw_string(Globals.vocabs[68], control_start + column_start[indx], 1f, column_colors[which_column]);
                draw_string(indx == 0 ? Globals.vocabs[69] : "", control_start + column_start[indx] + line_height, 1f, column_colors[which_column]);
                draw_string(Globals.vocabs[70], control_start + column_start[indx] + line_height * 2, 1f, column_colors[which_column]);
            }
            indxs = new int[] { 1, 3, 5 };
            // Odd indexes 1, 3, 5 also map to panels 0, 1, 2 by index / 2, giving each panel a
            // second text column.
            foreach (int indx in indxs)
            {
                which_column = indx / 2;
                draw_string(Globals.vocabs[71], control_start + column_start[indx], 1f, column_colors[which_column]);
                draw_string(Globals.vocabs[72], control_start + column_start[indx] + line_height, 1f, column_colors[which_column]);
                draw_string(Globals.vocabs[73], control_start + column_start[indx] + line_height * 2, 1f, column_colors[which_column]);
            }
        }

        /// <summary>
        /// Keyboard version of Draw_controls: only the keyboard slot's double mode decides the
        /// dimming, so InputHelper.keyboard_index must be a valid slot index here.
        /// </summary>
        private void Draw_controls_keyb()
        {


            bool double_mode = false;
            bool complete = true;
            if (Globals.double_mode[InputHelper.keyboard_index])
                double_mode = true;
            else complete = false;
            complete &= double_mode;
            column_colors[0] = complete ? almost_visible : semi_light;
            column_colors[1] = double_mode ? semi_light : almost_visible;
            column_colors[2] = column_colors[1];
            Globals.SpriteBatch.Draw(controls_back_W[0], control_start, column_colors[0]);
            Globals.SpriteBatch.Draw(controls_back_W[1], control_start + Vector2.UnitX * controls_back[0].Width, column_colors[1]);
            Globals.SpriteBatch.Draw(controls_back_W[2], control_start + Vector2.UnitX * (controls_back[0].Width + controls_back[1].Width), column_colors[2]);
            int which_column = 0;
            int[] indxs = { 0, 2, 4 };
            foreach (int indx in indxs)
            {
                which_column = indx / 2;
                draw_string(Globals.vocabs[68], control_start + column_start[indx], 1f, column_colors[which_column]);
                draw_string(indx == 0 ? Globals.vocabs[69] : "", control_start + column_start[indx] + line_height, 1f, column_colors[which_column]);
                draw_string(Globals.vocabs[70], control_start + column_start[indx] + line_height * 2, 1f, column_colors[which_column]);
            }
            indxs = new int[] { 1, 3, 5 };
            foreach (int indx in indxs)
            {
                which_column = indx / 2;
                draw_string(Globals.vocabs[71], control_start + column_start[indx], 1f, column_colors[which_column]);
                draw_string(Globals.vocabs[72], control_start + column_start[indx] + line_height, 1f, column_colors[which_column]);
                draw_string(Globals.vocabs[73], control_start + column_start[indx] + line_height * 2, 1f, column_colors[which_column]);
            }

        }

        /// <summary>
        /// Positions and draws a slot's character and costume. In double mode it also draws the
        /// second pair from index i + 4. Connected slots sit 2 units raised; disconnected slots bob
        /// on a sine wave and are drawn semitransparent. The hop offset lifts only the drawn
        /// position.
        /// </summary>
        private void Draw_chars(int i, out Vector2 pos)
        {
            //i indice del joght
            if (Globals.double_mode[i])
            {
                _chars[i].scale = 3f;
                _chars[i + 4].scale = 3f;
                // 4.875 is 78 / 16, so the double-mode pair sits 78 text pixels to either side of
                // the slot anchor.
                pos = pos4[i] + 4.875f * Vector2.UnitX;
                if (Globals.connected[i])
                    pos.Y += -2f;
                else
                    pos.Y += (float)(_chars[i + 4].scale / 4f * (float)Math.Sin(2 * Math.PI * (pos.X / 80.0f - x_wave)));
                _chars[i + 4].position = pos - Vector2.UnitY * salti[i + 4];
                _chars[i + 4].color = Globals.connected[i] ? Color.White : semitransparent_color;
                _chars[i + 4].Draw();
                _costumes[i + 4].position = _chars[i + 4].position;
                _costumes[i + 4].scale = _chars[i + 4].scale;
                _costumes[i + 4].Draw();
                if (Globals.connected[i] && Globals.joined[i] && Globals.victories[i + 4] > 0)
                    draw_string(Globals.vocabs[74] + " " + Globals.victories[i + 4],
                        pos * 16 - Vector2.UnitY * (_chars[i].scale * 14 + 6.0f),
                        1f, Globals.colors[i + 4]);
            }
            else
            {
                _chars[i].scale = 8f;
                // In single mode the second character is hidden by a transparent colour, and its
                // costume is not drawn.
                _chars[i + 4].color = Color.Transparent;
            }
            pos = pos4[i] - (Globals.double_mode[i] ? Vector2.UnitX * (78) / 16 : Vector2.Zero);
            if (Globals.connected[i])
                pos.Y += -2f;
            else
                pos.Y += (float)(_chars[i].scale / 4f * (float)Math.Sin(2 * Math.PI * (pos.X / 80.0f - x_wave)));
            _chars[i].position = pos - Vector2.UnitY * salti[i];
            _costumes[i].position = _chars[i].position;

            _chars[i].color = Globals.connected[i] ? Color.White : semitransparent_color;
            _costumes[i].color = _chars[i].color;
            _chars[i].Draw();
            _costumes[i].scale = _chars[i].scale;
            _costumes[i].Draw();
            if (Globals.connected[i] && Globals.joined[i] && Globals.victories[i] > 0)
                draw_string(Globals.vocabs[74]+" " + Globals.victories[i],
                    pos * 16 - Vector2.UnitY * (_chars[i].scale * 14 + 6.0f),
                    1f, Globals.colors[i]);
            // After drawing, the stored position drops the hop offset, keeping the entity at its
            // resting spot between frames.
            _chars[i].position = pos;
            // Joined slots get an input icon below the anchor. Keyboard icons are drawn at scale 6
            // and pads at 8, at +168 pixels in single mode, and at +144 (keyboard) or +104 (pad)
            // in double mode.
            if (Globals.joined[i])
            {
                if (!Globals.double_mode[i])
                    if (InputHelper.keyboard_index == i)
                        Globals.SpriteBatch.Draw(_keyb,
                               pos4[i] * 16 + Vector2.UnitY * 168,
                                   null,
                                   Color.White, 0,
                                   Vector2.One * 16, 6,
                                   SpriteEffects.None,
                                   0.5f);
                    else

                        Globals.SpriteBatch.Draw(_pad,
                               pos4[i] * 16 + Vector2.UnitY * 168,
                                   null,
                                   Color.White, 0,
                                   Vector2.One * 16, 8,
                                   SpriteEffects.None,
                                   0.5f);
                else
                {
                    if (InputHelper.keyboard_index == i)
                        Globals.SpriteBatch.Draw(_keyb_dual,
                               pos4[i] * 16 + Vector2.UnitY * 144,
                                   null,
                                   Color.White, 0,
                                   Vector2.One * 16, 6,
                                   SpriteEffects.None,
                                   0.5f);
                    else
                        Globals.SpriteBatch.Draw(_pad_dual,
                               pos4[i] * 16 + Vector2.UnitY * 104,
                                   null,
                                   Color.White, 0,
                                   Vector2.One * 16, 8,
                                   SpriteEffects.None,
                                   0.5f);
                }
            }
        }

        /// <summary>
        /// Hook drawn only in title_mode 0, after the two tips.
        /// </summary>
        protected virtual void Draw_Custom_Text()
        {
        }
        /// <summary>
        /// True only when at least one slot is both connected and joined and every such slot is
        /// ready. For example, slots 0 and 1 joined with only 0 ready gives false, and nobody
        /// joined gives false.
        /// </summary>
        public bool all_ready
        {
            get
            {
                int ready = 0; int tot = 0;
                for (int i = 0; i < 4; i++)
                    if (Globals.connected[i] && Globals.joined[i])
                    {
                        if (Globals.ready[i])
                            ready++;
                        tot++;
                    }
                if (ready > 0)
                    return (ready == tot);
                return false;
            }


        }
    }
}
