/*
 * Lists the literal attribute values used in the XML: lowercase boolean text, ascending or
 * descending sort order, a textual null, and the window states maximized, minimized and normal.
 */
namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    public static class XmlAttributeValue
    {
        public const string True = "true";
        public const string False = "false";
        public const string Ascending = "ascending";
        public const string Descending = "descending";
        public const string Null = "null";
        public const string Maximized = "maximized";
        public const string Minimized = "minimized";
        public const string Normal = "normal";
    }
}
