/*
 * Loads default print-style settings from a Windows INI file into public fields that other code
 * reads. The fields start with built-in values, and LoadDefaultStyleValues then overwrites most of
 * them by reading keys from the "PrinTStyle" section. It reads through the typed helpers
 * getString, getInt and getDouble, and each of these goes through getValue. getValue calls the
 * Win32 GetPrivateProfileStringW with the path in PrintController.INIFilePath, so that path must
 * be set before loading, or every read returns its fallback. Some values are combined or converted
 * through PrintXMLUtil before being stored, and unparsable text quietly becomes the per-key
 * fallback.
 */
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements;
using PrintElement = Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintElement;
using PrintStyleElement = Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement;
using ProblemTitleElement = Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemTitleElement;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML
{
	/// <summary>
	/// Every setting is an instance field, so each instance loads and keeps its own copy; only the
	/// import and the capacity constant are static.
	/// </summary>
	public class INIFileUtility
	{
		/// <summary>
		/// Wide-character import of the Win32 profile reader. It copies the value of lpKeyName in
		/// section lpAppName into lpReturnedString, or copies lpDefault when the key is absent. It
		/// writes at most nSize characters including the terminating null and returns the count
		/// copied, not counting that null. SetLastError lets a caller read the Win32 error through
		/// Marshal.GetLastWin32Error after a call.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern UInt32 GetPrivateProfileString(
		  string lpAppName,
		  string lpKeyName,
		  string lpDefault,
		  StringBuilder lpReturnedString,
		  UInt32 nSize,
		  string lpFileName);

		/// <summary>
		/// Buffer size in characters for every read; a stored value longer than 511 characters
		/// comes back cut short by the API rather than failing.
		/// </summary>
		private const int c_capacity = 512;

		/// <summary>
		/// These initializers hold only until LoadDefaultStyleValues runs. Loading replaces them
		/// with the method's own fallbacks even when no INI path is set, and some fallbacks differ.
		/// For example, the header title string starts as "書名" but becomes the empty string if
		/// Hyoudai is missing, and the header font height starts at 22 but falls back to 21.
		/// </summary>
		public PrintStyleElement.Paper.Size_Paper Default_PrintStyle_Paper_Size = PrintStyleElement.Paper.Size_Paper.B4;
		public PrintStyleElement.Paper.DirectionAndColumns_Paper Default_PrintStyle_Paper_DirectionAndColumns = PrintStyleElement.Paper.DirectionAndColumns_Paper.VERTICAL_2STEP;
		public bool Default_PrintStyle_Layout_LayoutAttributes_Question = true;
		public bool Default_PrintStyle_Layout_LayoutAttributes_Answer = true;
		public bool Default_PrintStyle_Layout_LayoutAttributes_Explanation = false;
		public bool Default_PrintStyle_Layout_LayoutAttributes_ExplanationMark = true;
		public bool Default_PrintStyle_Layout_Block = false;
		public bool Default_PrintStyle_Layout_BreakPageForBlock = true;
		public bool Default_PrintStyle_HeaderFooter_Title_Visible = true;
		public String Default_PrintStyle_HeaderFooter_Title_String = "書名";
		public bool Default_PrintStyle_HeaderFooter_NameField_Visible = true;
		public PrintStyleElement.NameField.NameFiledPosition Default_PrintStyle_HeaderFooter_NameField_Position = PrintStyleElement.NameField.NameFiledPosition.TOP1;
		public String Default_PrintStyle_HeaderFooter_NameField_String = "左記";
		/// <summary>
		/// Has no initializer, so it holds the enum's zero value until NameKazari is loaded.
		/// </summary>
		public PrintStyleElement.NameField.NameFiledBorder Default_PrintStyle_HeaderFooter_NameField_Border;
		public PrintStyleElement.HeaderFooter.Display_HeaderFooter Default_PrintStyle_HeaderFooter_Display = PrintStyleElement.HeaderFooter.Display_HeaderFooter.ALLPAGE_SAME;
		public PrintStyleElement.HeaderFooter.HeaderMargin_HeaderFotter Default_PrintStyle_HeaderFooter_HeaderMargin = PrintStyleElement.HeaderFooter.HeaderMargin_HeaderFotter.PAGE_EVERY;
		public String Default_PrintStyle_HeaderFooter_FontAttributes_FontFace = "ＭＳ 明朝";
		public UInt16 Default_PrintStyle_HeaderFooter_FontAttributes_FontHeight = 22;
		public UInt16 Default_PrintStyle_HeaderFooter_FontAttributes_FontWeight = 400;
		/// <summary>
		/// Pitch fields without initializers start at 0, which is also the loader's fallback for
		/// the PitchAndFamily keys.
		/// </summary>
		public UInt16 Default_PrintStyle_HeaderFooter_FontAttributes_FontPitch;
		public UInt16 Default_PrintStyle_HeaderFooter_FontAttributes_Italic = 0;
		public UInt16 Default_PrintStyle_HeaderFooter_FontAttributes_UnderLine = 0;
		public Byte Default_PrintStyle_HeaderFooter_FontAttributes_FontCharacterSet = 128;
		public PrintElement.Print.BorderType Default_PrintStyle_ProblemNumber_Border_LeftBorderType = PrintElement.Print.BorderType.LINE1;
		public PrintElement.Print.BorderType Default_PrintStyle_ProblemNumber_Border_TopBorderType = PrintElement.Print.BorderType.LINE1;
		public PrintElement.Print.BorderType Default_PrintStyle_ProblemNumber_Border_RightBorderType = PrintElement.Print.BorderType.LINE1;
		public PrintElement.Print.BorderType Default_PrintStyle_ProblemNumber_Border_BottomBorderType = PrintElement.Print.BorderType.LINE1;
		/// <summary>
		/// Border colors start at 0 and are loaded as raw integers narrowed to Int16.
		/// </summary>
		public Int16 Default_PrintStyle_ProblemNumber_Border_LeftBorderColor;
		public Int16 Default_PrintStyle_ProblemNumber_Border_TopBorderColor;
		public Int16 Default_PrintStyle_ProblemNumber_Border_RightBorderColor;
		public Int16 Default_PrintStyle_ProblemNumber_Border_BottomBorderColor;
		public PrintStyleElement.ProblemNumber.Position_ProblemNumber Default_PrintStyle_ProblemNumber_Position = PrintStyleElement.ProblemNumber.Position_ProblemNumber.TOP;
		public bool Default_PrintStyle_ProblemNumber_Visible = false;
		public UInt16 Default_PrintStyle_ProblemNumber_StartNumber = 1;
		public bool Default_PrintStyle_ProblemNumber_No0Display = false;
		public String Default_PrintStyle_ProblemNumber_FontAttributes_FontFace = "ＭＳ 明朝";
		public UInt16 Default_PrintStyle_ProblemNumber_FontAttributes_FontHeight = 18;
		public UInt16 Default_PrintStyle_ProblemNumber_FontAttributes_FontWeight = 400;
		public UInt16 Default_PrintStyle_ProblemNumber_FontAttributes_FontPitch;
		public UInt16 Default_PrintStyle_ProblemNumber_FontAttributes_Italic = 0;
		public UInt16 Default_PrintStyle_ProblemNumber_FontAttributes_UnderLine = 0;
		public Byte Default_PrintStyle_ProblemNumber_FontAttributes_FontCharacterSet = 128;
		public bool Default_PrintStyle_PageNumber_Visible = true;
		public UInt16 Default_PrintStyle_PageNumber_StartNumber = 1;
		public bool Default_PrintStyle_PageNumber_No0Display = true;
		public bool Default_PrintStyle_ProblemTitle_Title_Visible = true;
		public String Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontFace = "ＭＳ 明朝";
		public UInt16 Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontHeight = 18;
		public UInt16 Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontWeight = 400;
		public UInt16 Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontPitch;
		/// <summary>
		/// The loader sets face, height, weight, charset and pitch for the problem title font but
		/// never Italic or UnderLine, so these two keep their initializers.
		/// </summary>
		public UInt16 Default_PrintStyle_ProblemTitle_Title_FontAttributes_Italic = 0;
		public UInt16 Default_PrintStyle_ProblemTitle_Title_FontAttributes_UnderLine = 0;
		public Byte Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontCharacterSet = 128;
		public bool Default_PrintStyle_ProblemTitle_Source_Visible = false;
		public ProblemTitleElement.Source.SourceType_Source Default_PrintStyle_ProblemTitle_Source_SourceType = ProblemTitleElement.Source.SourceType_Source.BOOKNAME_PROBLEMNO;
		public String Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontFace = "ＭＳ 明朝";
		public UInt16 Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontHeight = 18;
		public UInt16 Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontWeight = 400;
		public UInt16 Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontPitch;
		public UInt16 Default_PrintStyle_ProblemTitle_Source_FontAttributes_Italic = 0;
		public UInt16 Default_PrintStyle_ProblemTitle_Source_FontAttributes_UnderLine = 0;
		public Byte Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontCharacterSet = 128;
		public bool Default_PrintStyle_ProblemTitle_Question = false;
		public bool Default_PrintStyle_ProblemTitle_Answer = false;
		public bool Default_PrintStyle_ProblemTitle_Explanation = false;
		public bool Default_PrintStyle_ProblemNumber_Border_Visible = false;
		public bool Default_PrintStyle_Border_Question = false;
		public UInt16 Default_PrintStyle_Interval_IntervalAttributes_ProblemRows = 0;
		/// <summary>
		/// LoadDefaultStyleValues never assigns this field, so it stays 0 unless other code sets
		/// it.
		/// </summary>
		public UInt16 Default_PrintStyle_Interval_IntervalAttributes_QuestionRows;
		public UInt16 Default_PrintStyle_Interval_IntervalAttributes_AnswerRows = 0;
		public UInt16 Default_PrintStyle_Interval_IntervalAttributes_ExplanationRows = 0;
		public bool Default_PrintStyle_Interval_KeepProblem = false;
		public bool Default_PrintStyle_Interval_PageBreak = false;
		public PrintElement.Print.BorderType Default_PrintStyle_Border_Horizontal = PrintElement.Print.BorderType.LINE1;
		public PrintElement.Print.BorderType Default_PrintStyle_Border_Vertical = PrintElement.Print.BorderType.LINE1;
		public PrintElement.Print.BorderType Default_PrintStyle_Border_Page = PrintElement.Print.BorderType.LINE1;
		public bool Default_PrintStyle_Column_SideNote = false;
		public UInt16 Default_PrintStyle_Column_Left = 0;
		public bool Default_PrintStyle_Margin_Compatibility = false;
		public bool Default_PrintStyle_Margin_Default = false;
		/// <summary>
		/// Margins start at 0.0 and are filled from the keys ending in 2005, parsed through
		/// getDouble.
		/// </summary>
		public Double Default_PrintStyle_Margin_Left;
		public Double Default_PrintStyle_Margin_Top;
		public Double Default_PrintStyle_Margin_Right;
		public Double Default_PrintStyle_Margin_Bottom;
		public Double Default_PrintStyle_Margin_Column;
		public bool Default_PrintStyle_Margin_AutoHeader = false;
		public Double Default_PrintStyle_Margin_Header = 0.0;
		public bool Default_PrintStyle_Margin_Binding = false;

		/// <summary>
		/// Null or 0 until the last block of LoadDefaultStyleValues fills them.
		/// </summary>
		public String Default_Font_Change_JFontFace;
		public String Default_Font_Change_UFontFace;
		public int Default_Font_Change_FontSize;
		public int Default_Font_Change_RightFontSize;
		public bool Default_Font_Mode_FixFontSize = false;
		public UInt16 Default_Font_Mode_FontSize = 0;

		/// <summary>
		/// Fills the fields from the INI file in one pass. Each call rereads every key, so calling
		/// it again after the file changes refreshes the values. Every read uses section
		/// "PrinTStyle" and the shared capacity.
		/// </summary>
		public void LoadDefaultStyleValues()
		{
			// Yousi and m_DansaiMuki together decide both the paper size and the direction/column
			// layout, so PrintXMLUtil derives both fields from this pair. The fallbacks 2 and 0
			// apply to each key separately.
			int m_iYousi = getInt("PrinTStyle", "Yousi", 2, c_capacity);
			int m_iDansaiMuki = getInt("PrinTStyle", "m_DansaiMuki", 0, c_capacity);
			Default_PrintStyle_Paper_Size = PrintXMLUtil.ConvertYoushiDansaimuki_To_PaperSize(m_iYousi, m_iDansaiMuki);
			Default_PrintStyle_Paper_DirectionAndColumns = PrintXMLUtil.ConvertYoushiDansaimuki_To_DirectionAndColumn(m_iYousi, m_iDansaiMuki);

			// Integer flags become booleans by comparing with zero, so any nonzero value,
			// including -1, means true. Non-numeric text parses as the fallback instead.
			Default_PrintStyle_Interval_PageBreak = (getInt("PrinTStyle", "1mai1mon", 0, c_capacity) != 0);
			Default_PrintStyle_HeaderFooter_Title_Visible = (getInt("PrinTStyle", "HyoudaiUmu", 1, c_capacity) != 0);
			Default_PrintStyle_HeaderFooter_Title_String = getString("PrinTStyle", "Hyoudai", "", c_capacity);
			// The fallback is a template made of full-width spaces and labels. It is used both
			// when the key is absent and when no file path is set.
			Default_PrintStyle_HeaderFooter_NameField_String = getString("PrinTStyle", "Namae", "(\u3000\u3000)組(\u3000\u3000)番\u3000名前(\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000)\u3000", c_capacity);
			Default_PrintStyle_HeaderFooter_NameField_Visible = (getInt("PrinTStyle", "Simeiran", 1, c_capacity) != 0);
			// The converter takes NotHyo2P first and AllSameHyoudaiSw second, the reverse of the
			// order they are read here.
			int m_iAllSameHyoudaiSw = getInt("PrinTStyle", "AllSameHyoudaiSw", 1, c_capacity);
			int m_iNotHyo2P = getInt("PrinTStyle", "NotHyo2P", 0, c_capacity);
			Default_PrintStyle_HeaderFooter_Display = PrintXMLUtil.ConvertNotHyo2AllSameHyoudaiSw_To_HeaderHooter_Display(m_iNotHyo2P, m_iAllSameHyoudaiSw);

			Default_PrintStyle_PageNumber_Visible = (getInt("PrinTStyle", "PageNoUmu", 1, c_capacity) != 0);
			// A plain cast narrows the int to UInt16. In the default unchecked context a negative
			// value wraps (-1 becomes 65535), and values above 65535 lose their high bits.
			Default_PrintStyle_PageNumber_StartNumber = (UInt16)getInt("PrinTStyle", "StartPage", 1, c_capacity);
			Default_PrintStyle_PageNumber_No0Display = (getInt("PrinTStyle", "PageNo0Disp", 1, c_capacity) != 0);

			// Row intervals for problem, answer and explanation. QuestionRows has no key and keeps
			// its value.
			Default_PrintStyle_Interval_IntervalAttributes_ProblemRows = (UInt16)getInt("PrinTStyle", "Kankaku", 2, c_capacity);
			Default_PrintStyle_Interval_IntervalAttributes_AnswerRows = (UInt16)getInt("PrinTStyle", "KankakuA", 0, c_capacity);
			Default_PrintStyle_Interval_IntervalAttributes_ExplanationRows = (UInt16)getInt("PrinTStyle", "KankakuK", 0, c_capacity);

			Default_PrintStyle_ProblemNumber_Visible = (getInt("PrinTStyle", "MonNoFuyo", 0, c_capacity) != 0);
			Default_PrintStyle_ProblemNumber_StartNumber = (UInt16)getInt("PrinTStyle", "KaisiNo", 1, c_capacity);
			Default_PrintStyle_ProblemNumber_No0Display = (getInt("PrinTStyle", "KaisiNo0Disp", 0, c_capacity) != 0);
			// Convert.ToInt32 turns the flag into 0 or 1, and the result is shifted by one. So
			// MonNoLeft = 0 gives enum value 1, and any nonzero value gives 2.
			Default_PrintStyle_ProblemNumber_Position = (PrintStyleElement.ProblemNumber.Position_ProblemNumber)(Convert.ToInt32(getInt("PrinTStyle", "MonNoLeft", 0, c_capacity) != 0) + 1);

			Default_PrintStyle_ProblemNumber_Border_Visible = (getInt("PrinTStyle", "Waku", 0, c_capacity) != 0);
			// Indexes 0 to 3 in the key names map to left, top, right and bottom in that order,
			// for both colors and line styles.
			Default_PrintStyle_ProblemNumber_Border_LeftBorderColor = (Int16)getInt("PrinTStyle", "PageNoWakuStyle[0]col", 0, c_capacity);
			Default_PrintStyle_ProblemNumber_Border_TopBorderColor = (Int16)getInt("PrinTStyle", "PageNoWakuStyle[1]col", 0, c_capacity);
			Default_PrintStyle_ProblemNumber_Border_RightBorderColor = (Int16)getInt("PrinTStyle", "PageNoWakuStyle[2]col", 0, c_capacity);
			Default_PrintStyle_ProblemNumber_Border_BottomBorderColor = (Int16)getInt("PrinTStyle", "PageNoWakuStyle[3]col", 0, c_capacity);
			// Each side's border type comes from a type and width pair, both falling back to 1.
			// The two locals are reused for all four sides, so each pair must be read just before
			// its own conversion.
			int m_iLineType = getInt("PrinTStyle", "PageNoWakuStyle[0]Type", 1, c_capacity);
			int m_iLineWidth = getInt("PrinTStyle", "PageNoWakuStyle[0]Width", 1, c_capacity);
			Default_PrintStyle_ProblemNumber_Border_LeftBorderType = PrintXMLUtil.ConvertLineTypeLineWidth_To_BorderType(m_iLineType, m_iLineWidth);
			m_iLineType = getInt("PrinTStyle", "PageNoWakuStyle[1]Type", 1, c_capacity);
			m_iLineWidth = getInt("PrinTStyle", "PageNoWakuStyle[1]Width", 1, c_capacity);
			Default_PrintStyle_ProblemNumber_Border_TopBorderType = PrintXMLUtil.ConvertLineTypeLineWidth_To_BorderType(m_iLineType, m_iLineWidth);
			m_iLineType = getInt("PrinTStyle", "PageNoWakuStyle[2]Type", 1, c_capacity);
			m_iLineWidth = getInt("PrinTStyle", "PageNoWakuStyle[2]Width", 1, c_capacity);
			Default_PrintStyle_ProblemNumber_Border_RightBorderType = PrintXMLUtil.ConvertLineTypeLineWidth_To_BorderType(m_iLineType, m_iLineWidth);
			m_iLineType = getInt("PrinTStyle", "PageNoWakuStyle[3]Type", 1, c_capacity);
			m_iLineWidth = getInt("PrinTStyle", "PageNoWakuStyle[3]Width", 1, c_capacity);
			Default_PrintStyle_ProblemNumber_Border_BottomBorderType = PrintXMLUtil.ConvertLineTypeLineWidth_To_BorderType(m_iLineType, m_iLineWidth);

			Default_PrintStyle_ProblemTitle_Title_Visible = (getInt("PrinTStyle", "TitleFuyo", 0, c_capacity) != 0);

			Default_PrintStyle_ProblemTitle_Source_Visible = (getInt("PrinTStyle", "DaigakuMei", 0, c_capacity) != 0);
			// Stored values are zero-based and the enum is offset by one, so UnivSub = 0 casts to
			// value 1. An enum cast does not check that the result is a defined member.
			Default_PrintStyle_ProblemTitle_Source_SourceType = (ProblemTitleElement.Source.SourceType_Source)(getInt("PrinTStyle", "UnivSub", 0, c_capacity) + 1);

			Default_PrintStyle_ProblemTitle_Question = (getInt("PrinTStyle", "TitleAddM", 1, c_capacity) != 0);
			Default_PrintStyle_ProblemTitle_Answer = (getInt("PrinTStyle", "TitleAddA", 1, c_capacity) != 0);
			Default_PrintStyle_ProblemTitle_Explanation = (getInt("PrinTStyle", "TitleAddK", 1, c_capacity) != 0);

			// NoMondai, and NoAnsArea below, are negative flags, so the test is inverted. A stored
			// 0 or a missing key gives true (shown), and a nonzero value gives false.
			Default_PrintStyle_Layout_LayoutAttributes_Question = (getInt("PrinTStyle", "NoMondai", 0, c_capacity) == 0);
			Default_PrintStyle_Layout_Block = (getInt("PrinTStyle", "BlockLayout", 0, c_capacity) != 0);
			Default_PrintStyle_Layout_BreakPageForBlock = (getInt("PrinTStyle", "AutoKaipage", 1, c_capacity) != 0);
			Default_PrintStyle_Layout_LayoutAttributes_Answer = (getInt("PrinTStyle", "NoAnsArea", 0, c_capacity) == 0);
			Default_PrintStyle_Layout_LayoutAttributes_Explanation = (getInt("PrinTStyle", "KaisetuSw", 0, c_capacity) != 0);
			Default_PrintStyle_Layout_LayoutAttributes_ExplanationMark = (getInt("PrinTStyle", "KaisetuMarkSw", 1, c_capacity) != 0);

			// These integers are cast straight to BorderType. The problem-number borders above go
			// through ConvertLineTypeLineWidth_To_BorderType instead. The page border falls back
			// to 0, while the other two fall back to 1.
			Default_PrintStyle_Border_Horizontal = (PrintElement.Print.BorderType)getInt("PrinTStyle", "yoko_line", 1, c_capacity);
			Default_PrintStyle_Border_Vertical = (PrintElement.Print.BorderType)getInt("PrinTStyle", "tate_line", 1, c_capacity);
			Default_PrintStyle_Border_Page = (PrintElement.Print.BorderType)getInt("PrinTStyle", "page_line", 0, c_capacity);
			Default_PrintStyle_Border_Question = (getInt("PrinTStyle", "MondaiWaku", 0, c_capacity) != 0);


			Default_PrintStyle_Interval_KeepProblem = (getInt("PrinTStyle", "PageChg", 0, c_capacity) != 0);
			// NamePos is offset by one like UnivSub. NameKazari on the next line is cast directly,
			// so a stored 0 maps to enum value 0.
			Default_PrintStyle_HeaderFooter_NameField_Position = (PrintStyleElement.NameField.NameFiledPosition)(getInt("PrinTStyle", "NamePos", 0, c_capacity) + 1);
			Default_PrintStyle_HeaderFooter_NameField_Border = (PrintStyleElement.NameField.NameFiledBorder)(getInt("PrinTStyle", "NameKazari", 0, c_capacity));

			//--------------------------
			// フォント系
			//--------------------------
			Default_PrintStyle_HeaderFooter_FontAttributes_FontFace = getString("PrinTStyle", "hyoFaceName", "ＭＳ 明朝", c_capacity);
			// Italic and underline are kept as UInt16 numbers, not booleans, taken as read from
			// hyoI and hyoU.
			Default_PrintStyle_HeaderFooter_FontAttributes_FontHeight = (UInt16)getInt("PrinTStyle", "hyoHeight", 21, c_capacity);
			Default_PrintStyle_HeaderFooter_FontAttributes_FontWeight = (UInt16)getInt("PrinTStyle", "hyoWeight", 400, c_capacity);
			Default_PrintStyle_HeaderFooter_FontAttributes_Italic = (UInt16)getInt("PrinTStyle", "hyoI", 0, c_capacity);
			Default_PrintStyle_HeaderFooter_FontAttributes_UnderLine = (UInt16)getInt("PrinTStyle", "hyoU", 0, c_capacity);
			// The cast to Byte keeps only the low 8 bits of a stored value above 255 in the
			// default unchecked context.
			Default_PrintStyle_HeaderFooter_FontAttributes_FontCharacterSet = (Byte)getInt("PrinTStyle", "hyoCharSet", 128, c_capacity);
			Default_PrintStyle_HeaderFooter_FontAttributes_FontPitch = (UInt16)getInt("PrinTStyle", "hyoPitchAndFamily", 0, c_capacity);

			Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontFace = getString("PrinTStyle", "NoFaceName", "ＭＳ 明朝", c_capacity);
			Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontHeight = (UInt16)getInt("PrinTStyle", "NoHeight", 18, c_capacity);
			Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontWeight = (UInt16)getInt("PrinTStyle", "NoWeight", 400, c_capacity);
			Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontCharacterSet = (Byte)getInt("PrinTStyle", "NoCharSet", 128, c_capacity);
			Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontPitch = (UInt16)getInt("PrinTStyle", "NoPitchAndFamily", 0, c_capacity);

			// Problem-number font settings use keys prefixed Bangou and, unlike the problem title
			// font, include italic and underline.
			Default_PrintStyle_ProblemNumber_FontAttributes_FontFace = getString("PrinTStyle", "BangouFaceName", "ＭＳ 明朝", c_capacity);
			Default_PrintStyle_ProblemNumber_FontAttributes_FontHeight = (UInt16)getInt("PrinTStyle", "BangouHeight", 18, c_capacity);
			Default_PrintStyle_ProblemNumber_FontAttributes_FontWeight = (UInt16)getInt("PrinTStyle", "BangouWeight", 400, c_capacity);
			Default_PrintStyle_ProblemNumber_FontAttributes_Italic = (UInt16)getInt("PrinTStyle", "BangouI", 0, c_capacity);
			Default_PrintStyle_ProblemNumber_FontAttributes_UnderLine = (UInt16)getInt("PrinTStyle", "BangouU", 0, c_capacity);
			Default_PrintStyle_ProblemNumber_FontAttributes_FontCharacterSet = (Byte)getInt("PrinTStyle", "BangouCharset", 128, c_capacity);
			Default_PrintStyle_ProblemNumber_FontAttributes_FontPitch = (UInt16)getInt("PrinTStyle", "BangouPitchAndFamily", 0, c_capacity);

			Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontFace = getString("PrinTStyle", "UnivFaceName", "ＭＳ 明朝", c_capacity);
			Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontHeight = (UInt16)getInt("PrinTStyle", "UnivHeight", 18, c_capacity);
			Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontWeight = (UInt16)getInt("PrinTStyle", "UnivWeight", 400, c_capacity);
			Default_PrintStyle_ProblemTitle_Source_FontAttributes_Italic = (UInt16)getInt("PrinTStyle", "UnivI", 0, c_capacity);
			Default_PrintStyle_ProblemTitle_Source_FontAttributes_UnderLine = (UInt16)getInt("PrinTStyle", "UnivU", 0, c_capacity);
			Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontCharacterSet = (Byte)getInt("PrinTStyle", "UnivCharset", 128, c_capacity);
			Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontPitch = (UInt16)getInt("PrinTStyle", "UnivPitchAndFamily", 0, c_capacity);

			//------------
			// カラム系
			//------------
			Default_PrintStyle_Column_SideNote = (getInt("PrinTStyle", "KaisetuHeikou", 0, c_capacity) != 0);

			//------------
			// ブロック系
			//------------
			Default_PrintStyle_Layout_Block = (getInt("PrinTStyle", "BlockLayout", 0, c_capacity) != 0);
			Default_PrintStyle_Layout_BreakPageForBlock = (getInt("PrinTStyle", "AutoKaipage", 1, c_capacity) != 0);

			//------------
			// 余白系
			//------------
			Default_PrintStyle_Margin_Default = (getInt("PrinTStyle", "Hyoujun", 1, c_capacity) != 0);
			Default_PrintStyle_Margin_Binding = (getInt("PrinTStyle", "Zurasu", 0, c_capacity) != 0);
			// HidariDan falls back to 5 and is narrowed to UInt16 like the other counts.
			Default_PrintStyle_Column_Left = (UInt16)getInt("PrinTStyle", "HidariDan", 5, c_capacity);
			Default_PrintStyle_Margin_Compatibility = (getInt("PrinTStyle", "Layout2005", 0, c_capacity) != 0);
			Default_PrintStyle_Margin_AutoHeader = (getInt("PrinTStyle", "AutoMondaiStartPos2005", 1, c_capacity) != 0);
			// The stored flag is reduced to a bool before PrintXMLUtil maps it to a HeaderMargin
			// value.
			Default_PrintStyle_HeaderFooter_HeaderMargin = PrintXMLUtil.ConvertSameMondaiStartPos2005_To_HeaderMargin(getInt("PrinTStyle", "SameMondaiStartPos2005", 0, c_capacity) != 0);
			// The 2005 margins fall back to 0.0. Double.Parse reads them with the current culture,
			// so the decimal separator in the file must match that culture for the text to parse
			// as written.
			Default_PrintStyle_Margin_Top = getDouble("PrinTStyle", "RealTopMargin2005", 0.0, c_capacity);
			Default_PrintStyle_Margin_Bottom = getDouble("PrinTStyle", "RealBottomMargin2005", 0.0, c_capacity);
			Default_PrintStyle_Margin_Left = getDouble("PrinTStyle", "RealLeftMargin2005", 0.0, c_capacity);
			Default_PrintStyle_Margin_Right = getDouble("PrinTStyle", "RealRightMargin2005", 0.0, c_capacity);
			Default_PrintStyle_Margin_Column = getDouble("PrinTStyle", "DanMargin2005", 0.0, c_capacity);
			Default_PrintStyle_Margin_Header = getDouble("PrinTStyle", "MondaiStartPos2005", 0.0, c_capacity);

			//-----------------
			// 標準フォント系
			//-----------------
			Default_Font_Change_FontSize = getInt("PrinTStyle", "PrinTFontSize_L_ALL", 10, c_capacity);
			Default_Font_Change_RightFontSize = getInt("PrinTStyle", "PrinTFontSize_R_ALL", 10, c_capacity);
			Default_Font_Mode_FixFontSize = (getInt("PrinTStyle", "PrinTFontMode", 0, c_capacity) != 0);
			Default_Font_Mode_FontSize = (UInt16)getInt("PrinTStyle", "PrinTDefaultFixFontSize", 10, c_capacity);
			// These fixed face names are used when the key is missing, empty or no path is set.
			Default_Font_Change_JFontFace = getString("PrinTStyle", "ChangeAllFontJFaceName", "数研標準-ｶﾅ漢", c_capacity);
			Default_Font_Change_UFontFace = getString("PrinTStyle", "ChangeAllFontUFaceName", "数研標準-欧数", c_capacity);

		}

		/// <summary>
		/// Returns the raw text without trimming or parsing. A key stored with an empty value comes
		/// back as the default, because getValue treats a zero-length result as a miss.
		/// </summary>
		private String getString(String key, String name, String default_value = "", int capacity = c_capacity)
		{
			return (getValue(key, name, default_value, capacity));
		}

		/// <summary>
		/// The default goes to the API as text, so a missing key yields that same text, which
		/// parses back to the default: default 2 goes in as "2" and returns 2. Any parse failure,
		/// such as "abc" or a number beyond the Int32 range, is caught and also returns the
		/// default.
		/// </summary>
		private int getInt(String key, String name, int default_value = 0, int capacity = c_capacity)
		{
			String value = getValue(key, name, default_value.ToString(), capacity);
			try
			{
				return (Int32.Parse(value));
			}
			catch
			{
				return (default_value);
			}
		}

		/// <summary>
		/// Same pattern as getInt. The default is formatted with ToString and parsed back with
		/// Double.Parse, both under the current culture, so a missing key returns the default
		/// unchanged.
		/// </summary>
		private double getDouble(String key, String name, double default_value = 0.0, int capacity = c_capacity)
		{
			String value = getValue(key, name, default_value.ToString(), capacity);
			try
			{
				return (Double.Parse(value));
			}
			catch
			{
				return (default_value);
			}
		}

		/// <summary>
		/// Boolean.Parse accepts only "True" or "False" in any letter case, so a stored 1 or 0
		/// falls back to the default. The loader reads its flags through getInt and a zero test
		/// instead.
		/// </summary>
		private bool getBool(String key, String name, bool default_value = false, int capacity = c_capacity)
		{
			String value = getValue(key, name, default_value.ToString(), capacity);
			try
			{
				return (Boolean.Parse(value));
			}
			catch
			{
				return (default_value);
			}
		}

		/// <summary>
		/// The single path by which every typed read reaches the file; key is the section name and
		/// name the entry within it.
		/// </summary>
		private String getValue(String key, String name, String default_value, int capacity)
		{
			// 事前にINIファイルの場所がセットされているか
			if (String.IsNullOrEmpty(PrintController.INIFilePath))
			{
				// ファイルの場所がなければデフォルト値を返す
				return default_value;
			}

			// The buffer's own Capacity is passed as nSize, so the returned text is at most
			// capacity minus one characters.
			StringBuilder sb = new StringBuilder(capacity);
			var ret = GetPrivateProfileString(key, name, default_value, sb, Convert.ToUInt32(sb.Capacity), PrintController.INIFilePath);
			// When the key is absent the API copies default_value itself, so a nonzero return does
			// not prove the key exists; the caller gets the same text either way. A return of 0
			// covers an empty stored value or an empty default, and both give default_value.
			if (0 < ret)
			{
				// INIファイルから値を取得できた
				return sb.ToString();
			}
			return default_value;
		}
	}
}
