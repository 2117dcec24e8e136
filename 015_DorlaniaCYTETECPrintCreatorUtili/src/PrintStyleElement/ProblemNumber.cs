using System.Xml.Linq;
using static Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintElement.Print;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// 問題番号の設定を格納します。
    /// </summary>
    public class ProblemNumber : FontAttributes
    {
        /// <summary>
        /// 問題番号の枠線を取得、設定する。
        /// </summary>
        public Border_ProblemNumber Border = new Border_ProblemNumber();
        /// <summary>
        /// 問題番号の表示 ・ 非表示を取得、設定する。
        /// </summary>
        public bool? Visible = null;
        /// <summary>
        /// 問題番号の表示位置を取得、設定する
        /// </summary>
        public Position_ProblemNumber? Position = null;
        /// <summary>
        /// 問題番号の初期値を取得、設定する。
        /// </summary>
        public ushort? StartNumber = null;
        /// <summary>
        /// '0'の表示 / 非表示を取得、設定する
        /// </summary>
        public bool? No0Display = null;

        /// <summary>
        /// 問題番号の位置
        /// </summary>
        public enum Position_ProblemNumber
        {
            /// <summary>
            /// 上　（本文の上に表示）
            /// </summary>
            TOP = 1,
            /// <summary>
            /// 左　（ページ左側余白に表示、段組プリントでは設定不能）
            /// </summary>
            LEFT
        }

        /// <summary>
        /// 問題番号の枠線を格納します。
        /// </summary>
        public class Border_ProblemNumber : XMLElement
        {
            /// <summary>
            /// 枠線の表示 ・ 非表示を取得、設定する。
            /// </summary>
            public bool? Visible = null;

            /// <summary>
            /// 左の種類を取得	、設定する。
            /// </summary>
            public BorderType? LeftBorderType = null;
            /// <summary>
            /// 上の種類を取得、設定する。
            /// </summary>
            public BorderType? TopBorderType = null;
            /// <summary>
            /// 右の種類を取得、設定する。
            /// </summary>
            public BorderType? RightBorderType = null;
            /// <summary>
            /// 下の種類を取得、設定する。
            /// </summary>
            public BorderType? BottomBorderType = null;

            /// <summary>
            /// 左の色を取得、設定する。
            /// </summary>
            public short? LeftBorderColor = (short)0;
            /// <summary>
            /// 上の色を取得、設定する。
            /// </summary>
            public short? TopBorderColor = (short)0;
            /// <summary>
            /// 右の色を取得、設定する。
            /// </summary>
            public short? RightBorderColor = (short)0;
            /// <summary>
            /// 下の色を取得、設定する。
            /// </summary>
            public short? BottomBorderColor = (short)0;

            /// <summary>
            /// XMLエレメントを作成します。
            /// </summary>
            public override XElement GetXMLElement(string name)
            {
                // A field that is still null is left out, as LINQ to XML's XAttribute constructor
                // does not take a null value.
                XElement element = new XElement(name);
                element.Add(Visible == null ? null : new XAttribute("Visible", Visible));

                // The casts unwrap the nullable BorderType, so they run only for a border type that
                // is set.
                element.Add(LeftBorderType == null ? null : new XAttribute("LeftBorderType", (int)LeftBorderType));
                element.Add(TopBorderType == null ? null : new XAttribute("TopBorderType", (int)TopBorderType));
                element.Add(RightBorderType == null ? null : new XAttribute("RightBorderType", (int)RightBorderType));
                element.Add(BottomBorderType == null ? null : new XAttribute("BottomBorderType", (int)BottomBorderType));

                element.Add(LeftBorderColor == null ? null : new XAttribute("LeftBorderColor", LeftBorderColor));
                element.Add(TopBorderColor == null ? null : new XAttribute("TopBorderColor", TopBorderColor));
                element.Add(RightBorderColor == null ? null : new XAttribute("RightBorderColor", RightBorderColor));
                element.Add(BottomBorderColor == null ? null : new XAttribute("BottomBorderColor", BottomBorderColor));
                return element;
            }

            /// <summary>
            /// XMLエレメントを取得します。
            /// </summary>
            public override void SetXMLElement(XElement element)
            {
                // A missing element leaves every field at its current value, so the color defaults
                // of 0 survive loading a file that has no border.
                if (element == null)
                    return;

                Visible = GetAttributeBoolValue(element.Attribute("Visible"));
                // Integers outside the BorderType values are cast without any check and kept as
                // undefined enum values.
                LeftBorderType = (BorderType?)GetAttributeIntValue(element.Attribute("LeftBorderType"));
                TopBorderType = (BorderType?)GetAttributeIntValue(element.Attribute("TopBorderType"));
                RightBorderType = (BorderType?)GetAttributeIntValue(element.Attribute("RightBorderType"));
                BottomBorderType = (BorderType?)GetAttributeIntValue(element.Attribute("BottomBorderType"));

                LeftBorderColor = GetAttributeShortValue(element.Attribute("LeftBorderColor"));
                TopBorderColor = GetAttributeShortValue(element.Attribute("TopBorderColor"));
                RightBorderColor = GetAttributeShortValue(element.Attribute("RightBorderColor"));
                BottomBorderColor = GetAttributeShortValue(element.Attribute("BottomBorderColor"));
            }
        }

        /// <summary>
        /// XMLエレメントを作成します。
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            // The base class writes the font attributes first, and the border is added as a child
            // element named "Border" that SetXMLElement reads back by the same name.
            XElement element = base.GetXMLElement(name);
            element.Add(Border.GetXMLElement("Border"));
            element.Add(Visible == null ? null : new XAttribute("Visible", Visible));
            element.Add(Position == null ? null : new XAttribute("Position", (int)Position.Value));
            element.Add(StartNumber == null ? null : new XAttribute("StartNumber", StartNumber));
            element.Add(No0Display == null ? null : new XAttribute("No0Display", No0Display));
            return element;
        }


        /// <summary>
        /// XMLエレメントを取得します。
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // The font attributes are read through the base class before the border and number
            // settings, in the same order GetXMLElement writes them.
            base.SetXMLElement(element);
            Border.SetXMLElement(element.Element("Border"));
            Visible = GetAttributeBoolValue(element.Attribute("Visible"));
            // A missing Position attribute leaves Position null, like the other optional fields.
            Position = (Position_ProblemNumber?)GetAttributeIntValue(element.Attribute("Position"));
            StartNumber = GetAttributeUShortValue(element.Attribute("StartNumber"));
            No0Display = GetAttributeBoolValue(element.Attribute("No0Display"));
        }
    }
}
