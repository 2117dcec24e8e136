// Stand-in for the Flash player's COM interop assembly (Interop.ShockwaveFlashObjects), which exists only
// where the Flash ActiveX player is installed. It holds the player's interface with just the members that
// 003 FlashLoader uses; AxInterop.ShockwaveFlashObjects implements it without playing or drawing anything.
namespace ShockwaveFlashObjects
{
    public interface IShockwaveFlash
    {
        void LoadMovie(int layer, string url);

        void Play();

        void Stop();

        int TotalFrames { get; }

        string BGColor { get; set; }

        /// <summary>
        /// Calls a function that the movie registered, with an ExternalInterface invoke request, and
        /// returns the movie's answer in the same XML encoding.
        /// </summary>
        string CallFunction(string request);

        /// <summary>
        /// Answers the movie's call that the FlashCall event is carrying.
        /// </summary>
        void SetReturnValue(string returnValue);
    }
}
