using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Xml.Linq;
using TemplateStrings = Dorlania.CYTETEC.PrintCreator.PrintControls.ConstMembers.TemplateStrings;

namespace Dorlania.CYTETEC.PrintCreator.PrintControls
{
    /// <summary>
    /// キャプチャ画像選択 Windows Form側から呼ばれる処理
    /// </summary>
    public class ImageSelectorMain
    {
        private ImageSelector imageSelectorWindow;

        /// <summary>
        /// 選択した画像のパス（フルパスを";"で区切ったもの）
        /// </summary>
        public String SelectImages()
        {
            if (imageSelectorWindow != null && imageSelectorWindow.SelectImages != null)
            {
                return imageSelectorWindow.SelectImages;
            }
            return "";
        }

        /// <summary>
        /// プレゼンでキャプチャできるパッケージがインストールされているか
        /// (Data の EnablePresenCapture.xml にある package の id が、inst_package.xml に presen="true" で入っている)
        /// </summary>
        public Boolean CanCapture()
        {
            String dataPath = GlobalMethod.CYTETECDataPath;
            XDocument enableDoc = GlobalMethod.GetDocument(System.IO.Path.Combine(dataPath, TemplateStrings.File.CanCapturePackageList));
            XDocument instDoc = GlobalMethod.GetDocument(System.IO.Path.Combine(dataPath, TemplateStrings.File.InstPackageXmlFile));
            if (enableDoc == null || enableDoc.Root == null || instDoc == null || instDoc.Root == null)
            {
                return false;
            }

            var enableIds = enableDoc.Root.Elements(TemplateStrings.XMLElementName.PackageElement)
                .Select(p => (String)p.Attribute(TemplateStrings.XMLAttributeName.IDAttribute))
                .Where(id => !String.IsNullOrEmpty(id))
                .ToList();
            // inst_package.xml は他の箇所と同じく "Id" 属性で読む
            return instDoc.Root.Elements(TemplateStrings.XMLElementName.PackageElement)
                .Any(p => String.Compare((String)p.Attribute(TemplateStrings.XMLAttributeName.PresenAttribute), "true", true) == 0
                    && enableIds.Contains((String)p.Attribute("Id")));
        }

        /// <summary>
        /// キャプチャ画像選択Window起動処理
        /// </summary>
        public System.Nullable<Boolean> ShowImageSelectorDialog(IntPtr hwndOwner)
        {
            imageSelectorWindow = new ImageSelector();
            imageSelectorWindow.ShowInTaskbar = false;
            var helper = new WindowInteropHelper(imageSelectorWindow);
            helper.Owner = hwndOwner;
            imageSelectorWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            return imageSelectorWindow.ShowDialog();
        }
    }
}
