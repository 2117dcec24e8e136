// Stand-in for the Windows Forms wrapper of the Flash ActiveX player (AxInterop.ShockwaveFlashObjects),
// which exists only where the player is installed. It is a plain control that loads, plays and draws
// nothing: no movie runs in it, so a call into the movie fails as it does for a function the movie never
// registered. It carries the movie's ExternalInterface calls to the host (FlashCall, answered through
// SetReturnValue), and holds just the members that 003 FlashLoader uses.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ShockwaveFlashObjects;

namespace AxShockwaveFlashObjects
{
    public delegate void _IShockwaveFlashEvents_FlashCallEventHandler(object sender, _IShockwaveFlashEvents_FlashCallEvent e);

    public class _IShockwaveFlashEvents_FlashCallEvent
    {
        public string request;

        public _IShockwaveFlashEvents_FlashCallEvent(string request)
        {
            this.request = request;
        }
    }

    public class AxShockwaveFlash : Control, ISupportInitialize, IShockwaveFlash
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        private string returnValue;

        /// <summary>
        /// Raised for each ExternalInterface call that the movie makes.
        /// </summary>
        public event _IShockwaveFlashEvents_FlashCallEventHandler FlashCall;

        public new bool RightToLeft { get; set; }

        public AxHost.State OcxState { get; set; }

        public string BGColor { get; set; }

        /// <summary>
        /// The player is gone once disposed, and then reading this throws.
        /// </summary>
        public int TotalFrames
        {
            get
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }
                return 0;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void LoadMovie(int layer, string url)
        {
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public virtual string CallFunction(string request)
        {
            throw new COMException("no movie is running", E_FAIL);
        }

        public void SetReturnValue(string returnValue)
        {
            this.returnValue = returnValue;
        }

        /// <summary>
        /// A call from the movie: raises FlashCall and gives the movie what the host answered.
        /// </summary>
        protected string RaiseOnFlashCall(string request)
        {
            returnValue = null;
            if (FlashCall != null)
            {
                FlashCall(this, new _IShockwaveFlashEvents_FlashCallEvent(request));
            }
            return returnValue;
        }
    }
}
