using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Engine;

namespace Mower
{
    public enum Menus
    {
        /// <summary>
        /// The high score manager moves on from Start to Main, or to MainTrial in trial mode, once
        /// a storage device is picked.
        /// </summary>
        Start, //press start
        Main, //normal main menu
        MainTrial, //trial version of main menu
        NormalHighScores, //normal high scores
        SurvivalHighScores, //survival high scores
        WChallengeHighScores, //weedeater challenge highscores
        /// <summary>
        /// The after-game tables pair with the three plain tables in the same order.
        /// </summary>
        AfterGameNormalHighScores, //same three afterwards
        AfterGameSurvivalHighScores,
        AfterGameWChallengeHighScores,
        Options, //options
        GameType, //normal, option to change for weedeater challenge
        GameTypeTrial, //trial game type menu
        Pause, //pause menu
        Tally, //normal tally menu
        SurvivalTally, //survival tally menu
        AfterGame, //displayed after a normal game is complete
        Credits,
        DebugCategoryMenu,
        DebugGeneral,
        DebugTimer,
        DebugMower
    }

    //enum used for direction while changing menus
    public enum MenuTransitionStatus
    {
        /// <summary>
        /// Fall and Slide are in-progress states. The Done values mark which kind of transition
        /// just ended.
        /// </summary>
        Fall,
        Slide,
        DoneFall,
        DoneSlide,
        DoneFull
    }

    /// <summary>
    /// Tracks a menu's state as it moves in, sits in place, or stays closed.
    /// </summary>
    public enum MenuSatus
    {
        TransitionFall, //menu falling into place
        TransitionSlide, //coming from the left and sliding into place
        TransitionFull, //coming straight from green screen
        InUse, //closed and stationary
        Closed //closed but can expand
    }

    //enum to give vibration amounts for menus
    public enum VibrationAmount
    {
        /// <summary>
        /// How strongly the controller vibrates for a menu action.
        /// </summary>
        None,
        Normal,
        High
    }

	/// <summary>
	/// Operates all the code for the "pages" or "screens" of the game
	/// </summary>
	public static class MenuManager
	{
		#region Global Variables

		/// <summary>
		/// Camera
		/// </summary>
		private static Camera cam;
		private const float CAMERA_HEIGHT = 4.5f;
		private const float CAMERA_DISTANCE = 22f;
		private const float CAMERA_ROTATION_SPEED = 0.3f;
		private const float CAMERA_PITCH_ROTATION = -10;
		/// <summary>
		/// The arm used to center the camera on
		/// </summary>
		private static Entity centerPoint;
		
		/// <summary>
		/// The entire list of menus that the game contains
		/// </summary>
		private static List<Menu> AllMenus = new List<Menu>();
		/// <summary>
		/// The name of the current menu
		/// </summary>
		private static Menus currentMenuName = Menus.Start;
		/// <summary>
		/// The reference to the current menu
		/// </summary>
		private static Menu currentMenu;
		/// <summary>
		/// The reference to the older menu
		/// </summary>
		private static Menu oldMenu;
		/// <summary>
		/// The current index to the selected button
		/// </summary>
		private static int currentButton = 0;
		/// <summary>
		/// The current status of the menu system
		/// </summary>
		private static MenuSatus menuStatus = MenuSatus.InUse;
		/// <summary>
		/// The current status of the menu transitions
		/// </summary>
		private static MenuTransitionStatus transitionStatus = MenuTransitionStatus.Fall;
		/// <summary>
		/// The edge to hold the pause menu buttons on
		/// </summary>
		public const int LEFT_EDGE_OF_BUTTONS = 100;
		/// <summary>
		/// The spacing between each button
		/// </summary>
		public const int BUTTON_SPACING = 100;
		/// <summary>
		/// The top edge of the buttons
		/// </summary>
		public const int TOP_EDGE_OF_BUTTONS = 150;
		/// <summary>
		/// The speed the button falls during a transition
		/// </summary>
		public const float TRANSITION_FALL_SPEED = 12f;
		/// <summary>
		/// The speed the button slides during a transition
		/// </summary>
		public const float TRANSITION_SLIDE_SPEED = 18f;
		/// <summary>
		/// The left edge of the player names
		/// </summary>
		private const int PLAYER_NAMES_LEFT_EDGE = 762;
		/// <summary>
		/// The top edge of the player names
		/// </summary>
		private const int PLAYER_NAMES_TOP_EDGE = 50;
		/// <summary>
		/// The spacing between each player name
		/// </summary>
		private const int PLAYER_NAMES_SEPERATION = 25;
		/// <summary>
		/// The scale of the player names
		/// </summary>
		private const float PLAYER_NAMES_SCALE = 0.27f;
		/// <summary>
		/// The controller state from last frame
		/// </summary>
		private static GamePadState lastController;
		/// <summary>
		/// The message to be displayed at the top center of the screen
		/// </summary>
		private static string message = "";
		/// <summary>
		/// All previous menus
		/// </summary>
		public static List<Menus> previousMenus = new List<Menus>();
		/// <summary>
		/// The player that last clicked a button
		/// </summary>
		public static PlayerIndex playerIndexClickedButton;

		#region Sounds
		/// <summary>
		/// Sound used when clicking a menu
		/// </summary>
		private static SoundEffect soundClick;
		/// <summary>
		/// Sound used when hovering over a button
		/// </summary>
		private static SoundEffect soundHover;
		private static SoundEffect soundHover2;
		#endregion


		/// <summary>
		/// Whether the menu system is done loading
		/// </summary>
		public static int loaded = 0;

		#endregion

		#region Initialize Menus

		/// <summary>
		/// Initialize the menu system
		/// </summary>
		public static void Intialize( GraphicsDeviceManager device )
		{
			Initialize3D( device );
		}

		/// <summary>
		/// The camera is parented to a point at height 2.5, then offset so it orbits that point
		/// from distance 22.
		/// </summary>
		private static void Initialize3D( GraphicsDeviceManager device )
		{
			centerPoint = new Entity();
			centerPoint.Position( 0, 2.5f, 0 );

			cam = new Camera( device );
			cam.setParent( centerPoint );
			cam.Position( 0, MenuManager.CAMERA_HEIGHT, MenuManager.CAMERA_DISTANCE );
		}

