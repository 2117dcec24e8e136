/*
 * Exposes a small set of methods to script running in a viewer window, and is marked ComVisible so
 * a COM-based host can call them. Each instance is bound to either a canvas window or a content
 * window. Every method prefers the canvas window and otherwise reaches the canvas through the
 * content window's CanvasViewWindow. After Disconnected clears both references, calls do nothing
 * and the zoom query reports 100.
 */
using System;
using System.Runtime.InteropServices;

namespace Dorlania.CYTETEC.Presentation.Webviewer5
{
    [ComVisible(true)]
    public class JavascriptConnector
    {

        
        /// <summary>
        /// Only one of the two is set, depending on which constructor built the instance.
        /// </summary>
        Html5CanvasViewWindow CanvasWindow;
        Html5ContentViewWindow ContentWindow;

        public JavascriptConnector(Html5CanvasViewWindow _w)
        {
            this.CanvasWindow = _w;
        }
        public JavascriptConnector(Html5ContentViewWindow _w)
        {
            this.ContentWindow = _w;
        }

        public void Disconnected()
        {
            CanvasWindow = null;
            ContentWindow = null;
        }

        /// <summary>
        /// jsから呼び出し
        /// 書き込みを読み込む
        /// </summary>
        /// <param name="SubFolderName">書き込みのサブフォルダ名</param>
        public void ReadObject(string SubFolderName)
        {
            if (CanvasWindow != null)
            {
                CanvasWindow.ReadWritings(SubFolderName);
            }
            else if (ContentWindow != null)
            {
                ContentWindow.CanvasViewWindow.ReadWritings(SubFolderName);
            }
        }

        /// <summary>
        /// Writings are saved first. Only then, if IsEraseObject equals "true" ignoring case, are
        /// all objects erased; null, empty or any other text keeps them.
        /// </summary>
        public void SaveObject(string SubFolderName,string IsEraseObject)
        {
            if (CanvasWindow != null)
            {
                CanvasWindow.SaveWritings(SubFolderName);
            }
            else if (ContentWindow != null)
            {
                ContentWindow.CanvasViewWindow.SaveWritings(SubFolderName);
            }

            if (!string.IsNullOrEmpty(IsEraseObject))
            {
                if (IsEraseObject.ToLower() == "true")
                {
                    EraseAllObject();
                }
            }
        }

        public void EraseAllObject()
        {
            if (CanvasWindow != null)
            {
                CanvasWindow.EraseAllObject();
            }
            else if (ContentWindow != null)
            {
                ContentWindow.CanvasViewWindow.EraseAllObject();
            }
        }

        /// <summary>
        /// Either path reads the content window's ZoomRatio; 100 is returned when neither window is
        /// connected.
        /// </summary>
        public int GetZoomNow()
        {
            int ret = 100;
            if (CanvasWindow != null)
            {
                ret = CanvasWindow.ContentViewWindow.ZoomRatio;
            }
            else if (ContentWindow != null)
            {
                ret = ContentWindow.ZoomRatio;
            }

            return ret;
        }


    }
}
