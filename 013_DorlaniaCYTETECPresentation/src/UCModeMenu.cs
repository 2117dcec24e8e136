/*
 * A menu user control that hands its panel, visibility images and edit-mode radio button to its
 * base class. It hides the material button when the hosting presentation window's book settings
 * name a file that does not exist, and maps zoom and copy-mode state onto its buttons. The file
 * also builds a list of named link colours. It reflects over the WPF Brushes properties, converts
 * each name to a brush, skips fully transparent white and sorts the result by hex string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;
using Dorlania.CYTETEC.Presentation.Common.Object;
using System.IO;
using System.Windows.Media;

namespace Dorlania.CYTETEC.Presentation
{
    public partial class UCSubSocialMenu : UCMenuControl
    {
        public UCSubSocialMenu()
        {
            InitializeComponent();

            //ボタン名表示
            this.buttonMaterial.ToolTip = "部品";

            // BaseClassに個別で持っているメニュー達を登録
            this.MenuPanel = this.stackpanelMenuPanel;
            // These assignments must follow InitializeComponent, because the named elements are
            // null until it runs.
            this.visualVisibleImage = this.imageVisualVisible;
            this.visualHiddenImage = this.imageVisualHidden;
            this.LinkEditMode = this.radioButtonEditMode;
        }

        /// <summary>
        /// Window.GetWindow needs the control to be in a window's tree, which holds by Loaded. If
        /// the owner is not a PresenTemplateWindow or has no book settings, the button stays
        /// visible.
        /// </summary>
        private void UCMenuControl_Loaded(object sender, RoutedEventArgs e)
        {
            //親ウィンドの取得
            Window ownerWindow = Window.GetWindow(this);
            PresenTemplateWindow ownerNewWindow = ownerWindow as PresenTemplateWindow;
            if (ownerNewWindow != null)
            {
                BookSettingData bookSettingData = ownerNewWindow.BookSettingData;
                if (bookSettingData != null)
                {
                    // File.Exists also returns false for a null or empty path, so a missing path
                    // hides the button too.
                    if (!File.Exists(bookSettingData.MaterialFilePath))
                    {
                        this.buttonMaterial.Visibility = Visibility.Collapsed;

                    }
                }

            }

        }

        public override void ZoomCheck(bool zoomInBottunEnable, bool zoomOutBottunEnable)
        {
            // One zoom-in flag drives both zoom-in buttons.
            buttonZoomIn.IsEnabled = zoomInBottunEnable;
            buttonZoomInPart.IsEnabled = zoomInBottunEnable;
            buttonZoomOut.IsEnabled = zoomOutBottunEnable;
        }

        public override Boolean IsCopyMode()
        {
            // IsChecked is a nullable bool; the indeterminate null state counts as not copy mode.
            if (this.radioButtonCopyMode.IsChecked == null)
            {
                return false;
            }
            else
            {
                return (Boolean)this.radioButtonCopyMode.IsChecked;
            }
        }


        private void buttonComparison_Click(object sender, RoutedEventArgs e)
        {
            this.popupClassList.IsOpen = true;
        }

    }


    internal class LinkColorList : List<LinkColor>
    {
        public LinkColorList() : base()
        {
            Type brushesType = typeof(Brushes);
            PropertyInfo[] propertySet = brushesType.GetProperties();

            foreach (PropertyInfo property in propertySet)
            {
                BrushConverter converter = new BrushConverter();
                Brush brush = (Brush)converter.ConvertFromString(property.Name);

                // Drops any brush whose string is fully transparent white, the value
                // Brushes.Transparent produces.
                if (brush != null && brush.ToString() != "#00FFFFFF")
                {
                    this.Add(new LinkColor(property.Name, brush.ToString()));
                }
            }

            // The list starts out in hex order; SortByName can reorder it later.
            this.SortByHex();
        }

        public void SortByHex() 
        {
            SorterByHex comparator = new SorterByHex();
            this.Sort(comparator);
        }

        public void SortByName() 
        {
            SorterByName comparator = new SorterByName();
            this.Sort(comparator);
        }

        private class SorterByHex : IComparer<LinkColor>
        {
            public int Compare(LinkColor x, LinkColor y)
            {
                // Culture-sensitive string comparison of the brush text, not a numeric colour
                // comparison. List.Sort is unstable, so names that share one hex value may end up
                // in either order.
                return x.Hex.CompareTo(y.Hex);
            }
        }

        private class SorterByName : IComparer<LinkColor>
        {
            public int Compare(LinkColor x, LinkColor y)
            {
                return x.Name.CompareTo(y.Name);
            }
        }

    }


    /// <summary>
    /// リンクオブジェクトへ指定できる色の情報を持つクラス
    /// </summary>
    internal class LinkColor
    {

        /// <summary>
        /// Name is a Brushes property name and Hex is that brush's string form, as filled in by
        /// LinkColorList.
        /// </summary>
        public LinkColor(string name, string hex)
        {
            this.Name = name;
            this.Hex = hex;
        }

        public string Name { get; set; }

        public string Hex { get; set; }

    }
}
