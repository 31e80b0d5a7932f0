using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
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
            Run(() =>
            {
                Game = new TestGame();
                Game.RunOneFrame();
                // The stand-in's controller comes up beside the game's start.
                while (!GamePad.GetCapabilities(PlayerIndex.One).IsConnected)
                {
                    Game.Play(1 / 60.0);
                }
            });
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
    /// Game1 with its Update and Draw driven by a chosen clock, keyboard and controller buttons.
    /// </summary>
    class TestGame : Game1
    {
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic);
        static readonly FieldInfo platform = typeof(Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic);

        const string sdl = "libSDL2-2.0.so.0";
        [DllImport(sdl)] static extern int SDL_JoystickIsVirtual(int deviceIndex);
        [DllImport(sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        public const int A = 0, B = 1, X = 2, Y = 3, Back = 4, DPadLeft = 13, LeftStickX = 0, LeftStickY = 1, RightTrigger = 5;

        static IntPtr pad()
        {
            int index = 0;
            while (SDL_JoystickIsVirtual(index) == 0) index++;
            return SDL_JoystickOpen(index);
        }

        public static void Hold(int button, bool down)
        {
            SDL_JoystickSetVirtualButton(pad(), button, (byte)(down ? 1 : 0));
        }

        public static void Axis(int axis, short value)
        {
            SDL_JoystickSetVirtualAxis(pad(), axis, value);
        }

        /// <summary>
        /// Presses a button for one frame, then waits out the menus' quarter-second debounce.
        /// </summary>
        public void Tap(int button)
        {
            Hold(button, true);
            Play(1 / 60.0);
            Hold(button, false);
            Play(0.3);
        }

        public static void Press(params Keys[] keys)
        {
            setKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        /// <summary>
        /// Runs frames of 1/60 s, each an Update and a Draw that is shown, for the given seconds.
        /// </summary>
        public void Play(double seconds)
        {
            for (int i = 0; i < (int)Math.Round(seconds * 60); i++)
            {
                // As MonoGame's own loop does: SDL's events first, so the controller is read anew.
                platform.GetValue(this).GetType().GetMethod("SdlRunLoop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(platform.GetValue(this), null);
                GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 60));
                Update(frame);
                BeginDraw();
                Draw(frame);
                EndDraw();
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
