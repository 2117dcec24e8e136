/*
 * Loads a stamp definition XML file and makes each stamp's image attribute a full path under a
 * given folder. It then returns the first stampdata element as XML text, or null when the file is
 * missing, unreadable or has no stampdata element.
 */
using System.Xml;
using Dorlania.CYTETEC.Common.Xml;

namespace Dorlania.CYTETEC.Presentation.Common.Tool
{
    public class Data
    {
        public static string GetStampData(string stampPath, string directoryPath)
        {
            if (!string.IsNullOrEmpty(stampPath) && System.IO.File.Exists(stampPath))
            {
                System.Xml.XmlDocument stampDocument = new System.Xml.XmlDocument();

                try
                {
                    stampDocument.Load(stampPath);
                    ChangeImageFullPath(stampDocument, directoryPath);
                    // Paths are rewritten before this search, so the returned XML carries full
                    // image paths. "//stampdata" takes the first match in document order.
                    XmlNode stampDataNode = stampDocument.DocumentElement.SelectSingleNode("//stampdata");
                    return (stampDataNode == null) ? null : stampDataNode.OuterXml;
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        public static bool ChangeImageFullPath(XmlDocument targetDpcument, string directoryPath)
        {
            try
            {
                // Only stamp elements with a non-empty image attribute are selected, so stamps
                // without one are left untouched.
                var imageSearchQuery = @"//stamp[@image!=""""]";
                var imageNodes = targetDpcument.SelectNodes(imageSearchQuery);
                string imagePath = null;
                string fullPath = null;

                foreach (XmlElement node in imageNodes)
                {
                    imagePath = node.GetAttribute("image");
                    fullPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, directoryPath, imagePath);
                    // An empty combined path leaves the original image value as it was.
                    if (!string.IsNullOrEmpty(fullPath))
                    {
                        node.SetAttribute("image", fullPath);
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
