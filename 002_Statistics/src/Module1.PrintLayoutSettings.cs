/*
 * Exposes a PrintController's layout, font, version, header, footer and problem settings to native
 * callers as flat static get/set functions that each take a CPrintXMLControllerProxy pointer.
 * Every method takes the same path: it adds four bytes to the proxy address, passes that address
 * as n* to bjs, casts the result to PrintController, and then reads or writes one property or
 * calls one indexed method. The object reached through the proxy is the only state these functions
 * touch. String setters first build a managed string from the ATL value with etr, ets and bgs, and
 * bool values cross the boundary as a single byte.
 */
using System.Runtime.InteropServices;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML;

internal partial class Module1
{
  /// <summary>
  /// The offset is applied to a byte* so that +4 moves exactly four bytes; adding 4 to the typed
  /// proxy pointer would instead move four times the proxy's size. The ushort is stored without any
  /// change or check.
  /// </summary>
  internal unsafe static void SetProblemTitleSourceItalic(CPrintXMLControllerProxy* proxy, ushort value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_Italic = value;
  }

  /// <summary>
  /// Returns the stored ushort as is. The cast throws InvalidCastException if bjs yields an object
  /// of another type, and a null result makes the property access throw NullReferenceException.
  /// </summary>
  internal unsafe static ushort GetProblemTitleSourceUnderLine(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_UnderLine;
  }

  /// <summary>
  /// Writes the underline attribute on the same PrintController that GetProblemTitleSourceUnderLine
  /// reads from, with no range check in this layer.
  /// </summary>
  internal unsafe static void SetProblemTitleSourceUnderLine(CPrintXMLControllerProxy* proxy, ushort value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_ProblemTitle_Source_FontAttributes_UnderLine = value;
  }

