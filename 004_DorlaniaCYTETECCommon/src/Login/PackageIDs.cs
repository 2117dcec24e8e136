/*
 * Holds a list of package ID strings, which starts out null.
 */
namespace Dorlania.CYTETEC.Common.Login
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class PackageIDs
    {
        public PackageIDs()
        {
        }

        public List<string> IDs { get; set; }
    }
}
