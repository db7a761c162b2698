/*
 * Two-value status for survival mode; StillPlaying is the default value.
 */
using Microsoft.Xna.Framework;

namespace Mower
{
    public enum SurvivalStatus
    {
        StillPlaying,
        DonePlaying
    }
}
