// Stand-in for Xbox LIVE's sign-in and marketplace services (Microsoft.Xna.Framework.GamerServices),
// which MonoGame does not have. Only the members that Game1 calls. Nobody is ever signed in, and
// the game always answers as an unpaid trial: nothing here or in the program turns the trial off.
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>
        /// Accepted and kept, but it never changes IsTrialMode.
        /// </summary>
        public static bool SimulateTrialMode { get; set; }

        public static bool IsTrialMode
        {
            get { return true; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Marketplace: the offer to buy the full game was shown to player " + player + ".");
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public string Gamertag = "";
    }

    public class SignedInGamerCollection
    {
        /// <summary>
        /// Nobody signs in here, so every controller gives null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }
}
