// Stand-in for an Xbox 360 controller: an SDL2 virtual game controller, attached through
// the same SDL library that MonoGame loads, so that MonoGame's GamePad reads it as a real pad.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace OhNoes
{
    public unsafe class VirtualGamePad
    {
        #region SDL
        const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;

        static delegate* unmanaged<int, int, int, int, int> s_attachVirtual;
        static delegate* unmanaged<int, IntPtr> s_open;
        static delegate* unmanaged<IntPtr, int, byte, int> s_setButton;
        static delegate* unmanaged<IntPtr, int, short, int> s_setAxis;
        #endregion

        #region Attributes
        // SDL's GameController order of buttons and axes
        static readonly Buttons[] s_buttons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back,
            Buttons.BigButton, Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder,
            Buttons.RightShoulder, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
        const int AXIS_LEFTX = 0, AXIS_RIGHTX = 2, AXIS_TRIGGERLEFT = 4, AXIS_TRIGGERRIGHT = 5;

        private IntPtr m_joystick;
        #endregion

        /// <summary>
        /// Attaches the pad. SDL is initialised in the Game constructor, so call this after it.
        /// </summary>
        public VirtualGamePad()
        {
            if (s_open == null)
            {
                IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
                s_attachVirtual = (delegate* unmanaged<int, int, int, int, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtual");
                s_open = (delegate* unmanaged<int, IntPtr>)NativeLibrary.GetExport(sdl, "SDL_JoystickOpen");
                s_setButton = (delegate* unmanaged<IntPtr, int, byte, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualButton");
                s_setAxis = (delegate* unmanaged<IntPtr, int, short, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualAxis");
            }
            int index = s_attachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6, s_buttons.Length, 0);
            m_joystick = s_open(index);
            if (index < 0 || m_joystick == IntPtr.Zero)
            {
                throw new InvalidOperationException("SDL could not attach a virtual game controller.");
            }
            SetTrigger(false, 0f);
            SetTrigger(true, 0f);
        }

        public void Press(Buttons button)
        {
            SetButton(button, true);
        }

        public void Release(Buttons button)
        {
            SetButton(button, false);
        }

        private void SetButton(Buttons button, bool down)
        {
            if (button == Buttons.LeftTrigger || button == Buttons.RightTrigger)
            {
                SetTrigger(button == Buttons.RightTrigger, down ? 1f : 0f);
            }
            else
            {
                s_setButton(m_joystick, Array.IndexOf(s_buttons, button), (byte)(down ? 1 : 0));
            }
        }

        /// <summary>
        /// Sets a stick as XNA reads it: x and y from -1 to 1, y up.
        /// </summary>
        public void SetStick(bool right, float x, float y)
        {
            int axis = right ? AXIS_RIGHTX : AXIS_LEFTX;
            s_setAxis(m_joystick, axis, (short)(MathHelper.Clamp(x, -1f, 1f) * 32767));
            s_setAxis(m_joystick, axis + 1, (short)(MathHelper.Clamp(-y, -1f, 1f) * 32767));
        }

        /// <summary>
        /// Sets a trigger from 0 (released) to 1 (fully pressed).
        /// </summary>
        public void SetTrigger(bool right, float value)
        {
            s_setAxis(m_joystick, right ? AXIS_TRIGGERRIGHT : AXIS_TRIGGERLEFT, (short)(MathHelper.Clamp(value, 0f, 1f) * 65535 - 32768));
        }
    }
}