		/// <summary>
		/// The same set of calls as Initialize3D, with the pitch added. It restores the backdrop
		/// after CompletlyClose hid the camera.
		/// </summary>
		public static void Reinitialize3D()
		{
			centerPoint.Position( 0, 2.5f, 0 );

			cam.Rotate( MenuManager.CAMERA_PITCH_ROTATION, 0, 0 );
			cam.setParent( centerPoint );
			cam.Position( 0, MenuManager.CAMERA_HEIGHT, MenuManager.CAMERA_DISTANCE );
			cam.Unhide();
		}

		/// <summary>
		/// Load all the menus
		/// </summary>
		public static void Load(ContentManager content)
		{
			// set the status
			MenuManager.loaded = 2;

			// set up all the different pages
			LoadStartMenu( content );
			LoadMainMenu( content );
			LoadMainMenuTrial( content );
			LoadGameTypeMenu( content );
			LoadGameTypeMenuTrial( content );
			LoadPauseMenu( content );
			LoadOptionsMenu( content );
            LoadTallyMenu( content );
            LoadSurvivalTallyMenu( content );
			LoadAfterGameMenu( content );
			LoadNormalHighScoresMenu( content );
			LoadSurvivalHighScoresMenu( content );
			LoadWChallengeHighScoresMenu( content );
			LoadAfterGameNormalHighScoresMenu( content );
			LoadAfterGameSurvivalHighScoresMenu( content );
			LoadAfterGameWChallengeHighScoresMenu( content );
			LoadAudio( content );
			
			// make the first transition
			MenuManager.BeginTransitionSlide( Menus.Start );
		}

		private static void LoadStartMenu( ContentManager content )
        {
			Menu newMenu = new Menu();

			// set the menu name
			newMenu.SetMenuName( Menus.Start );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add the buttons
			newMenu.AddButton( content, "Play", new Vector2( 400f, 400f ) );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );
		}

