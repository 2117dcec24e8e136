/*
 * Wraps one low-level keyboard hook message as cancelable event data, exposing whether it is a
 * press or release and the WPF Key converted from its virtual-key code through KeyboardState.
 */
namespace Dorlania.CYTETEC.Common.KeyBoard
{
    using System.ComponentModel;
    using System.Windows.Input;

    public class KeyboardHookedEventArgs : CancelEventArgs
    {
        private KeyboardMessage message;

        private KeyboardState keyState;

        internal KeyboardHookedEventArgs(KeyboardMessage message, ref Win32KeyboardState state)
        {
            this.message = message;
            this.Win32KeyState = state;
        }

        /// <summary>
        /// The private setter rebuilds keyState, so Key is always converted from the stored state.
        /// </summary>
        public Win32KeyboardState Win32KeyState
        {
            get
            {
                return this.keyState.Win32KeyState;
            }

            private set
            {
                this.keyState = new KeyboardState(value);
            }
        }

        public KeyboardUpDown UpDown
        {
            get
            {
                // Only KeyDown and SysKeyDown count as presses; every other message, including
                // both up messages, reports Up.
                switch (this.message)
                {
                    case KeyboardMessage.KeyDown:
                    case KeyboardMessage.SysKeyDown:
                        return KeyboardUpDown.Down;
                    default:
                        return KeyboardUpDown.Up;
                }
            }
        }

        public Key Key
        {
            get
            {
                return this.keyState.Key;
            }
        }
    }

    /// <summary>
    /// Only the constructor converts KeyCode, so setting either property later does not recompute
    /// the other.
    /// </summary>
    public class KeyboardState
    {
        public KeyboardState(Win32KeyboardState keyState)
        {
            this.Key = KeyInterop.KeyFromVirtualKey(keyState.KeyCode);
            this.Win32KeyState = keyState;
        }

        public Key Key { get; set; }

        public Win32KeyboardState Win32KeyState { get; set; }
    }
}
