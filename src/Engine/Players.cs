/*
 * Samples the four game pads once per update and keeps per-pad edge-detection state, so callers
 * can tell a new press from a held one. Players stores, for each PlayerIndex, this update's and
 * the previous update's GamePadState plus the gamer signed in on that pad. ThumbstickClick does
 * the same for the left stick alone, so a stick push past half way can be read like a button
 * press. Both keep their data in static fields, so any code can query them by PlayerIndex. The
 * values change only when each component's Update runs, and every query compares the two stored
 * frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Engine
{
    /// <summary>
    /// Reads the four pads once a frame and keeps, for each player, this frame's and last frame's
    /// state and who is signed in on that pad.
    /// </summary>
    public class Players : GameComponent
    {
        /// <summary>
        /// One pad's snapshot. It is mutable and shared through the static fields below, so every
        /// reader sees the same values until the next Update.
        /// </summary>
        public class PlayerState
        {
            public PlayerIndex index;
            public GamePadState controller;
            /// <summary>
            /// Holds the state from the previous Update, so callers can find edges by comparing it
            /// with controller. Before the second Update it still holds the default GamePadState.
            /// </summary>
            public GamePadState lastController;
            public bool isSignedIn;
            /// <summary>
            /// Null when nobody is signed in on this pad; isSignedIn mirrors that test.
            /// </summary>
            public SignedInGamer loggedInGamer;

            public PlayerState(PlayerIndex index_)
            {
                index = index_;
            }
        }

        /// <summary>
        /// One static instance per pad, shared by every Players component and every caller, and
        /// refreshed only by Update.
        /// </summary>
        public static PlayerState Player1 = new PlayerState(PlayerIndex.One);
        public static PlayerState Player2 = new PlayerState(PlayerIndex.Two);
        public static PlayerState Player3 = new PlayerState(PlayerIndex.Three);
        public static PlayerState Player4 = new PlayerState(PlayerIndex.Four);

        public Players(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Any index that is not One, Two or Three falls through to Player4.
        /// </summary>
        public static PlayerState GetPlayerFromIndex(PlayerIndex index)
        {
            if (index == PlayerIndex.One)
                return Player1;
            if (index == PlayerIndex.Two)
                return Player2;
            if (index == PlayerIndex.Three)
                return Player3;
            return Player4;
        }

        public override void Update(GameTime gameTime)
        {
            foreach (PlayerState player in new PlayerState[] { Player1, Player2, Player3, Player4 })
            {
                // The copy has to come before the new read, or lastController would equal
                // controller and no press would ever show as new.
                player.lastController = player.controller;
                player.controller = GamePad.GetState(player.index);
                // The signed-in gamer is read again every frame, so a sign-out shows up on the
                // next Update as a null loggedInGamer.
                player.loggedInGamer = Gamer.SignedInGamers[player.index];
                player.isSignedIn = player.loggedInGamer != null;
            }
            base.Update(gameTime);
        }
    }

    /// <summary>
    /// Turns a push of a pad's left stick past a threshold into a single press, like a D-pad
    /// button: it counts on the frame the stick crosses the threshold.
    /// </summary>
    public class ThumbstickClick : GameComponent
    {
        /// <summary>
        /// A stick axis must go strictly past ±0.5 to count as a press.
        /// </summary>
        private const float THRESHOLD = 0.5f;
        /// <summary>
        /// Indexed by (int)PlayerIndex, 0 to 3. Both arrays start at zero, so no click can register
        /// before the first Update.
        /// </summary>
        private static Vector2[] sticks = new Vector2[4];
        private static Vector2[] lastSticks = new Vector2[4];

        public ThumbstickClick(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < 4; i++)
            {
                // As in Players.Update, the previous value is saved before the new read, so each
                // click method sees a change only on the update where it happens.
                lastSticks[i] = sticks[i];
                sticks[i] = GamePad.GetState((PlayerIndex)i).ThumbSticks.Left;
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Returns true only on the update where Y rises past the threshold. For example, Y going
        /// from 0.4 to 0.6 returns true, and the next update with 0.7 after 0.6 returns false.
        /// </summary>
        public static bool leftStickClickedUp(PlayerIndex index)
        {
            return sticks[(int)index].Y > THRESHOLD && lastSticks[(int)index].Y <= THRESHOLD;
        }

        /// <summary>
        /// Mirror of the up test. Y must fall below -0.5 from at or above -0.5, and the other two
        /// methods apply the same rule on X.
        /// </summary>
        public static bool leftStickClickedDown(PlayerIndex index)
        {
            return sticks[(int)index].Y < -THRESHOLD && lastSticks[(int)index].Y >= -THRESHOLD;
        }

        public static bool leftStickClickedLeft(PlayerIndex index)
        {
            return sticks[(int)index].X < -THRESHOLD && lastSticks[(int)index].X >= -THRESHOLD;
        }

        public static bool leftStickClickedRight(PlayerIndex index)
        {
            return sticks[(int)index].X > THRESHOLD && lastSticks[(int)index].X <= THRESHOLD;
        }
    }
}
