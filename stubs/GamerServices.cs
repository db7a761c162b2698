// Stand-in for XNA's sign-in and billing services (Microsoft.Xna.Framework.GamerServices), which
// MonoGame lacks. Sign-in makes local profiles at once; billing always answers unpaid, so the game
// stays in trial mode unless a test's own call sets SimulateTrialMode to false.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return true; } }
    }

    public class Gamer
    {
        public string Gamertag { get; protected set; }

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex { get; private set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        public SignedInGamer(PlayerIndex playerIndex, string gamertag)
        {
            PlayerIndex = playerIndex;
            Gamertag = gamertag;
        }
    }

    public class SignedInGamerCollection : List<SignedInGamer>
    {
        /// <summary>
        /// The gamer signed in on that pad, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return Find(gamer => gamer.PlayerIndex == index); }
        }
    }

    public static class Guide
    {
        /// <summary>
        /// The stand-in's panes close at once, so the Guide is never seen open.
        /// </summary>
        public static bool IsVisible { get { return false; } }

        /// <summary>
        /// Nothing is ever bought here: only a test may set this to false.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        /// <summary>
        /// Signs a local profile into each of the first paneCount pads that has nobody signed in.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex index = PlayerIndex.One; (int)index < paneCount; index++)
            {
                if (Gamer.SignedInGamers[index] == null)
                    Gamer.SignedInGamers.Add(new SignedInGamer(index, "Player " + ((int)index + 1)));
            }
        }

        /// <summary>
        /// The marketplace answers unpaid: trial mode stays on.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            Task<StorageDevice> selection = Task.FromResult(new StorageDevice());
            if (callback != null)
                callback(selection);
            return selection;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }
}

namespace Microsoft.Xna.Framework.Net
{
    // Stand-in: the game names this namespace only in using lines.
}
