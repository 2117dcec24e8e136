using System;
using System.Linq;
using System.Xml;
using System.Reflection;
using System.IO;

namespace Dorlania.CYTETEC.Presentation.XSLT
{
    /// <summary>
    /// The EmbeddedResourceResolver class implements the XmlResolver class
    /// to allow the XmlReader to load the SystemResources.xsl file
    /// from an embedded resource within the application assembly.
    /// </summary>
    class EmbeddedResourceResolver : XmlUrlResolver
    {
        /// <summary>
        /// Returns a Stream object that originates from the
        /// embedded resources of this class.
        /// </summary>
        /// <param name="absoluteUri">The URI of the resource
        ///     being resolved.</param>
        /// <param name="role">The current xsl:import or
        ///     xsl:include element.</param>
        /// <param name="ofObjectToReturn">The requested object type.</param>
        /// <returns></returns>
        public override object GetEntity(Uri absoluteUri,
                                         string role,
                                         Type ofObjectToReturn)
        {
            // The resource is found by file name alone in the namespace of this class, so any
            // directory part of the URI is ignored; a name with no matching resource gives a null
            // stream.
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            return thisAssembly.GetManifestResourceStream(
                this.GetType(),
                Path.GetFileName(absoluteUri.AbsolutePath));
        }
    }
}
