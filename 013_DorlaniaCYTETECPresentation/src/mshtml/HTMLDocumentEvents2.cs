/*
 * COM interop declarations for the browser's MSHTML document object model, marked TypeIdentifier
 * so they act as embedded interop types matched to the real COM types by GUID. HTMLDocumentEvents2
 * is the event sink: attaching handlers to the HTMLDocumentEvents2_Event events, which use the
 * delegates below, receives context-menu and mouse-over/out notifications carrying an
 * IHTMLEventObj. The other interfaces declare only the document, element and event-object members
 * they list.
 */
namespace mshtml
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// As an IDispatch-only interface, calls are matched by DispId rather than method order, so the
    /// DispId values must stay as declared.
    /// </summary>
    [ComImport, Guid("3050F613-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface HTMLDocumentEvents2
    {
        /// <summary>
        /// PreserveSig returns the bool to the COM caller as the handler result, not wrapped in an
        /// HRESULT.
        /// </summary>
        [DispId(1023), MethodImpl(MethodImplOptions.PreserveSig)]
        bool oncontextmenu([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
        [DispId(-2147418104), MethodImpl(MethodImplOptions.PreserveSig)]
        void onmouseover([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
        [DispId(-2147418103), MethodImpl(MethodImplOptions.PreserveSig)]
        void onmouseout([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
    }

    /// <summary>
    /// Pairs these .NET events with the sink interface, so each event is raised by the same-named
    /// method in HTMLDocumentEvents2.
    /// </summary>
    [ComEventInterface(typeof(HTMLDocumentEvents2), typeof(HTMLDocumentEvents2)), TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_Event")]
    public interface HTMLDocumentEvents2_Event
    {
        event HTMLDocumentEvents2_oncontextmenuEventHandler oncontextmenu;

        event HTMLDocumentEvents2_onmouseoutEventHandler onmouseout;

        event HTMLDocumentEvents2_onmouseoverEventHandler onmouseover;
    }

    /// <summary>
    /// Only the context-menu delegate returns bool, mirroring its sink method.
    /// </summary>
    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_oncontextmenuEventHandler")]
    public delegate bool HTMLDocumentEvents2_oncontextmenuEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_onmouseoutEventHandler")]
    public delegate void HTMLDocumentEvents2_onmouseoutEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_onmouseoverEventHandler")]
    public delegate void HTMLDocumentEvents2_onmouseoverEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);

    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), TypeIdentifier]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        /// <summary>
        /// showUI defaults to false and value is optional, so a caller can pass just the command
        /// name.
        /// </summary>
        [DispId(0x429)]
        bool execCommand([MarshalAs(UnmanagedType.BStr), In] string cmdID, [In, Optional, DefaultParameterValue(false)] bool showUI, [MarshalAs(UnmanagedType.Struct), In, Optional] object value);
    }

    [TypeIdentifier, Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B"), ComImport]
    public interface IHTMLDocument3
    {
        IHTMLElement documentElement { [DispId(0x433)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, TypeIdentifier, Guid("3050F434-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLElement2
    {
        int scrollHeight { [DispId(-2147417055)] get; }

        int scrollWidth { [DispId(-2147417054)] get; }

        /// <summary>
        /// Getter and setter share one DispId, as an IDispatch property does.
        /// </summary>
        int scrollTop { [DispId(-2147417053)] get; [DispId(-2147417053)] [param: In] set; }

        int scrollLeft { [DispId(-2147417052)] get; [DispId(-2147417052)] [param: In] set; }
    }

    [Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier, ComImport]
    public interface IHTMLEventObj
    {
        int clientX { [DispId(0x3fc)] get; }

        int clientY { [DispId(0x3fd)] get; }
    }
}
