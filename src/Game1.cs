using System;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Engine;

using Microsoft.Xna.Framework.Net;

namespace Mower
{
    /// <summary>
    /// Top-level game loop. gameMode selects what Update and Draw do each frame: intro or credits
    /// video, menus, the waits while a menu closes, or gameplay.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Every round spawns the player here, whatever the mode or machine.
        /// </summary>
        private static Vector3 PLAYER_SPAWN_POINT = new Vector3(0.00f, 5.00f, 0.00f);

        #region Global variables to the program
        /// <summary>
        /// Static so code elsewhere can post messages through SetMessage. ReviewMessage reads it
        /// once per gameplay frame and then clears it.
        /// </summary>
        static string message;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        GameMode gameMode = GameMode.PlayingIntro;
        /// <summary>
        /// Static so GetGamePlayMode can be read without a Game1 instance. It keeps its last value
        /// between rounds, so "Restart" replays the mode chosen last.
        /// </summary>
        static GamePlayMode gamePlayMode;
        Player player;
        Level lawn;
        TimeSpan timer=new TimeSpan();
        StorageDevice storageDevice;
        Effect textureOnlyEffect;
        Video ALNOVIAIntro, Credits;
        VideoPlayer videoPlayer;
        Texture2D videoTexture;
        #endregion

