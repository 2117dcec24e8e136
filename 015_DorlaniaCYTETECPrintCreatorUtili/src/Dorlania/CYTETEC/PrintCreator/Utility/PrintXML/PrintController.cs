/*
 * Wraps one Print model behind flat, typed properties and index-based methods, so callers can read
 * and edit a print document's author, style, font, version and item lists without walking the
 * nested element tree. Load and Save build a path from the static FilePath folder plus a file name
 * and pass it to the Print model. Most getters fill a missing value on first read and write it
 * back into the model before returning it. Document-level style and font defaults come from the
 * INIFileUtility instance, while per-item defaults are literals. Setters store what they receive,
 * converting ints to enums or ushort without range checks.
 */
using System;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.HeaderFooterElement;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintElement;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML
{
    /// <summary>
    /// コントローラー
    /// </summary>
    public class PrintController
    {
        /// <summary>
        /// XMLファイルがあるフォルダ
        /// </summary>
        public static string FilePath;

        /// <summary>
        /// INIファイルがあるフォルダ
        /// </summary>
        public static string INIFilePath;

        /// <summary>Element Print</summary>
        private Print _Print;

        /// <summary>
        /// Source of every document-level default below. When the model has no value, the getter
        /// copies the matching Default_ member of this instance in. Each controller creates its own
        /// instance in its constructor, and Load refreshes it through LoadDefaultStyleValues before
        /// reading a file.
        /// </summary>
        private INIFileUtility iniUtil;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrintController()
        {
            // This constructor leaves the static FilePath and INIFilePath untouched. Load and Save
            // on this instance therefore use whatever folder the last three-argument constructor
            // of any instance stored. If none has run, FilePath is null, and string concatenation
            // turns the path into a backslash followed by the file name.
            this._Print = new Print();
            // No INI values are read here. Properties queried before any Load call see whatever
            // defaults INIFileUtility holds right after construction.
            iniUtil = new INIFileUtility();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="fname">ファイル名</param>
        /// <param name="ini_path">INIファイルのパス</param>
        public PrintController(string path, string fname, string ini_path)
        {
            // FilePath and INIFilePath are static, so this assignment changes the folder for every
            // PrintController in the process, including instances created earlier. Two controllers
            // meant for different folders both end up using whichever folder was assigned last.
            FilePath = path;
            // This class stores the INI folder only in the static field and does not hand it to
            // INIFileUtility itself. Any code that needs the folder reads it as
            // PrintController.INIFilePath.
            INIFilePath = ini_path;
            // The file name goes only to the Print constructor, and Print decides what to do with
            // it. Load still takes its own file name argument, which may differ from this one.
            this._Print = new Print(fname);
            iniUtil = new INIFileUtility();
        }

        /// <summary>
        /// XMLファイルをロード
        /// </summary>
        /// <param name="fname">ファイル名</param>
        /// <returns>処理結果</returns>
        public bool Load(string fname)
        {
            // 初期化時INIファイルがあるフォルダに存在するINIファイルから値を取得        
            this.iniUtil.LoadDefaultStyleValues();

            // Defaults are reloaded before the file is read, so values the file omits are filled
            // later from current INI settings. The path is FilePath, a backslash and fname: folder
            // work and name a.xml give work\a.xml. A FilePath that already ends in a backslash
            // gives a doubled separator. The result is whatever Print.Load reports.
            return this._Print.Load(PrintController.FilePath + "\\" + fname);
        }

        /// <summary>
        /// Printファイルを保存
        /// </summary>
        /// <param name="fname">ファイル名</param>
        /// <returns>処理結果</returns>
        public bool Save(string fname)
        {
            // Uses the same static folder as Load and has no defaults step. A value never read
            // through a getter stays empty in the model handed to Print.Save. A value read at
            // least once already had its default written in, so reading properties before saving
            // changes what the model holds.
            return this._Print.Save(PrintController.FilePath + "\\" + fname);
        }

        #region Print Attributes

        /// <summary>
        /// 作成者
        /// </summary>
        public string Author
        {
            // Reading turns a null Author into an empty string and stores it. After the first read
            // the model holds null here only if a caller later assigns null through the setter.
            get
            {
                if (this._Print.Author == null)
                    this._Print.Author = "";
                return this._Print.Author;
            }
            // There is no null check on write. Assigning null stores null, and the next read turns
            // it back into an empty string.
            set
            {
                this._Print.Author = value;
            }
        }

        /// <summary>
        /// コメント
        /// </summary>
        public string Comment
        {
            // Same handling as Author: null becomes an empty string that stays in the model. Even
            // a read-only pass over the properties therefore changes the stored Comment from null
            // to empty.
            get
            {
                if (this._Print.Comment == null)
                    this._Print.Comment = "";
                return this._Print.Comment;
            }
            set
            {
                this._Print.Comment = value;
            }
        }

        #endregion

        #region PrintStyle

        #region PaperとDirectionAndColumns

        #region paper size

        /// <summary>
        /// paper size
        /// </summary>
        public int PrintStyle_Paper_Size
        {
            // Fills an empty paper size by casting the INI default straight to Paper.Size_Paper.
            // The cast does not check that the number names a defined enum member, so an
            // out-of-range default is stored and returned as is. The (int) cast on return cannot
            // fail, because the branch above guarantees a value.
            get
            {
                if (!this._Print.PrintStyle.Paper.Size.HasValue)
                    this._Print.PrintStyle.Paper.Size = (Paper.Size_Paper)this.iniUtil.Default_PrintStyle_Paper_Size;
                return (int)this._Print.PrintStyle.Paper.Size;
            }
            // Any int is accepted and cast to the enum without validation. The getter later
            // returns exactly the number written here, for example 99 even if the enum defines no
            // such member.
            set
            {
                this._Print.PrintStyle.Paper.Size = (Paper.Size_Paper)value;
            }
        }
        #endregion

        #region direction and columns

        /// <summary>
        /// direction and columns
        /// </summary>
        public int PrintStyle_Paper_DirectionAndColumns
        {
            // An existing value from the loaded file always wins; the INI default is used only
            // when HasValue is false. After that first fill, later changes to the INI default no
            // longer reach this document.
            get
            {
                if (!this._Print.PrintStyle.Paper.DirectionAndColumns.HasValue)
                    this._Print.PrintStyle.Paper.DirectionAndColumns = (Paper.DirectionAndColumns_Paper)this.iniUtil.Default_PrintStyle_Paper_DirectionAndColumns;
                return (int)this._Print.PrintStyle.Paper.DirectionAndColumns;
            }
            // Stores the int as Paper.DirectionAndColumns_Paper with the same unchecked cast as
            // the paper size setter.
            set
            {
                this._Print.PrintStyle.Paper.DirectionAndColumns = (Paper.DirectionAndColumns_Paper)value;
            }
        }
        #endregion
        #endregion Paperとdirection and Columns

        #region Layout

        #region layout attribute

        #region question

        /// <summary>
        /// question
        /// </summary>
        public bool PrintStyle_Layout_LayoutAttributes_Question
        {
            // The bool default comes from the INI helper on first read only. Once stored, the flag
            // keeps that value even if LoadDefaultStyleValues later yields a different default,
            // because HasValue is then true.
            get
            {
                if (!this._Print.PrintStyle.Layout.Question.HasValue)
                    this._Print.PrintStyle.Layout.Question = this.iniUtil.Default_PrintStyle_Layout_LayoutAttributes_Question;
                return this._Print.PrintStyle.Layout.Question.Value;
            }
            // Writing false stores a real value; it does not reset the flag. After any assignment
            // the INI default is never consulted for this flag again, and this class offers no way
            // to return it to the empty state.
            set
            {
                this._Print.PrintStyle.Layout.Question = value;
            }
        }
        #endregion

        #region answer

        /// <summary>
        /// answer
        /// </summary>
        public bool PrintStyle_Layout_LayoutAttributes_Answer
        {
            // This document-wide Answer flag is filled from the INI helper. It is a different
            // field from the per-item Style.Layout.Answer behind
            // GetProblemsProblemStyleLayoutAnswer, which defaults to a literal true.
            get
            {
                if (!this._Print.PrintStyle.Layout.Answer.HasValue)
                    this._Print.PrintStyle.Layout.Answer = this.iniUtil.Default_PrintStyle_Layout_LayoutAttributes_Answer;
                return this._Print.PrintStyle.Layout.Answer.Value;
            }
            set
            {
                this._Print.PrintStyle.Layout.Answer = value;
            }
        }
        #endregion

        #region explanation

        /// <summary>
        /// explanation
        /// </summary>
        public bool PrintStyle_Layout_LayoutAttributes_Explanation
        {
            // The document-wide explanation flag takes whatever the INI helper supplies. Its
            // per-item counterpart in GetProblemsProblemStyleLayoutExplanation defaults to the
            // literal false, so the two can disagree on a fresh item.
            get
            {
                if (!this._Print.PrintStyle.Layout.Explanation.HasValue)
                    this._Print.PrintStyle.Layout.Explanation = this.iniUtil.Default_PrintStyle_Layout_LayoutAttributes_Explanation;
                return this._Print.PrintStyle.Layout.Explanation.Value;
            }
            set
            {
                this._Print.PrintStyle.Layout.Explanation = value;
            }
        }
        #endregion

        #region Explanation Mark

        /// <summary>
        /// explanation mark
        /// </summary>
        public bool PrintStyle_Layout_LayoutAttributes_ExplanationMark
        {
            // Filled like the other layout flags. The .Value unwrap on return cannot throw,
            // because the check above always leaves a value in place.
            get
            {
                if (!this._Print.PrintStyle.Layout.ExplanationMark.HasValue)
                    this._Print.PrintStyle.Layout.ExplanationMark = this.iniUtil.Default_PrintStyle_Layout_LayoutAttributes_ExplanationMark;
                return this._Print.PrintStyle.Layout.ExplanationMark.Value;
            }
            set
            {
                this._Print.PrintStyle.Layout.ExplanationMark = value;
            }
        }
        #endregion
        #endregion layout attribute

        #region block

        /// <summary>
        /// block
        /// </summary>
        public bool PrintStyle_Layout_Block
        {
            // Block and BreakPageForBlock are independent nullable flags. This class does not tie
            // one to the other, so a caller can set BreakPageForBlock while Block is false.
            get
            {
                if (!this._Print.PrintStyle.Layout.Block.HasValue)
                    this._Print.PrintStyle.Layout.Block = this.iniUtil.Default_PrintStyle_Layout_Block;
                return this._Print.PrintStyle.Layout.Block.Value;
            }
            set
            {
                this._Print.PrintStyle.Layout.Block = value;
            }
        }
        #endregion

        #region break page for block

        /// <summary>
        /// break page for block
        /// </summary>
        public bool PrintStyle_Layout_BreakPageForBlock
        {
            // Reads and fills the page-break flag the same way as Block, from its own INI default.
            get
            {
                if (!this._Print.PrintStyle.Layout.BreakPageForBlock.HasValue)
                    this._Print.PrintStyle.Layout.BreakPageForBlock = this.iniUtil.Default_PrintStyle_Layout_BreakPageForBlock;
                return this._Print.PrintStyle.Layout.BreakPageForBlock.Value;
            }
            set
            {
                this._Print.PrintStyle.Layout.BreakPageForBlock = value;
            }
        }
        #endregion
        #endregion Layout

        #region HeaderFooter

        #region title

        #region visible

        /// <summary>
        /// visible
        /// </summary>
        public bool PrintStyle_HeaderFooter_Title_Visible
        {
            // Reaches two levels down into HeaderFooter.Title. Only the Visible value is
            // null-checked, so this getter relies on the Print model having already created the
            // Title object.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.Title.Visible.HasValue)
                    this._Print.PrintStyle.HeaderFooter.Title.Visible = this.iniUtil.Default_PrintStyle_HeaderFooter_Title_Visible;

                return this._Print.PrintStyle.HeaderFooter.Title.Visible.Value;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.Title.Visible = value;
            }
        }
        #endregion

        #region string

        /// <summary>
        /// string
        /// </summary>
        public string PrintStyle_HeaderFooter_Title_String
        {
            // String properties test for null rather than HasValue. An empty string counts as a
            // real value and is returned without consulting the INI default; only null triggers
            // the fallback.
            get
            {
                if (this._Print.PrintStyle.HeaderFooter.Title.String == null)
                    this._Print.PrintStyle.HeaderFooter.Title.String = this.iniUtil.Default_PrintStyle_HeaderFooter_Title_String;
                return this._Print.PrintStyle.HeaderFooter.Title.String;
            }
            // Assigning null here re-arms the fallback, so the next read copies the INI default
            // back in and stores it.
            set
            {
                this._Print.PrintStyle.HeaderFooter.Title.String = value;
            }
        }
        #endregion
        #endregion Title

        #region NameField

        #region visible

        /// <summary>
        /// visible
        /// </summary>
        public bool PrintStyle_HeaderFooter_NameField_Visible
        {
            // The model member is spelled NameFiled, and this property exposes it under the name
            // NameField. Visibility is filled from the INI default on first read, like the title
            // flag.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.NameFiled.Visible.HasValue)
                    this._Print.PrintStyle.HeaderFooter.NameFiled.Visible = this.iniUtil.Default_PrintStyle_HeaderFooter_NameField_Visible;
                return this._Print.PrintStyle.HeaderFooter.NameFiled.Visible.Value;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.NameFiled.Visible = value;
            }
        }
        #endregion

        #region position

        /// <summary>
        /// position
        /// </summary>
        public int PrintStyle_HeaderFooter_NameField_Position
        {
            // Converts between int and NameField.NameFiledPosition in both directions. The INI
            // default is cast without validation, so the int a caller reads is exactly the number
            // that was stored.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.NameFiled.Position.HasValue)
                    this._Print.PrintStyle.HeaderFooter.NameFiled.Position = (NameField.NameFiledPosition)this.iniUtil.Default_PrintStyle_HeaderFooter_NameField_Position;
                return (int)this._Print.PrintStyle.HeaderFooter.NameFiled.Position;
            }
            // Uses the same cast as the getter, so writing 2 and reading it back returns 2 whether
            // or not the enum defines that member.
            set
            {
                this._Print.PrintStyle.HeaderFooter.NameFiled.Position = (NameField.NameFiledPosition)value;
            }
        }
        #endregion

        #region border

        /// <summary>
        /// border
        /// </summary>
        public int PrintStyle_HeaderFooter_NameField_Border
        {
            // Uses the same int-to-enum bridge as Position, here with NameField.NameFiledBorder.
            // The getter and setter cast identically, so a round trip keeps the number.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.NameFiled.Border.HasValue)
                    this._Print.PrintStyle.HeaderFooter.NameFiled.Border = (NameField.NameFiledBorder)this.iniUtil.Default_PrintStyle_HeaderFooter_NameField_Border;
                return (int)this._Print.PrintStyle.HeaderFooter.NameFiled.Border;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.NameFiled.Border = (NameField.NameFiledBorder)value;
            }
        }
        #endregion

        #region string

        /// <summary>
        /// string
        /// </summary>
        public string PrintStyle_HeaderFooter_NameField_String
        {
            // Only null falls back to the INI string. An empty name-field string loaded from the
            // file stays empty and is returned as is.
            get
            {
                if (this._Print.PrintStyle.HeaderFooter.NameFiled.String == null)
                    this._Print.PrintStyle.HeaderFooter.NameFiled.String = this.iniUtil.Default_PrintStyle_HeaderFooter_NameField_String;
                return this._Print.PrintStyle.HeaderFooter.NameFiled.String;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.NameFiled.String = value;
            }
        }
        #endregion
        #endregion NameField

        #region Display

        /// <summary>
        /// display
        /// </summary>
        public int PrintStyle_HeaderFooter_Display
        {
            // Exposes HeaderFooter.Display_HeaderFooter as an int. The explicit (int) cast on the
            // nullable enum would throw if it were still empty, which the fill just above
            // prevents.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.Display.HasValue)
                    this._Print.PrintStyle.HeaderFooter.Display = (HeaderFooter.Display_HeaderFooter)this.iniUtil.Default_PrintStyle_HeaderFooter_Display;
                return (int)this._Print.PrintStyle.HeaderFooter.Display;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.Display = (HeaderFooter.Display_HeaderFooter)value;
            }
        }
        #endregion

        #region headermargin

        /// <summary>
        /// headermargin
        /// </summary>
        public int PrintStyle_HeaderFooter_HeaderMargin
        {
            // The enum type is HeaderMargin_HeaderFotter, as the model declares it. The property
            // converts it to and from int without range checks.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.HeaderMargin.HasValue)
                    this._Print.PrintStyle.HeaderFooter.HeaderMargin = (HeaderFooter.HeaderMargin_HeaderFotter)this.iniUtil.Default_PrintStyle_HeaderFooter_HeaderMargin;
                return (int)this._Print.PrintStyle.HeaderFooter.HeaderMargin;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.HeaderMargin = (HeaderFooter.HeaderMargin_HeaderFotter)value;
            }
        }
        #endregion

        #region FontAttribute

        #region FontFace

        /// <summary>
        /// フォント名
        /// </summary>
        public string PrintStyle_HeaderFooter_FontAttributes_FontFace
        {
            // Header and footer font face. Null is replaced by the INI default and stored, while
            // an empty string is kept.
            get
            {
                if (this._Print.PrintStyle.HeaderFooter.FontFace == null)
                    this._Print.PrintStyle.HeaderFooter.FontFace = this.iniUtil.Default_PrintStyle_HeaderFooter_FontAttributes_FontFace;
                return this._Print.PrintStyle.HeaderFooter.FontFace;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.FontFace = value;
            }
        }
        #endregion

        #region FontHeight

        /// <summary>
        /// 文字の座標の高さ
        /// </summary>
        public ushort PrintStyle_HeaderFooter_FontAttributes_FontHeight
        {
            // ushort is passed in and out without conversion, so the range is 0 to 65535, and a
            // negative literal is rejected at compile time by the caller.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.FontHeight.HasValue)
                    this._Print.PrintStyle.HeaderFooter.FontHeight = this.iniUtil.Default_PrintStyle_HeaderFooter_FontAttributes_FontHeight;
                return this._Print.PrintStyle.HeaderFooter.FontHeight.Value;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.FontHeight = value;
            }
        }
        #endregion

        #region FontWeight

        /// <summary>
        /// 文字の太さ０～１０００
        /// </summary>
        public ushort PrintStyle_HeaderFooter_FontAttributes_FontWeight
        {
            // The summary gives a 0 to 1000 range, but nothing here enforces it. Any ushort value,
            // such as 1200, is stored and returned unchanged.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.FontWeight.HasValue)
                    this._Print.PrintStyle.HeaderFooter.FontWeight = this.iniUtil.Default_PrintStyle_HeaderFooter_FontAttributes_FontWeight;
                return this._Print.PrintStyle.HeaderFooter.FontWeight.Value;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.FontWeight = value;
            }
        }
        #endregion

        #region FontPitch

        /// <summary>
        /// ピッチと間隔
        /// </summary>
        public ushort PrintStyle_HeaderFooter_FontAttributes_FontPitch
        {
            // Stored and returned unchanged as a ushort. The INI default is copied in only while
            // the model holds no value.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.FontPitch.HasValue)
                    this._Print.PrintStyle.HeaderFooter.FontPitch = this.iniUtil.Default_PrintStyle_HeaderFooter_FontAttributes_FontPitch;
                return this._Print.PrintStyle.HeaderFooter.FontPitch.Value;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.FontPitch = value;
            }
        }
        #endregion

        #region FontCharcterSet

        /// <summary>
        /// 文字の種類を確定する
        /// </summary>
        public byte PrintStyle_HeaderFooter_FontAttributes_FontCharacterSet
        {
            // The type is byte, so the character set is limited to 0 to 255 by the type itself.
            // The first read stores the INI default.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.FontCharacterSet.HasValue)
                    this._Print.PrintStyle.HeaderFooter.FontCharacterSet = this.iniUtil.Default_PrintStyle_HeaderFooter_FontAttributes_FontCharacterSet;
                return this._Print.PrintStyle.HeaderFooter.FontCharacterSet.Value;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.FontCharacterSet = value;
            }
        }
        #endregion

        #region Italic

        /// <summary>
        /// 斜体 0or-1
        /// </summary>
        public ushort PrintStyle_HeaderFooter_FontAttributes_Italic
        {
            // Stored as a ushort and filled from the INI default when empty. There is no mapping
            // between the number and any true or false meaning in this class.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.Italic.HasValue)
                    this._Print.PrintStyle.HeaderFooter.Italic = this.iniUtil.Default_PrintStyle_HeaderFooter_FontAttributes_Italic;
                return this._Print.PrintStyle.HeaderFooter.Italic.Value;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.Italic = value;
            }
        }
        #endregion

        #region Under line

        /// <summary>
        /// 下線
        /// </summary>
        public ushort PrintStyle_HeaderFooter_FontAttributes_UnderLine
        {
            // Underline is held the same way as Italic: a nullable ushort that is filled from the
            // INI default on first read.
            get
            {
                if (!this._Print.PrintStyle.HeaderFooter.UnderLine.HasValue)
                    this._Print.PrintStyle.HeaderFooter.UnderLine = this.iniUtil.Default_PrintStyle_HeaderFooter_FontAttributes_UnderLine;
                return this._Print.PrintStyle.HeaderFooter.UnderLine.Value;
            }
            set
            {
                this._Print.PrintStyle.HeaderFooter.UnderLine = value;
            }
        }
        #endregion
        #endregion FontAttribute
        #endregion HeaderFooter

        #region ProblemNumber

        #region Border

        #region visible

        /// <summary>
        /// visible
        /// </summary>
        public bool PrintStyle_ProblemNumber_Border_Visible
        {
            // Problem-number border visibility. Only the Visible value is null-checked; the Border
            // object beneath ProblemNumber must already exist in the model.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Border.Visible.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Border.Visible = this.iniUtil.Default_PrintStyle_ProblemNumber_Border_Visible;

                return this._Print.PrintStyle.ProblemNumber.Border.Visible.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Border.Visible = value;
            }
        }
        #endregion

        #region Left Border Type

        /// <summary>
        /// left border type
        /// </summary>
        public int PrintStyle_ProblemNumber_Border_LeftBorderType
        {
            // Left, top, right and bottom border types, and the Horizontal, Vertical and Page
            // properties further down, all use the Print.BorderType enum. The same number
            // therefore stands for the same enum member in each place.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Border.LeftBorderType.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Border.LeftBorderType = (Print.BorderType)this.iniUtil.Default_PrintStyle_ProblemNumber_Border_LeftBorderType;
                return (int)this._Print.PrintStyle.ProblemNumber.Border.LeftBorderType;
            }
            // Stores any int as Print.BorderType without checking that it is a defined member.
            set
            {
                this._Print.PrintStyle.ProblemNumber.Border.LeftBorderType = (Print.BorderType)value;
            }
        }
        #endregion

        #region Top Border Type

        /// <summary>
        /// top border type
        /// </summary>
        public int PrintStyle_ProblemNumber_Border_TopBorderType
        {
            // Top border type, filled from its own INI default and exposed as int.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Border.TopBorderType.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Border.TopBorderType = (Print.BorderType)this.iniUtil.Default_PrintStyle_ProblemNumber_Border_TopBorderType;
                return (int)this._Print.PrintStyle.ProblemNumber.Border.TopBorderType;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Border.TopBorderType = (Print.BorderType)value;
            }
        }
        #endregion

        #region Right Border Type

        /// <summary>
        /// right border type
        /// </summary>
        public int PrintStyle_ProblemNumber_Border_RightBorderType
        {
            // Right border type, handled exactly like the left and top types, with its own INI
            // default.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Border.RightBorderType.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Border.RightBorderType = (Print.BorderType)this.iniUtil.Default_PrintStyle_ProblemNumber_Border_RightBorderType;
                return (int)this._Print.PrintStyle.ProblemNumber.Border.RightBorderType;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Border.RightBorderType = (Print.BorderType)value;
            }
        }
        #endregion

        #region Bottom Border Type

        /// <summary>
        /// bottom border type
        /// </summary>
        public int PrintStyle_ProblemNumber_Border_BottomBorderType
        {
            // Bottom border type. Each of the four sides is filled independently, so reading one
            // side never fills another.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Border.BottomBorderType.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Border.BottomBorderType = (Print.BorderType)this.iniUtil.Default_PrintStyle_ProblemNumber_Border_BottomBorderType;
                return (int)this._Print.PrintStyle.ProblemNumber.Border.BottomBorderType;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Border.BottomBorderType = (Print.BorderType)value;
            }
        }
        #endregion

        #region Left Border Color

        /// <summary>
        /// left border color
        /// </summary>
        public short PrintStyle_ProblemNumber_Border_LeftBorderColor
        {
            // Colours are signed 16-bit values, from -32768 to 32767, and pass through without
            // conversion. The INI default is stored only when the model has none.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Border.LeftBorderColor.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Border.LeftBorderColor = this.iniUtil.Default_PrintStyle_ProblemNumber_Border_LeftBorderColor;
                return this._Print.PrintStyle.ProblemNumber.Border.LeftBorderColor.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Border.LeftBorderColor = value;
            }
        }
        #endregion

        #region Top Border Color

        /// <summary>
        /// top border color
        /// </summary>
        public short PrintStyle_ProblemNumber_Border_TopBorderColor
        {
            // Top border colour, using the same short range and fill rule as the left colour.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Border.TopBorderColor.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Border.TopBorderColor = this.iniUtil.Default_PrintStyle_ProblemNumber_Border_TopBorderColor;
                return this._Print.PrintStyle.ProblemNumber.Border.TopBorderColor.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Border.TopBorderColor = value;
            }
        }
        #endregion

        #region Right Border Color

        /// <summary>
        /// right border color
        /// </summary>
        public short PrintStyle_ProblemNumber_Border_RightBorderColor
        {
            // Right border colour. Each side keeps its own colour, so setting one does not change
            // the others.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Border.RightBorderColor.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Border.RightBorderColor = this.iniUtil.Default_PrintStyle_ProblemNumber_Border_RightBorderColor;
                return this._Print.PrintStyle.ProblemNumber.Border.RightBorderColor.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Border.RightBorderColor = value;
            }
        }
        #endregion

        #region Bottom Border Color

        /// <summary>
        /// bottom border color
        /// </summary>
        public short PrintStyle_ProblemNumber_Border_BottomBorderColor
        {
            // Bottom border colour, filled from its own INI default on first read.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Border.BottomBorderColor.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Border.BottomBorderColor = this.iniUtil.Default_PrintStyle_ProblemNumber_Border_BottomBorderColor;
                return this._Print.PrintStyle.ProblemNumber.Border.BottomBorderColor.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Border.BottomBorderColor = value;
            }
        }
        #endregion

        #endregion Border

        #region Visible

        /// <summary>
        /// visible
        /// </summary>
        public bool PrintStyle_ProblemNumber_Visible
        {
            // Document-wide problem-number visibility. The per-item Style.ProblemNo.Visible read
            // by GetProblemsProblemStyleProblemNoVisible is a separate field with a literal
            // default of true.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Visible.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Visible = this.iniUtil.Default_PrintStyle_ProblemNumber_Visible;
                return this._Print.PrintStyle.ProblemNumber.Visible.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Visible = value;
            }
        }
        #endregion

        #region Position

        /// <summary>
        /// position
        /// </summary>
        public int PrintStyle_ProblemNumber_Position
        {
            // Bridges ProblemNumber.Position_ProblemNumber and int with unchecked casts in both
            // directions. An undefined default is kept as its raw number.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Position.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Position = (ProblemNumber.Position_ProblemNumber)this.iniUtil.Default_PrintStyle_ProblemNumber_Position;
                return (int)this._Print.PrintStyle.ProblemNumber.Position;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Position = (ProblemNumber.Position_ProblemNumber)value;
            }
        }
        #endregion

        #region Start Number

        /// <summary>
        /// start number
        /// </summary>
        public int PrintStyle_ProblemNumber_StartNumber
        {
            // The public type is int, but the model stores a ushort, so the INI default goes
            // through a (ushort) cast. On return the ushort widens to int without loss, so the
            // getter never yields a negative number.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.StartNumber.HasValue)
                    this._Print.PrintStyle.ProblemNumber.StartNumber = (ushort)this.iniUtil.Default_PrintStyle_ProblemNumber_StartNumber;
                return this._Print.PrintStyle.ProblemNumber.StartNumber.Value;
            }
            set
            {
                // This cast truncates silently: 70000 is stored as 4464 (70000 - 65536), and -1 is
                // stored as 65535. The getter then returns those stored numbers, not the values
                // written.
                this._Print.PrintStyle.ProblemNumber.StartNumber = (ushort)value;
            }
        }
        #endregion

        #region No0 Display

        /// <summary>
        /// no0 display
        /// </summary>
        public bool PrintStyle_ProblemNumber_No0Display
        {
            // No0Display for problem numbers is a nullable bool filled from its own INI default.
            // The page-number flag of the same name below is a separate field.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.No0Display.HasValue)
                    this._Print.PrintStyle.ProblemNumber.No0Display = this.iniUtil.Default_PrintStyle_ProblemNumber_No0Display;
                return this._Print.PrintStyle.ProblemNumber.No0Display.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.No0Display = value;
            }
        }
        #endregion

        #region FontAttributes

        #region Font Face

        /// <summary>
        /// Font Face
        /// </summary>
        public string PrintStyle_ProblemNumber_FontAttributes_FontFace
        {
            // Problem-number font face. Null is replaced by the INI default, and an empty string
            // is kept.
            get
            {
                if (this._Print.PrintStyle.ProblemNumber.FontFace == null)
                    this._Print.PrintStyle.ProblemNumber.FontFace = this.iniUtil.Default_PrintStyle_ProblemNumber_FontAttributes_FontFace;
                return this._Print.PrintStyle.ProblemNumber.FontFace;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.FontFace = value;
            }
        }
        #endregion

        #region Font Height

        /// <summary>
        /// Font Height
        /// </summary>
        public ushort PrintStyle_ProblemNumber_FontAttributes_FontHeight
        {
            // Problem-number font height, a ushort from 0 to 65535, filled from its own INI
            // default.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.FontHeight.HasValue)
                    this._Print.PrintStyle.ProblemNumber.FontHeight = this.iniUtil.Default_PrintStyle_ProblemNumber_FontAttributes_FontHeight;
                return this._Print.PrintStyle.ProblemNumber.FontHeight.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.FontHeight = value;
            }
        }
        #endregion

        #region Font Weight

        /// <summary>
        /// Font Weight
        /// </summary>
        public ushort PrintStyle_ProblemNumber_FontAttributes_FontWeight
        {
            // Font weight is stored without any range check, so values outside the range a
            // renderer expects are kept as given.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.FontWeight.HasValue)
                    this._Print.PrintStyle.ProblemNumber.FontWeight = this.iniUtil.Default_PrintStyle_ProblemNumber_FontAttributes_FontWeight;
                return this._Print.PrintStyle.ProblemNumber.FontWeight.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.FontWeight = value;
            }
        }
        #endregion

        #region Font Pitch

        /// <summary>
        /// Font Pitch
        /// </summary>
        public ushort PrintStyle_ProblemNumber_FontAttributes_FontPitch
        {
            // Problem-number font pitch, stored and returned unchanged as a ushort.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.FontPitch.HasValue)
                    this._Print.PrintStyle.ProblemNumber.FontPitch = this.iniUtil.Default_PrintStyle_ProblemNumber_FontAttributes_FontPitch;
                return this._Print.PrintStyle.ProblemNumber.FontPitch.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.FontPitch = value;
            }
        }
        #endregion

        #region Font Character Set

        /// <summary>
        /// font character set
        /// </summary>
        public byte PrintStyle_ProblemNumber_FontAttributes_FontCharacterSet
        {
            // Problem-number character set, limited to 0 to 255 by its byte type.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.FontCharacterSet.HasValue)
                    this._Print.PrintStyle.ProblemNumber.FontCharacterSet = this.iniUtil.Default_PrintStyle_ProblemNumber_FontAttributes_FontCharacterSet;
                return this._Print.PrintStyle.ProblemNumber.FontCharacterSet.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.FontCharacterSet = value;
            }
        }
        #endregion

        #region Italic

        /// <summary>
        /// italic
        /// </summary>
        public ushort PrintStyle_ProblemNumber_FontAttributes_Italic
        {
            // Problem-number italic value, filled from its INI default when the model holds none.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.Italic.HasValue)
                    this._Print.PrintStyle.ProblemNumber.Italic = this.iniUtil.Default_PrintStyle_ProblemNumber_FontAttributes_Italic;
                return this._Print.PrintStyle.ProblemNumber.Italic.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.Italic = value;
            }
        }
        #endregion

        #region Under Line

        /// <summary>
        /// under line
        /// </summary>
        public ushort PrintStyle_ProblemNumber_FontAttributes_UnderLine
        {
            // Problem-number underline value, filled the same way as italic from its own default.
            get
            {
                if (!this._Print.PrintStyle.ProblemNumber.UnderLine.HasValue)
                    this._Print.PrintStyle.ProblemNumber.UnderLine = this.iniUtil.Default_PrintStyle_ProblemNumber_FontAttributes_UnderLine;
                return this._Print.PrintStyle.ProblemNumber.UnderLine.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemNumber.UnderLine = value;
            }
        }
        #endregion

        #endregion FontAttributes

        #endregion ProblemNumber

        #region PageNumber

        #region visible

        /// <summary>
        /// visible
        /// </summary>
        public bool PrintStyle_PageNumber_Visible
        {
            // Page-number visibility comes from the INI helper on first read, and is then fixed in
            // the model until a setter changes it.
            get
            {
                if (!this._Print.PrintStyle.PageNumber.Visible.HasValue)
                    this._Print.PrintStyle.PageNumber.Visible = this.iniUtil.Default_PrintStyle_PageNumber_Visible;
                return this._Print.PrintStyle.PageNumber.Visible.Value;
            }
            set
            {
                this._Print.PrintStyle.PageNumber.Visible = value;
            }
        }
        #endregion

        #region start number

        /// <summary>
        /// start number
        /// </summary>
        public int PrintStyle_PageNumber_StartNumber
        {
            // Uses the same int-to-ushort bridge as the problem-number start. For example, 0 is
            // stored as 0, and 65536 wraps to 0 because only the low 16 bits survive the cast.
            get
            {
                if (!this._Print.PrintStyle.PageNumber.StartNumber.HasValue)
                    this._Print.PrintStyle.PageNumber.StartNumber = (ushort)this.iniUtil.Default_PrintStyle_PageNumber_StartNumber;
                return this._Print.PrintStyle.PageNumber.StartNumber.Value;
            }
            set
            {
                // Truncation example: a start number of -5 is stored as 65531 and later read back
                // as 65531.
                this._Print.PrintStyle.PageNumber.StartNumber = (ushort)value;
            }
        }
        #endregion

        #region no0 display

        /// <summary>
        /// no0 display
        /// </summary>
        public bool PrintStyle_PageNumber_No0Display
        {
            // Page-number No0Display flag, filled from its own INI default and independent of the
            // problem-number flag.
            get
            {
                if (!this._Print.PrintStyle.PageNumber.No0Display.HasValue)
                    this._Print.PrintStyle.PageNumber.No0Display = this.iniUtil.Default_PrintStyle_PageNumber_No0Display;
                return this._Print.PrintStyle.PageNumber.No0Display.Value;
            }
            set
            {
                this._Print.PrintStyle.PageNumber.No0Display = value;
            }
        }
        #endregion
        #endregion PageNumber

        #region Problem Title

        #region title

        #region visible

        /// <summary>
        /// visible
        /// </summary>
        public bool PrintStyle_ProblemTitle_Title_Visible
        {
            // Problem-title visibility. This is one of two parallel groups, Title and Source,
            // under ProblemTitle, each with its own visibility and font attributes.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Title.Visible.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Title.Visible = this.iniUtil.Default_PrintStyle_ProblemTitle_Title_Visible;
                return this._Print.PrintStyle.ProblemTitle.Title.Visible.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Title.Visible = value;
            }
        }
        #endregion

        #region フォントの属性

        #region フォント名

        /// <summary>
        /// フォント名
        /// </summary>
        public string PrintStyle_ProblemTitle_Title_FontAttributes_FontFace
        {
            // Problem-title font face. The null test means an empty face name from the file is not
            // replaced.
            get
            {
                if (this._Print.PrintStyle.ProblemTitle.Title.FontFace == null)
                    this._Print.PrintStyle.ProblemTitle.Title.FontFace = this.iniUtil.Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontFace;
                return this._Print.PrintStyle.ProblemTitle.Title.FontFace;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Title.FontFace = value;
            }
        }
        #endregion

        #region フォントの高さ

        /// <summary>
        /// フォントの高さ
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Title_FontAttributes_FontHeight
        {
            // Problem-title font height, stored as a ushort and filled from the title-specific INI
            // default.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Title.FontHeight.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Title.FontHeight = this.iniUtil.Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontHeight;
                return this._Print.PrintStyle.ProblemTitle.Title.FontHeight.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Title.FontHeight = value;
            }
        }
        #endregion

        #region フォントの太さ

        /// <summary>
        /// フォントの太さ
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Title_FontAttributes_FontWeight
        {
            // Problem-title font weight. The title group and the Source group each hold their own
            // weight, so changing one leaves the other untouched.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Title.FontWeight.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Title.FontWeight = this.iniUtil.Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontWeight;
                return this._Print.PrintStyle.ProblemTitle.Title.FontWeight.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Title.FontWeight = value;
            }
        }
        #endregion

        #region フォントのピッチ

        /// <summary>
        /// フォントのピッチ
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Title_FontAttributes_FontPitch
        {
            // Problem-title font pitch, filled on first read from the title-specific default.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Title.FontPitch.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Title.FontPitch = this.iniUtil.Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontPitch;
                return this._Print.PrintStyle.ProblemTitle.Title.FontPitch.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Title.FontPitch = value;
            }
        }
        #endregion

        #region 文字集合「Font character set」を確定する

        /// <summary>
        /// フォントの文字集合
        /// </summary>
        public byte PrintStyle_ProblemTitle_Title_FontAttributes_FontCharacterSet
        {
            // Problem-title character set, a byte filled from its own INI default.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Title.FontCharacterSet.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Title.FontCharacterSet = this.iniUtil.Default_PrintStyle_ProblemTitle_Title_FontAttributes_FontCharacterSet;
                return this._Print.PrintStyle.ProblemTitle.Title.FontCharacterSet.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Title.FontCharacterSet = value;
            }
        }
        #endregion

        #region 斜体「Italic」

        /// <summary>
        /// 斜体
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Title_FontAttributes_Italic
        {
            // Problem-title italic value, stored as a ushort.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Title.Italic.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Title.Italic = this.iniUtil.Default_PrintStyle_ProblemTitle_Title_FontAttributes_Italic;
                return this._Print.PrintStyle.ProblemTitle.Title.Italic.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Title.Italic = value;
            }
        }
        #endregion

        #region アンダーライン「UnderLine」

        /// <summary>
        /// アンダーライン
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Title_FontAttributes_UnderLine
        {
            // Problem-title underline value, filled from its own default when empty.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Title.UnderLine.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Title.UnderLine = this.iniUtil.Default_PrintStyle_ProblemTitle_Title_FontAttributes_UnderLine;
                return this._Print.PrintStyle.ProblemTitle.Title.UnderLine.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Title.UnderLine = value;
            }
        }
        #endregion

        #endregion フォントの属性

        #endregion Title

        #region Source

        #region visible

        /// <summary>
        /// visible
        /// </summary>
        public bool PrintStyle_ProblemTitle_Source_Visible
        {
            // Source visibility is separate from the title visibility above, so the source line
            // can be shown while the title is hidden.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Source.Visible.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Source.Visible = this.iniUtil.Default_PrintStyle_ProblemTitle_Source_Visible;
                return this._Print.PrintStyle.ProblemTitle.Source.Visible.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Source.Visible = value;
            }
        }
        #endregion

        #region source type

        /// <summary>
        /// source type
        /// </summary>
        public int PrintStyle_ProblemTitle_Source_SourceType
        {
            // Uses the fully qualified Elements.ProblemTitleElement.Source.SourceType_Source,
            // because that namespace is not among the usings at the top. The cast from the INI
            // default is unchecked, like the other enum bridges.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Source.SourceType.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Source.SourceType = (Elements.ProblemTitleElement.Source.SourceType_Source)this.iniUtil.Default_PrintStyle_ProblemTitle_Source_SourceType;
                return (int)this._Print.PrintStyle.ProblemTitle.Source.SourceType;
            }
            set
            {
                // Any int is cast to SourceType_Source and stored. The getter returns the same
                // number.
                this._Print.PrintStyle.ProblemTitle.Source.SourceType = (Elements.ProblemTitleElement.Source.SourceType_Source)value;
            }
        }
        #endregion

        #region フォントの属性

        #region フォント名

        /// <summary>
        /// フォント名
        /// </summary>
        public string PrintStyle_ProblemTitle_Source_FontAttributes_FontFace
        {
            // Source font face. Null falls back to the source-specific INI default, and an empty
            // string is kept.
            get
            {
                if (this._Print.PrintStyle.ProblemTitle.Source.FontFace == null)
                    this._Print.PrintStyle.ProblemTitle.Source.FontFace = this.iniUtil.Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontFace;
                return this._Print.PrintStyle.ProblemTitle.Source.FontFace;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Source.FontFace = value;
            }
        }
        #endregion

        #region フォントの高さ

        /// <summary>
        /// フォントの高さ
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Source_FontAttributes_FontHeight
        {
            // Source font height, a ushort filled from its own default.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Source.FontHeight.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Source.FontHeight = this.iniUtil.Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontHeight;
                return this._Print.PrintStyle.ProblemTitle.Source.FontHeight.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Source.FontHeight = value;
            }
        }
        #endregion

        #region フォントの太さ

        /// <summary>
        /// フォントの太さ
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Source_FontAttributes_FontWeight
        {
            // Source font weight, stored without a range check.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Source.FontWeight.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Source.FontWeight = this.iniUtil.Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontWeight;
                return this._Print.PrintStyle.ProblemTitle.Source.FontWeight.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Source.FontWeight = value;
            }
        }
        #endregion

        #region フォントのピッチ

        /// <summary>
        /// フォントのピッチ
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Source_FontAttributes_FontPitch
        {
            // Source font pitch, filled on first read.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Source.FontPitch.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Source.FontPitch = this.iniUtil.Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontPitch;
                return this._Print.PrintStyle.ProblemTitle.Source.FontPitch.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Source.FontPitch = value;
            }
        }
        #endregion

        #region 文字集合「Font character set」を確定する

        /// <summary>
        /// フォントの文字集合
        /// </summary>
        public byte PrintStyle_ProblemTitle_Source_FontAttributes_FontCharacterSet
        {
            // Source character set, a byte from 0 to 255.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Source.FontCharacterSet.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Source.FontCharacterSet = this.iniUtil.Default_PrintStyle_ProblemTitle_Source_FontAttributes_FontCharacterSet;
                return this._Print.PrintStyle.ProblemTitle.Source.FontCharacterSet.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Source.FontCharacterSet = value;
            }
        }
        #endregion

        #region 斜体「Italic」

        /// <summary>
        /// 斜体
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Source_FontAttributes_Italic
        {
            // Source italic value, a ushort filled from the INI default.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Source.Italic.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Source.Italic = this.iniUtil.Default_PrintStyle_ProblemTitle_Source_FontAttributes_Italic;
                return this._Print.PrintStyle.ProblemTitle.Source.Italic.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Source.Italic = value;
            }
        }
        #endregion

        #region アンダーライン「UnderLine」

        /// <summary>
        /// アンダーライン
        /// </summary>
        public ushort PrintStyle_ProblemTitle_Source_FontAttributes_UnderLine
        {
            // Source underline value, handled like italic with its own default.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Source.UnderLine.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Source.UnderLine = this.iniUtil.Default_PrintStyle_ProblemTitle_Source_FontAttributes_UnderLine;
                return this._Print.PrintStyle.ProblemTitle.Source.UnderLine.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Source.UnderLine = value;
            }
        }
        #endregion

        #endregion フォントの属性

        #endregion Source

        #region Question

        /// <summary>
        /// Question
        /// </summary>
        public bool PrintStyle_ProblemTitle_Question
        {
            // This Question flag sits under ProblemTitle and is a different field from the
            // Question flag under Layout earlier in the file. Each is filled from its own INI
            // default.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Question.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Question = this.iniUtil.Default_PrintStyle_ProblemTitle_Question;
                return this._Print.PrintStyle.ProblemTitle.Question.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Question = value;
            }
        }
        #endregion

        #region Answer

        /// <summary>
        /// Answer
        /// </summary>
        public bool PrintStyle_ProblemTitle_Answer
        {
            // ProblemTitle Answer flag, independent of the Layout Answer flag and of the per-item
            // layout answer.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Answer.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Answer = this.iniUtil.Default_PrintStyle_ProblemTitle_Answer;
                return this._Print.PrintStyle.ProblemTitle.Answer.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Answer = value;
            }
        }
        #endregion

        #region Explanation

        /// <summary>
        /// Explanation
        /// </summary>
        public bool PrintStyle_ProblemTitle_Explanation
        {
            // ProblemTitle Explanation flag, filled on first read from its own INI default.
            get
            {
                if (!this._Print.PrintStyle.ProblemTitle.Explanation.HasValue)
                    this._Print.PrintStyle.ProblemTitle.Explanation = this.iniUtil.Default_PrintStyle_ProblemTitle_Explanation;
                return this._Print.PrintStyle.ProblemTitle.Explanation.Value;
            }
            set
            {
                this._Print.PrintStyle.ProblemTitle.Explanation = value;
            }
        }
        #endregion

        #endregion Problem Title

        #region Border

        #region Question

        /// <summary>
        /// question
        /// </summary>
        public bool PrintStyle_Border_Question
        {
            // Document-level Question border flag. Its per-item counterpart in
            // GetProblemsProblemStyleBorderQuestion defaults to the literal false instead.
            get
            {
                if (!this._Print.PrintStyle.Border.Question.HasValue)
                    this._Print.PrintStyle.Border.Question = this.iniUtil.Default_PrintStyle_Border_Question;
                return this._Print.PrintStyle.Border.Question.Value;
            }
            set
            {
                this._Print.PrintStyle.Border.Question = value;
            }
        }
        #endregion

        #region Horizontal

        /// <summary>
        /// horizontal
        /// </summary>
        public int PrintStyle_Border_Horizontal
        {
            // Horizontal border style, stored as Print.BorderType and exposed as int. It shares
            // its numbering with the problem-number border types.
            get
            {
                if (!this._Print.PrintStyle.Border.Horizontal.HasValue)
                    this._Print.PrintStyle.Border.Horizontal = (Print.BorderType)this.iniUtil.Default_PrintStyle_Border_Horizontal;
                return (int)this._Print.PrintStyle.Border.Horizontal;
            }
            set
            {
                this._Print.PrintStyle.Border.Horizontal = (Print.BorderType)value;
            }
        }
        #endregion

        #region Vertical

        /// <summary>
        /// vertical
        /// </summary>
        public int PrintStyle_Border_Vertical
        {
            // Vertical border style, with the same unchecked int/enum bridge as Horizontal.
            get
            {
                if (!this._Print.PrintStyle.Border.Vertical.HasValue)
                    this._Print.PrintStyle.Border.Vertical = (Print.BorderType)this.iniUtil.Default_PrintStyle_Border_Vertical;
                return (int)this._Print.PrintStyle.Border.Vertical;
            }
            set
            {
                this._Print.PrintStyle.Border.Vertical = (Print.BorderType)value;
            }
        }
        #endregion

        #region Page

        /// <summary>
        /// page
        /// </summary>
        public int PrintStyle_Border_Page
        {
            // Page border style, filled from its own INI default and converted to int on return.
            get
            {
                if (!this._Print.PrintStyle.Border.Page.HasValue)
                    this._Print.PrintStyle.Border.Page = (Print.BorderType)this.iniUtil.Default_PrintStyle_Border_Page;
                return (int)this._Print.PrintStyle.Border.Page;
            }
            set
            {
                this._Print.PrintStyle.Border.Page = (Print.BorderType)value;
            }
        }
        #endregion

        #endregion Border

        #region Interval

        #region IntervalAttribute

        #region ProblemRows

        /// <summary>
        /// problem rows
        /// </summary>
        public ushort PrintStyle_Interval_IntervalAttributes_ProblemRows
        {
            // Row counts are ushort from 0 to 65535. The per-item ProblemRows accessor further
            // down defaults to 2 rather than to this INI value.
            get
            {
                if (!this._Print.PrintStyle.Interval.ProblemRows.HasValue)
                    this._Print.PrintStyle.Interval.ProblemRows = this.iniUtil.Default_PrintStyle_Interval_IntervalAttributes_ProblemRows;
                return this._Print.PrintStyle.Interval.ProblemRows.Value;
            }
            set
            {
                this._Print.PrintStyle.Interval.ProblemRows = value;
            }
        }
        #endregion

        #region QuestionRows

        /// <summary>
        /// question rows
        /// </summary>
        public ushort PrintStyle_Interval_IntervalAttributes_QuestionRows
        {
            // Document-level question rows. The per-item counterpart defaults to 0 when unset.
            get
            {
                if (!this._Print.PrintStyle.Interval.QuestionRows.HasValue)
                    this._Print.PrintStyle.Interval.QuestionRows = this.iniUtil.Default_PrintStyle_Interval_IntervalAttributes_QuestionRows;
                return this._Print.PrintStyle.Interval.QuestionRows.Value;
            }
            set
            {
                this._Print.PrintStyle.Interval.QuestionRows = value;
            }
        }
        #endregion

        #region AnswerRows

        /// <summary>
        /// answer rows
        /// </summary>
        public ushort PrintStyle_Interval_IntervalAttributes_AnswerRows
        {
            // Document-level answer rows, filled from the INI default, while the per-item value
            // defaults to 0.
            get
            {
                if (!this._Print.PrintStyle.Interval.AnswerRows.HasValue)
                    this._Print.PrintStyle.Interval.AnswerRows = this.iniUtil.Default_PrintStyle_Interval_IntervalAttributes_AnswerRows;
                return this._Print.PrintStyle.Interval.AnswerRows.Value;
            }
            set
            {
                this._Print.PrintStyle.Interval.AnswerRows = value;
            }
        }
        #endregion

        #region ExplanationRows

        /// <summary>
        /// explanation rows
        /// </summary>
        public ushort PrintStyle_Interval_IntervalAttributes_ExplanationRows
        {
            // Document-level explanation rows, independent of the per-item ExplanationRows.
            get
            {
                if (!this._Print.PrintStyle.Interval.ExplanationRows.HasValue)
                    this._Print.PrintStyle.Interval.ExplanationRows = this.iniUtil.Default_PrintStyle_Interval_IntervalAttributes_ExplanationRows;
                return this._Print.PrintStyle.Interval.ExplanationRows.Value;
            }
            set
            {
                this._Print.PrintStyle.Interval.ExplanationRows = value;
            }
        }
        #endregion

        #endregion IntervalAttributes

        #region Keep Problem

        /// <summary>
        /// keep problem
        /// </summary>
        public bool PrintStyle_Interval_KeepProblem
        {
            // KeepProblem is a nullable bool filled from its own default; this class does not
            // relate it to PageBreak.
            get
            {
                if (!this._Print.PrintStyle.Interval.KeepProblem.HasValue)
                    this._Print.PrintStyle.Interval.KeepProblem = this.iniUtil.Default_PrintStyle_Interval_KeepProblem;
                return this._Print.PrintStyle.Interval.KeepProblem.Value;
            }
            set
            {
                this._Print.PrintStyle.Interval.KeepProblem = value;
            }
        }
        #endregion

        #region Page Break

        /// <summary>
        /// page break
        /// </summary>
        public bool PrintStyle_Interval_PageBreak
        {
            // PageBreak flag under Interval. This is a different field from BreakPageForBlock
            // under Layout.
            get
            {
                if (!this._Print.PrintStyle.Interval.PageBreak.HasValue)
                    this._Print.PrintStyle.Interval.PageBreak = this.iniUtil.Default_PrintStyle_Interval_PageBreak;
                return this._Print.PrintStyle.Interval.PageBreak.Value;
            }
            set
            {
                this._Print.PrintStyle.Interval.PageBreak = value;
            }
        }
        #endregion

        #endregion Interval

        #region Column

        #region SideNote

        /// <summary>
        /// side note
        /// </summary>
        public bool PrintStyle_Column_SideNote
        {
            // SideNote flag under Column, filled from its own INI default on first read.
            get
            {
                if (!this._Print.PrintStyle.Column.SideNote.HasValue)
                    this._Print.PrintStyle.Column.SideNote = this.iniUtil.Default_PrintStyle_Column_SideNote;
                return this._Print.PrintStyle.Column.SideNote.Value;
            }
            set
            {
                this._Print.PrintStyle.Column.SideNote = value;
            }
        }
        #endregion

        #region Left

        /// <summary>
        /// left
        /// </summary>
        public int PrintStyle_Column_Left
        {
            // The public type is int, but the model stores a ushort. Both the INI default and
            // written values are cast, so negative numbers wrap, for example -1 to 65535.
            get
            {
                if (!this._Print.PrintStyle.Column.Left.HasValue)
                    this._Print.PrintStyle.Column.Left = (ushort)this.iniUtil.Default_PrintStyle_Column_Left;
                return this._Print.PrintStyle.Column.Left.Value;
            }
            set
            {
                // Unchecked narrowing: 65537 is stored as 1.
                this._Print.PrintStyle.Column.Left = (ushort)value;
            }

        }
        #endregion

        #endregion Column

        #region Margin

        #region Compatibillity

        /// <summary>
        /// compatibillity
        /// </summary>
        public bool PrintStyle_Margin_Compatibility
        {
            // Margin Compatibility flag, filled from its own default. This class does not make any
            // other margin value depend on it.
            get
            {
                if (!this._Print.PrintStyle.Margin.Compatibility.HasValue)
                    this._Print.PrintStyle.Margin.Compatibility = this.iniUtil.Default_PrintStyle_Margin_Compatibility;
                return this._Print.PrintStyle.Margin.Compatibility.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.Compatibility = value;
            }
        }
        #endregion

        #region Default

        /// <summary>
        /// default
        /// </summary>
        public bool PrintStyle_Margin_Default
        {
            // Margin Default flag. The Left, Top, Right and Bottom doubles below keep their own
            // values whatever this flag holds.
            get
            {
                if (!this._Print.PrintStyle.Margin.Default.HasValue)
                    this._Print.PrintStyle.Margin.Default = this.iniUtil.Default_PrintStyle_Margin_Default;
                return this._Print.PrintStyle.Margin.Default.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.Default = value;
            }
        }
        #endregion

        #region Left

        /// <summary>
        /// left
        /// </summary>
        public double PrintStyle_Margin_Left
        {
            // Margins are doubles passed through unchanged. The unit is whatever the model and its
            // consumers use, because this class does no conversion.
            get
            {
                if (!this._Print.PrintStyle.Margin.Left.HasValue)
                    this._Print.PrintStyle.Margin.Left = this.iniUtil.Default_PrintStyle_Margin_Left;
                return this._Print.PrintStyle.Margin.Left.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.Left = value;
            }

        }
        #endregion

        #region Top

        /// <summary>
        /// top
        /// </summary>
        public double PrintStyle_Margin_Top
        {
            // Top margin, filled from its own INI default on first read.
            get
            {
                if (!this._Print.PrintStyle.Margin.Top.HasValue)
                    this._Print.PrintStyle.Margin.Top = this.iniUtil.Default_PrintStyle_Margin_Top;
                return this._Print.PrintStyle.Margin.Top.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.Top = value;
            }

        }
        #endregion

        #region Right

        /// <summary>
        /// right
        /// </summary>
        public double PrintStyle_Margin_Right
        {
            // Right margin, stored as given, including negative values.
            get
            {
                if (!this._Print.PrintStyle.Margin.Right.HasValue)
                    this._Print.PrintStyle.Margin.Right = this.iniUtil.Default_PrintStyle_Margin_Right;
                return this._Print.PrintStyle.Margin.Right.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.Right = value;
            }

        }
        #endregion

        #region Bottom

        /// <summary>
        /// bottom
        /// </summary>
        public double PrintStyle_Margin_Bottom
        {
            // Bottom margin, filled like the other sides.
            get
            {
                if (!this._Print.PrintStyle.Margin.Bottom.HasValue)
                    this._Print.PrintStyle.Margin.Bottom = this.iniUtil.Default_PrintStyle_Margin_Bottom;
                return this._Print.PrintStyle.Margin.Bottom.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.Bottom = value;
            }
        }
        #endregion

        #region Column

        /// <summary>
        /// column
        /// </summary>
        public double PrintStyle_Margin_Column
        {
            // Column margin, a double filled from its own default.
            get
            {
                if (!this._Print.PrintStyle.Margin.Column.HasValue)
                    this._Print.PrintStyle.Margin.Column = this.iniUtil.Default_PrintStyle_Margin_Column;
                return this._Print.PrintStyle.Margin.Column.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.Column = value;
            }
        }
        #endregion

        #region Auto Header

        /// <summary>
        /// Auto Header
        /// </summary>
        public bool PrintStyle_Margin_AutoHeader
        {
            // AutoHeader flag. It is stored independently of the Header margin value below.
            get
            {
                if (!this._Print.PrintStyle.Margin.AutoHeader.HasValue)
                    this._Print.PrintStyle.Margin.AutoHeader = this.iniUtil.Default_PrintStyle_Margin_AutoHeader;
                return this._Print.PrintStyle.Margin.AutoHeader.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.AutoHeader = value;
            }
        }
        #endregion

        #region Header

        /// <summary>
        /// Header
        /// </summary>
        public double PrintStyle_Margin_Header
        {
            // Header margin as a double, filled from the INI default when the model has none.
            get
            {
                if (!this._Print.PrintStyle.Margin.Header.HasValue)
                    this._Print.PrintStyle.Margin.Header = this.iniUtil.Default_PrintStyle_Margin_Header;
                return this._Print.PrintStyle.Margin.Header.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.Header = value;
            }
        }
        #endregion

        #region Binding

        /// <summary>
        /// Binding
        /// </summary>
        public bool PrintStyle_Margin_Binding
        {
            // Binding flag, filled on first read from its own default.
            get
            {
                if (!this._Print.PrintStyle.Margin.Binding.HasValue)
                    this._Print.PrintStyle.Margin.Binding = this.iniUtil.Default_PrintStyle_Margin_Binding;
                return this._Print.PrintStyle.Margin.Binding.Value;
            }
            set
            {
                this._Print.PrintStyle.Margin.Binding = value;
            }
        }
        #endregion

        #endregion Margin

        #endregion PrintStyle

        #region Font

        /// <summary>
        /// change font
        /// </summary>
        public string Font_Change_JFontFace
        {
            // JFontFace and UFontFace are two separate face names under Font.Change. Each falls
            // back to its own INI default only when null.
            get
            {
                if (this._Print.Font.Change.JFontFace == null)
                    this._Print.Font.Change.JFontFace = this.iniUtil.Default_Font_Change_JFontFace;
                return this._Print.Font.Change.JFontFace;
            }
            set
            {
                this._Print.Font.Change.JFontFace = value;
            }
        }
        /// <summary>
        /// change font
        /// </summary>
        public string Font_Change_UFontFace
        {
            // Second face name under Font.Change, using the same null-only fallback as JFontFace.
            get
            {
                if (this._Print.Font.Change.UFontFace == null)
                    this._Print.Font.Change.UFontFace = this.iniUtil.Default_Font_Change_UFontFace;
                return this._Print.Font.Change.UFontFace;
            }
            set
            {
                this._Print.Font.Change.UFontFace = value;
            }
        }

        /// <summary>
        /// change font
        /// </summary>
        public int Font_Change_FontSize
        {
            // Font.Change sizes are plain ints with no narrowing cast, unlike Font.Mode.FontSize
            // below.
            get
            {
                if (!this._Print.Font.Change.FontSize.HasValue)
                    this._Print.Font.Change.FontSize = this.iniUtil.Default_Font_Change_FontSize;
                return this._Print.Font.Change.FontSize.Value;
            }
            set
            {
                this._Print.Font.Change.FontSize = value;
            }
        }

        /// <summary>
        /// change font
        /// </summary>
        public int Font_Change_RightFontSize
        {
            // RightFontSize is filled and returned as an int, independent of FontSize.
            get
            {
                if (!this._Print.Font.Change.RightFontSize.HasValue)
                    this._Print.Font.Change.RightFontSize = this.iniUtil.Default_Font_Change_RightFontSize;
                return this._Print.Font.Change.RightFontSize.Value;
            }
            set
            {
                this._Print.Font.Change.RightFontSize = value;
            }
        }

        #region mode

        /// <summary>
        /// FixFontSize
        /// </summary>
        public bool Font_Mode_FixFontSize
        {
            // FixFontSize flag under Font.Mode, filled from its own INI default.
            get
            {
                if (!this._Print.Font.Mode.FixFontSize.HasValue)
                    this._Print.Font.Mode.FixFontSize = this.iniUtil.Default_Font_Mode_FixFontSize;
                return this._Print.Font.Mode.FixFontSize.Value;
            }
            set
            {
                this._Print.Font.Mode.FixFontSize = value;
            }
        }

        /// <summary>
        /// FontSize
        /// </summary>
        public int Font_Mode_FontSize
        {
            // Font.Mode.FontSize is stored as a ushort, so both the default and written values go
            // through a (ushort) cast. For example, 70000 becomes 4464.
            get
            {
                if (!this._Print.Font.Mode.FontSize.HasValue)
                    this._Print.Font.Mode.FontSize = (ushort)this.iniUtil.Default_Font_Mode_FontSize;
                return this._Print.Font.Mode.FontSize.Value;
            }
            set
            {
                this._Print.Font.Mode.FontSize = (ushort)value;
            }
        }
        #endregion
        #endregion

        #region Save Version

        /// <summary>
        /// Save Version
        /// </summary>
        public string SaveVersion
        {
            get
            {
                string ret = this._Print.SaveVersion.ToString();
                if (String.IsNullOrEmpty(ret))
                {
                    ret = "19.0.0.0";
                    this._Print.SaveVersion.VersionStringValue = ret;
                }
                return ret;
            }
            // Writes the string form directly. How the string maps to VersionNumberValue is
            // decided by the version class.
            set
            {
                this._Print.SaveVersion.VersionStringValue = value;
            }
        }

        /// <summary>
        /// Open Min Version
        /// </summary>
        public string OpenMinVersion
        {
            // Same seeding as SaveVersion, applied to the minimum version needed to open the file.
            // The two version objects are filled independently.
            get
            {
                string ret = this._Print.OpenMinVersion.ToString();
                if (String.IsNullOrEmpty(ret))
                {
                    ret = "19.0.0.0";
                    this._Print.OpenMinVersion.VersionStringValue = ret;
                }
                return ret;
            }
            // Stores the minimum open version as a string, leaving SaveVersion untouched.
            set
            {
                this._Print.OpenMinVersion.VersionStringValue = value;
            }
        }

        /// <summary>
        /// Save Version
        /// </summary>
        public int SaveVersionNumber
        {
            // Before the numeric form is read, an empty version gets the same literal as the
            // string getter. SaveVersion and SaveVersionNumber therefore agree on a fresh model,
            // whichever is read first.
            get
            {
                if (String.IsNullOrEmpty(this._Print.SaveVersion.ToString()))
                {
                    this._Print.SaveVersion.VersionStringValue = "19.0.0.0";
                }
                return this._Print.SaveVersion.VersionNumberValue;
            }
            // Writes the numeric form. The string that SaveVersion then reports comes from the
            // version object, not from this class.
            set
            {
                this._Print.SaveVersion.VersionNumberValue = value;
            }
        }
        
        /// <summary>
        /// Open Min Version
        /// </summary>
        public int OpenMinVersionNumber
        {
            // Seeds an empty minimum open version with the same literal before returning its
            // numeric form.
            get
            {
                if (String.IsNullOrEmpty(this._Print.OpenMinVersion.ToString()))
                {
                    this._Print.OpenMinVersion.VersionStringValue = "19.0.0.0";
                }
                return this._Print.OpenMinVersion.VersionNumberValue;
            }
            // Writes the numeric form of the minimum open version.
            set
            {
                this._Print.OpenMinVersion.VersionNumberValue = value;
            }
        }
        #endregion

        #region Header,Footer,Problem,Break

        /// <summary>
        /// Counts read the live lists, so they change at once after AddHeader or ClearHeaders.
        /// Valid header indices run from 0 to HeaderCount - 1.
        /// </summary>
        public int HeaderCount
        {
            get
            {
                return this._Print.Headers.Count;
            }
        }

        /// <summary>
        /// Live count of footers. Valid footer indices run from 0 to FooterCount - 1.
        /// </summary>
        public int FooterCount
        {
            get
            {
                return this._Print.Footers.Count;
            }
        }

        /// <summary>
        /// Counts every entry in Problems, including entries added by AddBreak as well as by
        /// AddProblem. A problem-only accessor can therefore be handed an index within this count
        /// that holds a Break.
        /// </summary>
        public int ProblemCount
        {
            get
            {
                return this._Print.Problems.Count;
            }
        }

        /// <summary>
        /// An index outside the Headers list fails in the list's indexer. A null File is turned
        /// into an empty string and stored.
        /// </summary>
        public string GetHeaderFile(int idx)
        {
            if (this._Print.Headers[idx].File == null)
                this._Print.Headers[idx].File = "";
            return this._Print.Headers[idx].File;
        }

        /// <summary>
        /// Stores the value as given, null included; the getter turns null back into an empty
        /// string.
        /// </summary>
        public void SetHeaderFile(int idx, string value)
        {
            this._Print.Headers[idx].File = value;
        }

        /// <summary>
        /// A missing page number becomes 0 and is stored, so after this call the header always has
        /// a PageNo.
        /// </summary>
        public int GetHeaderPageNo(int idx)
        {
            if (this._Print.Headers[idx].PageNo == null)
                this._Print.Headers[idx].PageNo = 0;
            return (int)this._Print.Headers[idx].PageNo;
        }

        /// <summary>
        /// The int is narrowed to ushort without a check, so -1 becomes 65535 and 65536 becomes 0.
        /// </summary>
        public void SetHeaderPageNo(int idx, int value)
        {
            this._Print.Headers[idx].PageNo = (ushort)value;
        }


        /// <summary>
        /// Mirrors GetHeaderFile on the Footers list: null becomes an empty string and is stored.
        /// </summary>
        public string GetFooterFile(int idx)
        {
            if (this._Print.Footers[idx].File == null)
                this._Print.Footers[idx].File = "";
            return this._Print.Footers[idx].File;
        }

        /// <summary>
        /// Stores the footer file as given.
        /// </summary>
        public void SetFooterFile(int idx, string value)
        {
            this._Print.Footers[idx].File = value;
        }

        /// <summary>
        /// A missing footer page number becomes 0, the same rule as for headers.
        /// </summary>
        public int GetFooterPageNo(int idx)
        {
            if (this._Print.Footers[idx].PageNo == null)
                this._Print.Footers[idx].PageNo = 0;
            return (int)this._Print.Footers[idx].PageNo;
        }

        /// <summary>
        /// Same unchecked ushort narrowing as SetHeaderPageNo.
        /// </summary>
        public void SetFooterPageNo(int idx, int value)
        {
            this._Print.Footers[idx].PageNo = (ushort)value;
        }


        /// <summary>
        /// The entry at idx is cast to Problem, so an entry created by AddBreak makes the cast
        /// throw InvalidCastException. A missing Type becomes 0 and is stored.
        /// </summary>
        public ushort GetProblemsProblemType(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Type == null)
                p.Type = (ushort)0;
            return (ushort)p.Type;
        }

        /// <summary>
        /// Sets the Type through the same Problem cast, so it fails the same way on a Break entry.
        /// </summary>
        public void SetProblemsProblemType(int idx, ushort value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Type = value;
        }

        /// <summary>
        /// A missing CdRomId is replaced by a fixed literal identifier rather than an empty string,
        /// and that literal is stored on the item.
        /// </summary>
        public string GetProblemsProblemCdRomId(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.CdRomId == null)
                p.CdRomId = "CytetecNeo";
            return p.CdRomId;
        }

        /// <summary>
        /// Stores any identifier, null included. A later read replaces null with the literal again.
        /// </summary>
        public void SetProblemsProblemCdRomId(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).CdRomId = value;
        }

        /// <summary>
        /// IsUDB defaults to false when unset, and the false is stored on the item.
        /// </summary>
        public bool GetProblemsProblemIsUDB(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.IsUDB == null)
                p.IsUDB = false;
            return (bool)p.IsUDB;
        }

        /// <summary>
        /// Sets IsUDB through a Problem cast, so the entry at idx must be a Problem.
        /// </summary>
        public void SetProblemsProblemIsUDB(int idx, bool value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).IsUDB = value;
        }

        /// <summary>
        /// A null Title becomes an empty string and is stored on the item.
        /// </summary>
        public string GetProblemsProblemTitle(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Title == null)
                p.Title = "";
            return p.Title;
        }

        /// <summary>
        /// Stores the title as given. The getter turns null back into an empty string.
        /// </summary>
        public void SetProblemsProblemTitle(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Title = value;
        }

        /// <summary>
        /// TitleHeader follows the same null-to-empty rule as Title.
        /// </summary>
        public string GetProblemsProblemTitleHeader(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.TitleHeader == null)
                p.TitleHeader = "";
            return p.TitleHeader;
        }

        /// <summary>
        /// Sets TitleHeader on the Problem at idx.
        /// </summary>
        public void SetProblemsProblemTitleHeader(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).TitleHeader = value;
        }

        /// <summary>
        /// OriginalSource is normalised from null to an empty string on read.
        /// </summary>
        public string GetProblemsProblemOriginalSource(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.OriginalSource == null)
                p.OriginalSource = "";
            return p.OriginalSource;
        }

        /// <summary>
        /// Sets OriginalSource on the Problem at idx.
        /// </summary>
        public void SetProblemsProblemOriginalSource(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).OriginalSource = value;
        }

        /// <summary>
        /// Per-item author, separate from the document-level Author property near the top. Null
        /// becomes an empty string.
        /// </summary>
        public string GetProblemsProblemAuthor(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Author == null)
                p.Author = "";
            return p.Author;
        }

        /// <summary>
        /// Sets the per-item author. The document-level Author is not affected.
        /// </summary>
        public void SetProblemsProblemAuthor(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Author = value;
        }

        /// <summary>
        /// OriginalAuthor is normalised from null to an empty string on read.
        /// </summary>
        public string GetProblemsProblemOriginalAuthor(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.OriginalAuthor == null)
                p.OriginalAuthor = "";
            return p.OriginalAuthor;
        }

        /// <summary>
        /// Sets OriginalAuthor on the Problem at idx.
        /// </summary>
        public void SetProblemsProblemOriginalAuthor(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).OriginalAuthor = value;
        }

        /// <summary>
        /// NewString follows the null-to-empty rule and stores the result.
        /// </summary>
        public string GetProblemsProblemNewString(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.NewString == null)
                p.NewString = "";
            return p.NewString;
        }

        /// <summary>
        /// Sets NewString on the Problem at idx.
        /// </summary>
        public void SetProblemsProblemNewString(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).NewString = value;
        }

        /// <summary>
        /// Returns SearchConditionString exactly as the Problem holds it, with no substitution.
        /// This class has no matching setter, so the value is read-only here.
        /// </summary>
        public string GetProblemsProblemSearchConditionString(int idx)
        {
            return ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).SearchConditionString;
        }

        /// <summary>
        /// A null File becomes an empty string and is stored.
        /// </summary>
        public string GetProblemsProblemFile(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.File == null)
                p.File = "";
            return p.File;
        }

        /// <summary>
        /// Sets File on the Problem at idx.
        /// </summary>
        public void SetProblemsProblemFile(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).File = value;
        }

        public string GetProblemsProblemOriginalFile(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.OriginalFile == null)
                p.OriginalFile = null;
            return p.OriginalFile;
        }

        /// <summary>
        /// Sets OriginalFile on the Problem at idx.
        /// </summary>
        public void SetProblemsProblemOriginalFile(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).OriginalFile = value;
        }

        /// <summary>
        /// UserTitleFile follows the null-to-empty rule.
        /// </summary>
        public string GetProblemsProblemUserTitleFile(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.UserTitleFile == null)
                p.UserTitleFile = "";
            return p.UserTitleFile;
        }

        /// <summary>
        /// Sets UserTitleFile on the Problem at idx.
        /// </summary>
        public void SetProblemsProblemUserTitleFile(int idx, string value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).UserTitleFile = value;
        }

        /// <summary>
        /// A missing KiremeType becomes Problem.KiremeType_Plobrem.NORMALIZATION, which is stored
        /// and returned as its int value.
        /// </summary>
        public int GetProblemsProblemKiremeType(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.KiremeType == null)
                p.KiremeType = Problem.KiremeType_Plobrem.NORMALIZATION;
            return (int)p.KiremeType;
        }

        /// <summary>
        /// Any int is cast to KiremeType_Plobrem without validation.
        /// </summary>
        public void SetProblemsProblemKiremeType(int idx, int value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).KiremeType = (Problem.KiremeType_Plobrem)value;
        }

        /// <summary>
        /// Per-item style defaults are literals, not INI values. This Question flag starts true
        /// even if the document-level Layout Question default is false.
        /// </summary>
        public bool GetProblemsProblemStyleLayoutQuestion(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.Layout.Question == null)
                p.Style.Layout.Question = true;
            return (bool)p.Style.Layout.Question;
        }

        /// <summary>
        /// Sets the per-item layout Question flag. The nested Style and Layout objects are used
        /// without null checks.
        /// </summary>
        public void SetProblemsProblemStyleLayoutQuestion(int idx, bool value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.Layout.Question = value;
        }

        /// <summary>
        /// The per-item Answer flag defaults to true when unset.
        /// </summary>
        public bool GetProblemsProblemStyleLayoutAnswer(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.Layout.Answer == null)
                p.Style.Layout.Answer = true;
            return (bool)p.Style.Layout.Answer;
        }

        /// <summary>
        /// Sets the per-item Answer flag.
        /// </summary>
        public void SetProblemsProblemStyleLayoutAnswer(int idx, bool value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.Layout.Answer = value;
        }

        /// <summary>
        /// The per-item Explanation flag defaults to false, the only layout flag here whose literal
        /// default is false.
        /// </summary>
        public bool GetProblemsProblemStyleLayoutExplanation(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.Layout.Explanation == null)
                p.Style.Layout.Explanation = false;
            return (bool)p.Style.Layout.Explanation;
        }

        /// <summary>
        /// Sets the per-item Explanation flag.
        /// </summary>
        public void SetProblemsProblemStyleLayoutExplanation(int idx, bool value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.Layout.Explanation = value;
        }

        /// <summary>
        /// The per-item ExplanationMark defaults to true, even though the Explanation flag itself
        /// defaults to false.
        /// </summary>
        public bool GetProblemsProblemStyleLayoutExplanationMark(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.Layout.ExplanationMark == null)
                p.Style.Layout.ExplanationMark = true;
            return (bool)p.Style.Layout.ExplanationMark;
        }

        /// <summary>
        /// Sets the per-item ExplanationMark flag.
        /// </summary>
        public void SetProblemsProblemStyleLayoutExplanationMark(int idx, bool value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.Layout.ExplanationMark = value;
        }

        /// <summary>
        /// Per-item problem-number visibility defaults to true when unset.
        /// </summary>
        public bool GetProblemsProblemStyleProblemNoVisible(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.ProblemNo.Visible == null)
                p.Style.ProblemNo.Visible = true;
            return (bool)p.Style.ProblemNo.Visible;
        }

        /// <summary>
        /// Sets the per-item problem-number visibility.
        /// </summary>
        public void SetProblemsProblemStyleProblemNoVisible(int idx, bool value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.ProblemNo.Visible = value;
        }

        /// <summary>
        /// Restart defaults to false, so an item continues the numbering unless this flag is set.
        /// </summary>
        public bool GetProblemsProblemStyleProblemNoRestart(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.ProblemNo.Restart == null)
                p.Style.ProblemNo.Restart = false;
            return (bool)p.Style.ProblemNo.Restart;
        }

        /// <summary>
        /// Sets the per-item Restart flag.
        /// </summary>
        public void SetProblemsProblemStyleProblemNoRestart(int idx, bool value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.ProblemNo.Restart = value;
        }

        /// <summary>
        /// StartNumber defaults to 1 when unset and widens from ushort to int on return.
        /// </summary>
        public int GetProblemsProblemStyleProblemNoStartNumber(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.ProblemNo.StartNumber == null)
                p.Style.ProblemNo.StartNumber = 1;
            return (int)p.Style.ProblemNo.StartNumber;
        }

        /// <summary>
        /// Narrows to ushort without a check, so 0 is stored as 0 and -1 as 65535.
        /// </summary>
        public void SetProblemsProblemStyleProblemNoStartNumber(int idx, int value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.ProblemNo.StartNumber = (ushort)value;
        }

        /// <summary>
        /// The per-item Question border defaults to false.
        /// </summary>
        public bool GetProblemsProblemStyleBorderQuestion(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.Border.Question == null)
                p.Style.Border.Question = false;
            return (bool)p.Style.Border.Question;
        }

        /// <summary>
        /// Sets the per-item Question border flag.
        /// </summary>
        public void SetProblemsProblemStyleBorderQuestion(int idx, bool value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.Border.Question = value;
        }



        /// <summary>
        /// ProblemRows defaults to 2, the only per-item interval whose default is not 0.
        /// </summary>
        public int GetProblemsProblemStyleIntervalProblemRows(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.Interval.ProblemRows == null)
                p.Style.Interval.ProblemRows = 2;
            return (int)p.Style.Interval.ProblemRows;
        }

        /// <summary>
        /// Unchecked ushort narrowing, so 70000 rows are stored as 4464.
        /// </summary>
        public void SetProblemsProblemStyleIntervalProblemRows(int idx, int value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.Interval.ProblemRows = (ushort)value;
        }

        /// <summary>
        /// QuestionRows defaults to 0 when unset.
        /// </summary>
        public int GetProblemsProblemStyleIntervalQuestionRows(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.Interval.QuestionRows == null)
                p.Style.Interval.QuestionRows = 0;
            return (int)p.Style.Interval.QuestionRows;
        }

        /// <summary>
        /// Sets QuestionRows with the same unchecked ushort cast.
        /// </summary>
        public void SetProblemsProblemStyleIntervalQuestionRows(int idx, int value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.Interval.QuestionRows = (ushort)value;
        }

        /// <summary>
        /// AnswerRows defaults to 0 when unset.
        /// </summary>
        public int GetProblemsProblemStyleIntervalAnswerRows(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.Interval.AnswerRows == null)
                p.Style.Interval.AnswerRows = 0;
            return (int)p.Style.Interval.AnswerRows;
        }

        /// <summary>
        /// Sets AnswerRows with the same ushort narrowing.
        /// </summary>
        public void SetProblemsProblemStyleIntervalAnswerRows(int idx, int value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.Interval.AnswerRows = (ushort)value;
        }

        /// <summary>
        /// ExplanationRows defaults to 0 when unset.
        /// </summary>
        public int GetProblemsProblemStyleIntervalExplanationRows(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx];
            if (p.Style.Interval.ExplanationRows == null)
                p.Style.Interval.ExplanationRows = 0;
            return (int)p.Style.Interval.ExplanationRows;
        }

        /// <summary>
        /// Sets ExplanationRows with the same ushort narrowing.
        /// </summary>
        public void SetProblemsProblemStyleIntervalExplanationRows(int idx, int value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem)this._Print.Problems[idx]).Style.Interval.ExplanationRows = (ushort)value;
        }

        /// <summary>
        /// The entry at idx is cast to Break, the opposite of the Problem accessors, so calling
        /// this on an entry created by AddProblem throws InvalidCastException. A missing Type
        /// becomes Break.Type_Break.PROBLEM.
        /// </summary>
        public int GetProblemsBreakType(int idx)
        {
            Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Break p = (Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Break)this._Print.Problems[idx];
            if (p.Type == null)
                p.Type = Break.Type_Break.PROBLEM;
            return (int)p.Type;
        }

        /// <summary>
        /// Any int is cast to Break.Type_Break without validation and stored on the Break at idx.
        /// </summary>
        public void SetProblemsBreakType(int idx, int value)
        {
            ((Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Break)this._Print.Problems[idx]).Type = (Break.Type_Break)value;
        }

        /// <summary>
        /// Appends an empty Header and returns its index, which is the new Count - 1: 0 on an empty
        /// list, and 2 after two earlier adds.
        /// </summary>
        public int AddHeader()
        {
            this._Print.Headers.Add(new Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.HeaderFooterElement.Header());
            return this._Print.Headers.Count - 1;
        }

        /// <summary>
        /// Removes every header. Indices returned by earlier AddHeader calls no longer refer to
        /// entries.
        /// </summary>
        public void ClearHeaders()
        {
            this._Print.Headers.Clear();
        }

        /// <summary>
        /// Appends an empty Footer and returns Count - 1, as AddHeader does.
        /// </summary>
        public int AddFooter()
        {
            this._Print.Footers.Add(new Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.HeaderFooterElement.Footer());
            return this._Print.Footers.Count - 1;
        }

        /// <summary>
        /// Removes every footer. HeaderCount is unaffected.
        /// </summary>
        public void ClearFooters()
        {
            this._Print.Footers.Clear();
        }

        /// <summary>
        /// Problems and breaks share one list, so indices interleave: AddProblem returns 0,
        /// AddBreak 1, and the next AddProblem 2.
        /// </summary>
        public int AddProblem()
        {
            this._Print.Problems.Add(new Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Problem());
            return this._Print.Problems.Count - 1;
        }

        /// <summary>
        /// Appends a Break to the same list as problems and returns its index. Only the Break
        /// accessors may be used with that index.
        /// </summary>
        public int AddBreak()
        {
            this._Print.Problems.Add(new Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement.Break());
            return this._Print.Problems.Count - 1;
        }

        /// <summary>
        /// Reads Tag without casting, so it works for both Problem and Break entries.
        /// </summary>
        public string GetProblemTag(int idx)
        {
            return this._Print.Problems[idx].Tag;
        }

        /// <summary>
        /// Removes all problems and breaks together, because both kinds live in the same list.
        /// </summary>
        public void ClearProblems()
        {
            this._Print.Problems.Clear();
        }
        #endregion
    }

}
