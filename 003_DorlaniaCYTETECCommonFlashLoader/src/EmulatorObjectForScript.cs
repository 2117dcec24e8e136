/*
 * A COM-visible object whose public methods can be called from script. Most methods forward the
 * call to the UCFlashControl given at construction through SendFlashEvent, passing a fixed event
 * name and the call's arguments. Calls with no arguments pass new object[1], an array holding a
 * single null. Three methods only write to the process console.
 */
using System;
using System.Runtime.InteropServices;

namespace Dorlania.CYTETEC.Common.FlashLoader
{
    [ComVisible(true)]
    public class EmulatorObjectForScript
    {
        /// <summary>
        /// No null check is made, so a null control makes every forwarding method throw
        /// NullReferenceException.
        /// </summary>
        private UCFlashControl control;
        public EmulatorObjectForScript(UCFlashControl ctrl)
        {
            this.control = ctrl;
        }

        public void LoadComplete()
        {
            this.control.SendFlashEvent("FlashLoadComplete", true);
        }
        public void DataLoadComplete(bool p1)
        {
            this.control.SendFlashEvent("DataLoadComplete", p1);
        }
        public void FontsLoadComplete(bool p1)
        {
            this.control.SendFlashEvent("FontsLoadComplete", p1);
        }
        public void ClickLinkData(int p1)
        {
            this.control.SendFlashEvent("ClickLinkData", p1);
        }
        /// <summary>
        /// Both this method and ZoomCheck send the same "ZoomCheck" event name, so the receiver
        /// cannot tell which script entry point was used.
        /// </summary>
        public void CheckZoomForWebBrowser(bool p1, bool p2)
        {
            this.control.SendFlashEvent("ZoomCheck", p1, p2);
        }
        public void ZoomCheck(bool p1, bool p2)
        {
            this.control.SendFlashEvent("ZoomCheck", p1, p2);
        }
        public void GetBookId()
        {
            // Passing new object[1] sends one null argument instead of an empty argument list.
            this.control.SendFlashEvent("GetBookId", new object[1]);
        }
        public void GetStampData()
        {
            this.control.SendFlashEvent("GetStampData", new object[1]);
        }
        public void OpenAddContentData(string p1, string p2, string p3)
        {
            this.control.SendFlashEvent("OpenAddContentData", p1, p2, p3);
        }
        public void SavePresenObject(string saveData)
        {
            this.control.SendFlashEvent("SavePresenObject", saveData);
        }
        public void ClickStampList(string p1)
        {
            this.control.SendFlashEvent("ClickStampList", p1);
        }
        public void BlindReload()
        {
            this.control.SendFlashEvent("BlindReload", new object[1]);
        }
        public void SuccessZoomLink()
        {
            this.control.SendFlashEvent("SuccessZoomLink", new object[1]);
        }
        public void SuccessZoomInPart()
        {
            this.control.SendFlashEvent("SuccessZoomInPart", new object[1]);
        }
        public void SuccessZoomGesture()
        {
            this.control.SendFlashEvent("SuccessZoomGesture", new object[1]);
        }
        public void MovePage(bool p1)
        {
            this.control.SendFlashEvent("MovePage", p1);
        }
        public void TextViewTranslationClicked(string p1)
        {
            this.control.SendFlashEvent("TextViewTranslationClicked", p1);
        }
        public void TextViewClicked(double p1)
        {
            this.control.SendFlashEvent("TextViewClicked", p1);
        }
        /// <summary>
        /// The four doubles and the string are forwarded in order without any checking or
        /// conversion.
        /// </summary>
        public void CreateLinkData(double p1, double p2, double p3, double p4, string p5)
        {
            this.control.SendFlashEvent("CreateLinkData", p1, p2, p3, p4, p5);
        }
        public void HorizontalScroll(double p1, double p2, double p3)
        {
            this.control.SendFlashEvent("HorizontalScroll", p1, p2, p3);
        }
        /// <summary>
        /// These console methods never reach the control; they write to the hosting process's
        /// standard output.
        /// </summary>
        public void ConsoleWrite(string str)
        {
            Console.Write(str);
        }
        public void ConsoleWriteLine(string str)
        {
            Console.WriteLine(str);
        }
        public void ConsoleWriteReturn()
        {
            Console.WriteLine();
        }
    }
}
