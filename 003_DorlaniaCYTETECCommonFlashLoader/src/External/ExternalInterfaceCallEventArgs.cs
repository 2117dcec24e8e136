using System;

namespace Dorlania.CYTETEC.Common.FlashLoader.External
{
    /// <summary>
    /// Information about a call from Flash Player to the client hosting this SWF.
    /// </summary>
    public class ExternalInterfaceCallEventArgs : EventArgs
    {
        /// <summary>
        /// Carries one Flash Player call to an ExternalInterfaceCallEventHandler. That delegate
        /// returns object rather than void.
        /// </summary>
        public ExternalInterfaceCallEventArgs(ExternalInterfaceCall functionCall)
        {
            _functionCall = functionCall;

        }

        #region Properties

        /// <summary>
        /// Information about the call from Flash Player.
        /// </summary>
        public ExternalInterfaceCall FunctionCall
        {
            get { return _functionCall; }
        }

        #endregion

        #region Instance variables

        private ExternalInterfaceCall _functionCall;

        #endregion
    }
}
