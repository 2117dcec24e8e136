/*
 * Shows the given page number and fills a combo box with the books listed in presentation.xml,
 * preselecting the book whose directory attribute equals the setting data's BookDirectoryPath. The
 * constructor only stores the setting data and page number, and all loading happens in the Loaded
 * handler. That handler reads the XML, lets InstallCheck process it together with
 * inst_package.xml, copies every book element under a new books root, and binds the distinct set
 * to the combo box. Closing the window hands activation back to its owner.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Xml;
using System.IO;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Presentation.Common.Check;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Classes;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// MyCollectionInputBookInfo.xaml の相互作用ロジック
	/// </summary>
	public partial class MyCollectionInputBookInfo : Window
	{
        private BookSettingData bookSettingData;
        private int pageNo;

		public MyCollectionInputBookInfo(BookSettingData bookSettingData, int pageNo)
		{
            this.InitializeComponent();

            this.bookSettingData = bookSettingData;
            this.pageNo = pageNo;
		}

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // ページNo
            textBoxPageNo.Text = this.pageNo.ToString();

            // 書籍ファイル保存パス

            string dataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new System.IO.DirectoryInfo(InitializePresentation.ExePath).Parent.Parent.FullName, "Data");
            // Both data files are looked up in the Data folder inside the directory two levels
            // above ExePath.
            string bookListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, dataPath, "presentation.xml");
            string instPackageFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, dataPath, "inst_package.xml");

            // 書籍情報

            if (!string.IsNullOrEmpty(bookListFilePath))
            {
                Binding binding = new Binding();

                XmlDocument xmlDoc = new XmlDocument();

                try
                {
                    xmlDoc.Load(bookListFilePath);
                }
                catch
                {
                    // A failed load leaves xmlDoc empty and processing continues, so no books are
                    // listed and the selection lookup below shows this message a second time.
                    MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。");
                }

                // Runs on xmlDoc before the copy below, so whatever it changes there is what ends
                // up in the list.
                InstallCheck.CheckInstallPacageList(xmlDoc, instPackageFilePath);

                XmlDocument xmlNewDoc = new XmlDocument();

                XmlDocumentFragment xmlFrag = xmlNewDoc.CreateDocumentFragment();
                XmlNodeList bookNodes = xmlDoc.SelectNodes("//book");
                // Setting InnerXml replaces the fragment's content, and appending a fragment moves
                // its children out, so one fragment serves for the root and then for each book.
                // The //book query flattens nesting: for example, presentation > group > book plus
                // presentation > book both end up as direct children of books.
                xmlFrag.InnerXml = "<books />";
                xmlNewDoc.AppendChild(xmlFrag);
                foreach (XmlElement book in bookNodes)
                {
                    xmlFrag.InnerXml = book.OuterXml;
                    xmlNewDoc.DocumentElement.AppendChild(xmlFrag);
                }

                // Converting to XElement lets both the selection lookup and the binding work with
                // LINQ to XML elements.
                XElement xe = XElement.Parse(xmlNewDoc.DocumentElement.OuterXml);
                
                if (xe != null)
                {
                    XElement selectedItem = null;

                    try
                    {
                        // First throws when no book matches, and a book without a directory
                        // attribute throws as well. Either way the message is shown and
                        // selectedItem stays null, so nothing is preselected.
                        selectedItem = xe.Elements("book").Where(target => target.Attribute("directory").Value == this.bookSettingData.BookDirectoryPath).First();
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。");
                    }

                    try
                    {
                        // Books that BookIDComparere treats as equal collapse to the first one in
                        // document order.
                        var newBook = (from target in xe.Elements("book")
                                       select target).Distinct(new BookIDComparere());

                        if (newBook != null)
                        {
                            binding.Source = newBook;

                            comboBoxPage.SetBinding(System.Windows.Controls.ItemsControl.ItemsSourceProperty, binding);

                            comboBoxPage.Items.Refresh();

                            if (selectedItem != null)
                            {
                                // selectedItem comes from the same xe, so it is the very object
                                // the bound sequence yields.
                                comboBoxPage.SelectedItem = selectedItem;
                            }
                        }
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。");
                    }
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // Returns focus to the window that owns this dialog.
                this.Owner.Activate();
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
	}
}
