/*
 * Runs a single-screen arcade game as a state machine held in the static gameState. Update reads
 * gamepad, keyboard and touch input and advances timers for the current state, and Draw renders
 * that state. Initialize fixes a 1280x720 back buffer and seeds the high-score file before
 * base.Initialize runs LoadContent, which loads textures, hands them to the static managers and
 * reads the high scores. Menu input is accepted only once keyPressTimer passes 0.25 seconds, and
 * each accepted press resets it. Draw also changes state: it runs player collision while Playing
 * and sends a completed level 100 to GameOver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;

namespace Digger
{
    /// <summary>
    /// Public static fields are reachable from any class without a reference to this instance.
    /// gameState is written from Update, from Draw and from checkPlayerDeath, so a state change can
    /// land between one Update and the next.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Death animation drawn over the player on the game-over screen. digDie builds it from the
        /// die texture, and Update steps it only in GameOver while graveActive holds.
        /// </summary>
        static Sprite sDie;
        /// <summary>
        /// Help through Help3 form a chain of pages: A steps forward and B or Back steps back.
        /// LifeGone, WaveComplete and GameOver end on their own timers rather than on input.
        /// </summary>
        public enum GameStates { TitleScreen, Help, Help1,Help2, Help3,Settings, Pause, Playing, LifeGone,
                                  WaveComplete, GameOver };
        /// <summary>
        /// Starts at TitleScreen. Update moves it on input and timers, Draw moves WaveComplete to
        /// GameOver at level 100, and checkPlayerDeath moves Playing to LifeGone or GameOver.
        /// </summary>
        public static GameStates gameState =
            GameStates.TitleScreen;
        public enum FaceDirection { Left, Right, Up, Down };
        public static FaceDirection direction = FaceDirection.Right;
        public static FaceDirection prevDirection = FaceDirection.Right;
        
        

        /// <summary>
        /// Seconds spent in GameOver, compared against gameOverDelay. The return to the title sets
        /// it back to 0, so each game over waits for the full delay.
        /// </summary>
        float gameOverTimer = 0f;
        /// <summary>
        /// Seconds the GameOver screen stays up. Draw raises it to 20 when level 100 is completed,
        /// and the return to the title sets it back to 4.
        /// </summary>
        float gameOverDelay = 4f;

        /// <summary>
        /// Seconds spent in WaveComplete. Once it passes waveCompleteDelay the next wave starts and
        /// it returns to 0.
        /// </summary>
        float waveCompleteTimer = 0f;
        /// <summary>
        /// Seconds spent in LifeGone. Once it passes lifeCompleteDelay play resumes with a new life
        /// and it returns to 0.
        /// </summary>
        float lifeCompleteTimer = 0f;
        /// <summary>
        /// LifeGone lasts 2 seconds before StartNewLife runs.
        /// </summary>
        float lifeCompleteDelay = 2f;
        /// <summary>
        /// WaveComplete lasts 3 seconds before StartNewWave runs.
        /// </summary>
        float waveCompleteDelay = 3f;

        /// <summary>
        /// Input debounce shared by every menu state and by Playing. It grows by the frame time,
        /// and input is read only after it exceeds KeyPressCheckDelay. Only an accepted press
        /// resets it, so once past the delay it stays open until the next press is acted on. At 60
        /// frames per second each frame adds about 0.0167 s, so roughly 16 frames must pass after a
        /// reset before buttons count again.
        /// </summary>
        float keyPressTimer = 0.0f;
        /// <summary>
        /// The strict comparison against 0.25 seconds means a held button acts at most about four
        /// times a second.
        /// </summary>
        float KeyPressCheckDelay = 0.25f;

        /// <summary>
        /// Stops the death animation once it reaches its last frame, so the grave stays on frame 4
        /// instead of looping. The return to the title starts it again for the next game over.
        /// </summary>
        bool graveActive = true;

        /// <summary>
        /// Tile coordinates of the player's square. Every Playing frame past the keyPressTimer
        /// gate, Update passes them to TileMap.SetTileAtSquare with tile value 8, after the
        /// managers have updated.
        /// </summary>
        public static int playerSquareX = 0;
        public static int playerSquareY = 0;

        /// <summary>
        /// Start at 640x480, but Initialize replaces them with 1280x720. LoadContent then uses them
        /// for the camera, and Draw uses them for the title-screen source rectangle.
        /// </summary>
        public static int gWidth = 640;
        public static int gHeight = 480;

        public static int gMapWidth = 40;
        public static int gMapHeight = 22;

        /// <summary>
        /// LoadContent sets this to "Content/Levels/1.txt" through String.Format with the value 1.
        /// </summary>
        public static string levelPath = "";

        /// <summary>
        /// Text for the Settings screen. Draw rebuilds both strings from SoundManager.PlayMusic and
        /// PlaySound on every Settings frame, so they follow the toggles made in Update.
        /// </summary>
        public static string musicOnOff = "On";
        public static string soundOnOff = "On";

        /// <summary>
        /// Initialize sets scale, scaleW and scaleH to 1.
        /// </summary>
        public static float scale;
        public static float scaleW;
        public static float scaleH;
        public static Vector2 scaleVector;

        /// <summary>
        /// Index of the high-score row that DrawHighScore draws in yellow. The value -1 matches no
        /// row, and the return from GameOver sets it back to -1.
        /// </summary>
        public static int newHighScore = -1;
        public static readonly string HighScoresFilename = "highscores.xml";
        /// <summary>
        /// Loaded in LoadContent, then reloaded right after HighScore.SaveHighScore when GameOver
        /// ends, so the title screen draws the table as it was just saved.
        /// </summary>
        public static HighScore.HighScoreData hData;
        public static string playerName = "";
        /// <summary>
        /// Seconds since the last enemy spawn. It advances on every Playing frame, even while
        /// keyPressTimer holds the managers still. It resets only when an enemy is added. While the
        /// enemy count sits at EnemyManager.MaxActiveEnemies it keeps growing, so a new enemy
        /// appears on the first frame a slot frees up.
        /// </summary>
        public float LastSpawnCounter = 0.0f;
        /// <summary>
        /// With a free slot, an enemy is added on the first frame the counter passes 2.0 seconds.
        /// </summary>
        public float minSpawnTime = 2.0f;
        /// <summary>
        /// Initialize sets it true, and the Back/B quit path in Playing sets it false. While false,
        /// the GameOver screen skips both the death animation and the grave icon.
        /// </summary>
        public static bool ShowDieGameOver = true;
        /// <summary>
        /// Read at the start of every Update. Only the title screen uses it, where any touch starts
        /// a game.
        /// </summary>
        TouchCollection TouchState;
        public readonly List<GestureSample> Gestures = new List<GestureSample>();
        /// <summary>
        /// Gamepad chosen by PlayerName. WaveComplete passes it to Guide.ShowMarketplace in trial
        /// mode.
        /// </summary>
        public static PlayerIndex pIndex = PlayerIndex.One;
        public static bool SHighScore = true;
        

        Texture2D spriteSheet;
        Texture2D titleScreen;
        /// <summary>
        /// 1x1 textures that LoadContent fills with one solid colour: green for _boxTexture and red
        /// for the others.
        /// </summary>
        Texture2D _boxTexture;
        Texture2D _boxTexture2;
        Texture2D _boxUp;
        Texture2D _boxDown;
        Texture2D _boxRight;
        Texture2D _boxLeft;

        /// <summary>
        /// The single font used for every piece of text that Draw writes.
        /// </summary>
        SpriteFont pericles14;

        /// <summary>
        /// Single-frame sprite that digTrace cuts from the sprite sheet.
        /// </summary>
        static Sprite sTrace;
        
        Texture2D digger;
        Texture2D digdie;
        Texture2D diglife;
        Texture2D endlife;

        /// <summary>
        /// Button images drawn beside the menu text. btnShot also serves as the HUD marker shown
        /// while WeaponManager.CanFireWeapon is true.
        /// </summary>
        Texture2D btnA;
        Texture2D btnB;
        Texture2D btnBack;
        Texture2D btnX;
        Texture2D btnY;
        Texture2D btnShot;
        Texture2D btnPad;
        Texture2D btnLThumb;

        /// <summary>
        /// The GraphicsDeviceManager is created in the constructor so the graphics device exists by
        /// the time Initialize and LoadContent run. Content.Load paths resolve under the Content
        /// folder.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Sets the display to 1280x720 and creates the high-score file before base.Initialize,
        /// which is what runs LoadContent. LoadContent depends on both the screen size and the
        /// file.
        /// </summary>
        protected override void Initialize()
        {
            // With simulation off, Guide.IsTrialMode in WaveComplete reports the actual license
            // state rather than a simulated trial.
            Guide.SimulateTrialMode = false;

                // The boolean result is not read. The lines below set the back buffer to gWidth x
                // gHeight and apply it again either way, so 1280x720 is requested even when the
                // desktop mode is smaller.
                InitGraphicsMode(1280, 720, false);
                gWidth = 1280;
                gHeight = 720;
                scale = 1f;
                scaleW = 1f;
                scaleH = 1f;
            // Gamer services back Gamer.SignedInGamers in PlayerName and the Guide calls made
            // between waves.
            Components.Add(new GamerServicesComponent(this));
            ShowDieGameOver = true;
            this.graphics.PreferredBackBufferWidth = Game1.gWidth;
            this.graphics.PreferredBackBufferHeight = Game1.gHeight;
            this.graphics.ApplyChanges();
              // Must come before base.Initialize, because LoadContent reads the file this creates.
              InitHighScore();
            base.Initialize();
        }
        /// <summary>
        /// Builds sDie from the die texture as a horizontal strip of 32x32 frames. Frame 0 at x 0
        /// comes from the constructor, and frames 1 to 4 at x 32, 64, 96 and 128 come from the
        /// loop. Frame 4 is therefore the last, which is the frame GameOver checks to stop the
        /// animation.
        /// </summary>
        void digDie()
        {
            Vector2 starting = new Vector2(32, 32);
            sDie = new Sprite(starting, digdie,
            new Rectangle(0, 0, 32, 32),
            Vector2.Zero);
            for (int i = 1; i < 5; i++)
            {
                sDie.AddFrame(new Rectangle((i * 32),
                0, 32, 32));
            }
            // Lets the animation advance even though the sprite is created with zero velocity.
            sDie.AnimateWhenStopped = true;
        }
        /// <summary>
        /// Creates sTrace as one 32x32 frame taken from the sprite sheet at (0, 384), with no
        /// velocity.
        /// </summary>
        void digTrace()
        {

            Vector2 starting = new Vector2(32, 32);
            sTrace = new Sprite(starting, spriteSheet,
            new Rectangle(0, 384, 32, 32),
            Vector2.Zero);

        }
        
        /// <summary>
        /// Loads every texture and the font, builds the 1x1 colour textures, then initializes the
        /// static managers. The order matters in three ways. Textures must be loaded before the
        /// managers, digDie and digTrace receive them. SoundManager must be initialized before
        /// GameStartPlay at the end. The high-score file read here was created by InitHighScore
        /// during Initialize.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);


            // One sheet feeds the tile map, effects, weapons, goals, enemies and sTrace, each
            // through its own source rectangles.
            spriteSheet = Content.Load<Texture2D>(@"Textures\PigmanSpriteSheet");
            digger = Content.Load<Texture2D>(@"Textures\pig");
            
            digdie = Content.Load<Texture2D>(@"Textures\die");
            diglife = Content.Load<Texture2D>(@"Textures\Pig11");
            endlife = Content.Load<Texture2D>(@"Textures\velife");
            btnA = Content.Load<Texture2D>(@"Textures\xboxControllerButtonA");
            btnB = Content.Load<Texture2D>(@"Textures\xboxControllerButtonB");
            btnBack = Content.Load<Texture2D>(@"Textures\xboxControllerBack");
            btnX = Content.Load<Texture2D>(@"Textures\xboxControllerButtonX");
            btnY = Content.Load<Texture2D>(@"Textures\xboxControllerButtonY");
            btnShot = Content.Load<Texture2D>(@"Textures\xboxControllerRightTrigger");
            btnPad = Content.Load<Texture2D>(@"Textures\xboxControllerDPad");
            btnLThumb = Content.Load<Texture2D>(@"Textures\xboxControllerLeftThumbstick");
            titleScreen = Content.Load<Texture2D>(@"Textures\TitleScreenX");

            pericles14 = Content.Load<SpriteFont>(@"Fonts\Pericles");
            // levelPath becomes "Content/Levels/1.txt".
            levelPath = String.Format("Content/Levels/{0}.txt", 1);

            // Each texture is a single pixel set to a single colour with SetData.
            _boxTexture = new Texture2D(GraphicsDevice, 1, 1);
            _boxTexture.SetData(new[] { Color.Green });
            _boxTexture2 = new Texture2D(GraphicsDevice, 1, 1);
            _boxTexture2.SetData(new[] { Color.Red });

            _boxUp = new Texture2D(GraphicsDevice, 1, 1);
            _boxUp.SetData(new[] { Color.Red });

            _boxDown = new Texture2D(GraphicsDevice, 1, 1);
            _boxDown.SetData(new[] { Color.Red });

            _boxLeft = new Texture2D(GraphicsDevice, 1, 1);
            _boxLeft.SetData(new[] { Color.Red });

            _boxRight = new Texture2D(GraphicsDevice, 1, 1);
            _boxRight.SetData(new[] { Color.Red });


            // Set the screen boundaries
            Camera.WorldRectangle = new Rectangle(0, 0, gWidth, gHeight);
            // World rectangle and viewport both equal gWidth x gHeight, which is 1280x720 after
            // Initialize.
            Camera.ViewPortWidth = gWidth;
            Camera.ViewPortHeight = gHeight;

            // Initialized before any other manager; GameStartPlay below and the state changes in
            // Update call into it.
            SoundManager.Initialize(Content);

            // Initialize everything
            TileMap.Initialize(spriteSheet);
            // The player's first source frame is the 32x32 square at the texture origin, and its
            // start position is (32, 32).
            Player.Initialize(digger,
            new Rectangle(0, 0, 32, 32), 6,
            new Vector2(32f, 32f));

            EffectsManager.Initialize(spriteSheet,
            new Rectangle(0, 416, 2, 2),
            new Rectangle(0, 320, 32, 32),
            3);
            // WeaponManager receives only the shared sprite sheet, while the other managers also
            // take source rectangles within that sheet.
            WeaponManager.Texture = spriteSheet;

            GoalManager.Initialize(spriteSheet,
            new Rectangle(224, 352, 32, 32),
            new Rectangle(0, 352, 32, 32),
            1, 1);

            EnemyManager.Initialize(spriteSheet,
            new Rectangle(0, 256, 32, 32));

            // Both helpers need textures loaded above: digDie uses digdie and digTrace uses
            // spriteSheet.
            digDie();
            digTrace();
            // The file exists by now because InitHighScore ran during Initialize.
            hData = HighScore.LoadHighScores(HighScoresFilename);
            // Runs while the title screen is showing. GameOver calls it again on the way back to
            // the title, and Pause calls it on resume.
            SoundManager.GameStartPlay();

        }

        
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Runs from Draw each frame while the game is Playing. Every enemy touching the
        /// player's collision circle is handled:
        /// </summary>
        private void checkPlayerDeath()
        {
            // The loop does not stop after a hit, so each colliding enemy in the same frame runs
            // its own branch.
            foreach (Enemy e in EnemyManager.Enemies)
            {
                if (e.EnemyBase.IsCircleColliding(
                    Player.BaseSprite.WorldCenter,
                    Player.BaseSprite.CollisionRadius))
                {
                    // Enemies already marked Destroyed are skipped, so a bonus kill is scored once
                    // and a destroyed enemy no longer counts as a hit.
                    if (!e.Destroyed)
                    {
                        // While GameManager.bonus is set, touching an enemy scores
                        // GameManager.scoreType.enemy and destroys the enemy instead of costing a
                        // life.
                        if (GameManager.bonus)
                        {
                            GameManager.addScore(GameManager.scoreType.enemy);
                            e.Destroyed = true;
                        }
                        else
                        {
                            // Lives are not decremented here. With one life left the game ends at
                            // once; otherwise LifeGone waits two seconds and then calls
                            // GameManager.StartNewLife. For example, a hit at life 3 moves to
                            // LifeGone, while a hit at life 1 stops the game sound, plays the
                            // game-over sound and moves to GameOver with ShowDieGameOver left as
                            // it was.
                            if (GameManager.life == 1)
                            {
                                SoundManager.GameStopPlay();
                                SoundManager.GameOverPlay();
                                gameState = GameStates.GameOver;
                            }
                            else
                            {
                                SoundManager.PlayLose();
                                gameState = GameStates.LifeGone;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies a back-buffer size only when the adapter can show it, and returns whether it
        /// did. In windowed mode the size must fit inside the current desktop mode: 1280x720 passes
        /// on a 1920x1080 desktop and fails on 1024x768. Full screen needs an exact width and
        /// height match among the adapter's supported display modes. When it returns false, no
        /// graphics setting has been changed.
        /// </summary>
        private bool InitGraphicsMode(int iWidth, int iHeight, bool bFullScreen)
        {
            if (!bFullScreen)
            {
                int iMW = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
                int iMH = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
                if ((iWidth <= iMW) && (iHeight <= iMH))
                {
                    graphics.PreferredBackBufferWidth = iWidth;
                    graphics.PreferredBackBufferHeight = iHeight;
                    graphics.IsFullScreen = bFullScreen;
                    graphics.ApplyChanges();
                    return true; // We can handle this directly!
                }
            }
            else
            {
                // Check all relavent DisplayModes
                foreach (DisplayMode dm in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes)
                {
                    // The first supported mode with the same width and height is applied, and the
                    // search stops there.
                    if (dm.Width == iWidth && dm.Height == iHeight)
                    {
                        graphics.PreferredBackBufferWidth = iWidth;
                        graphics.PreferredBackBufferHeight = iHeight;
                        graphics.IsFullScreen = bFullScreen;
                        graphics.ApplyChanges();
                        return true; // We can handle this directly!
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Returns the name signed in on the gamepad that pressed A, and stores that pad in pIndex.
        /// The pads are checked One to Four and each match overwrites the last, so if pads Two and
        /// Four both hold A, Four wins. When the game was started with Space or a touch, no pad
        /// holds A and the index stays One. If no gamer is signed in on the chosen pad, the name
        /// stays "pigMan".
        /// </summary>
        private string PlayerName()
        {
            playerName = "pigMan";
            PlayerIndex index = PlayerIndex.One;
            if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed)
            {
                index = PlayerIndex.One;
            }

            if (GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed)
            {
                index = PlayerIndex.Two;
            }
            if (GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed)
            {
                index = PlayerIndex.Three;
            }
            if (GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
            {
                index = PlayerIndex.Four;
            }
            pIndex = index;

            // SignedInGamers yields null for a pad with nobody signed in, which leaves the default
            // name in place.
            SignedInGamer pGamer = Gamer.SignedInGamers[index];
            if (pGamer != null)
            {
                playerName = pGamer.Gamertag;
            }

            return playerName;
        }

        /// <summary>
        /// Runs once per frame before Draw, and each case handles input or timers for the current
        /// state only. In Playing, the enemy spawn block sits outside the keyPressTimer gate.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            TouchState = TouchPanel.GetState();

            switch (gameState)
            {
                case GameStates.TitleScreen:
                    float elapsedTitle = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    keyPressTimer += elapsedTitle;

                    // The checks below are not exclusive. A frame with A and X both pressed starts
                    // a new game and then switches to Settings. Space and touch can only start a
                    // game; exiting, settings and help need a gamepad.
                    if (keyPressTimer > KeyPressCheckDelay)
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed ||
                            Keyboard.GetState().IsKeyDown(Keys.Space) ||
                            TouchState.AnyTouch())
                        {
                            // PlayerName runs first so the HUD shows the name from the first
                            // Playing frame. Resetting keyPressTimer holds the Playing update
                            // still for its first 0.25 seconds, so the press that started the game
                            // cannot act in play.
                            playerName = PlayerName();
                            GameManager.StartNewGame();
                            gameState = GameStates.Playing;
                            keyPressTimer = 0f;
                        }

                        // Back, or B on any pad, closes the game from the title screen.
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed  ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed  ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed  ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed  ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                        {
                            Exit();
                        }
                        // X opens Settings and Y opens the first help page.
                        if (GamePad.GetState(PlayerIndex.One).Buttons.X == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.X == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.X == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.X == ButtonState.Pressed)
                        {
                            gameState = GameStates.Settings;
                            keyPressTimer = 0f;
                        }
                        if(GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Y == ButtonState.Pressed)
                        {
                            gameState = GameStates.Help;
                            keyPressTimer = 0f;
                        }

                    }
                    break;

                // Help through Help3 are stepped the same way: B or Back goes one page back, with
                // Help returning to the title, and A goes one page on, with Help3 returning to the
                // title. The B check runs first and does not block the A check in the same frame,
                // so pressing A and B together lands on the A target.
                case GameStates.Help:
                    float elapsedHelp = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    keyPressTimer += elapsedHelp;

                    if (keyPressTimer > KeyPressCheckDelay)
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                        {
                            gameState = GameStates.TitleScreen;
                            keyPressTimer = 0f;
                        }
                        if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
                        {
                            gameState = GameStates.Help1;
                            keyPressTimer = 0f;
                        }

                      
                    }
                    break;
                case GameStates.Help1:
                    float elapsedHelp1 = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    keyPressTimer += elapsedHelp1;

                    if (keyPressTimer > KeyPressCheckDelay)
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                        {
                            gameState = GameStates.Help;
                            keyPressTimer = 0f;
                        }
                        if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
                        {
                            gameState = GameStates.Help2;
                            keyPressTimer = 0f;
                        }

                        
                    }
                    break;
                case GameStates.Help2:
                    float elapsedHelp2 = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    keyPressTimer += elapsedHelp2;

                    if (keyPressTimer > KeyPressCheckDelay)
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                        {
                            gameState = GameStates.Help1;
                            keyPressTimer = 0f;
                        }
                        if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
                        {
                            gameState = GameStates.Help3;
                            keyPressTimer = 0f;
                        }
                      
                    }
                    break;
                case GameStates.Help3:
                    float elapsedHelp3 = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    keyPressTimer += elapsedHelp3;

                    if (keyPressTimer > KeyPressCheckDelay)
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                        {
                            gameState = GameStates.Help2;
                            keyPressTimer = 0f;
                        }
                        if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
                        {
                            gameState = GameStates.TitleScreen;
                            keyPressTimer = 0f;
                        }
                    }
                    break;
                // X toggles music and Y toggles sound through SoundManager. Resetting
                // keyPressTimer after a toggle means a held button flips the setting again about
                // every 0.25 seconds rather than on every frame.
                case GameStates.Settings:
                    float elapsedSettings = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    keyPressTimer += elapsedSettings;

                    if (keyPressTimer > KeyPressCheckDelay)
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.X == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.X == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.X == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.X == ButtonState.Pressed)
                        {
                            SoundManager.StartStopMusic();
                            keyPressTimer = 0f;
                        }
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Y == ButtonState.Pressed)
                        {
                            SoundManager.StartStopSound();
                            keyPressTimer = 0f;
                        }
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed )
                        {
                            gameState = GameStates.TitleScreen;
                            keyPressTimer = 0f;
                        }
                    }
                    break;

                // Only Y resumes play. Nothing else updates here, while Draw keeps drawing the
                // frozen scene with "Game Paused".
                case GameStates.Pause:
                    float elapsedPaused = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    keyPressTimer += elapsedPaused;

                    if (keyPressTimer > KeyPressCheckDelay)
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Y == ButtonState.Pressed  ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Y == ButtonState.Pressed)
                        {
                            gameState = GameStates.Playing;
                            // Resuming calls GameStartPlay, matching the GamePausePlay call made
                            // on pausing.
                            SoundManager.GameStartPlay();
                            keyPressTimer = 0f;
                            
                        }
                    }
                    break;


                case GameStates.Playing:

                    float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    keyPressTimer += elapsed;

                    // Entering Playing from the title or from Pause resets the timer to 0, so the
                    // managers stay still for the first 0.25 seconds. LifeGone and WaveComplete
                    // leave the timer as it was, so play resumes at once after them.
                    if (keyPressTimer > KeyPressCheckDelay)
                    {


                        // Player, weapons, enemies, effects and goals update in this order.
                        // ActiveGems is read after GoalManager.Update, so it includes changes made
                        // this frame.
                        Player.Update(gameTime);
                        WeaponManager.Update(gameTime);
                        EnemyManager.Update(gameTime);
                        EffectsManager.Update(gameTime);
                        GoalManager.Update(gameTime);

                        // Switching to WaveComplete does not end this frame: the tile write, the
                        // pause and quit checks and the spawn block below still run.
                        if (GoalManager.ActiveGems == 0)
                        {
                            gameState = GameStates.WaveComplete;
                        }
                        TileMap.SetTileAtSquare(playerSquareX, playerSquareY, 8);

                        ////////////////////////PAUSED/////////////////////////////

                        if (GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Y == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Y == ButtonState.Pressed)
                        {
                            // Pausing calls SoundManager.GamePausePlay and PlayStopBagFall before
                            // entering Pause.
                            gameState = GameStates.Pause;
                            SoundManager.GamePausePlay();
                            SoundManager.PlayStopBagFall();
                            keyPressTimer = 0f;
                        }

                        ///////////////////////GAME-OVER//////////////////////////
                      
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed ||
                            GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                        {
                            // Quitting ends the game as a game over without the death animation.
                            // The high score is still saved when the GameOver delay runs out.
                            ShowDieGameOver = false;
                            gameState = GameStates.GameOver;
                            keyPressTimer = 0f;
                        }

                    }
                    // Spawns at TileMap.StartEnemy once more than minSpawnTime has passed and the
                    // enemy count is below EnemyManager.MaxActiveEnemies. This block runs on every
                    // Playing frame, even within the first 0.25 seconds.
                    float elapsedSpawn = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    LastSpawnCounter += elapsedSpawn;
                    if (LastSpawnCounter > minSpawnTime)
                    {
                        if (EnemyManager.Enemies.Count < EnemyManager.MaxActiveEnemies)
                        {
                            EnemyManager.AddEnemy(TileMap.StartEnemy());
                            LastSpawnCounter = 0.0f;
                        }
                    }
                    break;

                case GameStates.LifeGone:
                    lifeCompleteTimer += (float)
                    gameTime.ElapsedGameTime.TotalSeconds;

                    // After 2 seconds the lose sound is stopped. StartNewLife runs before the
                    // state returns to Playing, so the next Playing update sees whatever it
                    // prepares.
                    if (lifeCompleteTimer > lifeCompleteDelay)
                    {
                        SoundManager.StopPlayLose();
                        GameManager.StartNewLife();
                        gameState = GameStates.Playing;
                        lifeCompleteTimer = 0f;
                    }

                    break;
                case GameStates.WaveComplete:
                    waveCompleteTimer += (float)
                    gameTime.ElapsedGameTime.TotalSeconds;
                    
                    if (waveCompleteTimer > waveCompleteDelay)
                    {
                        
                        // In trial mode the marketplace is shown between waves; the next wave
                        // starts in the same frame either way.
                        if (Guide.IsTrialMode)
                        {
                            Guide.ShowMarketplace(pIndex);
                        }
                        GameManager.StartNewWave();
                        gameState = GameStates.Playing;
                        waveCompleteTimer = 0f;
                        
                    }
                    break;

                case GameStates.GameOver:
                    if (ShowDieGameOver)
                    {
                        // The grave follows the player's last position. Once sDie reaches frame 4,
                        // graveActive turns false and updates stop, so that frame stays on screen
                        // until the game returns to the title.
                        sDie.WorldLocation = Player.BaseSprite.WorldLocation;
                        if (sDie.Frame == 4) graveActive = false;
                        if (graveActive) sDie.Update(gameTime);
                    }

                    gameOverTimer += (float)
                    gameTime.ElapsedGameTime.TotalSeconds;
                    
                    // After gameOverDelay (4 seconds, or 20 after level 100), the score is saved
                    // and the table reloaded, and the music switches back. Everything the
                    // game-over screen used is then reset for the next game: the timer, the delay,
                    // graveActive and sDie's frame.
                    if (gameOverTimer > gameOverDelay)
                    {
                        newHighScore = -1;
                        HighScore.SaveHighScore();
                        hData = HighScore.LoadHighScores(HighScoresFilename);
                        SoundManager.GameOverStopPlay();
                        SoundManager.GameStartPlay();
                        
                        gameState = GameStates.TitleScreen;
                        gameOverTimer = 0f;
                        gameOverDelay = 4f;
                        graveActive = true;
                        // Rewinding to frame 0 lets the next game over play the whole animation
                        // again.
                        sDie.Frame = 0;
                    }
                    break;
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the current state in one SpriteBatch pass. It also runs checkPlayerDeath while
        /// Playing and moves a completed level 100 to GameOver, so some state changes happen here
        /// rather than in Update.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();

            if (gameState == GameStates.TitleScreen)
            {
                // The source rectangle takes the top-left gWidth x gHeight region of the title
                // texture and draws it unscaled at the origin.
                spriteBatch.Draw(titleScreen, Vector2.Zero,
                new Rectangle(0, 0, gWidth, gHeight),
                    Color.White);

                DrawHighScore();

                // The four prompts match the title-screen buttons in Update: A plays, Y opens
                // help, X opens options and B quits.
                spriteBatch.Draw(btnA,
               new Rectangle(660, 160,  80, 80),
                   Color.White);
                spriteBatch.DrawString(pericles14, "Play game", new Vector2(740, 180),
                Color.White);
                spriteBatch.Draw(btnY,
                 new Rectangle(660, 260, 80, 80),
                     Color.White);
                spriteBatch.DrawString(pericles14, "How to play", new Vector2(740, 280),
                Color.White);
                spriteBatch.Draw(btnX,
                   new Rectangle(660, 360, 80, 80),
                       Color.White);
                spriteBatch.DrawString(pericles14, "Options", new Vector2(740, 380),
                Color.White);
                spriteBatch.Draw(btnB,
                new Rectangle(660, 460, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "Quit game", new Vector2(740, 480),
                Color.White);
            }
            if (gameState == GameStates.Settings)
            {
                // The On/Off strings are recomputed from SoundManager on every frame, so the value
                // shown tracks toggles made in Update.
                if (SoundManager.PlayMusic)
                {
                    musicOnOff = "On";
                }
                else
                {
                    musicOnOff = "Off";
                }
                if (SoundManager.PlaySound)
                {
                    soundOnOff = "On";
                }
                else
                {
                    soundOnOff = "Off";
                }
                spriteBatch.Draw(titleScreen, Vector2.Zero,
                new Rectangle(0, 0, gWidth, gHeight),
                    Color.White);

                spriteBatch.DrawString(pericles14, "Options", new Vector2(660, 80),
                Color.White);

                spriteBatch.Draw(btnB,
                new Rectangle(660, 110, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "Back", new Vector2(740, 125),
                Color.White);


                spriteBatch.Draw(btnY,
              new Rectangle(360, 260, 80, 80),
                  Color.White);
                spriteBatch.DrawString(pericles14, "Toggle sound on/off", new Vector2(440, 280),
                Color.White);
                spriteBatch.DrawString(pericles14, "Sound is " + soundOnOff, new Vector2(840, 280),
                Color.Yellow);

                spriteBatch.Draw(btnX,
                 new Rectangle(360, 360, 80, 80),
                     Color.White);
                spriteBatch.DrawString(pericles14, "Toggle music on/off", new Vector2(440, 380),
                Color.White);
                spriteBatch.DrawString(pericles14, "Music is " + musicOnOff, new Vector2(840, 380), 
                Color.Yellow);

                spriteBatch.DrawString(pericles14, "Contact - mailto:contact@gamestudio.example", new Vector2(440, 540),
                Color.White);
                spriteBatch.DrawString(pericles14, "Music by Tune Maker - http://www.tunemaker.example", new Vector2(440, 580),
                Color.White);
            }
            // Each help state draws one fixed page over the title background, with Back and Next
            // prompts at the same positions on every page.
            if (gameState == GameStates.Help)
            {
                spriteBatch.Draw(titleScreen, Vector2.Zero,
                new Rectangle(0, 0, gWidth, gHeight),
                    Color.White);

                spriteBatch.DrawString(pericles14, "How to Play", new Vector2(660, 80),
                Color.White);

                spriteBatch.Draw(btnB,
                new Rectangle(660, 110, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "Back", new Vector2(740, 125),
                Color.White);

                spriteBatch.Draw(btnA,
                 new Rectangle(880, 110, 80, 80),
                     Color.White);
                spriteBatch.DrawString(pericles14, "Next", new Vector2(960, 125),
                Color.White);

                // str is reassigned for each line of text. Lines within a paragraph sit 20 pixels
                // apart, and paragraphs are separated by 30.
                string str = "";

                str = "Your aim is to collect precious gold and emeralds buried deep in";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 200),
                Color.White);
                str = "subterranean levels of an old abandoned mine.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 220),
                Color.White);
                str = "With your pig runner, you tunnel out new shafts,";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 250),
                Color.White);
                str = "scoop up emeralds and race ahead while dodging falling bags ";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 270),
                Color.White);
                str = "of gold and avoiding wide-eyed Trolls hot on your trail.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 290),
                Color.White);
                str = "Valuable gold nuggets are stashed in bags throughout the mine. ";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 320),
                Color.White);
                str = "You can push the bags down open shafts to break them open and";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 340),
                Color.White);
                str = "expose the glimmering gold inside. This is your chance to scoop";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 360),
                Color.White);
                str = "up the riches before the Trolls beat you to it.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 380),
                Color.White);
                str = "To advance to a more challenging level with more Trolls and gems,";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 410),
                Color.White);
                str = "you must scoop up all the emeralds in the current level.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 430),
                Color.White);
            }
            if (gameState == GameStates.Help1)
            {
                spriteBatch.Draw(titleScreen, Vector2.Zero,
                new Rectangle(0, 0, gWidth, gHeight),
                    Color.White);

                spriteBatch.DrawString(pericles14, "Eliminating Trolls", new Vector2(660, 80),
                Color.White);

                spriteBatch.Draw(btnB,
                new Rectangle(660, 110, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "Back", new Vector2(740, 125),
                Color.White);

                spriteBatch.Draw(btnA,
                 new Rectangle(880, 110, 80, 80),
                     Color.White);
                spriteBatch.DrawString(pericles14, "Next", new Vector2(960, 125),
                Color.White);

                string str = "";

                str = "You'll need skill and quick wits to avoid and destroy the wide-eyed";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 200),
                Color.White);
                str = "Trolls chasing you through the open shafts. Trolls are very";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 220),
                Color.White);
                str = "delicate creatures. By pushing the heavy bags of gold down the long";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 240),
                Color.White);
                str = "shafts, the Trolls are crushed under the weight of the bursting bag.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 260),
                Color.White);
                str = "Don't forget to scoop up the gold when the bag breaks!";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 280),
                Color.White);
                str = "Another defense against Trolls is the bouncing fireballs on the ";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 300),
                Color.White);
                str = "head of your pig runner. But be careful not to waste your shot";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 320),
                Color.White);
                str = "since it takes time to regenerate another fireball.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 340),
                Color.White);
                str = "After all the Trolls have entered the abandoned mine, cherries";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 370),
                Color.White);
                str = "appear in the left corner. Scooping up the cherries starts a special";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 390),
                Color.White);
                str = "chase where you pursue the Trolls for bonus points. Although your";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 410),
                Color.White);
                str = "fireballs and falling bags still destroy the frightened creatures,";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 430),
                Color.White);
                str = "you only win bonus points by colliding with them.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 450),
                Color.White);
            }
            if (gameState == GameStates.Help2)
            {
                spriteBatch.Draw(titleScreen, Vector2.Zero,
                new Rectangle(0, 0, gWidth, gHeight),
                    Color.White);

                spriteBatch.DrawString(pericles14, "Play with Gamepad control", new Vector2(660, 80),
                Color.White);

                spriteBatch.Draw(btnB,
                new Rectangle(660, 110, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "Back", new Vector2(740, 125),
                Color.White);

                spriteBatch.Draw(btnA,
                 new Rectangle(880, 110, 80, 80),
                     Color.White);
                spriteBatch.DrawString(pericles14, "Next", new Vector2(960, 125),
                Color.White);

                // The prompts list the in-game controls: A starts, Y pauses and resumes, and B or
                // Back ends the game, alongside the trigger and stick images.
                spriteBatch.Draw(btnA,
                new Rectangle(160, 220, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "Start the game", new Vector2(440, 230),
                Color.White);

                spriteBatch.Draw(btnY,
                 new Rectangle(760, 220, 80, 80),
                     Color.White);
                spriteBatch.DrawString(pericles14, "Pause/Resume Game", new Vector2(840, 230),
                Color.White);


                spriteBatch.Draw(btnB,
                 new Rectangle(160, 320, 80, 80),
                     Color.White);
                spriteBatch.Draw(btnBack,
                new Rectangle(260, 320, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "End the game", new Vector2(440, 330),
                Color.White);

               
                spriteBatch.Draw(btnShot,
                new Rectangle(160, 420, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "bouncing fireball (shoot) (right trigger)", new Vector2(440, 430),
                Color.White);

                spriteBatch.Draw(btnPad,
                 new Rectangle(160, 520, 80, 80),
                     Color.White);
                spriteBatch.Draw(btnLThumb,
                new Rectangle(260, 520, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "maneuver your pig runner (left thumbstick)", new Vector2(440, 530),
                Color.White);
            }
            if (gameState == GameStates.Help3)
            {
                spriteBatch.Draw(titleScreen, Vector2.Zero,
                new Rectangle(0, 0, gWidth, gHeight),
                    Color.White);

                spriteBatch.DrawString(pericles14, "Scoring", new Vector2(660, 80),
                Color.White);

                spriteBatch.Draw(btnB,
                new Rectangle(660, 110, 80, 80),
                    Color.White);
                spriteBatch.DrawString(pericles14, "Back", new Vector2(740, 125),
                Color.White);

                spriteBatch.Draw(btnA,
                 new Rectangle(880, 110, 80, 80),
                     Color.White);
                spriteBatch.DrawString(pericles14, "Next", new Vector2(960, 125),
                Color.White);

                string str = "";

                str = "Your score depends on the amount of emeralds and gold you collect,";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 200),
                Color.White);
                str = "as well as the number of Trolls you destroy.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 220),
                Color.White);
                // The scoring table is fixed text in two columns, with labels at x 160 and values
                // at x 460.
                str = "Points";
                spriteBatch.DrawString(pericles14, str, new Vector2(460, 250),
                Color.White);
                str = "Trolls";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 270),
                Color.White);
                str = "   250";
                spriteBatch.DrawString(pericles14, str, new Vector2(460, 270),
                Color.White);
                str = "Emeralds";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 290),
                Color.White);
                str = "    25";
                spriteBatch.DrawString(pericles14, str, new Vector2(460, 290),
                Color.White);
                str = "Gold Nuggets";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 310),
                Color.White);
                str = "   500";
                spriteBatch.DrawString(pericles14, str, new Vector2(460, 310),
                Color.White);
                str = "Bonus points";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 350),
                Color.White);
                str = "8 Emeralds in a row";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 370),
                Color.White);
                str = "   250";
                spriteBatch.DrawString(pericles14, str, new Vector2(460, 370),
                Color.White);
                str = "Cherries";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 390),
                Color.White);
                str = "  1000";
                spriteBatch.DrawString(pericles14, str, new Vector2(460, 390),
                Color.White);
                str = "Collide with Troll";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 410),
                Color.White);
                str = "   200, 400, 800, 1600 ...";
                spriteBatch.DrawString(pericles14, str, new Vector2(460, 410),
                Color.White);
                str = "With every 20000 points, you earn an extra life.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 460),
                Color.White);
                str = "PigMan automatically records the top 5 high scores.";
                spriteBatch.DrawString(pericles14, str, new Vector2(160, 500),
                Color.White);
            }
            // The scene is drawn in every in-game state, not only Playing, so Pause, LifeGone,
            // WaveComplete and GameOver show the frozen field beneath their messages.
            if (gameState == GameStates.Playing || gameState == GameStates.Pause ||
                        gameState == GameStates.LifeGone ||
                        gameState == GameStates.WaveComplete || gameState == GameStates.GameOver)
            {
                // The order sets the layering: tiles at the back, then weapons, player, effects
                // and goals, with enemies on top, since later sprites in one batch are drawn over
                // earlier ones.
                TileMap.Draw(spriteBatch);
                WeaponManager.Draw(spriteBatch);
                Player.Draw(spriteBatch);
                EffectsManager.Draw(spriteBatch);
                GoalManager.Draw(spriteBatch);
                EnemyManager.Draw(spriteBatch);
                // Collision is checked only while Playing, so a paused, finished or lost game
                // stays as it is.
                if (gameState == GameStates.Playing) checkPlayerDeath();

                // One icon per life, at most six, placed 24 pixels apart from x 200. With 3 lives
                // the icons sit at x 200, 224 and 248; a seventh life is counted but not drawn.
                for (int i = 0; i < GameManager.life; i++)
                {
                    if(i < 6)spriteBatch.Draw(diglife,
                     new Rectangle((i * 24) + 200, 64, 24, 24),
                        Color.White);
                }

                // Level and score are read from GameManager on every frame, so the HUD needs no
                // update of its own.
                spriteBatch.DrawString(pericles14, "Level: " + GameManager.level,
                       new Vector2(360, 64), Color.White);
                spriteBatch.DrawString(pericles14, "Score: " + GameManager.Score.ToString(),
                   new Vector2(520, 64), Color.White);
                spriteBatch.DrawString(pericles14, "Player: " + playerName, 
                   new Vector2(200, 640), Color.White);
                spriteBatch.DrawString(pericles14, "           ",
                new Vector2(900, 64), Color.White);
                if (gameState == GameStates.Pause)
                {
                    spriteBatch.DrawString(pericles14, "Game Paused",
                        new Vector2(900, 64), Color.White);
                }
                // The remaining bonus time is cast to int, which truncates: 7.9 seconds displays
                // as 7.
                if (GameManager.bonus)
                    spriteBatch.DrawString(pericles14, "" +
                    (int)WeaponManager.bonusTimer,
                        new Vector2(1100, 64), Color.White);
                // The trigger icon appears only while WeaponManager reports a shot is ready.
                if (WeaponManager.CanFireWeapon)
                    spriteBatch.Draw(btnShot,
                    new Rectangle(1140, 64, 24, 24),
                        Color.White);
            }

            if (gameState == GameStates.WaveComplete)
            {
                spriteBatch.DrawString(pericles14,
                    "Completed level " + GameManager.level,
                    new Vector2(550, 352), Color.White);

                // After level 100 the game goes straight to GameOver instead of starting another
                // wave. Draw runs after Update, so WaveComplete's 3-second timer never expires
                // first.
                if (GameManager.level == 100)
                {

                    // The longer delay keeps the completion message up for 20 seconds before the
                    // return to the title.
                    gameOverDelay = 20;
                    gameState = GameStates.GameOver;

                }
            }

            if (gameState == GameStates.GameOver)
            {
                // The grave icon covers the first life slot at x 200.
                if (ShowDieGameOver) spriteBatch.Draw(endlife,
                    new Rectangle(200, 64, 24, 24),
                        Color.White);

                // These sound calls run on every frame the GameOver screen is drawn, not only once
                // on entry. At level 100 the completion text is shown instead, and only the game
                // sound is stopped.
                if (GameManager.level != 100)
                {
                    SoundManager.GameStopPlay();
                    SoundManager.GameOverPlay();
                    if (ShowDieGameOver) sDie.Draw(spriteBatch);
                    spriteBatch.DrawString(pericles14,
                    "G A M E  O V E R!",
                    new Vector2(550, 352), Color.White);

                }
                else
                {
                    SoundManager.GameStopPlay();
                    spriteBatch.DrawString(pericles14,
                        "G A M E  C O M P L E T E D!",
                        new Vector2(550, 352), Color.White);
                    spriteBatch.DrawString(pericles14,
                       "C O N G R A T U L A T I O N S !",
                       new Vector2(550, 402), Color.White);
                }
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
        /// <summary>
        /// Creates the high-score file only when the application's isolated storage lacks it,
        /// seeding five entries named "Player1" to "Player5", all at level 1, with scores 500, 400,
        /// 300, 200 and 100. The file is written straight away, so LoadContent can read it. The
        /// using declaration disposes the store when the method returns.
        /// </summary>
        void InitHighScore()
        {
            using IsolatedStorageFile storeForApp = IsolatedStorageFile.GetUserStoreForApplication();

            if (!storeForApp.FileExists(HighScoresFilename))
            {
                // create a brand new highscores object..
                HighScore.HighScoreData highScore = new HighScore.HighScoreData(5);

                // setup 5 positions..
                highScore.PlayerName[0] = "Player" + 1;
                highScore.Level[0] = 1;
                highScore.Score[0] = 500;

                highScore.PlayerName[1] = "Player" + 2;
                highScore.Level[1] = 1;
                highScore.Score[1] = 400;

                highScore.PlayerName[2] = "Player" + 3;
                highScore.Level[2] = 1;
                highScore.Score[2] = 300;

                highScore.PlayerName[3] = "Player" + 4;
                highScore.Level[3] = 1;
                highScore.Score[3] = 200;

                highScore.PlayerName[4] = "Player" + 5;
                highScore.Level[4] = 1;
                highScore.Score[4] = 100;

                // save immediatly..
                HighScore.SaveHighScores(highScore, HighScoresFilename);
            }
        }
         /// <summary>
         /// Draws the title-screen table. The headers appear only when the first entry has a name.
         /// Rows sit at y 300 + 20 * i, so row 2 is at 340, and the row matching newHighScore is
         /// yellow. Only scores above 500 are drawn, so the seeded table, whose best entry is 500,
         /// shows headers alone until a game scores more.
         /// </summary>
         void DrawHighScore()
        {
            int yOffset = 300;
            int headerYPos = 250;
            int yPos = 280;

            if (hData.PlayerName[0] != null)
            {
                spriteBatch.DrawString(pericles14, "High Score", new Vector2(100, headerYPos), Color.White);
                spriteBatch.DrawString(pericles14, "Player", new Vector2(100, yPos), Color.White);
                spriteBatch.DrawString(pericles14, "Level", new Vector2(250, yPos), Color.White);
                spriteBatch.DrawString(pericles14, "Score", new Vector2(400, yPos), Color.White);

                // The five slots match the size of the table that InitHighScore creates.
                for (int i = 0; i < 5; i++)
                {
                    if (hData.Score[i] > 500)
                    {
                        if (newHighScore == i)
                        {
                            spriteBatch.DrawString(pericles14, hData.PlayerName[i], new Vector2(100, yOffset + 20 * i), Color.Yellow);
                            spriteBatch.DrawString(pericles14, hData.Level[i].ToString(), new Vector2(250, yOffset + 20 * i), Color.Yellow);
                            spriteBatch.DrawString(pericles14, hData.Score[i].ToString(), new Vector2(400, yOffset + 20 * i), Color.Yellow);

                        }
                        else
                        {
                            spriteBatch.DrawString(pericles14, hData.PlayerName[i], new Vector2(100, yOffset + 20 * i), Color.White);
                            spriteBatch.DrawString(pericles14, hData.Level[i].ToString(), new Vector2(250, yOffset + 20 * i), Color.White);
                            spriteBatch.DrawString(pericles14, hData.Score[i].ToString(), new Vector2(400, yOffset + 20 * i), Color.White);
                        }
                    }
                }
            }
        }
    }
}
