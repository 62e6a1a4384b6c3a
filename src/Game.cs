using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Back buffer is 512x480, twice the 256x240 play field; the camera transform is expected
        /// to do the scaling.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        RenderTarget2D mainTarget;

        InputManager inputManager = new InputManager();

        //Managers
        IntroScreenManager introScreenManager;
        public MainMenu menu;
        AudioManager audioManager;
        KeySet keySet;
        public StageManager stageManager;
        public ScoreManager scoreManager;
        public EnemyManager enemyManager;
        public Player player;
        BulletManager bulletManager;

        //Sprites
        public Texture2D fontSheet;

        //Backgrounds
        public Background backGround;

        /// <summary>
        /// Starts at the intro, which hands over to the main menu when it ends.
        /// </summary>
        State currentState = State.intro;
        State newState = State.mainMenu;

        //Views
        public Camera2d cam = new Camera2d();
        public Camera2d interfaceCam = new Camera2d();

        public Game()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = 512;
            graphics.PreferredBackBufferHeight = 480;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Window.AllowUserResizing = false;
            // mainTarget is never assigned, so this sets the back buffer as target.
            GraphicsDevice.SetRenderTarget(mainTarget);
            // With a variable time step, speeds per frame follow the frame rate.
            this.IsFixedTimeStep = false;

            //Sprites

            //Manage Introscreen
            introScreenManager = new IntroScreenManager(Content.Load<Texture2D>("Images/introScreen"), Content.Load<Texture2D>("Images/blackBackGround"));

            //Manage Score
            scoreManager = new ScoreManager();
            scoreManager.font = Content.Load<SpriteFont>("editor");

            //Manage Background    
            backGround = new Background(Content.Load<Texture2D>("Images/backgroundSheet"));

            //Manage enemies 
            enemyManager = new EnemyManager(Content.Load<Texture2D>("Images/enemySprites"));
            
            //Manage stage
            stageManager = new StageManager(Content.Load<Texture2D>("Images/stageSign"));
            stageManager.font = Content.Load<SpriteFont>("editor");

            //Manage player
            player = new Player(Content.Load<Texture2D>("Images/chica"));

            //Manage bullets
            bulletManager = new BulletManager(Content.Load<Texture2D>("Images/playerBulletSheet"), Content.Load<Texture2D>("Images/enemyBulletSheet"));
            
            
            //Manage Sprites
            
            fontSheet = Content.Load<Texture2D>("Images/fontSheet");

            

            menu = new MainMenu(Content.Load<Texture2D>("Images/letters"),Content.Load<Texture2D>("Images/lettersWhite"), Content.Load<Texture2D>("Images/gameLogo"), Content.Load<Texture2D>("Images/menuBackground"));
            audioManager = new AudioManager(Content);

            // Textures load before base.Initialize, which calls LoadContent.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            base.LoadContent();
        }


        /// <summary>
        /// Turns the menu's request into the current state; asking to exit closes the game.
        /// </summary>
        public void manageStateChange(MainMenu mainMenu, AudioManager audioManager, Background map)
        {
            switch (currentState)
            {
                case State.intro:
                    currentState = newState;
                    break;
                case State.mainMenu:
                    currentState = newState;
                    if (newState == State.game)
                    {
                        
                    }
                    else if (newState == State.exit) this.Exit();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // This logic will close the Game when the Back button is pressed

            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            inputManager.update();
            keySet = inputManager.getKeySet();

            // The states are separate ifs, not else-ifs, so a state entered here also runs its
            // update in the same frame.
            if (currentState == State.intro)
            {
                newState = introScreenManager.update(gameTime, audioManager);
                if (newState != State.intro)
                {
                    currentState = newState;
                }
            }
            
            if (currentState == State.mainMenu)
            {
                newState = menu.update(keySet,audioManager,scoreManager,enemyManager,backGround);
                if (newState != State.mainMenu)
                    manageStateChange(menu, audioManager, backGround);
            }

            if (currentState == State.game)
            {
                newState = player.update(gameTime, keySet, backGround, enemyManager.enemyList, audioManager, bulletManager);
                // The player returns mainMenu on game over; screen 8 shows a new high score, 7 the
                // plain result, and every manager is reset for the next run.
                if (newState == State.mainMenu)//Gameover!
                {
                    currentState = newState;

                    if (scoreManager.checkNewHighScore())
                    {
                        scoreManager.insertHighScore();
                        menu.currentScreen = 8;
                    }
                    else
                    {
                        menu.currentScreen = 7;
                    }
                    player.resetState();
                    enemyManager.resetState();
                    stageManager.resetState();
                    bulletManager.resetState();
                }
                else
                {
                  
                    // Bullets update before enemies, so collisions with enemies use this frame's
                    // bullet positions.
                    bulletManager.update(gameTime, player, enemyManager.enemyList, audioManager, scoreManager, stageManager.time);
                    enemyManager.update(gameTime, player, cam, bulletManager.playerBulletList, bulletManager.enemyBulletList, audioManager, scoreManager, stageManager.time);
                    backGround.update(cam, player, stageManager, audioManager);
                    stageManager.update(gameTime, player, cam, bulletManager.enemyBulletList, enemyManager, audioManager, scoreManager);
                }

            }

  
            
            cam.update(player);
            audioManager.update();
            
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // BackToFront sorting lets layer depth order everything, so draw calls may come in any
            // order; PointClamp keeps pixel art sharp when scaled.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.PointClamp,
             DepthStencilState.Default, RasterizerState.CullNone, null, cam.get_transformation(graphics));

            if(currentState == State.intro) introScreenManager.draw(gameTime, spriteBatch);

            if (currentState == State.game)
            {
                
                
                backGround.draw(gameTime, spriteBatch);
                player.draw(gameTime, spriteBatch);
                bulletManager.draw(gameTime, spriteBatch);
                enemyManager.draw(gameTime, spriteBatch);
                scoreManager.draw(gameTime, spriteBatch);
                stageManager.draw(gameTime, spriteBatch);
            }

            if(currentState == State.mainMenu) menu.draw(gameTime, spriteBatch, scoreManager);
            

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