  /// <summary>
  /// Because of U1, the native caller receives one byte: true becomes 1 and false becomes 0, not a
  /// four-byte Win32 BOOL.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetProblemTitleQuestion(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_ProblemTitle_Question;
  }

  /// <summary>
  /// Because of U1, a native byte of 0 arrives as false and any other byte, for example 1 or 255,
  /// arrives as true before it is stored.
  /// </summary>
  internal unsafe static void SetProblemTitleQuestion(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_ProblemTitle_Question = value;
  }

  /// <summary>
  /// Uses the same one-byte bool return as GetProblemTitleQuestion, but reads the Answer flag.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetProblemTitleAnswer(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_ProblemTitle_Answer;
  }

  /// <summary>
  /// Any nonzero byte from the caller is stored as true.
  /// </summary>
  internal unsafe static void SetProblemTitleAnswer(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_ProblemTitle_Answer = value;
  }

  /// <summary>
  /// Returns the Explanation flag, marshalled as one byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetProblemTitleExplanation(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_ProblemTitle_Explanation;
  }

  internal unsafe static void SetProblemTitleExplanation(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_ProblemTitle_Explanation = value;
  }

  /// <summary>
  /// Returns the question border flag as one byte, 0 or 1.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetBorderQuestion(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Border_Question;
  }

  internal unsafe static void SetBorderQuestion(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Border_Question = value;
  }

  /// <summary>
  /// The return has no marshalling attribute, so it crosses as a plain 32-bit int, and this layer
  /// applies no range to it.
  /// </summary>
  internal unsafe static int GetBorderHorizontal(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Border_Horizontal;
  }

  /// <summary>
  /// The value is passed straight through, so zero or negative numbers reach PrintController
  /// without being checked here.
  /// </summary>
  internal unsafe static void SetBorderHorizontal(CPrintXMLControllerProxy* proxy, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Border_Horizontal = value;
  }

  internal unsafe static int GetBorderVertical(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Border_Vertical;
  }

  internal unsafe static void SetBorderVertical(CPrintXMLControllerProxy* proxy, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Border_Vertical = value;
  }

  /// <summary>
  /// Returns the page border setting as an int with no conversion.
  /// </summary>
  internal unsafe static int GetBorderPage(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Border_Page;
  }

  internal unsafe static void SetBorderPage(CPrintXMLControllerProxy* proxy, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Border_Page = value;
  }

  /// <summary>
  /// The ushort return limits what callers can see to 0 through 65535 rows.
  /// </summary>
  internal unsafe static ushort GetIntervalProblemRows(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_IntervalAttributes_ProblemRows;
  }

  /// <summary>
  /// The ushort parameter means a caller cannot pass a negative row count; 0 is accepted and stored
  /// as is.
  /// </summary>
  internal unsafe static void SetIntervalProblemRows(CPrintXMLControllerProxy* proxy, ushort value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_IntervalAttributes_ProblemRows = value;
  }

  internal unsafe static ushort GetIntervalQuestionRows(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_IntervalAttributes_QuestionRows;
  }

  internal unsafe static void SetIntervalQuestionRows(CPrintXMLControllerProxy* proxy, ushort value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_IntervalAttributes_QuestionRows = value;
  }

  internal unsafe static ushort GetIntervalAnswerRows(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_IntervalAttributes_AnswerRows;
  }

  internal unsafe static void SetIntervalAnswerRows(CPrintXMLControllerProxy* proxy, ushort value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_IntervalAttributes_AnswerRows = value;
  }

  internal unsafe static ushort GetIntervalExplanationRows(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_IntervalAttributes_ExplanationRows;
  }

  internal unsafe static void SetIntervalExplanationRows(CPrintXMLControllerProxy* proxy, ushort value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_IntervalAttributes_ExplanationRows = value;
  }

  /// <summary>
  /// Returns the KeepProblem flag as one byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetIntervalKeepProblem(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_KeepProblem;
  }

  internal unsafe static void SetIntervalKeepProblem(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_KeepProblem = value;
  }

  /// <summary>
  /// Returns the PageBreak flag; the interval row counts above are read and written on their own
  /// and do not depend on it here.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetIntervalPageBreak(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_PageBreak;
  }

  internal unsafe static void SetIntervalPageBreak(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Interval_PageBreak = value;
  }

  /// <summary>
  /// Returns the side-note column flag as one byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetColumnSideNote(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Column_SideNote;
  }

  internal unsafe static void SetColumnSideNote(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Column_SideNote = value;
  }

  /// <summary>
  /// Returns the left column value as an int with no conversion.
  /// </summary>
  internal unsafe static int GetColumnLeft(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Column_Left;
  }

  internal unsafe static void SetColumnLeft(CPrintXMLControllerProxy* proxy, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Column_Left = value;
  }

  /// <summary>
  /// Returns the margin compatibility flag as one byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetMarginCompatibility(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Compatibility;
  }

  internal unsafe static void SetMarginCompatibility(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Compatibility = value;
  }

  /// <summary>
  /// Returns the default-margin flag. This layer does not make the individual margin values depend
  /// on it.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetMarginDefault(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Default;
  }

  internal unsafe static void SetMarginDefault(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Default = value;
  }

  /// <summary>
  /// Margins travel as double, so a value such as 12.5 comes back exactly as it was stored; no unit
  /// conversion happens here.
  /// </summary>
  internal unsafe static double GetMarginLeft(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Left;
  }

  /// <summary>
  /// Stores the double unchanged; NaN, infinity and negative values are not filtered in this layer.
  /// </summary>
  internal unsafe static void SetMarginLeft(CPrintXMLControllerProxy* proxy, double value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Left = value;
  }

  internal unsafe static double GetMarginTop(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Top;
  }

  internal unsafe static void SetMarginTop(CPrintXMLControllerProxy* proxy, double value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Top = value;
  }

  internal unsafe static double GetMarginRight(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Right;
  }

  internal unsafe static void SetMarginRight(CPrintXMLControllerProxy* proxy, double value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Right = value;
  }

  internal unsafe static double GetMarginBottom(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Bottom;
  }

  internal unsafe static void SetMarginBottom(CPrintXMLControllerProxy* proxy, double value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Bottom = value;
  }

  /// <summary>
  /// Returns the spacing between columns, also as an unconverted double.
  /// </summary>
  internal unsafe static double GetMarginColumn(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Column;
  }

  internal unsafe static void SetMarginColumn(CPrintXMLControllerProxy* proxy, double value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Column = value;
  }

  /// <summary>
  /// Returns the AutoHeader flag as one byte. This layer does not change Header when the flag is
  /// set.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetMarginAutoHeader(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_AutoHeader;
  }

  internal unsafe static void SetMarginAutoHeader(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_AutoHeader = value;
  }

  /// <summary>
  /// Returns the header margin as a double.
  /// </summary>
  internal unsafe static double GetMarginHeader(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Header;
  }

  internal unsafe static void SetMarginHeader(CPrintXMLControllerProxy* proxy, double value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Header = value;
  }

  /// <summary>
  /// Returns the binding-margin flag as one byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetMarginBinding(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Binding;
  }

  internal unsafe static void SetMarginBinding(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Margin_Binding = value;
  }

  /// <summary>
  /// The managed string is built before the controller is looked up. If etr, ets or bgs throws,
  /// Font_Change_JFontFace is therefore left unchanged.
  /// </summary>
  internal unsafe static void SetFontChangeJFontFace(CPrintXMLControllerProxy* proxy, ATL.l* value)
  {
    // value is reinterpreted as ATL.ag* for both etr and ets. The ets result is cast to uint in
    // the default unchecked context, so the cast reinterprets the value and does not check its
    // range.
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Change_JFontFace = text;
  }

  /// <summary>
  /// Converts the string the same way as SetFontChangeJFontFace, but stores it in
  /// Font_Change_UFontFace.
  /// </summary>
  internal unsafe static void SetFontChangeUFontFace(CPrintXMLControllerProxy* proxy, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Change_UFontFace = text;
  }

  /// <summary>
  /// Returns the font size as an int with no scaling.
  /// </summary>
  internal unsafe static int GetFontChangeFontSize(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Change_FontSize;
  }

  internal unsafe static void SetFontChangeFontSize(CPrintXMLControllerProxy* proxy, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Change_FontSize = value;
  }

  /// <summary>
  /// Returns the separate right-hand font size. It is stored apart from Font_Change_FontSize, and
  /// this layer does not link the two.
  /// </summary>
  internal unsafe static int GetFontChangeRightFontSize(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Change_RightFontSize;
  }

  internal unsafe static void SetFontChangeRightFontSize(CPrintXMLControllerProxy* proxy, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Change_RightFontSize = value;
  }

  /// <summary>
  /// Returns the FixFontSize flag as one byte. This layer does not tie Font_Mode_FontSize to it.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetFontModeFixFontSize(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Mode_FixFontSize;
  }

  internal unsafe static void SetFontModeFixFontSize(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Mode_FixFontSize = value;
  }

  /// <summary>
  /// Returns Font_Mode_FontSize, which is a different property from Font_Change_FontSize.
  /// </summary>
  internal unsafe static int GetFontModeFontSize(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Mode_FontSize;
  }

  internal unsafe static void SetFontModeFontSize(CPrintXMLControllerProxy* proxy, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).Font_Mode_FontSize = value;
  }

  /// <summary>
  /// Stores the version text. This layer does not keep SaveVersion and SaveVersionNumber in step;
  /// each setter writes only its own property.
  /// </summary>
  internal unsafe static void SetSaveVersion(CPrintXMLControllerProxy* proxy, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SaveVersion = text;
  }

  /// <summary>
  /// Converts the string like the other string setters and stores it as OpenMinVersion.
  /// </summary>
  internal unsafe static void SetOpenMinVersion(CPrintXMLControllerProxy* proxy, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).OpenMinVersion = text;
  }

  /// <summary>
  /// Returns the numeric save version, independent of the SaveVersion string.
  /// </summary>
  internal unsafe static int GetSaveVersionNumber(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).SaveVersionNumber;
  }

  internal unsafe static void SetSaveVersionNumber(CPrintXMLControllerProxy* proxy, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SaveVersionNumber = value;
  }

  /// <summary>
  /// Returns the numeric minimum open version, independent of the OpenMinVersion string.
  /// </summary>
  internal unsafe static int GetOpenMinVersionNumber(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).OpenMinVersionNumber;
  }

  internal unsafe static void SetOpenMinVersionNumber(CPrintXMLControllerProxy* proxy, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).OpenMinVersionNumber = value;
  }

  /// <summary>
  /// Returns HeaderCount as an int. The indexed header methods below pass their index on without
  /// comparing it with this count.
  /// </summary>
  internal unsafe static int GetHeaderCount(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).HeaderCount;
  }

  /// <summary>
  /// Returns FooterCount. The footer index methods likewise pass their index on without checking it
  /// here.
  /// </summary>
  internal unsafe static int GetFooterCount(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).FooterCount;
  }

  /// <summary>
  /// Returns ProblemCount. Every per-problem method below forwards its index to PrintController
  /// with no bounds check in this layer.
  /// </summary>
  internal unsafe static int GetProblemCount(CPrintXMLControllerProxy* proxy)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).ProblemCount;
  }

  /// <summary>
  /// Converts the string first, then calls PrintController.SetHeaderFile with the index exactly as
  /// received, so an index of -1 or one equal to HeaderCount is passed on unchanged.
  /// </summary>
  internal unsafe static void SetHeaderFile(CPrintXMLControllerProxy* proxy, int index, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetHeaderFile(index, text);
  }

  /// <summary>
  /// Delegates to GetHeaderPageNo with the raw index and returns its int result as is.
  /// </summary>
  internal unsafe static int GetHeaderPageNo(CPrintXMLControllerProxy* proxy, int index)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).GetHeaderPageNo(index);
  }

  /// <summary>
  /// Forwards both index and value unchanged to SetHeaderPageNo.
  /// </summary>
  internal unsafe static void SetHeaderPageNo(CPrintXMLControllerProxy* proxy, int index, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetHeaderPageNo(index, value);
  }

  /// <summary>
  /// Mirrors SetHeaderFile for footers, converting the string before calling SetFooterFile with the
  /// unchecked index.
  /// </summary>
  internal unsafe static void SetFooterFile(CPrintXMLControllerProxy* proxy, int index, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetFooterFile(index, text);
  }

  /// <summary>
  /// Delegates to GetFooterPageNo with the raw index.
  /// </summary>
  internal unsafe static int GetFooterPageNo(CPrintXMLControllerProxy* proxy, int index)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).GetFooterPageNo(index);
  }

  /// <summary>
  /// Forwards index and value unchanged to SetFooterPageNo.
  /// </summary>
  internal unsafe static void SetFooterPageNo(CPrintXMLControllerProxy* proxy, int index, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetFooterPageNo(index, value);
  }

  /// <summary>
  /// Maps to PrintController.SetProblemsProblemTitle. The string is converted first, so a
  /// conversion failure leaves that problem's title untouched.
  /// </summary>
  internal unsafe static void SetProblemTitle(CPrintXMLControllerProxy* proxy, int index, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetProblemsProblemTitle(index, text);
  }

  /// <summary>
  /// Converts the string, then calls SetProblemsProblemAuthor with the index as given.
  /// </summary>
  internal unsafe static void SetProblemAuthor(CPrintXMLControllerProxy* proxy, int index, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetProblemsProblemAuthor(index, text);
  }

  /// <summary>
  /// Calls SetProblemsProblemOriginalAuthor. It is a separate setter from SetProblemAuthor, so
  /// setting one does not change the other here.
  /// </summary>
  internal unsafe static void SetProblemOriginalAuthor(CPrintXMLControllerProxy* proxy, int index, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetProblemsProblemOriginalAuthor(index, text);
  }

  /// <summary>
  /// Converts the string and forwards it to SetProblemsProblemNewString.
  /// </summary>
  internal unsafe static void SetProblemNewString(CPrintXMLControllerProxy* proxy, int index, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetProblemsProblemNewString(index, text);
  }

  /// <summary>
  /// Forwards the converted path text to SetProblemsProblemFile. No file-system check is done in
  /// this layer.
  /// </summary>
  internal unsafe static void SetProblemFile(CPrintXMLControllerProxy* proxy, int index, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetProblemsProblemFile(index, text);
  }

  /// <summary>
  /// Calls SetProblemsProblemOriginalFile, which is separate from SetProblemsProblemFile.
  /// </summary>
  internal unsafe static void SetProblemOriginalFile(CPrintXMLControllerProxy* proxy, int index, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetProblemsProblemOriginalFile(index, text);
  }

  /// <summary>
  /// Forwards the converted string to SetProblemsProblemUserTitleFile.
  /// </summary>
  internal unsafe static void SetProblemUserTitleFile(CPrintXMLControllerProxy* proxy, int index, ATL.l* value)
  {
    string text = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetProblemsProblemUserTitleFile(index, text);
  }

  /// <summary>
  /// Returns the int from GetProblemsProblemKiremeType unchanged, with no mapping of its values
  /// here.
  /// </summary>
  internal unsafe static int GetProblemKiremeType(CPrintXMLControllerProxy* proxy, int index)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).GetProblemsProblemKiremeType(index);
  }

  /// <summary>
  /// Forwards index and the int value to SetProblemsProblemKiremeType without validating either.
  /// </summary>
  internal unsafe static void SetProblemKiremeType(CPrintXMLControllerProxy* proxy, int index, int value)
  {
    ((PrintController)bjs((n*)((byte*)proxy + 4))).SetProblemsProblemKiremeType(index, value);
  }

  /// <summary>
  /// Returns the per-problem layout flag as one byte, 0 or 1, using the same U1 rule as the style
  /// getters above.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool GetProblemStyleLayoutQuestion(CPrintXMLControllerProxy* proxy, int index)
  {
    return ((PrintController)bjs((n*)((byte*)proxy + 4))).GetProblemsProblemStyleLayoutQuestion(index);
  }
}