        /// <summary>
        /// The first new function of the game
        /// </summary>
        public Game1()
        {
            #region Game settings
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.IsFullScreen = true;
            Components.Add(new GamerServicesComponent(this));
            Components.Add(new Players(this));
            Components.Add(new ThumbstickClick(this));

            #endregion
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            #region Screen resolution
            // A 480-line display mode gets an 800x600 back buffer in place of the 1280x720 asked
            // for in the constructor.
            if( graphics.GraphicsDevice.DisplayMode.Height == 480 )
            {
                graphics.PreferredBackBufferWidth = 800;
                graphics.PreferredBackBufferHeight = 600;
                graphics.ApplyChanges();
            }

            // Image takes its screen size from the back buffer, so this must follow ApplyChanges
            // above.
            Image.SetScreenRes( graphics );
            Image.SetDefaultScreenRes( 1024, 768 );
            PointSprite.Initialize( graphics.GraphicsDevice, Content );
            #endregion
            
            #region Initialize the menus
            
            MenuManager.Intialize( graphics );
            
            lawn = new Level();
            #endregion

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load videos to the content
            ALNOVIAIntro = Content.Load<Video>("Videos\\ALNOVIA Intro");
            Credits = Content.Load<Video>("Videos\\Credits");
            videoPlayer = new VideoPlayer();

            // Create a new font
            Text.CreateFont( Content, graphics.GraphicsDevice, "Game Font" );
            Text.SetColor( Color.White );
            spriteBatch = new SpriteBatch( graphics.GraphicsDevice );
            
            // Pairs of collision groups the engine tests against each other.
            Engine.Engine.AddCollision(1, 2);
            Engine.Engine.AddCollision(1, 3);

            #region Player object initialized
            player = new Player(graphics, Content, PlayingMode.firstPerson);
            #endregion

            #region Texture only effect
            textureOnlyEffect = Content.Load<Effect>("Effects\\BasicEffect");
            #endregion

            #region Load level
            lawn.Load(graphics, Content);
            #endregion

            #region Music
            AudioEngine.CreateNewSong( Content, "Audio\\Music\\Mower Music", "Music" );
            AudioEngine.SetMusicVolume( 0.25f );
            AudioEngine.SetMasterVolume( 0.25f );
            #endregion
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
            HighScoresManager.Update();

            #region Load menu screens
            //Loading the game for the first time and setting access to the menus
            if (MenuManager.loaded == 0)
                MenuManager.loaded = 1;
            else if (MenuManager.loaded == 1)
            {
                MenuManager.Load(Content);
                videoPlayer.Play( ALNOVIAIntro );
            }
            #endregion

            #region Game has started?
            // Is game on when signing in/out?
            if (player.IsActive())
            {
                // Is player signed off?
                if (MenuManager.GetCurrentMenuName() != Menus.Start && !Players.GetPlayerFromIndex(Player.GetCurrentPlayerIndex()).isSignedIn)
                {
                    player.SetActive(false);
                    player.HideHud();
                    Level.ResetFinalScore();
                    Level.ResetTotalTime();
                    Player.SetSurvivalStatus(SurvivalStatus.DonePlaying);
                    // Go back to splash screen
                    if (gameMode == GameMode.Menu || gameMode == GameMode.WaitForGamePlay || gameMode == GameMode.WaitForUnpause)
                        MenuManager.BeginTransitionFull( Menus.Start );
                    else
                        MenuManager.BeginTransitionSlide( Menus.Start );
                    // Clear menu state
                    MenuManager.previousMenus.Clear();
                    gameMode = GameMode.Menu;
                }
            }
            #endregion

            #region Update intro/credits video
            if (gameMode == GameMode.PlayingIntro)
            {
                // The intro ends only when the video has stopped and the menus have finished
                // loading (loaded == 2). A short video cannot leave the player on an unloaded
                // menu.
                if (videoPlayer.State == MediaState.Stopped && MenuManager.loaded == 2)
                {
                    // The player is disposed here. Credits make a new one before playing.
                    videoPlayer.Dispose();
                    gameMode = GameMode.Menu;
                    // Start songs
                    AudioEngine.PlayMusic("Music");
                }
            }
            else if (gameMode == GameMode.PlayingCredits)
            {
                if (videoPlayer.State == MediaState.Stopped)
                {
                    videoPlayer.Dispose();
                    gameMode = GameMode.Menu;
                }
            }
            #endregion

            #region Update Game
            else if (gameMode == GameMode.GamePlay)
            {
                #region Update game and HUD and also check if game is Paused
                // An open Guide or an unplugged controller for the current player forces a pause.
                // The message is handled by ReviewMessage later in this same frame.
                if( Microsoft.Xna.Framework.GamerServices.Guide.IsVisible || !Players.GetPlayerFromIndex(Player.GetCurrentPlayerIndex()).controller.IsConnected )
                {
                    SetMessage("Pause");
                    player.HideHud();
                }

                // Only the player update depends on IsActive. The lawn, the engine entities and
                // the animations keep updating while the player is inactive.
                if(player.IsActive())
                player.Update(gameTime);
                lawn.Update(gameTime, player);
                UpdateGame();
                ReviewMessage();
                #endregion

                #region Updates all Objects
                Engine.Entity.Update();
                Engine.SkinnedAnimation.AnimMesh.Update(gameTime);
                
                #endregion

            }
            #endregion

            #region Update Menu
            else if (gameMode == GameMode.Menu || gameMode == GameMode.WaitForGamePlay || gameMode == GameMode.WaitForUnpause)
            {
                // Update transition of menu
                player.HideHud();
                MenuManager.Update();
                ReviewMenuMessage();
            }
            #endregion

            #region Adjust Game volume when menu goes transparent
            // These checks run after the menu update so that the frame in which the menu reports
            // Closed starts play at once. They also run after the gameplay branch, so a mode set
            // there is picked up in the same frame.
            if (gameMode == GameMode.WaitForGamePlay)
            {
                UpdateWaitingForGamePlay( gameTime );
            }

            if (gameMode == GameMode.WaitForUnpause)
            {
                UpdateWaitingForUnpause(gameTime);
            }
            #endregion

            AudioEngine.Update(gameTime);
            base.Update(gameTime);
        }

