namespace Mower
{
    enum GameMode
    {
        /// <summary>
        /// Top-level states of the game loop.
        /// </summary>
        PlayingIntro, //show intro movie
        PlayingCredits, //show outro movie
        GamePlay, //playing
        Menu, //show menus
        WaitForGamePlay, //waiting to go onto gameplay
        /// <summary>
        /// Used while resuming waits on a player who is not signed in online.
        /// </summary>
        WaitForUnpause //waiting to resume (for offline users)
    }
}
