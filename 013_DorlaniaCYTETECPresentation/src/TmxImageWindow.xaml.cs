/*
 * Image window for a loaded TMX file, built on PrinTImageWindow. It keeps the class info and the
 * selected class number alongside the inherited layout mode and image list. The layout button
 * opens SelectTmxImageWindow. On confirmation it saves the presentation objects under the old
 * layout, writes the layout into the savemode attribute, reloads the images for the chosen layout
 * and class, and starts again at page 1. Presentation data is written and looked up by layout mode
 * and image name.
 */
using System;
using System.Windows;
using Dorlania.CYTETEC.Common.SprOperator;
namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// TmxImageWindow.xaml の相互作用ロジック
    /// </summary>
    public class TmxImageWindow : PrinTImageWindow
    {
        private ClassInfoXml tmxInfo = null;
        private int selectClassNo = 0;
        /// <summary>
        /// With no image list document, the window is flagged with isError instead of preparing
        /// data; directionChange runs in both cases.
        /// </summary>
        public TmxImageWindow(BookSettingData bookSettingData, string targetDirectory, string loadTmxFilePath, ClassInfoXml tmxInfo, string layoutMode, int selectedClass, System.Xml.XmlDocument imageListDocument) : base(bookSettingData)
        {
            InitializeComponent();
            this.tmxInfo = tmxInfo;
            selectClassNo = selectedClass;
            this.targetDirectory = targetDirectory;
            this.LoadSprFilePath = loadTmxFilePath;
            this.nowLayoutMode = layoutMode;
            this.ImageListDocument = imageListDocument;
            if (this.ImageListDocument != null)
            {
                this.prepareData("オリジナル板書");
            }
            else
            {
                this.isError = true;
            }
            this.directionChange();
        }
        protected override void buttonChangeLayout_Click(object sender, RoutedEventArgs e)
        {
            SelectTmxImageWindow window = new SelectTmxImageWindow(this.BookSettingData, this.LoadSprFilePath, targetDirectory, tmxInfo.GetTotalClassCount());
            window.Owner = this;
            if (window.ShowDialog() == true)
            {
                // Saved before nowLayoutMode changes, because writePresenData files the data under
                // the current layout and image name.
                var presenData = uCFlashControl.CallFunction("SavePresenObjectData");
                if (!String.IsNullOrEmpty(presenData))
                {
                    writePresenData(presenData);
                }
                isPageUpdate = true;
                // For "TM" the current layout and class are kept, although the reload below still
                // passes the window's LayoutMode and SelectClass.
                if (window.LayoutMode != "TM")
                {
                    this.nowLayoutMode = window.LayoutMode;
                    selectClassNo = window.SelectClass;

                }


                // savemode is written only if the /presentation root element exists.
                System.Xml.XmlElement isModeNode = this.objectDataDocument.SelectSingleNode("/presentation") as System.Xml.XmlElement;
                if (isModeNode != null)
                {
                    isModeNode.SetAttribute("savemode", this.nowLayoutMode); 
                }

                try
                {
                    // A failed save is ignored, and the reload continues.
                    Common.Xml.Document.Save(this.objectDataDocument, this.contentObjectDataDocumentPath);
                }
                catch
                {

                }

                Common.Import.TmxImage tmxImage = new Common.Import.TmxImage(BookSettingData.TempPrinTImageDirectoryPath, this.LoadSprFilePath, targetDirectory, tmxInfo);
                if (tmxImage != null)
                {
                    // A null result leaves the current images and page untouched.
                    var imageData = tmxImage.LoadTmxFile(window.LayoutMode, window.SelectClass);
                    if (imageData != null)
                    {
                        this.nowPage = 1;
                        this.ImageListDocument = imageData;
                        // pageCount takes the raw pagecount attribute text; an absent attribute
                        // gives an empty string.
                        this.pageCount = ImageListDocument.DocumentElement.GetAttribute("pagecount");
                        loadImage();
                    }
                }
            }
        }
        protected override bool writePresenData(string saveData)
        {
            return Common.Xml.Save.PresenObject(this.objectDataDocument, saveData, targetDirectory,nowLayoutMode,nowImageName);
        }
        protected override System.Xml.XmlNode getObjectData(System.Xml.XmlNode modeNode)
        {
            // ".//" searches under modeNode only. nowImageName is inserted
            // between double quotes as is, so a name containing a double quote breaks the
            // expression.
            return modeNode.SelectSingleNode(".//page[@filename=\"" + this.nowImageName + "\"]");
        }
        protected override void keyHook_KeyboardHooked(object sender, Dorlania.CYTETEC.Common.KeyBoard.KeyboardHookedEventArgs e)
        {
            // Key events are passed to the base handler only when keyDownActiveCheck accepts them.
            if (keyDownActiveCheck(e))
            {
                base.keyHook_KeyboardHooked(sender, e);
            }
        }
    }
}
