// Stand-in for the font resource assembly JapaneseResource.dll, whose font SWF is the product's content and is not in
// the project. 003 FlashLoader ExtractFont reads the static property JapaneseFonts by reflection; it holds a blank
// placeholder (no bytes) in place of the font data.
namespace Dorlania.CYTETEC.Presentation.JapaneseResource.Properties
{
    public class Resources
    {
        public static byte[] JapaneseFonts
        {
            get { return new byte[0]; }
        }
    }
}
