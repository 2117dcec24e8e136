/*
 * Tile list variant of the Flash control. LoadTileList follows the inherited emulation flag: when
 * emulating it navigates the browser to HTMLConvert\tilelist.html, otherwise it loads the
 * TileListLoader movie into the ActiveX control with the same header stream the base loader
 * builds. Its private loadSwfData and loadEmulatorHTML are separate from the base class's private
 * methods, so LoadLoader on this instance still loads the main Loader or pageview.html.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;

using System.IO;

using Dorlania.CYTETEC.Common.Reflection;

namespace Dorlania.CYTETEC.Common.FlashLoader
{
    /// <summary>
    /// タイルリスト表示用のFlashコントロール
    /// </summary>
    public class UCTileList : UCFlashControl
    {

        #region Initializer
        
        public UCTileList()
        {
            InitializeComponent();
        }
       
        #endregion

        public bool LoadTileList()
        {
            if (_EmulationExecutionMode)
            {
                return loadEmulatorHTML();
            }
            return loadSwfData();
        }

        private bool loadSwfData()
        {
            // Unlike the base loader, there is no IsFlashReady check. Any failure while writing or
            // assigning the state is caught and returned as false.
            byte[] swfData = Properties.Resources.TileListLoader;
            if (swfData == null)
            {
                return false;
            }
            try
            {
                // ビューワー.SwfのByte列にStreamに格納し、Flashにセットする
                using (Stream stream = new MemoryStream())
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        writer.Write(8 + swfData.Length);
                        writer.Write((UInt32)1432769894);
                        writer.Write((UInt32)swfData.Length);
                        writer.Write(swfData);

                        stream.Seek(0, SeekOrigin.Begin);
                        AxShockwaveFlashContent.OcxState = new System.Windows.Forms.AxHost.State(stream, 1, false, "");
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        private bool loadEmulatorHTML()
        {
            string strPagecollectionPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Dorlania.CYTETEC.Common.Reflection.Assembly.GetEntryAssemblyLocation()), "HTMLConvert\\tilelist.html");

            // Returns true once navigation has started; a page that fails to load is not reported
            // here.
            webBrowser.Navigate(new Uri(strPagecollectionPath));
            return true;
        }


    }
}