        /// <summary>
        /// This updates the game state and records any messages that come from the game state
        /// </summary>
        private void UpdateGame()
        {
            // Normal mode and the weed trimmer challenge share this path: one round, scored and
            // checked for a high score once the lawn is fully cut.
            if( gamePlayMode != GamePlayMode.Survival ) // Condition if game is in normal mode
            {
                // What happens when all grass has been cut?
                if (Level.GetCutGrassPercent() == 100)
                {
                    Level.CalculateFinalScore();
                    HighScoresManager.CheckHighScore();
                    MenuManager.PopulateHighScores();
                    gameMode = GameMode.Menu;
                    MenuManager.PopulateTallyScreen();
                    MenuManager.BeginTransitionSlide( Menus.Tally );
                    player.StopAllSounds();
                    player.HideHud();
                }
            }
            else // What happens in survival mode
            {
                // What happens when all grass has been cut?
                if( Level.GetCutGrassPercent() == 100 )
                {
                    Level.CalculateSurvivalFinalScore();
                    Level.SetNextRoundMinutes( Level.GetNextRoundMinutes() - 0.5f );
                    gameMode = GameMode.Menu;
                    MenuManager.PopulateSurvivalTallyScreen();
                    MenuManager.BeginTransitionSlide( Menus.SurvivalTally );
                    player.StopAllSounds();
                    player.HideHud();
                }
                // Check if the time is up (a round cleared in the same frame counts as won)
                else if( Level.GetCurrentTime().TotalSeconds <= 0 )
                {
                    Level.CalculateSurvivalFinalScore();
                    Player.SetSurvivalStatus(SurvivalStatus.DonePlaying);
                    HighScoresManager.CheckHighScore();
                    MenuManager.PopulateHighScores();
                    gameMode = GameMode.Menu;
                    MenuManager.PopulateSurvivalTallyScreen();
                    MenuManager.BeginTransitionSlide( Menus.SurvivalTally );
                    player.StopAllSounds();
                    player.HideHud();
                }

            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear( Color.White );

            if (gameMode == GameMode.PlayingIntro || gameMode == GameMode.PlayingCredits)
            {
                #region Draw videos
                // The texture from the last frame is kept once the video stops, so the final frame
                // stays on screen until the mode changes.
                if (videoPlayer.State != MediaState.Stopped)
                    videoTexture = videoPlayer.GetTexture();

                Rectangle screen = new Rectangle(GraphicsDevice.Viewport.X, GraphicsDevice.Viewport.Y,
                    GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

                if (videoTexture != null)
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(videoTexture, screen, Color.White);
                    spriteBatch.End();
                }
                #endregion
            }
            else
            {
                #region Render world, Draw game components and play state
                    // The world is drawn under the menus too, so it shows behind them while they
                    // fade out.
                    Engine.Engine.RenderWorld(graphics, Color.White, textureOnlyEffect);
                    Image.DrawAll(spriteBatch);

                    if (gameMode == GameMode.GamePlay)
                    {
                        player.Draw();
                    }
                    else if (gameMode == GameMode.Menu || gameMode == GameMode.WaitForGamePlay || gameMode == GameMode.WaitForUnpause)
                    {
                        MenuManager.Draw();
                    }
                    Engine.Engine.reset3DGraphics(graphics);
                #endregion
            }
            base.Draw(gameTime);
        }
        #region Review messages in the game
        /// <summary>
        /// This function acts on the menu messages that are configured in Game1 and in MenuManager
        /// </summary>
        private void ReviewMenuMessage()
        {
            string menuMessage = MenuManager.GetMessage();
            // An empty string means no message. Every message, including an unknown one, is
            // cleared at the end, so each is acted on once.
            if (menuMessage != "")
            {
                if (menuMessage == "Quit Game")
                    this.Exit();
                else if (menuMessage == "Normal")
                {
                    EnterWaitForGamePlayMode();
                    gamePlayMode = GamePlayMode.Normal;
                }
                else if( menuMessage == "Survival" )
                {
                    // The mode is set after WaitForGamePlay, but UpdateWaitingForGamePlay reads it
                    // only once the menu has closed, so the order does not matter.
                    EnterWaitForGamePlayMode();
                    gamePlayMode = GamePlayMode.Survival;
                }
                else if( menuMessage == "Weedeater Challenge" )
                {
                    EnterWaitForGamePlayMode();
                    gamePlayMode = GamePlayMode.WeedEaterChallenge;
                }
                else if (menuMessage == "Unpause")
                {
                    EnterWaitForUnpause();
                }
                else if (menuMessage == "Quit Level")
                {
                    // Only the player and survival state change here. The menu side is expected to
                    // handle where the game goes next.
                    player.SetActive(false);
                    Player.SetSurvivalStatus(SurvivalStatus.DonePlaying);
                }
                else if( menuMessage == "Restart" )
                {
                    EnterWaitForGamePlayMode();
                }
                else if (menuMessage == "Play Credits")
                {
                    gameMode = GameMode.PlayingCredits;
                    // A new player is needed because the one used for the intro or the last
                    // credits was disposed when that video stopped.
                    videoPlayer = new VideoPlayer();
                    videoPlayer.Play(Credits);
                }

                MenuManager.SetMessage( "" );
            }
        }

        /// <summary>
        /// Sets the game message
        /// </summary>
        /// <param name="message_"></param>
        public static void SetMessage( string message_ )
        {
            message = message_;
        }
        
        /// <summary>
        /// Reads and acts on the messages sent from the game state
        /// </summary>
        private void ReviewMessage()
        {
            if (message != "" )
            {
                if (message == "Pause")
                {
                    Level.PauseTimer();
                    // Rumble is stopped on all four pads because the paused player's index is not
                    // tracked here.
                    GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
                    GamePad.SetVibration(PlayerIndex.Two, 0.0f, 0.0f);
                    GamePad.SetVibration(PlayerIndex.Three, 0.0f, 0.0f);
                    GamePad.SetVibration(PlayerIndex.Four, 0.0f, 0.0f);
                    gameMode = GameMode.Menu;
                    MenuManager.BeginTransitionSlide( Menus.Pause );
                }

                message = "";
            }
        }
        #endregion
        #region Game Mode Changes
        /// <summary>
        /// Sets the game up for the latter states of the game
        /// </summary>
        private void EnterWaitForGamePlayMode()
        {
            gameMode = GameMode.WaitForGamePlay;
        }

        /// <summary>
        /// This function updates the game mode depending on the state of the game. It waits for the game to have started before
        /// setting this up.
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateWaitingForGamePlay( GameTime gameTime )
        {
            // Play starts only once the menu transition has fully closed, so the menu never covers
            // the first frames of a round.
            if( MenuManager.GetMenuStatus() == MenuSatus.Closed )
            {
                gameMode = GameMode.GamePlay;

                if( gamePlayMode == GamePlayMode.WeedEaterChallenge )
                {
                    // In trial mode the fourth Spawn argument is false, and everything else stays
                    // the same. The challenge spawns with the weed trimmer, and the other modes
                    // spawn with the mower.
                    if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                        player.Spawn(PLAYER_SPAWN_POINT, Machines.Weedeater, false, false, MenuManager.playerIndexClickedButton);
                    else
                        player.Spawn(PLAYER_SPAWN_POINT, Machines.Weedeater, false, true, MenuManager.playerIndexClickedButton);
                }
                else
                {
                    if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                        player.Spawn(PLAYER_SPAWN_POINT, Machines.Mower, true, false, MenuManager.playerIndexClickedButton);
                    else
                        player.Spawn(PLAYER_SPAWN_POINT, Machines.Mower, true, true,MenuManager.playerIndexClickedButton);
                }

                // This will cause the level to respawn level objects
                player.ShowHud();
                // The grass is reset on every start, which is what makes "Restart" and each
                // survival round a fresh lawn.
                lawn.SetGrass();
                Level.StartTimer( gameTime );
                if( gamePlayMode == GamePlayMode.Survival )
				{
					// Only survival tracks total time across rounds. Other modes are marked
					// DonePlaying, so survival state never carries into them.
					Level.SetTotalTime();
					Player.SetSurvivalStatus(SurvivalStatus.StillPlaying);
				}
				else
					Player.SetSurvivalStatus(SurvivalStatus.DonePlaying);
            }
        }

        /// <summary>
        /// Enters gameMode when game is unpaused
        /// </summary>
        private void EnterWaitForUnpause()
        {
            gameMode = GameMode.WaitForUnpause;
        }

        /// <summary>
        /// Updates gameMode when game is unpaused
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateWaitingForUnpause( GameTime gameTime )
        {
            // The round timer restarts only after the pause menu has closed, so the transition is
            // not counted against the player.
            if( MenuManager.GetMenuStatus() == MenuSatus.Closed )
            {
                gameMode = GameMode.GamePlay;
                player.ShowHud();
                Level.UnPauseTimer( gameTime );
            }
        }
        #endregion
        #region Get functions
        /// <summary>
        /// Returns the gamePlayMode global variable
        /// </summary>
        /// <returns></returns>
        public static GamePlayMode GetGamePlayMode()
        {
            return gamePlayMode;
        }
        #endregion
    }
}
