// Stand-in for the Microsoft Office interop assemblies (Word, PowerPoint, Excel and the Office core
// types), which need Office itself installed on Windows. Office is a whole host program and is not
// rebuilt here: each Application can't be created, as on a machine without Office (the COM class is
// not registered), so 013's OfficeJtdImageFileConverter takes its own failure path. The enums hold
// just the members that converter names.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue,
        msoFalse,
        msoCTrue
    }
}

namespace Microsoft.Office.Interop
{
    internal static class OfficeHost
    {
        // REGDB_E_CLASSNOTREG
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        internal static COMException NotInstalled(string name)
        {
            return new COMException(name + " is not installed on this machine.", ClassNotRegistered);
        }
    }
}

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Application()
        {
            throw OfficeHost.NotInstalled("Microsoft Word");
        }
    }

    public enum WdAlertLevel { wdAlertsNone }

    public enum WdViewType { wdPrintView }

    public enum WdExportFormat { wdExportFormatXPS }

    public enum WdExportOptimizeFor { wdExportOptimizeForPrint }

    public enum WdExportRange { wdExportAllDocument }

    public enum WdExportItem { wdExportDocumentWithMarkup }

    public enum WdExportCreateBookmarks { wdExportCreateWordBookmarks }

    public enum WdSaveOptions { wdDoNotSaveChanges }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Application
    {
        public Application()
        {
            throw OfficeHost.NotInstalled("Microsoft PowerPoint");
        }
    }

    public enum PpAlertLevel { ppAlertsNone }

    public enum PpSaveAsFileType { ppSaveAsXPS }
}

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            throw OfficeHost.NotInstalled("Microsoft Excel");
        }
    }

    public enum XlFixedFormatType { xlTypeXPS }

    public enum XlFixedFormatQuality { xlQualityStandard }
}