		private static void LoadMainMenu( ContentManager content )
		{
			Menu newMenu = new Menu();

			// set the menu name
			newMenu.SetMenuName( Menus.Main );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add the buttons
			newMenu.AddButton( content, "Play" );
			newMenu.AddButton( content, "Highscores" );
			newMenu.AddButton( content, "Options" );
			newMenu.AddButton( content, "Credits" );
			newMenu.AddButton( content, "Quit" );

			// add all the text
			newMenu.AddLabel( content, "B", new Vector2( Image.DefaultScreenRes.X / 2, 675 ), true, new Vector2( 0.75f, 0.75f ) );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );
		}

		private static void LoadMainMenuTrial( ContentManager content )
		{
			Menu newMenu = new Menu();

			// set the menu name
			newMenu.SetMenuName( Menus.MainTrial );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add the buttons
			newMenu.AddButton( content, "Play" );
			newMenu.AddButton( content, "Highscores" );
			newMenu.AddButton( content, "Options" );
			newMenu.AddButton( content, "Buy" );
			newMenu.AddButton( content, "Credits" );
			newMenu.AddButton( content, "Quit" );

			// add all the text
			newMenu.AddLabel( content, "B", new Vector2( Image.DefaultScreenRes.X / 2, 675 ), true, new Vector2( 0.75f, 0.75f ) );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );
		}

		private static void LoadGameTypeMenu( ContentManager content )
		{
			Menu newMenu = new Menu();

			// set the menu name
			newMenu.SetMenuName( Menus.GameType );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add the buttons
			newMenu.AddButton( content, "Normal" );
			newMenu.AddButton( content, "Survival" );
			newMenu.AddButton( content, "Weedeater Challenge" );

			// add all the text
			newMenu.AddLabel( content, "B", new Vector2( Image.DefaultScreenRes.X / 2, 675 ), true, new Vector2( 0.75f, 0.75f ) );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );
		}

		private static void LoadGameTypeMenuTrial( ContentManager content )
		{
			Menu newMenu = new Menu();

			// set the menu name
			newMenu.SetMenuName( Menus.GameTypeTrial );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add the buttons
			newMenu.AddButton( content, "Normal" );
			// In trial mode these modes appear as labels, not buttons, so they cannot be selected.
			newMenu.AddLabel( content, "Survival" );
			newMenu.AddLabel( content, "Weedeater Challenge" );

			// add all the text
			newMenu.AddLabel( content, "B", new Vector2( Image.DefaultScreenRes.X / 2, 675 ), true, new Vector2( 0.75f, 0.75f ) );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );
		}

		private static void LoadPauseMenu( ContentManager content )
		{
			Menu newMenu = new Menu();

			// set the menu name
			newMenu.SetMenuName( Menus.Pause );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add the buttons
			newMenu.AddButton( content, "Resume" );
			newMenu.AddButton( content, "Restart" );
			newMenu.AddButton( content, "Options" );
			newMenu.AddButton( content, "Quit" );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );
		}

		private static void LoadOptionsMenu( ContentManager content )
		{
			Menu newMenu = new Menu();

			// set the menu name
			newMenu.SetMenuName( Menus.Options );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add all the text
			newMenu.AddLabel( content, "B", new Vector2( Image.DefaultScreenRes.X / 2, 675 ), true, new Vector2( 0.75f, 0.75f ) );

			float scale = 0.5f;
			float yOffset = 35f;
			List<String> names = new List<string>();

			// Each heading sits 35 below its round figure, at 185 and 385, just above its slider
			// at 250 or 450.
			newMenu.AddText( "Invert Option", "Look Inversion", new Vector2( LEFT_EDGE_OF_BUTTONS, 150 + yOffset ), scale );
			names.Clear();
			names.Add( "Inverted" );
			names.Add( "Not Inverted" );
			newMenu.AddSlideButton( content, "Inverted", new Vector2( LEFT_EDGE_OF_BUTTONS, 250f ), names );

			newMenu.AddText( "Vibration Option", "Vibration", new Vector2( LEFT_EDGE_OF_BUTTONS, 350 + yOffset ), scale );
			names.Clear();
			names.Add( "None" );
			names.Add( "Low" );
			names.Add( "High" );
			newMenu.AddSlideButton( content, "Vibration", new Vector2( LEFT_EDGE_OF_BUTTONS, 450f ), names );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );
		}

		private static void LoadTallyMenu( ContentManager content )
		{
			Menu newMenu = new Menu();

			newMenu.SetMenuName( Menus.Tally );

			newMenu.SetDefaultSelection( 0 );

			newMenu.AddButton( content, "Continue", new Vector2( 800, 600 ) );

			// add all the text
			float scale = 0.5f;
			// final time
			newMenu.AddText( "Final Time", "Final Time:", new Vector2( LEFT_EDGE_OF_BUTTONS, 150 ), scale );
			newMenu.AddText( "Humanitarian", "Humanitarian", new Vector2( LEFT_EDGE_OF_BUTTONS, 150 + 95f ), scale );
			newMenu.AddText( "Penalty", "Penalty:", new Vector2( LEFT_EDGE_OF_BUTTONS + 50f, 150 + 95f + 30f ), scale );
			newMenu.AddText( "Final Score", "Final Score:", new Vector2( LEFT_EDGE_OF_BUTTONS, 500f ), scale );
			// 1:23 X 30
			// final time
			newMenu.AddText( "Actual Time", "0:00", new Vector2( 500, 150 ), scale );
			newMenu.AddText( "Cat Math", "0 X 30s", new Vector2( 500, 150 + 125f ), scale );
			// 100
			newMenu.AddText( "Final Seconds", "100", new Vector2( LEFT_EDGE_OF_BUTTONS + 700f, 150 ), scale );
			// 30
			newMenu.AddText( "Final Penalty", "30", new Vector2( LEFT_EDGE_OF_BUTTONS + 700f, 150 + 125f ), scale );
			// Final Score: 100 - 30 = 70
			newMenu.AddText( "Final Score Amount", "70", new Vector2( LEFT_EDGE_OF_BUTTONS + 700f, 500f ), scale );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			MenuManager.AllMenus.Add( newMenu );
		}

        private static void LoadSurvivalTallyMenu( ContentManager content )
        {
            Menu newMenu = new Menu();

            newMenu.SetMenuName( Menus.SurvivalTally );

            newMenu.SetDefaultSelection( 0 );

            newMenu.AddButton( content, "Continue", new Vector2( 800, 600 ) );

            // add all the text
            float scale = 0.5f;
            // final time
            newMenu.AddText( "Final Time", "Final Time:", new Vector2( LEFT_EDGE_OF_BUTTONS, 150f ), scale );
            newMenu.AddText( "Humanitarian", "Humanitarian", new Vector2( LEFT_EDGE_OF_BUTTONS, 245f ), scale );
            newMenu.AddText( "Penalty", "Penalty:", new Vector2( LEFT_EDGE_OF_BUTTONS + 50f, 275f ), scale );
            newMenu.AddText( "Previous Score", "Previous Score:", new Vector2( LEFT_EDGE_OF_BUTTONS, 475f ), scale );
            newMenu.AddText( "Final Score", "Final Score:", new Vector2( LEFT_EDGE_OF_BUTTONS, 515f ), scale );
            // final time
            newMenu.AddText( "Actual Time", "0:00", new Vector2( 500, 150 ), scale );
            newMenu.AddText( "Cat Math", "0 X 30s", new Vector2( 500, 275 ), scale );
            newMenu.AddText( "Final Score Math", "~~~", new Vector2( 500, 515 ), scale );
            // 100
            newMenu.AddText( "Final Seconds", "100", new Vector2( 800f, 150f ), scale );
            // 30
            newMenu.AddText( "Final Penalty", "30", new Vector2( 800f, 275 ), scale );
            // previous score amount
            newMenu.AddText( "Previous Score Amount", "~~~", new Vector2( 800, 475 ), scale );
            // Final Score: 100 - 30 = 70
            newMenu.AddText( "Final Score Amount", "70", new Vector2( 800, 515 ), scale );

            // add the title
            newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

            MenuManager.AllMenus.Add( newMenu );
        }

		private static void LoadAfterGameMenu( ContentManager content )
		{
			Menu newMenu = new Menu();

			// set the menu name
			newMenu.SetMenuName( Menus.AfterGame );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add the buttons
			newMenu.AddButton( content, "Play" );
			newMenu.AddButton( content, "Quit" );
			
			// add all the text
			newMenu.AddLabel( content, "B", new Vector2( Image.DefaultScreenRes.X / 2, 675 ), true, new Vector2( 0.75f, 0.75f ) );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );
		}

		private static void LoadNormalHighScoresMenu( ContentManager content )
		{
			Menu newMenu = new Menu();
			// set the menu name
			newMenu.SetMenuName( Menus.NormalHighScores );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add all the text
			newMenu.AddLabel( content, "B", new Vector2( Image.DefaultScreenRes.X / 2, 675 ), true, new Vector2( 0.75f, 0.75f ) );

			// add buttons
			List<String> names = new List<string>();
			names.Add( "Normal" );
			names.Add( "Survival" );
			names.Add( "Weedeater Challenge" );

			// There are no plain buttons, so the slider is button 0. Its option list starts with
			// this table's own mode.
			newMenu.AddSlideButton( content, "Menu Selecter", new Vector2( 800, 600 ), names );

			// Only the normal table resets its slider to the default option here.
			newMenu.SetSlidesToDefault();

			// add the text
			float textSpacing = 40f;
			float topHighscores = 170f;
			float highscoreScale = 0.5f;

			newMenu.AddText( "1", "1:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores ), highscoreScale );
			newMenu.AddText( "2", "2:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 1 ) ), highscoreScale );
			newMenu.AddText( "3", "3:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 2 ) ), highscoreScale );
			newMenu.AddText( "4", "4:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 3 ) ), highscoreScale );
			newMenu.AddText( "5", "5:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 4 ) ), highscoreScale );
			newMenu.AddText( "6", "6:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 5 ) ), highscoreScale );
			newMenu.AddText( "7", "7:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 6 ) ), highscoreScale );
			newMenu.AddText( "8", "8:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 7 ) ), highscoreScale );
			newMenu.AddText( "9", "9:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 8 ) ), highscoreScale );
			newMenu.AddText( "10", "10:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 9 ) ), highscoreScale );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );

			PopulateHighScores();
		}

		private static void LoadSurvivalHighScoresMenu( ContentManager content )
		{
			Menu newMenu = new Menu();
			// set the menu name
			newMenu.SetMenuName( Menus.SurvivalHighScores );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add all the text
			newMenu.AddLabel( content, "B", new Vector2( Image.DefaultScreenRes.X / 2, 675 ), true, new Vector2( 0.75f, 0.75f ) );

			// add buttons
			List<String> names = new List<string>();
			names.Add( "Survival" );
			names.Add( "Weedeater Challenge" );
			names.Add( "Normal" );

			newMenu.AddSlideButton( content, "Menu Selecter", new Vector2( 800, 600 ), names );

			// add the text
			float textSpacing = 40f;
			float topHighscores = 170f;
			float highscoreScale = 0.5f;

			newMenu.AddText( "1", "1:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores ), highscoreScale );
			newMenu.AddText( "2", "2:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 1 ) ), highscoreScale );
			newMenu.AddText( "3", "3:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 2 ) ), highscoreScale );
			newMenu.AddText( "4", "4:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 3 ) ), highscoreScale );
			newMenu.AddText( "5", "5:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 4 ) ), highscoreScale );
			newMenu.AddText( "6", "6:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 5 ) ), highscoreScale );
			newMenu.AddText( "7", "7:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 6 ) ), highscoreScale );
			newMenu.AddText( "8", "8:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 7 ) ), highscoreScale );
			newMenu.AddText( "9", "9:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 8 ) ), highscoreScale );
			newMenu.AddText( "10", "10:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 9 ) ), highscoreScale );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );

			PopulateHighScores();
		}

		private static void LoadWChallengeHighScoresMenu( ContentManager content )
		{
			Menu newMenu = new Menu();
			// set the menu name
			newMenu.SetMenuName( Menus.WChallengeHighScores );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// add all the text
			newMenu.AddLabel( content, "B", new Vector2( Image.DefaultScreenRes.X / 2, 675 ), true, new Vector2( 0.75f, 0.75f ) );

			// add buttons
			List<String> names = new List<string>();
			names.Add( "Weedeater Challenge" );
			names.Add( "Normal" );
			names.Add( "Survival" );

			newMenu.AddSlideButton( content, "Menu Selecter", new Vector2( 800, 600 ), names );

			// add the text
			float textSpacing = 40f;
			float topHighscores = 170f;
			float highscoreScale = 0.5f;

			newMenu.AddText( "1", "1:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores ), highscoreScale );
			newMenu.AddText( "2", "2:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 1 ) ), highscoreScale );
			newMenu.AddText( "3", "3:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 2 ) ), highscoreScale );
			newMenu.AddText( "4", "4:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 3 ) ), highscoreScale );
			newMenu.AddText( "5", "5:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 4 ) ), highscoreScale );
			newMenu.AddText( "6", "6:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 5 ) ), highscoreScale );
			newMenu.AddText( "7", "7:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 6 ) ), highscoreScale );
			newMenu.AddText( "8", "8:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 7 ) ), highscoreScale );
			newMenu.AddText( "9", "9:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 8 ) ), highscoreScale );
			newMenu.AddText( "10", "10:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 9 ) ), highscoreScale );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );

			PopulateHighScores();
		}

		private static void LoadAfterGameNormalHighScoresMenu( ContentManager content )
		{
			Menu newMenu = new Menu();
			// set the menu name
			newMenu.SetMenuName( Menus.AfterGameNormalHighScores );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// continue button
			newMenu.AddButton( content, "Continue", new Vector2( 800, 600 ) );

			// add the text
			float textSpacing = 40f;
			float topHighscores = 170f;
			float highscoreScale = 0.5f;

			newMenu.AddText( "1", "1:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores ), highscoreScale );
			newMenu.AddText( "2", "2:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 1 ) ), highscoreScale );
			newMenu.AddText( "3", "3:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 2 ) ), highscoreScale );
			newMenu.AddText( "4", "4:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 3 ) ), highscoreScale );
			newMenu.AddText( "5", "5:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 4 ) ), highscoreScale );
			newMenu.AddText( "6", "6:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 5 ) ), highscoreScale );
			newMenu.AddText( "7", "7:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 6 ) ), highscoreScale );
			newMenu.AddText( "8", "8:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 7 ) ), highscoreScale );
			newMenu.AddText( "9", "9:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 8 ) ), highscoreScale );
			newMenu.AddText( "10", "10:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 9 ) ), highscoreScale );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );

			PopulateHighScores();
		}

		private static void LoadAfterGameSurvivalHighScoresMenu( ContentManager content )
		{
			Menu newMenu = new Menu();
			// set the menu name
			newMenu.SetMenuName( Menus.AfterGameSurvivalHighScores );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// continue button
			newMenu.AddButton( content, "Continue", new Vector2( 800, 600 ) );

			// add the text
			float textSpacing = 40f;
			float topHighscores = 170f;
			float highscoreScale = 0.5f;

			newMenu.AddText( "1", "1:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores ), highscoreScale );
			newMenu.AddText( "2", "2:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 1 ) ), highscoreScale );
			newMenu.AddText( "3", "3:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 2 ) ), highscoreScale );
			newMenu.AddText( "4", "4:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 3 ) ), highscoreScale );
			newMenu.AddText( "5", "5:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 4 ) ), highscoreScale );
			newMenu.AddText( "6", "6:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 5 ) ), highscoreScale );
			newMenu.AddText( "7", "7:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 6 ) ), highscoreScale );
			newMenu.AddText( "8", "8:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 7 ) ), highscoreScale );
			newMenu.AddText( "9", "9:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 8 ) ), highscoreScale );
			newMenu.AddText( "10", "10:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 9 ) ), highscoreScale );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );

			PopulateHighScores();
		}

		private static void LoadAfterGameWChallengeHighScoresMenu( ContentManager content )
		{
			Menu newMenu = new Menu();
			// set the menu name
			newMenu.SetMenuName( Menus.AfterGameWChallengeHighScores );

			// set the default button
			newMenu.SetDefaultSelection( 0 );

			// continue button
			newMenu.AddButton( content, "Continue", new Vector2( 800, 600 ) );

			// add the text
			float textSpacing = 40f;
			float topHighscores = 170f;
			float highscoreScale = 0.5f;

			newMenu.AddText( "1", "1:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores ), highscoreScale );
			newMenu.AddText( "2", "2:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 1 ) ), highscoreScale );
			newMenu.AddText( "3", "3:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 2 ) ), highscoreScale );
			newMenu.AddText( "4", "4:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 3 ) ), highscoreScale );
			newMenu.AddText( "5", "5:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 4 ) ), highscoreScale );
			newMenu.AddText( "6", "6:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 5 ) ), highscoreScale );
			newMenu.AddText( "7", "7:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 6 ) ), highscoreScale );
			newMenu.AddText( "8", "8:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 7 ) ), highscoreScale );
			newMenu.AddText( "9", "9:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 8 ) ), highscoreScale );
			newMenu.AddText( "10", "10:", new Vector2( LEFT_EDGE_OF_BUTTONS, topHighscores + ( textSpacing * 9 ) ), highscoreScale );

			// add the title
			newMenu.SetTitle( content, "Title", new Vector2( Image.DefaultScreenRes.X / 2, 100 ), true );

			// add to the list
			MenuManager.AllMenus.Add( newMenu );

			PopulateHighScores();
		}
		
		private static void LoadAudio( ContentManager content )
		{
			MenuManager.soundClick = content.Load<SoundEffect>( "Audio\\Wavs\\Menus\\Click" );
			MenuManager.soundHover = content.Load<SoundEffect>( "Audio\\Wavs\\Menus\\Hover1" );
			MenuManager.soundHover2 = content.Load<SoundEffect>( "Audio\\Wavs\\Menus\\Hover2" );

			// This sets the global effect volume to 30%, which covers all sounds, not only menu
			// sounds.
			SoundEffect.MasterVolume = 0.3f;
		}

		#endregion

		#region Get/Set

		/// <summary>
		/// Get a menu by its Menus name
		/// </summary>
		public static Menu GetMenuFromName( Menus name )
		{
			foreach ( Menu Menu_ in MenuManager.AllMenus )
			{
				if ( Menu_.GetMenuName() == name )
					return Menu_;
			}

			throw new Exception( name.ToString() + " is not in the AllMenus list!" );
		}

		/// <summary>
		/// Get the current menu
		/// </summary>
		public static Menus GetCurrentMenuName()
		{
			return MenuManager.currentMenuName;
		}

		/// <summary>
		/// Get the status of the menu
		/// </summary>
		public static MenuSatus GetMenuStatus()
		{
			return MenuManager.menuStatus;
		}

		/// <summary>
		/// Set the current menu
		/// </summary>
		public static void SetCurrentMenu( Menus menuName )
		{
			// The name is stored before the lookup, so if the lookup throws, the name no longer
			// matches currentMenu.
			MenuManager.currentMenuName = menuName;
			MenuManager.currentMenu = MenuManager.GetMenuFromName( menuName );
		}

		/// <summary>
		/// Set the current selected button
		/// </summary>
		public static void SetCurrentButton( int newCurrentButton )
		{
			MenuManager.currentButton = newCurrentButton;
		}
		#endregion

		#region Update Menus

		/// <summary>
		/// Update the entire system
		/// </summary>
		public static void Update()
		{
			#region Update Camera
			// turn off controller vibration
			GamePad.SetVibration( PlayerIndex.One, 0, 0 );
			GamePad.SetVibration( PlayerIndex.Two, 0, 0 );
			GamePad.SetVibration( PlayerIndex.Three, 0, 0 );
			GamePad.SetVibration( PlayerIndex.Four, 0, 0 );

			// turn the camera
			MenuManager.Update3D();
			#endregion

			// remove the trial mode page
			if ( MenuManager.GetCurrentMenuName() == Menus.MainTrial )
			{
				if ( !Guide.IsTrialMode )
				{
					MenuManager.BeginTransitionFull( Menus.Main );
					// The clear must come after BeginTransitionFull, which has just pushed
					// MainTrial. Once trial mode ends, B from Main can never lead back to the
					// trial page.
					MenuManager.previousMenus.Clear();
				}
			}

			#region Update Pages
			// update pages accoring to their status
			if ( MenuManager.menuStatus == MenuSatus.InUse )
			{
				// set the configuration
				MenuManager.currentMenu.SetMenuConfiguration();
				MenuManager.currentMenu.UpdateCurrentButton( MenuManager.currentButton );

				// update the controls
				UpdateControls( PlayerIndex.One );
				UpdateControls( PlayerIndex.Two );
				UpdateControls( PlayerIndex.Three );
				UpdateControls( PlayerIndex.Four );
			}

			else if ( MenuManager.menuStatus == MenuSatus.TransitionFall )
			{
				if ( MenuManager.transitionStatus == MenuTransitionStatus.Fall )
					UpdateTransitionFall();

				else if ( MenuManager.transitionStatus == MenuTransitionStatus.DoneFall )
				{
					// A plain fall does not select a new menu. The system becomes Closed and stays
					// so until another Begin call.
					MenuManager.menuStatus = MenuSatus.Closed;
				}
			}

			else if ( MenuManager.menuStatus == MenuSatus.TransitionSlide )
			{
				if ( MenuManager.transitionStatus == MenuTransitionStatus.Slide )
					UpdateTransitionSlide();

				else if ( MenuManager.transitionStatus == MenuTransitionStatus.DoneSlide )
				{
					MenuManager.menuStatus = MenuSatus.InUse;
					// The selection resets to the menu's default only after the slide ends, so
					// input made during a transition cannot move it.
					MenuManager.SetCurrentButton( MenuManager.currentMenu.GetDefaultSelection() );
				}
			}

			else if ( MenuManager.menuStatus == MenuSatus.TransitionFull )
			{
				if ( MenuManager.transitionStatus == MenuTransitionStatus.Fall )
					UpdateTransitionFall();

				else if ( MenuManager.transitionStatus == MenuTransitionStatus.DoneFall )
				{
					// DoneFall lasts one frame before the slide starts. The new menu stays hidden
					// that frame because PrepareToSlide ran when the transition began.
					MenuManager.transitionStatus = MenuTransitionStatus.Slide;
				}

				else if ( MenuManager.transitionStatus == MenuTransitionStatus.Slide )
				{
					UpdateTransitionSlide();
				}

				else if ( MenuManager.transitionStatus == MenuTransitionStatus.DoneSlide )
				{
					MenuManager.menuStatus = MenuSatus.InUse;
					MenuManager.SetCurrentButton( MenuManager.currentMenu.GetDefaultSelection() );
				}
			}
			#endregion
		}

		/// <summary>
		/// The center point turns 0.3 each frame, so the orbit speed follows frame rate. The pitch
		/// is applied to the camera again every frame. Whether repeated calls add up or set an
		/// absolute angle depends on Camera.Rotate.
		/// </summary>
		private static void Update3D()
		{
			// Turning the parent spins the child camera around it, at a radius of 22 and a height
			// of 4.5 above the point.
			MenuManager.centerPoint.Turn( 0, CAMERA_ROTATION_SPEED, 0 );
			MenuManager.cam.Rotate( CAMERA_PITCH_ROTATION, 0, 0 );
		}

		#region Transitions
		/// <summary>
		/// This keeps the current menu as oldMenu so it can fall away. It does not set currentMenu,
		/// and it leaves previousMenus alone.
		/// </summary>
		public static void BeginTransitionFall()
		{
			MenuManager.menuStatus = MenuSatus.TransitionFall;
			MenuManager.transitionStatus = MenuTransitionStatus.Fall;
			MenuManager.oldMenu = MenuManager.currentMenu;
		}

		/// <summary>
		/// The slide does not touch previousMenus and sets no oldMenu. Load uses it for the first
		/// screen, when nothing needs to fall.
		/// </summary>
		public static void BeginTransitionSlide( Menus newMenu )
		{
			MenuManager.menuStatus = MenuSatus.TransitionSlide;
			MenuManager.transitionStatus = MenuTransitionStatus.Slide;
			MenuManager.SetCurrentMenu( newMenu );
			MenuManager.currentMenu.PrepareToSlide();
			MenuManager.currentMenu.DeselectAll();
			MenuManager.currentMenu.ShowAllText();
		}

		/// <summary>
		/// The current name is pushed before SetCurrentMenu replaces it, so the stack holds the
		/// menu being left. A transition back to the same menu pushes a duplicate.
		/// </summary>
		public static void BeginTransitionFull( Menus newMenu )
		{
			MenuManager.menuStatus = MenuSatus.TransitionFull;
			MenuManager.transitionStatus = MenuTransitionStatus.Fall;

			MenuManager.previousMenus.Add( MenuManager.currentMenuName );

			MenuManager.oldMenu = MenuManager.currentMenu;
			MenuManager.SetCurrentMenu( newMenu );
			MenuManager.currentMenu.PrepareToSlide();
			MenuManager.currentMenu.DeselectAll();
			MenuManager.currentMenu.ShowAllText();
		}

		/// <summary>
		/// Passing false moves on without recording the current menu, so B cannot return to it.
		/// </summary>
		public static void BeginTransitionFull( Menus newMenu, bool addToPreviousMenus )
		{
			MenuManager.menuStatus = MenuSatus.TransitionFull;
			MenuManager.transitionStatus = MenuTransitionStatus.Fall;

			if (addToPreviousMenus)
				MenuManager.previousMenus.Add( MenuManager.currentMenuName );

			MenuManager.oldMenu = MenuManager.currentMenu;
			MenuManager.SetCurrentMenu( newMenu );
			MenuManager.currentMenu.PrepareToSlide();
			MenuManager.currentMenu.DeselectAll();
			MenuManager.currentMenu.ShowAllText();
		}

		private static void UpdateTransitionFall()
		{
			// Buttons drop 12 units a frame until CheckButtonsFall reports them gone, then the old
			// menu is hidden.
			MenuManager.oldMenu.MoveAllButtons( new Vector2( 0, MenuManager.TRANSITION_FALL_SPEED ) );

			if ( MenuManager.oldMenu.CheckButtonsFall() )
			{
				MenuManager.transitionStatus = MenuTransitionStatus.DoneFall;
				MenuManager.oldMenu.HideAll();
			}
		}

		private static void UpdateTransitionSlide()
		{
			// Buttons move left 18 units a frame until CheckButtonsSlide reports they are in
			// place. The check lives in Menu, so an overshoot of up to one step depends on that
			// code.
			MenuManager.currentMenu.MoveAllButtons( new Vector2( -MenuManager.TRANSITION_SLIDE_SPEED, 0 ) );

			if ( MenuManager.currentMenu.CheckButtonsSlide() )
			{
				MenuManager.transitionStatus = MenuTransitionStatus.DoneSlide;
			}
		}
		#endregion

		#region Controls
		/// <summary>
		/// This runs once per player each InUse frame, and each action fires only on the press
		/// edge, comparing against that player's lastController. Two players pressing in the same
		/// frame both act, so a selection can move twice.
		/// </summary>
		private static void UpdateControls( PlayerIndex playerIndex )
		{
			// DPad up
			if ( ( Players.GetPlayerFromIndex(playerIndex).controller.DPad.Up == ButtonState.Pressed &&
				Players.GetPlayerFromIndex(playerIndex).controller.DPad.Up != Players.GetPlayerFromIndex(playerIndex).lastController.DPad.Up ) ||
				ThumbstickClick.leftStickClickedUp( playerIndex ) )
			{
				SelectUp();
			}

			// DPad down
			if ( ( Players.GetPlayerFromIndex(playerIndex).controller.DPad.Down == ButtonState.Pressed &&
				Players.GetPlayerFromIndex(playerIndex).controller.DPad.Down != Players.GetPlayerFromIndex(playerIndex).lastController.DPad.Down ) ||
				ThumbstickClick.leftStickClickedDown( playerIndex ) )
			{
				SelectDown();
			}

			// DPad left
			if ( ( Players.GetPlayerFromIndex(playerIndex).controller.DPad.Left == ButtonState.Pressed &&
				Players.GetPlayerFromIndex( playerIndex ).controller.DPad.Left != Players.GetPlayerFromIndex( playerIndex ).lastController.DPad.Left ) ||
				ThumbstickClick.leftStickClickedLeft( playerIndex ) )
			{
				// Left and right are passed to the menu itself, with the current button index, so
				// it can cycle slide-button options. Up and down move between buttons.
				MenuManager.currentMenu.SelectPrevious( MenuManager.currentButton, MenuManager.soundHover2 );
			}

			// DPad right
			if ( ( Players.GetPlayerFromIndex(playerIndex).controller.DPad.Right == ButtonState.Pressed &&
				Players.GetPlayerFromIndex(playerIndex).controller.DPad.Right != Players.GetPlayerFromIndex(playerIndex).lastController.DPad.Right ) ||
				ThumbstickClick.leftStickClickedRight( playerIndex ) )
			{
				MenuManager.currentMenu.SelectNext( MenuManager.currentButton, MenuManager.soundHover2 );
			}
			
			// click
            if ( Players.GetPlayerFromIndex(playerIndex).controller.Buttons.A == ButtonState.Pressed &&
				Players.GetPlayerFromIndex(playerIndex).controller.Buttons.A != Players.GetPlayerFromIndex(playerIndex).lastController.Buttons.A )
			{
                // This is recorded before Click so that the handlers Click invokes can see which
                // controller chose.
                MenuManager.playerIndexClickedButton = playerIndex;
				MenuManager.currentMenu.Click( MenuManager.currentButton, MenuManager.soundClick );
			}

			// back
			if ( Players.GetPlayerFromIndex(playerIndex).controller.Buttons.B == ButtonState.Pressed &&
				Players.GetPlayerFromIndex(playerIndex).controller.Buttons.B != Players.GetPlayerFromIndex(playerIndex).lastController.Buttons.B )
			{
				// This runs after Click, so pressing A and B in the same frame handles both.
				BackMenu();
			}
		}

		public static void BackMenu()
		{
			// With an empty history, B does nothing and plays no sound, so the first menu of a
			// chain has no way back.
			if ( MenuManager.previousMenus.Count > 0 )
			{
				MenuManager.soundClick.Play();
				// Going back is itself a full transition, so BeginTransitionFull pushes the
				// current menu onto previousMenus. Two removals of the last entry follow: one drops
				// that fresh push and one drops the menu being returned to.
				MenuManager.BeginTransitionFull( previousMenus[MenuManager.previousMenus.Count - 1] );
				// remove twice because it will add itself back when you move to the next screen
				MenuManager.previousMenus.RemoveAt( MenuManager.previousMenus.Count - 1 );
				MenuManager.previousMenus.RemoveAt( MenuManager.previousMenus.Count - 1 );
			}
		}

		/// <summary>
		/// Select the button one slot up
		/// </summary>
		private static void SelectUp()
		{
			// The index wraps: up from 0 goes to the last button, and down from the last goes to
			// 0. With zero buttons, up sets the index to -1.
			MenuManager.currentButton--;

			if ( MenuManager.currentButton < 0 ) // loop back around
				MenuManager.currentButton = MenuManager.currentMenu.NumberOfButtons() - 1;

			// The hover sound plays only when there is more than one button, since with one button
			// the selection cannot change.
			if ( MenuManager.currentMenu.NumberOfButtons() > 1 )
				MenuManager.soundHover.Play();
		}

		/// <summary>
		/// Select the button on slot down
		/// </summary>
		private static void SelectDown()
		{
			// Going past the last index wraps to 0, so with zero or one button the index ends at
			// 0.
			MenuManager.currentButton++;

			// loop back around
			if ( MenuManager.currentButton > MenuManager.currentMenu.NumberOfButtons() - 1 )
				MenuManager.currentButton = 0;

			if ( MenuManager.currentMenu.NumberOfButtons() > 1 )
				MenuManager.soundHover.Play();
		}
		#endregion

		public static void Draw()
		{
			// With nobody signed in, the sign-in guide is shown instead of the gamertag list, once:
			// it cannot open again while it is showing. It asks for one profile and does not
			// require an online one.
			if ( Gamer.SignedInGamers.Count == 0 )
			{
				if ( !Guide.IsVisible )
					Guide.ShowSignIn( 1, false ); // requires 1 gamer ( this person ) and not online
			}
			else
			{
				if ( GamePad.GetState( PlayerIndex.One ).IsConnected )
				{
					if ( Players.Player1.isSignedIn )
						Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE, "1) " + Players.Player1.loggedInGamer.Gamertag, Color.White, PLAYER_NAMES_SCALE, true );
					else
						Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE, "1) Not Signed In", Color.White, PLAYER_NAMES_SCALE, true );
				}
			
				else
					Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE, "1) Not Connected", Color.White, PLAYER_NAMES_SCALE, true );

				if ( GamePad.GetState( PlayerIndex.Two ).IsConnected )
				{
					if ( Players.Player2.isSignedIn )
						Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE + PLAYER_NAMES_SEPERATION, "2) " + Players.Player2.loggedInGamer.Gamertag, Color.White, PLAYER_NAMES_SCALE, true );
					else
						Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE + PLAYER_NAMES_SEPERATION, "2) Not Signed In", Color.White, PLAYER_NAMES_SCALE, true );
				}
			
				else
					Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE + PLAYER_NAMES_SEPERATION, "2) Not Connected", Color.White, PLAYER_NAMES_SCALE, true );

				if ( GamePad.GetState( PlayerIndex.Three ).IsConnected )
				{
					if ( Players.Player3.isSignedIn )
						Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE + 2 * PLAYER_NAMES_SEPERATION, "3) " + Players.Player3.loggedInGamer.Gamertag, Color.White, PLAYER_NAMES_SCALE, true );
					else
						Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE + 2 * PLAYER_NAMES_SEPERATION, "3) Not Signed In", Color.White, PLAYER_NAMES_SCALE, true );
				}
			
				else
					Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE + 2 * PLAYER_NAMES_SEPERATION, "3) Not Connected", Color.White, PLAYER_NAMES_SCALE, true );

				if ( GamePad.GetState( PlayerIndex.Four ).IsConnected )
				{
					if ( Players.Player4.isSignedIn )
						Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE + 3 * PLAYER_NAMES_SEPERATION, "4) " + Players.Player4.loggedInGamer.Gamertag, Color.White, PLAYER_NAMES_SCALE, true );
					else
						Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE + 3 * PLAYER_NAMES_SEPERATION, "4) Not Signed In", Color.White, PLAYER_NAMES_SCALE, true );
				}
			
				else
					Text.Write( PLAYER_NAMES_LEFT_EDGE, PLAYER_NAMES_TOP_EDGE + 3 * PLAYER_NAMES_SEPERATION, "4) Not Connected", Color.White, PLAYER_NAMES_SCALE, true );
			}
			

			// The old menu is drawn for the whole fall phase. From DoneFall onward the new current
			// menu is drawn, and it is already offscreen from PrepareToSlide, so it slides into
			// view.
			if ( MenuManager.transitionStatus == MenuTransitionStatus.Fall )
				oldMenu.Draw();
			else
				currentMenu.Draw();
		}

		#region Message Set/Get
		/// <summary>
		/// Set the message to be displayed at the top center of the screen
		/// </summary>
		public static void SetMessage( String message_ )
		{
			MenuManager.message = message_;
		}

		/// <summary>
		/// Get the message to be displayed at the top center of the screen
		/// </summary>
		public static String GetMessage()
		{
			return MenuManager.message;
		}
		#endregion

		/// <summary>
		/// Only the current menu and the camera are hidden. The menu status is not changed by this.
		/// </summary>
		public static void CompletlyClose()
		{
			MenuManager.currentMenu.HideAll();
			MenuManager.cam.Hide();
		}

		#region High Scores
		/// <summary>
		/// Every high score menu and its after-game twin are filled from the same manager lists.
		/// The first ten texts of each menu must be the rank lines, in order, and each score list
		/// needs at least ten entries or indexing throws. Menus not loaded yet are skipped, so
		/// calling this after each Load fills whatever exists so far.
		/// </summary>
		public static void PopulateHighScores()
		{
			foreach ( Menu Menu_ in MenuManager.AllMenus )
			{
				if ( Menu_.GetMenuName() == Menus.NormalHighScores ||
					Menu_.GetMenuName() == Menus.AfterGameNormalHighScores )
				{
					// The count is fixed at ten to match the ten rank texts that each high score
					// menu adds.
					for ( int i = 0; i < 10; i++ )
					{
						// This relies on the rank texts being the first added. Adding any AddText
						// before them in a Load method would shift them.
						// Each line reads "rank: name  value", so rank 1 with name AAA and value
						// 120 reads "1: AAA  120".
						Menu_.GetTexts()[i].SetText( ( i + 1 ).ToString() + ": " + HighScoresManager.GetNormalHighScoresNames()[i] + "  " + HighScoresManager.GetNormalHighScoreValues()[i] );
					}
				}

				if ( Menu_.GetMenuName() == Menus.SurvivalHighScores ||
					Menu_.GetMenuName() == Menus.AfterGameSurvivalHighScores )
				{
					for ( int i = 0; i < 10; i++ )
					{
						Menu_.GetTexts()[i].SetText( ( i + 1 ).ToString() + ": " + HighScoresManager.GetSurvivalHighScoresNames()[i] + "  " + HighScoresManager.GetSurvivalHighScoreValues()[i] );
					}
				}

				if ( Menu_.GetMenuName() == Menus.WChallengeHighScores ||
					Menu_.GetMenuName() == Menus.AfterGameWChallengeHighScores )
				{
					for ( int i = 0; i < 10; i++ )
					{
						Menu_.GetTexts()[i].SetText( ( i + 1 ).ToString() + ": " + HighScoresManager.GetWChallengeHighScoresNames()[i] + "  " + HighScoresManager.GetWChallengeHighScoreValues()[i] );
					}
				}
			}
		}
		#endregion

		#region Tally
		/// <summary>
		/// Texts are matched by name, so renaming one in LoadTallyMenu leaves it showing its
		/// placeholder.
		/// </summary>
		public static void PopulateTallyScreen()
		{
			foreach ( Menu Menu_ in MenuManager.AllMenus )
			{
				if ( Menu_.GetMenuName() == Menus.Tally )
				{
					for ( int i = 0; i < Menu_.GetTexts().Count; i++ )
					{
						if ( Menu_.GetTexts()[i].GetName() == "Actual Time" )
						{
							int minutes = (int) Level.GetCurrentTime().TotalMinutes;
							// A time of 83 s gives 1 minute and 23 seconds. Seconds under 10 are
							// padded, so 65 s shows as "1:05".
							int seconds = (int) ( Level.GetCurrentTime().TotalSeconds % 60 );
							String format;
							if ( seconds < 10 )
								format = minutes.ToString() + ":0" + seconds.ToString();
							else
								format = minutes.ToString() + ":" + seconds.ToString();
							Menu_.GetTexts()[i].SetText( format );

						}
						if ( Menu_.GetTexts()[i].GetName() == "Cat Math" )
						{
							Menu_.GetTexts()[i].SetText( Level.GetNumOfKilledCats().ToString() + " X " + Level.CAT_PENALTY_AMOUNT.ToString() + "s" );
						}
						if ( Menu_.GetTexts()[i].GetName() == "Final Seconds" )
						{
							Menu_.GetTexts()[i].SetText( ( (int) Level.GetCurrentTime().TotalSeconds ).ToString() );
						}
						if ( Menu_.GetTexts()[i].GetName() == "Final Penalty" )
						{
							Menu_.GetTexts()[i].SetText( Level.GetPenaltyPoints().ToString() );
						}
						if ( Menu_.GetTexts()[i].GetName() == "Final Score Amount" )
						{
							Menu_.GetTexts()[i].SetText( Level.GetFinalScore().ToString() );
						}
					}
				}
			}
		}

        /// <summary>
        /// This fills the survival tally the same way as the normal tally. It also fills the
        /// previous score and the "previous + current" line.
        /// </summary>
        public static void PopulateSurvivalTallyScreen() {
            foreach ( Menu Menu_ in MenuManager.AllMenus ) {
                if ( Menu_.GetMenuName() == Menus.SurvivalTally ) {
                    for ( int i = 0; i < Menu_.GetTexts().Count; i++ ) {
                        if ( Menu_.GetTexts()[i].GetName() == "Actual Time" ) {
                            int minutes = (int) Level.GetCurrentTime().TotalMinutes;
                            int seconds = (int) ( Level.GetCurrentTime().TotalSeconds % 60 );
                            String format;
                            if ( seconds < 10 )
                                format = minutes.ToString() + ":0" + seconds.ToString();
                            else
                                format = minutes.ToString() + ":" + seconds.ToString();
                            Menu_.GetTexts()[i].SetText( format );

                        }
                        if ( Menu_.GetTexts()[i].GetName() == "Cat Math" ) {
                            Menu_.GetTexts()[i].SetText( Level.GetNumOfKilledCats().ToString() + " X " + Level.CAT_PENALTY_AMOUNT.ToString() + "s" );
                        }
                        if ( Menu_.GetTexts()[i].GetName() == "Final Seconds" ) {
                            Menu_.GetTexts()[i].SetText( ( (int) Level.GetCurrentTime().TotalSeconds ).ToString() );
                        }
                        if ( Menu_.GetTexts()[i].GetName() == "Final Penalty" ) {
                            Menu_.GetTexts()[i].SetText( Level.GetPenaltyPoints().ToString() );
                        }
                        if ( Menu_.GetTexts()[i].GetName() == "Previous Score Amount" ) {
                            Menu_.GetTexts()[i].SetText( Level.GetPreviousScore().ToString() );
                        }
                        if ( Menu_.GetTexts()[i].GetName() == "Final Score Math" ) {
                            Menu_.GetTexts()[i].SetText( Level.GetPreviousScore().ToString() + " + " + Level.GetCurrentScore().ToString() );
                        }
                        if ( Menu_.GetTexts()[i].GetName() == "Final Score Amount" ) {
                            Menu_.GetTexts()[i].SetText( Level.GetFinalScore().ToString() );
                        }
                    }
                }
            }
        }
		#endregion

		#endregion
	}
}
