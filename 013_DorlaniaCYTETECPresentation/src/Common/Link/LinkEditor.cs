/*
 * Maintains the XML file of page links that the caller holds in a shared XmlDocument, which each
 * method edits in place before writing it to disk. CreateLinkXml seeds an empty document with a
 * declaration, a comment and a "links" root, then creates and saves the file. Link_EditItem reads
 * the InputLinkWindow controls and either rewrites the link whose id matches LinkId or appends a
 * new link numbered from the caller's counter, then saves. Link_DeleteItem removes the matching
 * link and saves. Write failures are reported with a message box, never thrown.
 */
using System.Linq;
using System.Xml;
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.Xml;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation.Common.Link
{
    internal class LinkEditor
    {
        /// <summary>
        /// pageLinkData must be an empty document, because the appends below run outside any try
        /// block and XmlDocument rejects a second declaration or root element.
        /// </summary>
        public static bool CreateLinkXml(string linkXmlPath, XmlDocument pageLinkData)
        {
            if (string.IsNullOrEmpty(linkXmlPath) || pageLinkData == null) return false;
            //リンク情報XMLファイル雛型作成
            var declaration = pageLinkData.CreateXmlDeclaration("1.0", "UTF-8", null);
            var comment = pageLinkData.CreateComment("各linkタグ内のidは自動で振り直されますので、手動でlinkタグ作成時にidを指定した場合は無視されます。");
            var root = pageLinkData.CreateElement("links");
            pageLinkData.AppendChild(declaration);
            pageLinkData.AppendChild(comment);
            pageLinkData.AppendChild(root);


            //リンク情報XMLファイル作成
            try
            {
                // Creating or truncating the file first makes a permission or read-only problem
                // surface here with its own message, before any content is written.
                using (var stream = System.IO.File.Create(linkXmlPath)) stream?.Close();
            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBoxEx.Show(null,
                    "リンクデータ書き込み時にエラーが発生しました。\n\nリンクデータのフォルダに書き込み権限がないか、\n\n【リンクファイル】" +
                    linkXmlPath + "\n\nが読み取り専用になっていないか確認して下さい。", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxResult.Cancel);
                return false;
            }
            catch (System.Exception e)
            {
                MessageBoxEx.Show(null, e.Message);
                return false;
            }

            //リンク情報XMLファイル上書き保存
            try
            {
                // A false result from the save helper is reported with the same permission message
                // as an access exception.
                if (!Xml.Document.Save(pageLinkData, linkXmlPath))
                {
                    MessageBoxEx.Show(null,
                        "リンクデータ書き込み時にエラーが発生しました。\n\nリンクデータのフォルダに書き込み権限がないか、\n\n【リンクファイル】" +
                        linkXmlPath + "\n\nが読み取り専用になっていないか確認して下さい。", System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxResult.Cancel);
                    return false;
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                MessageBoxEx.Show(null,
                    "リンクデータ書き込み時にエラーが発生しました。\n\nリンクデータのフォルダに書き込み権限がないか、\n\n【リンクファイル】" +
                    linkXmlPath + "\n\nが読み取り専用になっていないか確認して下さい。", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxResult.Cancel);
                return false;
            }
            catch (System.Exception e)
            {
                MessageBoxEx.Show(null, e.Message);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Returns nextLinkId + 1 after a new link is saved (for example 5 becomes id="5" and
        /// returns 6), the unchanged nextLinkId after a saved edit, and 0 when input is missing,
        /// nothing changed or the save fails. Callers must treat 0 as no change, not as an id.
        /// </summary>
        public static int Link_EditItem(InputLinkWindow inputlinkWindow, System.Windows.Window ownerWindow, BookSettingData settingData, string linkFilePath, XmlDocument pageLinkData, int nextLinkId)
        {
            // The owner is re-enabled before validation, so each early return below leaves it
            // usable.
            ownerWindow.IsEnabled = true;

            if (inputlinkWindow == null || ownerWindow == null)
            {
                MessageBoxEx.Show(null, "指定されたウィンドウが存在しません。", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
                return 0;
            }

            string kind = "";
            // The kind is the Tag of the first checked radio button. If none is checked, kind
            // stays "" and its child element is omitted later.
            foreach (var element in inputlinkWindow.wrapPanelKind.Children)
            {
                var radioButton = element as System.Windows.Controls.RadioButton;
                if (radioButton != null)
                {
                    if (radioButton.IsChecked == true && radioButton.Tag != null)
                    {
                        kind = radioButton.Tag.ToString();
                        break;
                    }

                }
            }

            string fitType = "";
            foreach (var element in inputlinkWindow.stackPanelFitType.Children)
            {
                var radioButton = element as System.Windows.Controls.RadioButton;
                if (radioButton != null)
                {
                    if (radioButton.IsChecked == true && radioButton.Tag != null)
                    {
                        fitType = radioButton.Tag.ToString();
                        break;
                    }

                }
            }




            var selectItem = inputlinkWindow.comboBoxBrushes.SelectedItem as LinkColor;
            if (selectItem == null)
            {
                MessageBoxEx.Show(null, "カラー情報の取得に失敗しました。", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
                return 0;
            }
            // Colors arrive as "#AARRGGBB". A fully opaque or fully transparent alpha prefix
            // becomes "0x", for example "#FF336699" gives "0x336699", while other alpha values
            // keep the "#" form.
            string br = selectItem.Hex;
            br = br.Replace("#FF", "0x");
            br = br.Replace("#00", "0x");


            var comboBoxItem = inputlinkWindow.comboBoxIconType.SelectedItem as System.Windows.Controls.ComboBoxItem;
            if (comboBoxItem == null)
            {
                MessageBoxEx.Show(null, "アイテムの取得に失敗しました。", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
                return 0;
            }
            string borderType = comboBoxItem.Tag.ToString();
            if (borderType == null)
            {
                MessageBoxEx.Show(null, "アイコンのタイプの取得に失敗しました。", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
                return 0;
            }

            string oldStr = "";
            string oldName = "";
            string oldTitle = "";
            string oldTarget = "";

            string pageId = "";

            string target = "";
            // Only page and contentname links store the selected page's id, which is written under
            // the "bookid" element name.
            if (kind == "page" || kind == "contentname")
            {
                var xElement = inputlinkWindow.comboBoxPage.SelectedItem as System.Xml.Linq.XElement;
                if (xElement != null)
                {
                    var attribute = xElement.Attribute("id");

                    if (!string.IsNullOrEmpty(attribute.Value))
                    {
                        pageId = attribute.Value;
                    }
                }

            }
            // The target becomes "self" only when the checkbox is shown and explicitly unchecked.
            // Hidden, checked or indeterminate leaves it empty, which removes linktarget on an
            // edit and omits it on a new link.
            if (inputlinkWindow.checkBoxPageTarget.Visibility == System.Windows.Visibility.Visible)
            {
                if (inputlinkWindow.checkBoxPageTarget.IsChecked == false)
                {
                    target = "self";
                }
            }

            // The two arrays are parallel by index and must keep the same length and order. Each
            // value is written as a child element named by its partner, for example textBoxStartX
            // "10" becomes <sx>10</sx>, while id, name, title and linktarget are real attributes.
            var attributeNames = new[] { "sx", "sy", "ex", "ey", "iconsx", "iconsy", "kind", "data", "bordertype", "bordercolor", "fit", "bookid", "polygon" };
            string[] attributes = { inputlinkWindow.textBoxStartX.Text, inputlinkWindow.textBoxStartY.Text, inputlinkWindow.textBoxEndX.Text, inputlinkWindow.textBoxEndY.Text, inputlinkWindow.textBoxIconStartX.Text, inputlinkWindow.textBoxIconStartY.Text, kind, (inputlinkWindow.textBoxNewItemData.Text), borderType, br, fitType, pageId, inputlinkWindow.GetPolygonString()};
            System.Xml.XmlElement elementLink;
            try
            {
                if (inputlinkWindow.NewItem == false)
                {
                    //リンクに対するの編集
                    string strXpath = "/links/link[@id= " + inputlinkWindow.LinkId + "]";
                    elementLink = Element.SearchXml(pageLinkData.DocumentElement, strXpath);
                    if (elementLink == null)
                    {
                        MessageBoxEx.Show(null,
                            "リンクデータ書き込み時にエラーが発生しました。\n\nリンクデータのフォルダに書き込み権限がないか、\n\n【リンクファイル】" +
                            linkFilePath +
                            "\n\nが読み取り専用になっていないか確認して下さい。", System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
                        return 0;
                    }
                    //元の情報を退避
                    oldStr = elementLink.InnerXml;
                    oldName = elementLink.GetAttribute("name");
                    oldTitle = elementLink.GetAttribute("title");
                    oldTarget = elementLink.GetAttribute("linktarget");

                    //古い情報を削除
                    while (elementLink.ChildNodes.Count > 0)
                    {
                        elementLink.RemoveChild(elementLink.ChildNodes[0]);
                    }
                    for (int i = 0; i < attributeNames.Count(); i++)
                    {
                        // Empty inputs are skipped, so absent values leave no element rather than
                        // an empty one.
                        if (!string.IsNullOrEmpty(attributes[i]))
                        {
                            var element = pageLinkData.CreateElement(attributeNames[i]);
                            element.InnerText = attributes[i];
                            elementLink.AppendChild(element);
                        }
                    }
                    elementLink.SetAttribute("name", inputlinkWindow.textBoxName.Text);
                    elementLink.SetAttribute("title", inputlinkWindow.textBoxTitle.Text);
                    if (!string.IsNullOrEmpty(target))
                    {
                        elementLink.SetAttribute("linktarget", target);
                    }
                    else
                    {
                        elementLink.RemoveAttribute("linktarget");
                    }
                }
                else
                {
                    //新規追加
                    //Xml用情報作成
                    elementLink = pageLinkData.CreateElement("link");

                    for (int i = 0; i < attributeNames.Count(); i++)
                    {
                        if (!string.IsNullOrEmpty(attributes[i]))
                        {
                            var element = pageLinkData.CreateElement(attributeNames[i]);
                            element.InnerText = attributes[i];
                            elementLink.AppendChild(element);
                        }
                    }

                    // The counter advances before saving, and the new element stays in
                    // pageLinkData even if the save below fails and 0 is returned.
                    elementLink.SetAttribute("id", nextLinkId.ToString());
                    elementLink.SetAttribute("name", inputlinkWindow.textBoxName.Text);
                    elementLink.SetAttribute("title", inputlinkWindow.textBoxTitle.Text);
                    if (!string.IsNullOrEmpty(target))
                    {
                        elementLink.SetAttribute("linktarget", target);
                    }
                    
                    nextLinkId++;
                    pageLinkData.DocumentElement.AppendChild(elementLink);

                }
                // A new link is compared against the empty snapshot, so it is saved unless every
                // child and attribute compared reads back empty.
                if (elementLink.InnerXml == oldStr && elementLink.GetAttribute("name") == oldName && elementLink.GetAttribute("title") == oldTitle && elementLink.GetAttribute("linktarget") == oldTarget)
                {
                    return 0;
                }
                if (!Xml.Document.Save(pageLinkData, linkFilePath))
                {
                    MessageBoxEx.Show(null,
                        "リンクデータ書き込み時にエラーが発生しました。\n\nリンクデータのフォルダに書き込み権限がないか、\n\n【リンクファイル】" +
                        linkFilePath + "\n\nが読み取り専用になっていないか確認して下さい。", System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
                    return 0;
                }
                else
                {
                    var writeData = pageLinkData.CreateElement("links");
                    writeData.AppendChild(elementLink.Clone());
                }
            }
            catch
            {
                // Any exception while editing or saving is shown as the write-error message and
                // gives 0.
                MessageBoxEx.Show(null,
                    "リンクデータ書き込み時にエラーが発生しました。\n\nリンクデータのフォルダに書き込み権限がないか、\n\n【リンクファイル】" +
                    linkFilePath + "\n\nが読み取り専用になっていないか確認して下さい。", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
                return 0;
            }

            return nextLinkId;

        }

        /// <summary>
        /// Expects a link whose id matches the window's LinkId. The removal happens in memory
        /// before the save is attempted.
        /// </summary>
        public static void Link_DeleteItem(InputLinkWindow inputlinkWindow, System.Windows.Window ownerWindow, BookSettingData settingData, string linkFilePath, XmlDocument pageLinkData)
        {
            //リンクに対するの編集
            string strXpath = "/links/link[@id= " + inputlinkWindow.LinkId + "]";
            System.Xml.XmlElement elementLink = Element.SearchXml(pageLinkData.DocumentElement, strXpath);

            //削除
            elementLink.ParentNode.RemoveChild(elementLink);

            // If the save fails, the link is already gone from pageLinkData, so the in-memory data
            // and the file can differ.
            if (!Xml.Document.Save(pageLinkData, linkFilePath))
            {
                MessageBoxEx.Show(null,
                    "リンクデータ書き込み時にエラーが発生しました。\n\nリンクデータのフォルダに書き込み権限がないか、\n\n【リンクファイル】" +
                    linkFilePath + "\n\nが読み取り専用になっていないか確認して下さい。", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
            }

        }
    }
}
