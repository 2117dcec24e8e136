/*
 * Loads the flash card movie into the hosted Flash control. LoadFlashCard returns the result of
 * loadSwfData, which wraps the embedded FlashCard bytes in a small header stream and assigns it as
 * OcxState. Unlike LoadLoader and UCTileList, there is no emulation branch here. Any exception
 * while writing or assigning the stream is caught and reported as false.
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
    /// フラッシュカード表示用のFlashコントロール
    /// </summary>
    public class UCFlashCard :UCFlashControl
    {

        #region Initializer
        
        public UCFlashCard()
        {
            InitializeComponent();
        }
       
        #endregion

        public bool LoadFlashCard()
        {
            return loadSwfData();
        }

        private bool loadSwfData()
        {
            byte[] swfData = Properties.Resources.FlashCard;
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
                        // The stream holds 8 plus the payload length (a 1000-byte movie gives
                        // 1008), then the fixed marker, then the payload length, then the bytes.
                        // This is the same layout the base loader uses.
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

    }
}
