// Stand-in for an Xbox 360 controller: these machines have none. When no pad is connected as the
// game starts, it attaches an SDL virtual game controller (pad one) and sets it each frame from the
// keyboard and from presses made in code (tests). MonoGame's GamePad then reads it like a real pad.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Mower
{
    public class VirtualGamePad : GameComponent
    {
        private const string SDL = "libSDL2-2.0.so.0";

        [DllImport(SDL)]
        private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SDL)]
        private static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SDL)]
        private static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(SDL)]
        private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        // In SDL's game controller button order.
        private static readonly Buttons[] buttonOrder = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y,
            Buttons.Back, Buttons.BigButton, Buttons.Start, Buttons.LeftStick, Buttons.RightStick,
            Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.DPadUp, Buttons.DPadDown,
            Buttons.DPadLeft, Buttons.DPadRight };
        private static readonly Dictionary<Buttons, Keys> buttonKeys = new Dictionary<Buttons, Keys> {
            { Buttons.DPadUp, Keys.Up }, { Buttons.DPadDown, Keys.Down }, { Buttons.DPadLeft, Keys.Left },
            { Buttons.DPadRight, Keys.Right }, { Buttons.A, Keys.Enter }, { Buttons.B, Keys.Escape },
            { Buttons.Y, Keys.Y }, { Buttons.Start, Keys.P } };

        private static IntPtr joystick;
        private static HashSet<Buttons> held = new HashSet<Buttons>();
        private static Vector2 leftStick;
        private static Vector2 rightStick;

        public VirtualGamePad(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            if (!GamePad.GetState(PlayerIndex.One).IsConnected)
                joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, buttonOrder.Length, 0));
            base.Initialize();
        }

        /// <summary>
        /// Holds a button down (or lets it go) until told otherwise.
        /// </summary>
        public static void SetButton(Buttons button, bool down)
        {
            if (down)
                held.Add(button);
            else
                held.Remove(button);
        }

        /// <summary>
        /// Holds the sticks where given; up is positive Y, as on GamePadState.
        /// </summary>
        public static void SetSticks(Vector2 left, Vector2 right)
        {
            leftStick = left;
            rightStick = right;
        }

        public override void Update(GameTime gameTime)
        {
            if (joystick == IntPtr.Zero)
                return;
            KeyboardState keys = Keyboard.GetState();
            for (int i = 0; i < buttonOrder.Length; i++)
            {
                Keys key;
                bool down = held.Contains(buttonOrder[i]) ||
                    (buttonKeys.TryGetValue(buttonOrder[i], out key) && keys.IsKeyDown(key));
                SDL_JoystickSetVirtualButton(joystick, i, (byte)(down ? 1 : 0));
            }
            Vector2 left = leftStick + KeyStick(keys, Keys.W, Keys.S, Keys.A, Keys.D);
            Vector2 right = rightStick + KeyStick(keys, Keys.I, Keys.K, Keys.J, Keys.L);
            float[] axes = { left.X, -left.Y, right.X, -right.Y };
            for (int axis = 0; axis < axes.Length; axis++)
                SDL_JoystickSetVirtualAxis(joystick, axis, (short)(MathHelper.Clamp(axes[axis], -1, 1) * short.MaxValue));
        }

        private static Vector2 KeyStick(KeyboardState keys, Keys up, Keys down, Keys left, Keys right)
        {
            return new Vector2((keys.IsKeyDown(right) ? 1 : 0) - (keys.IsKeyDown(left) ? 1 : 0),
                (keys.IsKeyDown(up) ? 1 : 0) - (keys.IsKeyDown(down) ? 1 : 0));
        }
    }
}
