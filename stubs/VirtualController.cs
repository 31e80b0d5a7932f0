// Stand-in for the game controller and the touch screen, which these machines lack: a virtual SDL
// game controller whose buttons and sticks the keyboard works, and the left mouse button as one
// finger on MonoGame's touch panel. It starts by itself when the program loads and comes up once
// MonoGame has initialised SDL.
// Keys: A, B, X, Y press buttons A, B, X, Y; Backspace presses Back; I, J, K, L the D-pad up,
// left, down, right; keypad 8, 4, 2, 6 push the left stick up, left, down, right; R pulls the
// right trigger.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace Digger
{
    static class VirtualController
    {
        const string sdl = "libSDL2-2.0.so.0";
        const uint SDL_INIT_GAMECONTROLLER = 0x2000;
        const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;
        const int SDL_KEYDOWN = 0x300, SDL_KEYUP = 0x301;
        const int SDL_MOUSEMOTION = 0x400, SDL_MOUSEBUTTONDOWN = 0x401, SDL_MOUSEBUTTONUP = 0x402;

        delegate int EventFilter(IntPtr userdata, IntPtr sdlEvent);

        [DllImport(sdl)] static extern uint SDL_WasInit(uint flags);
        [DllImport(sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(sdl)] static extern void SDL_AddEventWatch(EventFilter filter, IntPtr userdata);

        /// <summary>
        /// SDL scancodes and the buttons they press: A, B, X, Y, Back, D-pad up, left, down, right.
        /// </summary>
        static readonly int[,] buttonKeys = { { 4, 0 }, { 5, 1 }, { 27, 2 }, { 28, 3 }, { 42, 4 },
                                              { 12, 11 }, { 13, 13 }, { 14, 12 }, { 15, 14 } };

        /// <summary>
        /// SDL scancodes, the axis they move, where to while held and where back to: keypad 8, 2
        /// the left stick's Y (up is negative), keypad 4, 6 its X, R the right trigger, which rests
        /// at the axis' minimum.
        /// </summary>
        static readonly int[,] axisKeys = { { 96, 1, short.MinValue, 0 }, { 90, 1, short.MaxValue, 0 },
                                            { 92, 0, short.MinValue, 0 }, { 94, 0, short.MaxValue, 0 },
                                            { 21, 5, short.MaxValue, short.MinValue } };

        /// <summary>
        /// MonoGame's desktop build feeds its touch panel from no device, so touches go in where a
        /// touch screen's driver would put them.
        /// </summary>
        static readonly Action<int, TouchLocationState, Vector2, bool> addTouch =
            typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
                new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) })
            .CreateDelegate<Action<int, TouchLocationState, Vector2, bool>>();

        static readonly EventFilter watch = onEvent;
        static IntPtr pad;

        [ModuleInitializer]
        internal static void Start()
        {
            new Thread(comeUp) { IsBackground = true }.Start();
        }

        static void comeUp()
        {
            while (SDL_WasInit(SDL_INIT_GAMECONTROLLER) == 0)
            {
                Thread.Sleep(10);
            }
            // Six axes and the fifteen buttons of a game controller.
            pad = SDL_JoystickOpen(SDL_JoystickAttachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6, 15, 0));

            // MonoGame makes its window just after initialising SDL; until then TouchPanel has none.
            while (true)
            {
                try
                {
                    TouchPanel.EnableMouseTouchPoint = true;
                    break;
                }
                catch (NullReferenceException)
                {
                    Thread.Sleep(10);
                }
            }
            SDL_AddEventWatch(watch, IntPtr.Zero);
        }

        /// <summary>
        /// Sees every key and mouse event as MonoGame's loop takes it from SDL, so a click shorter
        /// than a frame still counts.
        /// </summary>
        static int onEvent(IntPtr userdata, IntPtr sdlEvent)
        {
            int type = Marshal.ReadInt32(sdlEvent);
            // SDL_KeyboardEvent: repeat at byte 13, scancode at 16. SDL_MouseButtonEvent: button
            // at 16; SDL_MouseMotionEvent: button mask at 16; both have x, y at 20 and 24.
            if ((type == SDL_KEYDOWN || type == SDL_KEYUP) && Marshal.ReadByte(sdlEvent, 13) == 0)
            {
                int scancode = Marshal.ReadInt32(sdlEvent, 16);
                byte down = (byte)(type == SDL_KEYDOWN ? 1 : 0);
                for (int i = 0; i < buttonKeys.GetLength(0); i++)
                {
                    if (buttonKeys[i, 0] == scancode)
                    {
                        SDL_JoystickSetVirtualButton(pad, buttonKeys[i, 1], down);
                    }
                }
                for (int i = 0; i < axisKeys.GetLength(0); i++)
                {
                    if (axisKeys[i, 0] == scancode)
                    {
                        SDL_JoystickSetVirtualAxis(pad, axisKeys[i, 1], (short)axisKeys[i, 3 - down]);
                    }
                }
            }

            Vector2 position = new Vector2(Marshal.ReadInt32(sdlEvent, 20), Marshal.ReadInt32(sdlEvent, 24));
            if ((type == SDL_MOUSEBUTTONDOWN || type == SDL_MOUSEBUTTONUP) && Marshal.ReadByte(sdlEvent, 16) == 1)
            {
                addTouch(0, type == SDL_MOUSEBUTTONDOWN ? TouchLocationState.Pressed : TouchLocationState.Released, position, true);
            }
            if (type == SDL_MOUSEMOTION && (Marshal.ReadInt32(sdlEvent, 16) & 1) != 0)
            {
                addTouch(0, TouchLocationState.Moved, position, true);
            }
            return 1;
        }
    }
}
