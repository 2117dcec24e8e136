/*
 * Lets a Windows Forms caller pick a template. TemplateSelectorMain.ShowTemplateSelectorDialog
 * creates a TemplateSelector, owns it to the caller's window handle and shows it modally. Its
 * getters then read the chosen path, its extension and a checkbox from that same window instance.
 * TemplateSelector loads index.xml from the Template data folder and drops entries whose file is
 * missing. It rewrites each remaining path to a full path, adds a preview image path and merges
 * last-use time and count from usetemplatehistory.xml. Picking a template updates that history
 * file before the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using System.IO;
using System.ComponentModel;

namespace Dorlania.CYTETEC.PrintCreator.PrintControls
{
    /// <summary>
    /// テンプレート選択 Windows Form側から呼ばれる処理
    /// </summary>
    public class TemplateSelectorMain
    {
        /// <summary>
        /// Holds the last dialog created. Before the first ShowTemplateSelectorDialog call the
        /// getters return "" or false.
        /// </summary>
        private TemplateSelector templateSelectorWindow;
        /// <summary>
        /// 選択したテンプレートのパス取得処理
        /// </summary>
		public String TemplatePath()
        {
            if (templateSelectorWindow != null)
            {
                return templateSelectorWindow.TemplatePath;
            }
			return "";
        }
        /// <summary>
        /// 選択したテンプレートの拡張子
        /// </summary>
		public String TemplateExt()
        {
			if (templateSelectorWindow != null && !string.IsNullOrWhiteSpace(templateSelectorWindow.TemplatePath))
			{
				string ext = Path.GetExtension(templateSelectorWindow.TemplatePath);
                if (string.IsNullOrWhiteSpace(ext))
                {
                    return "";
                }
				// Removes the leading dot, e.g. "sample.docx" gives ".docx" and then "docx".
				return ext.Remove(0, 1);
			}
			return "";
		}

        /// <summary>
        /// 選択したテンプレートのデフォルトTitle優先設定
        /// </summary>
        public Boolean PriorDefaultTile()
        {
            if (templateSelectorWindow != null)
            {
                // Both unchecked and indeterminate (null) count as false.
                return (templateSelectorWindow.checkBoxPriorDefaultTitle.IsChecked ?? false);
            }
            return false;
        }

        /// <summary>
        /// テンプレート選択Window起動処理
        /// </summary>
        public System.Nullable<Boolean> ShowTemplateSelectorDialog(IntPtr hwndOwner)
        {
            templateSelectorWindow = new TemplateSelector();
            // With no templates the window is never shown and the caller gets false. The instance
            // is still kept, so TemplatePath() then returns its unset value.
            if (!templateSelectorWindow.HasData)
            {
                MessageBoxEx.Show("テンプレートファイルが見つかりませんでした。");
                return false;
            }
            templateSelectorWindow.ShowInTaskbar = false;
            var helper = new WindowInteropHelper(templateSelectorWindow);
            // Makes the Forms window the owner, so the modal dialog stays above it.
            helper.Owner = hwndOwner;
            templateSelectorWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            return templateSelectorWindow.ShowDialog();
        }
    }

    /// <summary>
    /// テンプレート選択処理
    /// </summary>
    public partial class TemplateSelector : BaseWindow
    {
        public String TemplatePath { get; private set; }
        public Boolean HasData { get; private set; }

        public TemplateSelector()
        {
            this.InitializeComponent();

            this.HasData = false;

            String dataFolderPath = Path.Combine(GlobalMethod.CYTETECDataPath, "Template");
            String templatesFilePath = Path.Combine(dataFolderPath, "index.xml");
            String historyPath = Path.Combine(GlobalMethod.CYTETECAppPath, "usetemplatehistory.xml");
            XDocument doc = GlobalMethod.GetDocument(templatesFilePath);
            XDocument historyDoc = GlobalMethod.GetDocument(historyPath);

            if (doc != null && doc.Root != null)
            {
                // ToList copies the element list, so node.Remove below does not disturb the loop.
                List<XElement> nodes = doc.Root.Elements("Template").ToList();
                foreach (XElement node in nodes)
                {
                    XAttribute fileAtr = node.Attribute("file");
                    if (fileAtr != null)
                    {
                        // The file attribute in index.xml is relative to the Template folder.
                        String exTemplatePath = Path.Combine(dataFolderPath, fileAtr.Value);
                        
                        if (!File.Exists(exTemplatePath))
                        {
                            node.Remove();
                            continue;
                        }

                        // The preview image is expected next to the template, with ".png" appended
                        // to the full name.
                        String capturePath = exTemplatePath + ".png";

                        node.SetAttributeValue("file", exTemplatePath);
                        node.SetAttributeValue("image", capturePath);
                        // These defaults mark never-used templates and apply unless a history
                        // entry overrides them.
                        node.SetAttributeValue("lastusedate", "0000/00/00 00:00:00");
                        node.SetAttributeValue("usecnt", 0);
						if (historyDoc != null && historyDoc.Root != null)
						{
							// fileAtr is the same attribute updated above, so its value is now the
							// full path, which matches the full paths create writes to the
							// history.
							XElement historyNode = historyDoc.Root.Elements("Template").Where(p => String.Compare((String)p.Attribute("file"), fileAtr.Value) == 0).FirstOrDefault();
                        
                        if (historyNode != null)
                        {
							node.SetAttributeValue("lastusedate", (String)historyNode.Attribute("lastusedate"));
							node.SetAttributeValue("usecnt", (String)historyNode.Attribute("usecnt"));
						}
					}
				}
                }
                
                // Binds every element left under the root. HasData is true whenever any element
                // remains, whatever its name.
                this.DataContext = doc.Root.Elements();
                this.HasData = doc.Root.HasElements;
            }
        }
        #region ボタンイベント

        private void buttonCreate_Click(object sender, RoutedEventArgs e)
        {
            this.create();
        }
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void listBoxDorlaniaTemplate_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.create();
        }

        private void create()
        {
            if (this.listBoxDorlaniaTemplate.SelectedItem == null)
            {
                MessageBoxEx.Show("テンプレートを選択してください。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            XElement selectTemplate = this.listBoxDorlaniaTemplate.SelectedItem as XElement;

            // Stores the full path set in the constructor; TemplateSelectorMain reads this after
            // the dialog closes.
            this.TemplatePath = (String)selectTemplate.Attribute("file");

            // 履歴ファイル保存
            String path = Path.Combine(GlobalMethod.CYTETECAppPath, "usetemplatehistory.xml");

            XDocument doc = GlobalMethod.GetDocument(path);
            // A missing or unreadable history file is replaced by a new document with an empty
            // Templates root.
            if (doc == null || doc.Root == null)
            {
                doc = new XDocument();
                doc.Add(new XElement("Templates"));
            }
            
            // Looks up the history entry by full path and adds a new one the first time a template
            // is chosen.
            var node = doc.Root.Elements("Template").Where(p => String.Compare((String)p.Attribute("file"), this.TemplatePath) == 0).FirstOrDefault();
            if (node == null)
            {
                node = new XElement("Template");
                node.SetAttributeValue("file", this.TemplatePath);
                doc.Root.Add(node);
            }
            node.SetAttributeValue("lastusedate", String.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now));

            int count;
            // A stored "4" becomes 5; a missing or non-numeric count restarts at 1.
            if (Int32.TryParse((String)node.Attribute("usecnt"), out count))
            {
                count++;
            }
            else
            {
                count = 1;
            }
            node.SetAttributeValue("usecnt", count);

            // Overwrites the history file; the next dialog reads these values in its constructor.
            doc.Save(path);

            this.DialogResult = true;
            this.Close();
        }

        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            Help.ShowHelp("0800");
        }
        #endregion
        #region プロパティ
        /// <summary>
        /// 並び替えコンボボックス変更イベント
        /// </summary>
        private void comboBoxSort_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler can fire while the XAML is still loading, before the list box field is
            // set.
            if (this.listBoxDorlaniaTemplate == null)
            {
                return;
            }

            ICollectionView view = CollectionViewSource.GetDefaultView(this.listBoxDorlaniaTemplate.ItemsSource);
            if (view != null)
            {
                view.SortDescriptions.Clear();

                // The default choice clears sorting and keeps the order from index.xml. The other
                // choices sort on the attribute text, newest or highest first; a use count is
                // sorted by its length first, so 10 comes before 9.
                if (!this.comboBoxItemDefault.IsSelected)
                {
                    SortDescription sd = new SortDescription();
                    sd.Direction = ListSortDirection.Descending;
                    if (this.comboBoxItemLastUseDate.IsSelected)
                    {
                        // Text order works here because the fixed-width yyyy/MM/dd HH:mm:ss format
                        // sorts like the time it holds.
                        sd.PropertyName = "Attribute[lastusedate].Value";
                    }
                    else if (this.comboBoxItemUseCnt.IsSelected)
                    {
                        view.SortDescriptions.Add(new SortDescription("Attribute[usecnt].Value.Length", ListSortDirection.Descending));
                        // This secondary key orders counts of equal length, e.g. "12" before "10".
                        sd.PropertyName = "Attribute[usecnt].Value";
                    }

                    view.SortDescriptions.Add(sd);
                }

                view.Refresh();
            }
        }

        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the index raises SelectionChanged, which applies the initial sort once the
            // list exists.
            this.comboBoxSort.SelectedIndex = 0;
        } 
        #endregion
    }
}
