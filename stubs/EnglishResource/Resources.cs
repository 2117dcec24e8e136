// Stand-in for the font resource assembly EnglishResource.dll, whose font SWF is the product's content and is not in
// the project. 003 FlashLoader ExtractFont reads the static property EnglishFonts by reflection; it holds a blank
// placeholder (no bytes) in place of the font data.
namespace Dorlania.CYTETEC.Presentation.EnglishResource.Properties
{
    public class Resources
    {
        public static byte[] EnglishFonts
        {
            get { return new byte[0]; }
        }
    }
}
