using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Digger.Tests
{
    /// <summary>
    /// The game as Program starts it, made once for all tests. MonoGame's GL context belongs to
    /// the thread that made the window, so every test runs its body on that one thread.
    /// </summary>
    public class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        internal TestGame Game;

        public GameFixture()
        {
            // Isolated storage lands under XDG_DATA_HOME: start from an empty high-score table.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("digger").FullName);
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }).Start();
            Run(() => { Game = new TestGame(); Game.RunOneFrame(); });
        }

        public void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() => { try { action(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public void Dispose()
        {
            Run(() => Game.Dispose());
            work.CompleteAdding();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    /// <summary>
    /// Game1 with its Update and Draw driven by a chosen clock and keyboard.
    /// </summary>
    class TestGame : Game1
    {
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic);

        public static void Press(params Keys[] keys)
        {
            setKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        /// <summary>
        /// Runs frames of 1/60 s, each an Update and a Draw, for the given seconds.
        /// </summary>
        public void Play(double seconds)
        {
            for (int i = 0; i < (int)Math.Round(seconds * 60); i++)
            {
                GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 60));
                Update(frame);
                Draw(frame);
            }
        }

        /// <summary>
        /// Starts a game from the title screen with Space, as a player does, and waits until the
        /// world moves; no Troll has come out yet.
        /// </summary>
        public void StartGame()
        {
            gameState = GameStates.TitleScreen;
            Press(Keys.Space);
            Play(0.6);
            Press();
            LastSpawnCounter = 0f;
        }
    }
}
