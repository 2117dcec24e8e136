namespace Dorlania.CYTETEC.Common.FlashLoader.External
{
    /// <summary>
    /// One call from Flash Player: the function name and its decoded arguments. A request that
    /// could not be read gives null arguments.
    /// </summary>
    public class ExternalInterfaceCall
    {
        public ExternalInterfaceCall(string functionName, object[] arguments)
        {
            _functionName = functionName;
            _arguments = arguments;
        }

        #region Properties

        public string FunctionName
        {
            get { return _functionName; }
        }

        public object[] Arguments
        {
            get { return _arguments; }
        }

        #endregion

        #region Instance variables

        private string _functionName;
        private object[] _arguments;

        #endregion
    }
}
