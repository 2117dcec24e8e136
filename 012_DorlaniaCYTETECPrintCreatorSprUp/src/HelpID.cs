/*
 * Maps four distribution screens (send, send result, QR code and history) to help identifiers,
 * stored as strings so their leading zeros are kept.
 */
namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    public static class HelpID
    {
        public const string DistributionSend = "0816";
        public const string DistributionSendResult = "0817";
        public const string DistributionQR = "0818";
        public const string DistributionHistory = "0819";
    }
}
