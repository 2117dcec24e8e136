/*
 * Holds shared string constants: file and directory names, XML attribute names and XML element
 * names. The classes have no state or logic, so changing a value changes what every user of it
 * reads or writes.
 */
namespace Dorlania.CYTETEC.PrintCreator.PrintControls.ConstMembers.TemplateStrings {
	public static class File {
		public const string InstPackageXmlFile = "inst_package.xml";
		public const string TemplateDirectoryName = "Template";
		public const string TemplateIndexFileName = "index.xml";
		public const string UseTemplateHistoryFileName = "usetemplatehistory.xml";
		public const string CaptureDirectoryName = "Captures";
		public const string CanCapturePackageList = "EnablePresenCapture.xml";
		public const string SystemConfigFileForPresen = "config.xml";	// プレゼン本体の設定ファイル名
	}
	/// <summary>
	/// Attribute names are all lowercase as written, and XML names are case-sensitive, so changing
	/// the case breaks matching against existing files.
	/// </summary>
	public static class XMLAttributeName {
		public const string FileAttribute = "file";
		public const string PaperAttribute = "paper";
		public const string DescriptionAttribute = "description";
		public const string ImageAttribute = "image";
		public const string LastUseDateAttribute = "lastusedate";
		public const string UseCountAttribute = "usecnt";
		public const string PathAttributeForPresen = "path";
		public const string IDAttribute = "id";
		public const string PresenAttribute = "presen";
	}
	public static class XMLElementName {
		public const string TemplatesElement = "Templates";
		public const string TemplateElement = "Template";
		public const string SaveDataElementForPresen = "savedata";
		public const string PackageElement = "package";
	}
}
