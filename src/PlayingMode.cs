/*
 * Defines PlayingMode with two values, firstPerson and thirdPerson; firstPerson is the default
 * because it is the zero member.
 */
#region Using Statements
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
    //enum describing the playing mode
    public enum PlayingMode
    {
        firstPerson,
        thirdPerson
    }
}
