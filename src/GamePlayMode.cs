namespace Mower
{
    //this enum gives gameplaymodes, normal mower mode, survival mode and weedeater challenge
    public enum GamePlayMode
    {
        /// <summary>
        /// Normal and weedeater challenge rank lower scores higher. Survival ranks higher scores
        /// higher.
        /// </summary>
        Normal,
        Survival,
        WeedEaterChallenge,
    }
}
