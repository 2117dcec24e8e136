namespace Dorlania.CYTETEC.Common.FlashLoader.External
{
    /// <summary>
    /// Represents the method handling the ExternalInterfaceCall event.
    /// </summary>
    public delegate object ExternalInterfaceCallEventHandler(object sender, ExternalInterfaceCallEventArgs e);
}
