/*
 * Sets up and runs the game's host object. The constructor starts Steam, requests a 1280x720
 * multisampled window with a fixed time step, and registers a ScreenManager component and shared
 * Globals. Initialize lets the framework initialize components and call LoadContent, which
 * preloads the listed sound effects and textures into the content cache. It then fills the
 * remaining Globals and queues the background, start and logo screens. Each Update pumps Steam
 * callbacks ahead of the components, exiting shuts Steam down, and a static reference to the
 * instance lets other code close the game through ExitGame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;
using Microsoft.Xna.Framework.Input.Touch;
using GestureType = Microsoft.Xna.Framework.Input.Touch.GestureType;
using Microsoft.Xna.Framework.Media;

namespace FarseerPhysics.SamplesFramework
{
    public class MinerWarfareGame : Game
    {
        #region ad
        Texture2D ad;
        AppId_t appId;
        #endregion

        /// <summary>
        /// Kept in a field because Initialize later sets IsFullScreen on it and calls ApplyChanges
        /// once the device exists.
        /// </summary>
        public GraphicsDeviceManager _graphics;

        /// <summary>
        /// Set by the constructor. With more than one game built, ExitGame closes the last one
        /// built; before any is built, ExitGame throws NullReferenceException.
        /// </summary>
        static MinerWarfareGame Instance;
        public MinerWarfareGame()
        {
            #region ad
                        // Steam is started first so that SteamUtils can answer on the next line
                        // and so that RunCallbacks in Update works against an initialized API.
                        SteamAPI.Init();
                        appId = SteamUtils.GetAppID();
            #endregion

            Instance = this;
            Window.Title = "Miner Warfare";

            _graphics = new GraphicsDeviceManager(this);
            _graphics.PreferMultiSampling = true;  // Should we try for Anti Aliasing? 
            // Four samples: the 32 asked for by default are more than some GL drivers give, and
            // the device is then not created.
            _graphics.PreparingDeviceSettings += (sender, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;
            // These sizes are requests; the framework applies them when it creates the device.
            _graphics.PreferredBackBufferWidth = 1280; // Starting point for Screen Resolution
            _graphics.PreferredBackBufferHeight = 720;
            // Sets 16 display units per simulation unit; if a display unit is a pixel, the
            // 1280x720 buffer spans 1280/16 = 80 by 720/16 = 45 simulation units.
            ConvertUnits.SetDisplayUnitToSimUnitRatio(16f);
            // Update then runs at TargetElapsedTime intervals, 1/60 second by default, and may run
            // several times before one Draw when frames fall behind.
            IsFixedTimeStep = true;  // Dont go nutzzooooo!!!

            // Windowed by default; Initialize may switch to full screen.
            _graphics.IsFullScreen = false;
            Content.RootDirectory = "Content";
            // Created and added to Components here so that base.Initialize in Initialize finds it
            // and initializes it along with the game.
            ScreenManager = new ScreenManager(this);
            Components.Add(ScreenManager);

            Globals.vocabs = new Vocabs();
            // Temporary: Initialize replaces this with the ScreenManager's content manager.
            Globals.Content = Content;
            // If the media player is already playing when the game is built, media_mode becomes
            // Manual; otherwise it keeps whatever value Globals holds.
            if (MediaPlayer.State == MediaState.Playing) { Globals.media_mode = MediaMode.Manual; }
        }

        /// <summary>
        /// Each Load result is discarded. ContentManager keeps the loaded asset under its name, so
        /// a later Load of the same path on this manager returns the cached object without reading
        /// the file again. A missing asset makes Load throw, which stops LoadContent.
        /// </summary>
        void Load_sound()
        {
            // Default Sheet
            Content.Load<SoundEffect>(@"Audio\SE\Applause");
            Content.Load<SoundEffect>(@"Audio\SE\CHEST");
            Content.Load<SoundEffect>(@"Audio\SE\CHIP");
            Content.Load<SoundEffect>(@"Audio\SE\COIN");
            Content.Load<SoundEffect>(@"Audio\SE\ESPLOSION_00");
            Content.Load<SoundEffect>(@"Audio\SE\ESPLOSION_01");
            Content.Load<SoundEffect>(@"Audio\SE\ESPLOSION_02");
            Content.Load<SoundEffect>(@"Audio\SE\FALLING");
            Content.Load<SoundEffect>(@"Audio\SE\Fire_01");
            Content.Load<SoundEffect>(@"Audio\SE\FOEHN");
            Content.Load<SoundEffect>(@"Audio\SE\GRENADE_01");
            Content.Load<SoundEffect>(@"Audio\SE\GRENADE_02");
            Content.Load<SoundEffect>(@"Audio\SE\GUN_01");
            Content.Load<SoundEffect>(@"Audio\SE\GUN_02");
            Content.Load<SoundEffect>(@"Audio\SE\GUN_03");
            Content.Load<SoundEffect>(@"Audio\SE\HURT");
            Content.Load<SoundEffect>(@"Audio\SE\LASER_1");
            Content.Load<SoundEffect>(@"Audio\SE\LASER_2");
            Content.Load<SoundEffect>(@"Audio\SE\LASER_3");
            Content.Load<SoundEffect>(@"Audio\SE\LASER_4");
            Content.Load<SoundEffect>(@"Audio\SE\LASER_5");
            Content.Load<SoundEffect>(@"Audio\SE\LASER_6");
            Content.Load<SoundEffect>(@"Audio\SE\MACHINEGUN_1");
            Content.Load<SoundEffect>(@"Audio\SE\MACHINEGUN_2");
            Content.Load<SoundEffect>(@"Audio\SE\MACHINEGUN_3");
            Content.Load<SoundEffect>(@"Audio\SE\MACHINEGUN_4");
            Content.Load<SoundEffect>(@"Audio\SE\MINEPICK");
            Content.Load<SoundEffect>(@"Audio\SE\PORTAL_1");
            Content.Load<SoundEffect>(@"Audio\SE\PORTAL_1_original");
            Content.Load<SoundEffect>(@"Audio\SE\PORTAL_2");
            Content.Load<SoundEffect>(@"Audio\SE\SHOTGUN_1");
            Content.Load<SoundEffect>(@"Audio\SE\SHOTGUN_2");
            Content.Load<SoundEffect>(@"Audio\SE\TIRO_01");

        }

        /// <summary>
        /// Preloads textures the same way as Load_sound. Paths are relative to
        /// Content.RootDirectory and name the built asset without an extension.
        /// </summary>
        void load_graphics()
        {
            Content.Load<Texture2D>(@"Graphics\aim");
            Content.Load<Texture2D>(@"Graphics\atlas");
            Content.Load<Texture2D>(@"Graphics\Back x2");
            Content.Load<Texture2D>(@"Graphics\gold");
            Content.Load<Texture2D>(@"Graphics\gold_column");
            Content.Load<Texture2D>(@"Graphics\mono");
            Content.Load<Texture2D>(@"Graphics\Ammo\Boom - Banana");
            Content.Load<Texture2D>(@"Graphics\Ammo\Boom - Bomb");
            Content.Load<Texture2D>(@"Graphics\Ammo\Boom - Muco");
            Content.Load<Texture2D>(@"Graphics\Ammo\Boom - Nuke_1");
            Content.Load<Texture2D>(@"Graphics\Ammo\Boom - Shuriken");
            Content.Load<Texture2D>(@"Graphics\Ammo\Boom - TNT");
            Content.Load<Texture2D>(@"Graphics\Ammo\Bullet - 11x11 Purple");
            Content.Load<Texture2D>(@"Graphics\Ammo\Bullet - 11x11 Red"); 
            Content.Load<Texture2D>(@"Graphics\Ammo\Bullet - 4x4 Air");
            Content.Load<Texture2D>(@"Graphics\Ammo\Bullet - 6x6 Black");
            Content.Load<Texture2D>(@"Graphics\Ammo\Bullet - 6x6 Blue");
            Content.Load<Texture2D>(@"Graphics\Ammo\Bullet - 6x6 Red");
            Content.Load<Texture2D>(@"Graphics\Ammo\Bullet - 6x6 White");
            Content.Load<Texture2D>(@"Graphics\Ammo\Bullet - 6x6 Yellow");
            Content.Load<Texture2D>(@"Graphics\Ammo\bullet");
            Content.Load<Texture2D>(@"Graphics\Characters\crate_1");
            Content.Load<Texture2D>(@"Graphics\Characters\crate_2");
            Content.Load<Texture2D>(@"Graphics\Characters\crate_3");
            Content.Load<Texture2D>(@"Graphics\Characters\crate_4");
            Content.Load<Texture2D>(@"Graphics\Characters\dirt_explode");
            Content.Load<Texture2D>(@"Graphics\Characters\explosion");
            Content.Load<Texture2D>(@"Graphics\Characters\gore");
            Content.Load<Texture2D>(@"Graphics\Characters\JUMP");
            Content.Load<Texture2D>(@"Graphics\Characters\menu_char_1");
            Content.Load<Texture2D>(@"Graphics\Characters\menu_char_2");
            Content.Load<Texture2D>(@"Graphics\Characters\menu_char_3");
            Content.Load<Texture2D>(@"Graphics\Characters\menu_char_4");
            Content.Load<Texture2D>(@"Graphics\Characters\menu_char_5");
            Content.Load<Texture2D>(@"Graphics\Characters\menu_char_6");
            Content.Load<Texture2D>(@"Graphics\Characters\menu_char_7");
            Content.Load<Texture2D>(@"Graphics\Characters\menu_char_8");
            Content.Load<Texture2D>(@"Graphics\Characters\omino_1");
            Content.Load<Texture2D>(@"Graphics\Characters\omino_2");
            Content.Load<Texture2D>(@"Graphics\Characters\omino_3");
            Content.Load<Texture2D>(@"Graphics\Characters\omino_4");
            Content.Load<Texture2D>(@"Graphics\Characters\omino_5");
            Content.Load<Texture2D>(@"Graphics\Characters\omino_6");
            Content.Load<Texture2D>(@"Graphics\Characters\omino_7");
            Content.Load<Texture2D>(@"Graphics\Characters\omino_8");
            Content.Load<Texture2D>(@"Graphics\Characters\portal");
            Content.Load<Texture2D>(@"Graphics\Characters\portal_colors");
            Content.Load<Texture2D>(@"Graphics\Characters\soul");
            Content.Load<Texture2D>(@"Graphics\HUD\back");
            Content.Load<Texture2D>(@"Graphics\HUD\Chest - Back");
            Content.Load<Texture2D>(@"Graphics\HUD\Chest - Front");
            Content.Load<Texture2D>(@"Graphics\HUD\Controls");
            Content.Load<Texture2D>(@"Graphics\HUD\Credits");
            Content.Load<Texture2D>(@"Graphics\HUD\dollar");
            Content.Load<Texture2D>(@"Graphics\HUD\GamePad");
            Content.Load<Texture2D>(@"Graphics\HUD\GamePad2");
            Content.Load<Texture2D>(@"Graphics\HUD\hearts");
            Content.Load<Texture2D>(@"Graphics\HUD\menu");
            Content.Load<Texture2D>(@"Graphics\HUD\menu_front");
            Content.Load<Texture2D>(@"Graphics\HUD\Tutorial");
            Content.Load<Texture2D>(@"Graphics\HUD\Tutorial_01");
            Content.Load<Texture2D>(@"Graphics\HUD\Tutorial_02");
            Content.Load<Texture2D>(@"Graphics\HUD\Tutorial_03");
            Content.Load<Texture2D>(@"Graphics\Levels\legend");
            Content.Load<Texture2D>(@"Graphics\Levels\level_1");
            Content.Load<Texture2D>(@"Graphics\Levels\level_10");
            Content.Load<Texture2D>(@"Graphics\Levels\level_2");
            Content.Load<Texture2D>(@"Graphics\Levels\level_3");
            Content.Load<Texture2D>(@"Graphics\Levels\level_4");
            Content.Load<Texture2D>(@"Graphics\Levels\level_5");
            Content.Load<Texture2D>(@"Graphics\Levels\level_6");
            Content.Load<Texture2D>(@"Graphics\Levels\level_7");
            Content.Load<Texture2D>(@"Graphics\Levels\level_8");
            Content.Load<Texture2D>(@"Graphics\Levels\level_9");
            Content.Load<Texture2D>(@"Graphics\Weapon\Belt_Banana");
            Content.Load<Texture2D>(@"Graphics\Weapon\Belt_Bomb");
            Content.Load<Texture2D>(@"Graphics\Weapon\Belt_Caccola");
            Content.Load<Texture2D>(@"Graphics\Weapon\Belt_Nuke");
            Content.Load<Texture2D>(@"Graphics\Weapon\Belt_Shuriken");
            Content.Load<Texture2D>(@"Graphics\Weapon\Belt_TNT");
            Content.Load<Texture2D>(@"Graphics\Weapon\Gun - Face");
        }

        /// <summary>
        /// Assigned once in the constructor; Initialize reads its Content and SpriteBatch.
        /// </summary>
        public ScreenManager ScreenManager { get; set; }

        protected override void Initialize()
        {
            // Must come first: it initializes the registered components, including ScreenManager,
            // and calls LoadContent. The preloading and the manager's setup are therefore done
            // before the lines below use them.
            base.Initialize();
            // Only the exact string "1" switches to full screen. ApplyChanges is needed because
            // the device already exists by this point.
            if (Environment.GetEnvironmentVariable("SteamTenfoot") == "1")
            {
                _graphics.IsFullScreen = true;
                _graphics.ApplyChanges();
            }

            // Created once here and shared by all code that reads Globals.Random.
            Globals.Random = new Random();
            // Replaces the game's Content assigned in the constructor, so loads through Globals
            // use the ScreenManager's content manager from here on.
            Globals.Content = ScreenManager.Content;
            Globals.SpriteBatch = ScreenManager.SpriteBatch;
            // Loading the font here relies on ScreenManager.Content being ready after
            // base.Initialize.
            Globals.font = ScreenManager.Content.Load<SpriteFont>(@"Graphics\HUD\font");

            GameScreen gs1 = new StartScreen();

            // Screens are added in this order: background, start, then logo.
            ScreenManager.AddScreen(new BackgroundScreen());
            ScreenManager.AddScreen(gs1);

            // Make the logo screen display first
            ScreenManager.AddScreen(new LogoScreen(TimeSpan.FromSeconds(3)));
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // Both preload passes run inside base.Initialize, before Initialize builds any screen.
            Load_sound();
            load_graphics();
            // Ad
            ad = Content.Load<Texture2D>(@"Graphics\HUD\ad");
        }

        protected override void Update(GameTime gameTime)
        {
            // Dispatches pending Steamworks callbacks once per update, before base.Update updates
            // the components.
            SteamAPI.RunCallbacks();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Only delegates; base.Draw draws the registered drawable components.
            base.Draw(gameTime);
        }

        protected override void OnExiting(object sender, EventArgs args)
        {
            // Any exception from shutting Steam down is discarded so that base.OnExiting still
            // runs.
            try { SteamAPI.Shutdown(); }
            catch { }
            base.OnExiting(sender, args);
        }

        public static void ExitGame()
        {
            // Exit ends the loop started by Run in Program.Main, after which the using block there
            // disposes the game.
            Instance.Exit();
        }
    }
}
