namespace Dorlania.CYTETEC.Common.KeyBoard {
    using System;

    /// <summary>
    /// 키보드 이벤트 핸들러
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event</param>
    public delegate void KeyboardHookedEventHandler(object sender, KeyboardHookedEventArgs e);

    /// <summary>
    /// Keyboard down up status
    /// </summary>
    public enum KeyboardUpDown {
        /// <summary>
        /// Down is 0, the default value of the enum.
        /// </summary>
        Down = 0,
        Up = 1
    }

    /// <summary>
    /// win32 keyboard messages
    /// </summary>
    public enum KeyboardMessage {
        /// <summary>
        /// Values match the Win32 message numbers so a raw message can be cast straight to this
        /// enum.
        /// </summary>
        KeyDown = 0x0100, //WM_KEYDOWN,
        KeyUp = 0x0101, //WM_KEYUP,
        SysKeyDown = 0x0104, //WM_SYSKEYDOWN
        SysKeyUp = 0x0105 //WM_SYSKEYUP
    }

    /// <summary>
    /// Win32 keyboard state
    /// </summary>
    public struct Win32KeyboardState {
        /// <summary>
        /// 키코드
        /// </summary>
        public int KeyCode;

        /// <summary>
        /// scan code
        /// </summary>
        public int ScanCode;

        /// <summary>
        /// Fields follow the Win32 low-level keyboard hook record in order and width; reordering
        /// them would break marshaling.
        /// </summary>
        public int Flag;

        public int Time;

        public IntPtr ExtraInfo;
    }
}
