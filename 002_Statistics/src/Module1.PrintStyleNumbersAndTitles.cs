/*
 * Exposes a PrintController's print-style settings to native callers, mostly as static get and set
 * pairs, covering the header and footer margin and font, the problem-number border, visibility,
 * numbering and font, page numbering, and the problem title and source. Every function reads the
 * controller the same way: it adds 4 bytes to the address in o, reinterprets the sum as an n
 * pointer, passes it to bjs and casts the result to PrintController before reading or writing
 * exactly one property. Nothing is cached here, so calls may come in any order and a set is seen
 * by the next get made through the same proxy. Font faces arrive as ATL.l pointers and are turned
 * into managed strings through etr, ets and bgs, while bool values cross the boundary as single
 * bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML;

internal partial class Module1
{
    /// <summary>
    /// The controller lookup adds a byte offset, not an element offset, because o is first cast to
    /// IntPtr; a proxy at 0x1000 gives 0x1004 to bjs. Every accessor below repeats this exact
    /// expression, so a change to that offset must be made in all of them. The margin is stored as
    /// the int it arrives as, with no range check here.
    /// </summary>
    internal static unsafe void SetHeaderFooterHeaderMargin(CPrintXMLControllerProxy* o, int value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_HeaderMargin = value;}
    /// <summary>
    /// The same value pointer is cast to ATL.ag* and handed to both etr and ets; ets's result is
    /// cast to uint and passed to bgs together with etr's result. The string is built before the
    /// controller is looked up, and only the finished string is assigned.
    /// </summary>
    internal static unsafe void SetHeaderFooterFontFace(CPrintXMLControllerProxy* o, ATL.l* value) {string r = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_FontFace = r;}
    /// <summary>
    /// Height stays a ushort from caller to property, so any value from 0 to 65535 is returned
    /// exactly as stored, with no conversion.
    /// </summary>
    internal static unsafe ushort GetHeaderFooterFontHeight(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_FontHeight; }
    /// <summary>
    /// A height written here is what GetHeaderFooterFontHeight reads back, since both touch the
    /// same PrintController property.
    /// </summary>
    internal static unsafe void SetHeaderFooterFontHeight(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_FontHeight = value;}
    /// <summary>
    /// Weight is passed through as a plain ushort; whatever scale the caller uses is kept as is,
    /// with no mapping to named weights.
    /// </summary>
    internal static unsafe ushort GetHeaderFooterFontWeight(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_FontWeight; }
    internal static unsafe void SetHeaderFooterFontWeight(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_FontWeight = value;}
    /// <summary>
    /// Pitch is carried the same way as weight and height, a ushort with no conversion in either
    /// direction.
    /// </summary>
    internal static unsafe ushort GetHeaderFooterFontPitch(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_FontPitch; }
    internal static unsafe void SetHeaderFooterFontPitch(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_FontPitch = value;}
    /// <summary>
    /// The character set is the only font attribute held as a byte, so it is limited to 0 to 255 by
    /// its type alone.
    /// </summary>
    internal static unsafe byte GetHeaderFooterFontCharacterSet(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_FontCharacterSet; }
    internal static unsafe void SetHeaderFooterFontCharacterSet(CPrintXMLControllerProxy* o, byte value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_FontCharacterSet = value;}
    /// <summary>
    /// Italic is a ushort rather than a bool, so it is not marshalled as a single byte, and a
    /// nonzero value such as 2 comes back as 2 rather than being reduced to true.
    /// </summary>
    internal static unsafe ushort GetHeaderFooterItalic(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_Italic; }
    internal static unsafe void SetHeaderFooterItalic(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_Italic = value;}
    /// <summary>
    /// UnderLine follows the same numeric rule as Italic: the ushort is stored and returned
    /// unchanged, not collapsed to 0 or 1.
    /// </summary>
    internal static unsafe ushort GetHeaderFooterUnderLine(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_UnderLine; }
    internal static unsafe void SetHeaderFooterUnderLine(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_HeaderFooter_FontAttributes_UnderLine = value;}
    /// <summary>
    /// MarshalAs(UnmanagedType.U1) makes the returned bool one byte, 0 or 1, instead of the default
    /// four-byte Win32 BOOL, so the native side must read a single byte.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetProblemNumberBorderVisible(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_Visible; }
    /// <summary>
    /// The parameter is marshalled as one byte; under U1 marshalling any nonzero byte arrives as
    /// true.
    /// </summary>
    internal static unsafe void SetProblemNumberBorderVisible(CPrintXMLControllerProxy* o, [MarshalAs(UnmanagedType.U1)] bool value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_Visible = value;}
    /// <summary>
    /// Each side of the problem-number border has its own type, an int with no validation here, so
    /// the four sides can differ.
    /// </summary>
    internal static unsafe int GetProblemNumberLeftBorderType(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_LeftBorderType; }
    internal static unsafe void SetProblemNumberLeftBorderType(CPrintXMLControllerProxy* o, int value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_LeftBorderType = value;}
    /// <summary>
    /// The top border type is independent of the left one: setting the left to 3 leaves whatever
    /// the top holds.
    /// </summary>
    internal static unsafe int GetProblemNumberTopBorderType(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_TopBorderType; }
    internal static unsafe void SetProblemNumberTopBorderType(CPrintXMLControllerProxy* o, int value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_TopBorderType = value;}
    /// <summary>
    /// Right border type, read and written on its own property like the other sides.
    /// </summary>
    internal static unsafe int GetProblemNumberRightBorderType(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_RightBorderType; }
    internal static unsafe void SetProblemNumberRightBorderType(CPrintXMLControllerProxy* o, int value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_RightBorderType = value;}
    /// <summary>
    /// Bottom border type completes the four sides; none of these setters touches the others.
    /// </summary>
    internal static unsafe int GetProblemNumberBottomBorderType(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_BottomBorderType; }
    internal static unsafe void SetProblemNumberBottomBorderType(CPrintXMLControllerProxy* o, int value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_BottomBorderType = value;}
    /// <summary>
    /// This pair reads and writes PrintStyle_ProblemNumber_Border_LeftBorderColor, so through these
    /// two functions the colour is the left side's only. Colours are carried as short.
    /// </summary>
    internal static unsafe short GetProblemNumberBorderColor(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_LeftBorderColor; }
    internal static unsafe void SetProblemNumberBorderColor(CPrintXMLControllerProxy* o, short value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_LeftBorderColor = value;}
    /// <summary>
    /// The top colour has its own property, so a value set through SetProblemNumberBorderColor does
    /// not reach it.
    /// </summary>
    internal static unsafe short GetProblemNumberTopBorderColor(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_TopBorderColor; }
    internal static unsafe void SetProblemNumberTopBorderColor(CPrintXMLControllerProxy* o, short value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_TopBorderColor = value;}
    /// <summary>
    /// Right border colour, a short stored without conversion.
    /// </summary>
    internal static unsafe short GetProblemNumberRightBorderColor(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_RightBorderColor; }
    internal static unsafe void SetProblemNumberRightBorderColor(CPrintXMLControllerProxy* o, short value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_RightBorderColor = value;}
    /// <summary>
    /// Bottom border colour, also a short, independent of the left colour set above.
    /// </summary>
    internal static unsafe short GetProblemNumberBottomBorderColor(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_BottomBorderColor; }
    internal static unsafe void SetProblemNumberBottomBorderColor(CPrintXMLControllerProxy* o, short value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Border_BottomBorderColor = value;}
    /// <summary>
    /// Whether the problem number shows is held apart from PrintStyle_ProblemNumber_Border_Visible,
    /// so the number and its border can be shown or hidden separately.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetProblemNumberVisible(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Visible; }
    internal static unsafe void SetProblemNumberVisible(CPrintXMLControllerProxy* o, [MarshalAs(UnmanagedType.U1)] bool value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Visible = value;}
    /// <summary>
    /// Position is an int passed straight through; this code gives no meaning or range to its
    /// values.
    /// </summary>
    internal static unsafe int GetProblemNumberPosition(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Position; }
    internal static unsafe void SetProblemNumberPosition(CPrintXMLControllerProxy* o, int value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_Position = value;}
    /// <summary>
    /// The start number is stored as given, so setting 5 makes the getter return 5; zero and
    /// negative values are not rejected here.
    /// </summary>
    internal static unsafe int GetProblemNumberStartNumber(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_StartNumber; }
    internal static unsafe void SetProblemNumberStartNumber(CPrintXMLControllerProxy* o, int value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_StartNumber = value;}
    /// <summary>
    /// No0Display is a bool and crosses as one byte, like the other visibility flags.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetProblemNumberNo0Display(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_No0Display; }
    /// <summary>
    /// The incoming byte becomes the bool stored on the problem-number group, kept apart from
    /// PrintStyle_PageNumber_No0Display.
    /// </summary>
    internal static unsafe void SetProblemNumberNo0Display(CPrintXMLControllerProxy* o, [MarshalAs(UnmanagedType.U1)] bool value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_No0Display = value;}
    /// <summary>
    /// Uses the same etr, ets and bgs string building as the header and footer face, but assigns
    /// the result to the problem-number font attributes.
    /// </summary>
    internal static unsafe void SetProblemNumberFontFace(CPrintXMLControllerProxy* o, ATL.l* value) {string r = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_FontFace = r;}
    /// <summary>
    /// Problem-number height is its own property, so changing the header and footer height leaves
    /// it as it was.
    /// </summary>
    internal static unsafe ushort GetProblemNumberFontHeight(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_FontHeight; }
    internal static unsafe void SetProblemNumberFontHeight(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_FontHeight = value;}
    /// <summary>
    /// Weight for the problem-number font, a ushort passed through unchanged.
    /// </summary>
    internal static unsafe ushort GetProblemNumberFontWeight(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_FontWeight; }
    internal static unsafe void SetProblemNumberFontWeight(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_FontWeight = value;}
    /// <summary>
    /// Pitch for the problem-number font, stored as given.
    /// </summary>
    internal static unsafe ushort GetProblemNumberFontPitch(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_FontPitch; }
    internal static unsafe void SetProblemNumberFontPitch(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_FontPitch = value;}
    /// <summary>
    /// Character set for the problem-number font, held in one byte.
    /// </summary>
    internal static unsafe byte GetProblemNumberFontCharacterSet(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_FontCharacterSet; }
    internal static unsafe void SetProblemNumberFontCharacterSet(CPrintXMLControllerProxy* o, byte value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_FontCharacterSet = value;}
    /// <summary>
    /// Italic here is a ushort too, so values other than 0 and 1 pass through untouched.
    /// </summary>
    internal static unsafe ushort GetProblemNumberItalic(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_Italic; }
    internal static unsafe void SetProblemNumberItalic(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_Italic = value;}
    /// <summary>
    /// UnderLine for the problem number, numeric like Italic.
    /// </summary>
    internal static unsafe ushort GetProblemNumberUnderLine(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_UnderLine; }
    internal static unsafe void SetProblemNumberUnderLine(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemNumber_FontAttributes_UnderLine = value;}
    /// <summary>
    /// Page-number visibility lives on its own group, independent of
    /// PrintStyle_ProblemNumber_Visible.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetPageNumberVisible(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_PageNumber_Visible; }
    internal static unsafe void SetPageNumberVisible(CPrintXMLControllerProxy* o, [MarshalAs(UnmanagedType.U1)] bool value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_PageNumber_Visible = value;}
    /// <summary>
    /// The page start number and the problem start number are separate int properties, so setting
    /// one to 10 does not change the other.
    /// </summary>
    internal static unsafe int GetPageNumberStartNumber(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_PageNumber_StartNumber; }
    internal static unsafe void SetPageNumberStartNumber(CPrintXMLControllerProxy* o, int value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_PageNumber_StartNumber = value;}
    /// <summary>
    /// PrintStyle_PageNumber_No0Display is kept apart from the problem-number flag of the same
    /// name, so each group can differ.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetPageNumberNo0Display(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_PageNumber_No0Display; }
    internal static unsafe void SetPageNumberNo0Display(CPrintXMLControllerProxy* o, [MarshalAs(UnmanagedType.U1)] bool value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_PageNumber_No0Display = value;}
    /// <summary>
    /// Title settings live in a Title subgroup under ProblemTitle; these functions touch only that
    /// subgroup, not the Source one.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetProblemTitleVisible(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_Visible; }
    /// <summary>
    /// Stores the title visibility from a single-byte bool, just as the other U1 setters do.
    /// </summary>
    internal static unsafe void SetProblemTitleVisible(CPrintXMLControllerProxy* o, [MarshalAs(UnmanagedType.U1)] bool value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_Visible = value;}
    /// <summary>
    /// Same string building as the other font-face setters, assigned to
    /// PrintStyle_ProblemTitle_Title_FontAttributes_FontFace.
    /// </summary>
    internal static unsafe void SetProblemTitleFontFace(CPrintXMLControllerProxy* o, ATL.l* value) {string r = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_FontFace = r;}
    /// <summary>
    /// Title height is independent of the source height under the same ProblemTitle group.
    /// </summary>
    internal static unsafe ushort GetProblemTitleFontHeight(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_FontHeight; }
    internal static unsafe void SetProblemTitleFontHeight(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_FontHeight = value;}
    /// <summary>
    /// Title weight, a ushort with no mapping.
    /// </summary>
    internal static unsafe ushort GetProblemTitleFontWeight(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_FontWeight; }
    internal static unsafe void SetProblemTitleFontWeight(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_FontWeight = value;}
    /// <summary>
    /// Title pitch, stored unchanged.
    /// </summary>
    internal static unsafe ushort GetProblemTitleFontPitch(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_FontPitch; }
    internal static unsafe void SetProblemTitleFontPitch(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_FontPitch = value;}
    /// <summary>
    /// Title character set, one byte.
    /// </summary>
    internal static unsafe byte GetProblemTitleFontCharacterSet(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_FontCharacterSet; }
    internal static unsafe void SetProblemTitleFontCharacterSet(CPrintXMLControllerProxy* o, byte value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_FontCharacterSet = value;}
    /// <summary>
    /// Title Italic is a ushort, returned exactly as stored.
    /// </summary>
    internal static unsafe ushort GetProblemTitleItalic(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_Italic; }
    internal static unsafe void SetProblemTitleItalic(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_Italic = value;}
    /// <summary>
    /// Title UnderLine, numeric like the other UnderLine values.
    /// </summary>
    internal static unsafe ushort GetProblemTitleUnderLine(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_UnderLine; }
    internal static unsafe void SetProblemTitleUnderLine(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Title_FontAttributes_UnderLine = value;}
    /// <summary>
    /// The Source functions target PrintStyle_ProblemTitle_Source, a sibling of the Title subgroup,
    /// so title and source can be shown and styled separately.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetProblemSourceVisible(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_Visible; }
    internal static unsafe void SetProblemSourceVisible(CPrintXMLControllerProxy* o, [MarshalAs(UnmanagedType.U1)] bool value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_Visible = value;}
    /// <summary>
    /// The source type is an int passed through unchanged; this code attaches no meaning to its
    /// values.
    /// </summary>
    internal static unsafe int GetProblemSourceType(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_SourceType; }
    internal static unsafe void SetProblemSourceType(CPrintXMLControllerProxy* o, int value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_SourceType = value;}
    /// <summary>
    /// Builds the face string like the other setters and assigns it to the Source subgroup's font
    /// attributes.
    /// </summary>
    internal static unsafe void SetProblemSourceFontFace(CPrintXMLControllerProxy* o, ATL.l* value) {string r = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_FontFace = r;}
    /// <summary>
    /// Source height, a ushort kept apart from the title height.
    /// </summary>
    internal static unsafe ushort GetProblemSourceFontHeight(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_FontHeight; }
    internal static unsafe void SetProblemSourceFontHeight(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_FontHeight = value;}
    /// <summary>
    /// Source weight, stored as given.
    /// </summary>
    internal static unsafe ushort GetProblemSourceFontWeight(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_FontWeight; }
    internal static unsafe void SetProblemSourceFontWeight(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_FontWeight = value;}
    /// <summary>
    /// Source pitch, a ushort with no conversion.
    /// </summary>
    internal static unsafe ushort GetProblemSourceFontPitch(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_FontPitch; }
    internal static unsafe void SetProblemSourceFontPitch(CPrintXMLControllerProxy* o, ushort value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_FontPitch = value;}
    /// <summary>
    /// Source character set, limited to one byte by its type.
    /// </summary>
    internal static unsafe byte GetProblemSourceFontCharacterSet(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_FontCharacterSet; }
    internal static unsafe void SetProblemSourceFontCharacterSet(CPrintXMLControllerProxy* o, byte value) {((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_FontCharacterSet = value;}
    /// <summary>
    /// Source Italic is read as a ushort, so a stored 2 is returned as 2.
    /// </summary>
    internal static unsafe ushort GetProblemSourceItalic(CPrintXMLControllerProxy* o) { return ((PrintController)bjs((n*)((IntPtr)o + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_Italic; }
}
