#region Using Statements
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
#endregion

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
        AfterGame //displayed after a normal game is complete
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
}
