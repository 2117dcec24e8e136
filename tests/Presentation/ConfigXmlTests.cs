using System.IO;
using System.Xml;
using Dorlania.CYTETEC.Presentation.Common.Xml;
using Xunit;
using XmlAttribute = Dorlania.CYTETEC.Presentation.Common.Xml.Attribute;

namespace Cytetec.Tests.Presentation
{
    // config.xml's reading, creation and corrupt-file prompt live in InitializePresentation, which Mono
    // can't load (its AppClass is of the WPF App type); SaveConfigData writes through these two.
    public class ConfigXmlTests
    {
        [Fact]
        public void ConfigXml_KeysUpdatedOrAddedAndTheFileRewritten()
        {
            string config = Path.Combine(TestFolder.Create(), "app", "config.xml");
            var doc = new XmlDocument();
            doc.LoadXml("<presentation version='0.0.0.0'><textsize value='45'/></presentation>");
            Assert.False(Document.Save(doc, null));
            Assert.True(Document.Save(doc, config));
            File.SetAttributes(config, FileAttributes.ReadOnly);

            XmlAttribute.WriteAttributeData(doc, "textsize", "value", "50", "45");
            XmlAttribute.WriteAttributeData(doc, "selectedcolor", "value", null, "red");
            Assert.True(Document.Save(doc, config));

            var saved = new XmlDocument();
            saved.Load(config);
            Assert.Equal("50", ((XmlElement)saved.SelectSingleNode("/presentation/textsize")).GetAttribute("value"));
            Assert.Equal("red", ((XmlElement)saved.SelectSingleNode("/presentation/selectedcolor")).GetAttribute("value"));
        }
    }
}
