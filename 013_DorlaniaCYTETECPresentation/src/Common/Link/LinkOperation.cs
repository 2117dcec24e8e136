/*
 * Opens the target of a link. The link is either an element in a page's link XML or a My
 * Collection item passed in field by field. Both constructors fill the same fields, and OpenLink
 * switches on kind to a handler for each kind. Files and contents go through Open.OpenFile, URIs
 * go to the shell, and page links move the current book window or open another one. Masks show a
 * page region in a MaskContentsWindow, and copy and flash card links open their own windows. The
 * owner window is derived from the window that triggered the link, and each handler returns false
 * when it cannot open the target.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Xml;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Common.IO;

namespace Dorlania.CYTETEC.Presentation.Common.Link
{
    /// <summary>
    /// リンク（紙面上のリンク、マイコレクションのアイテム）が指す先を開きます。
    /// 種類（kind）: file / contentname / http / page / mask / copy / flashcard / blind
    /// </summary>
    public class LinkOperation
    {
        #region フィールド
        /// <summary>
        /// OpenLink returns false while this is null.
        /// </summary>
        private BookSettingData bookSettingData;

        /// <summary>
        /// The window that triggered the link. openPage and getOpenerWindow find the book window
        /// and the owners from it.
        /// </summary>
        private Window ownerWindow;

        /// <summary>
        /// An empty or unknown kind falls to the default case of OpenLink, which returns false.
        /// </summary>
        private string kind = "";

        private string data = "";

        private string contentName = "";

        private string bookId = "";

        private string coordinates = "";

        /// <summary>
        /// Stays "fit" unless a page link has a non-empty fit child element. It is passed on to the
        /// windows that get opened.
        /// </summary>
        private string fitType = "fit";

        private string title = "";

        /// <summary>
        /// 同じ画面で開くリンク（linktarget="self"）かどうか
        /// </summary>
        private bool isSelfTarget;

        /// <summary>
        /// リンク先の書籍用に用意した書籍設定データかどうか（マイコレクションのアイテム）
        /// </summary>
        private bool isBookItem;

        /// <summary>
        /// 紙面上のリンク要素（マイコレクションのアイテムの場合はnull）
        /// </summary>
        private XmlElement linkElement;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 紙面上のリンクを開く
        /// </summary>
        /// <param name="bookSettingData">書籍設定データ</param>
        /// <param name="id">リンクID</param>
        /// <param name="pageLinkDocument">ページのリンク情報</param>
        /// <param name="ownerWindow">リンクを押したウィンドウ</param>
        public LinkOperation(BookSettingData bookSettingData, string id, XmlDocument pageLinkDocument, Window ownerWindow)
        {
            this.bookSettingData = bookSettingData;
            this.ownerWindow = ownerWindow;
            // Without link XML, or without a matching element, every field keeps its empty
            // default, so OpenLink later returns false.
            if (pageLinkDocument == null || pageLinkDocument.DocumentElement == null)
            {
                return;
            }
            // The id goes into the predicate unquoted: id "12" gives /links/link[@id =12], which
            // XPath compares as a number.
            this.linkElement = Dorlania.CYTETEC.Common.Xml.Element.SearchXml(pageLinkDocument.DocumentElement, "/links/link[@id =" + id + "]");
            if (this.linkElement == null)
            {
                return;
            }
            // kind, data, bookid and fit are read from child elements. name, title and linktarget
            // are attributes of the link element itself. data is trimmed so that paths, URIs and
            // page numbers parse.
            this.kind = this.getLinkValue("kind");
            this.data = this.getLinkValue("data").Trim();
            this.bookId = this.getLinkValue("bookid");
            if (!string.IsNullOrEmpty(this.getLinkValue("fit")))
            {
                this.fitType = this.getLinkValue("fit");
            }
            this.contentName = this.linkElement.GetAttribute("name");
            this.title = this.linkElement.GetAttribute("title");
            this.isSelfTarget = this.linkElement.GetAttribute("linktarget") == "self";
        }

        /// <summary>
        /// マイコレクションのアイテムを開く
        /// </summary>
        /// <param name="bookSettingData">書籍設定データ</param>
        /// <param name="contentName">コンテンツ名</param>
        /// <param name="data">データ（ファイルパス、URL、ページ番号）</param>
        /// <param name="kind">種類</param>
        /// <param name="isBookItem">リンク先の書籍用に用意した書籍設定データか</param>
        /// <param name="ownerWindow">アイテムを押したウィンドウ</param>
        /// <param name="bookId">書籍ID</param>
        /// <param name="coordinates">マスクの座標</param>
        public LinkOperation(BookSettingData bookSettingData, string contentName, string data, string kind, bool isBookItem, Window ownerWindow, string bookId, string coordinates)
        {
            this.bookSettingData = bookSettingData;
            // Nulls become empty strings so later checks behave as they do for page links.
            // linkElement stays null, which marks a collection item for openContent, openPage and
            // openMask.
            this.contentName = contentName ?? "";
            this.data = data ?? "";
            this.kind = kind ?? "";
            this.isBookItem = isBookItem;
            this.ownerWindow = ownerWindow;
            this.bookId = bookId ?? "";
            this.coordinates = coordinates ?? "";
            // For collection items the content name also serves as the window title.
            this.title = this.contentName;
        }
        #endregion

        /// <summary>
        /// リンク先を開きます。
        /// </summary>
        /// <param name="isReadOnly">読み取り専用で開く場合はtrue</param>
        /// <returns>開くことができた場合はtrue</returns>
        public bool OpenLink(bool isReadOnly)
        {
            if (this.bookSettingData == null)
            {
                return false;
            }
            // Kinds match exactly and are case-sensitive.
            switch (this.kind)
            {
                case "file":
                    // data is resolved against the book's content folder, and openFile then
                    // requires the file to exist.
                    return this.openFile(this.getContentPath(this.data), isReadOnly, false);
                case "contentname":
                    return this.openContent(isReadOnly);
                case "http":
                    return this.openUri();
                case "page":
                    return this.openPage(isReadOnly);
                case "mask":
                    return this.openMask(this.contentName, isReadOnly);
                case "copy":
                    return this.openCopy();
                case "flashcard":
                    return this.openFlashCard();
                case "blind":
                    // ブラインドの開閉はFlash側で行う
                    return true;
                default:
                    return false;
            }
        }

        #region 種類ごとの処理
        private bool openFile(string filePath, bool isReadOnly, bool isDorlaniaContent, XmlElement contentInformation = null)
        {
            // A missing file gives false before Open.OpenFile is called.
            if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
            {
                return false;
            }
            // isDorlaniaContent is true only on calls from openContent. contentInformation is the
            // matching content-list element when one was found.
            return Open.OpenFile(filePath, this.ownerWindow, this.bookSettingData, isReadOnly, this.fitType, this.title, "", isDorlaniaContent, this.linkElement, contentInformation);
        }

        /// <summary>
        /// 書籍のコンテンツ一覧（linklist.xml）からコンテンツ名で探して開きます。
        /// </summary>
        private bool openContent(bool isReadOnly)
        {
            // 座標があればページの一部を表示する
            if (!string.IsNullOrEmpty(this.coordinates) && this.linkElement == null)
            {
                // Only collection items reach this branch, because coordinates are set only by the
                // second constructor.
                return this.openMask(this.contentName, isReadOnly);
            }
            var contentElement = this.getContentElement(this.contentName);
            if (contentElement == null)
            {
                // When the name is not in the content list, data is used as a path, as for a
                // "file" link, but it is still flagged as content.
                return this.openFile(this.getContentPath(this.data), isReadOnly, true);
            }
            // The path is the content folder joined with the element's directory and filename
            // attributes.
            string contentPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, this.bookSettingData.ContentDirectoryPath,
                contentElement.GetAttribute("directory"), contentElement.GetAttribute("filename"));
            if (string.IsNullOrEmpty(this.title))
            {
                // A title that was already given wins; the content list's title is used only when
                // none was given.
                this.title = contentElement.GetAttribute("title");
            }
            return this.openFile(contentPath, isReadOnly, true, contentElement);
        }

        private bool openUri()
        {
            Uri linkUri;
            // Relative or malformed data is rejected.
            if (!Uri.TryCreate(this.data, UriKind.Absolute, out linkUri))
            {
                return false;
            }
            // Only http, https and file URIs go on; data such as "mailto:x" returns false.
            if (linkUri.Scheme != Uri.UriSchemeHttp && linkUri.Scheme != Uri.UriSchemeHttps && linkUri.Scheme != Uri.UriSchemeFile)
            {
                return false;
            }
            try
            {
                // Passing the URI to Process.Start opens it with the shell's default handler. A
                // start failure becomes false.
                Process.Start(linkUri.AbsoluteUri);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 書籍のページを開きます。表示中の書籍で同じ画面に開くリンクはページを移動します。
        /// </summary>
        private bool openPage(bool isReadOnly)
        {
            int pageNo;
            if (!int.TryParse(this.data, out pageNo))
            {
                return false;
            }
            // An empty book id means the page belongs to the book that is being shown.
            string targetBookId = string.IsNullOrEmpty(this.bookId) ? this.bookSettingData.BookId : this.bookId;

            // 書籍ウィンドウ（コンテンツやマイコレクションから開いた場合はその親）
            var presenWindow = this.ownerWindow as PresenWindow;
            // The book window is looked for in this order: the triggering window itself, then the
            // OpenOwner of a template window, then the WPF Owner. If none is found, the link
            // fails.
            if (presenWindow == null && this.ownerWindow is PresenTemplateWindow)
            {
                presenWindow = ((PresenTemplateWindow)this.ownerWindow).OpenOwner as PresenWindow;
            }
            if (presenWindow == null)
            {
                presenWindow = this.ownerWindow.Owner as PresenWindow;
            }
            if (presenWindow == null)
            {
                return false;
            }

            // 紙面のリンクは linktarget="self" の場合、マイコレクションは書き込み可能な同じ書籍の場合に移動する
            if (targetBookId == presenWindow.BookSettingData.BookId && (this.isSelfTarget || (this.linkElement == null && !isReadOnly)))
            {
                if (!presenWindow.MovePage(pageNo))
                {
                    return false;
                }
                presenWindow.Activate();
                return true;
            }

            // Other page links, and collection items that are not book items, ask the book window
            // to open the target book at that page.
            if (!this.isBookItem)
            {
                presenWindow.OpenBook(targetBookId, pageNo);
                return true;
            }

            // マイコレクションから別の画面で開く（書籍設定データは読み取り専用で用意済み）
            var newPresenWindow = new PresenWindow(this.bookSettingData, true, pageNo);
            // The size and the minimum width are scaled by the system DPI factor, but the minimum
            // height of 580 is not. At a scale of 1.5, MinWidth is 750.
            newPresenWindow.Width = newPresenWindow.Width * InitializePresentation.SystemDpiScale;
            newPresenWindow.Height = newPresenWindow.Height * InitializePresentation.SystemDpiScale;
            newPresenWindow.OpenOwner = presenWindow;
            newPresenWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
            newPresenWindow.MinHeight = 580;
            newPresenWindow.Show();
            return true;
        }

        /// <summary>
        /// 書籍のページの一部（座標の範囲）を開きます。
        /// </summary>
        private bool openMask(string maskTitle, bool isReadOnly)
        {
            int pageNo;
            // 紙面のリンクはリンクの範囲をマスクの座標にする
            string maskCoordinates = this.linkElement != null
                ? this.getLinkValue("sx") + "," + this.getLinkValue("sy") + "," + this.getLinkValue("ex") + "," + this.getLinkValue("ey")
                : this.coordinates;
            // A numeric page in data and a non-empty coordinate string are both required.
            if (!int.TryParse(this.data, out pageNo) || string.IsNullOrEmpty(maskCoordinates))
            {
                return false;
            }
            // For another book this prepares read-only settings. Null means they could not be
            // prepared.
            var maskSettingData = this.getBookSettingData();
            if (maskSettingData == null)
            {
                return false;
            }
            var contentElement = this.getContentElement(this.contentName);
            // The directory is null when the content name is not in the list.
            string contentDirectory = contentElement != null ? contentElement.GetAttribute("directory") : null;
            string windowTitle = !string.IsNullOrEmpty(this.title) ? this.title : maskTitle;
            var openerWindow = this.getOpenerWindow();
            var maskContentsWindow = new MaskContentsWindow(maskSettingData, pageNo, this.contentName, maskCoordinates, contentDirectory, this.fitType,
                                                            windowTitle, contentElement, isReadOnly);
            // Owner and OpenOwner are both the opener window, which for collection items is the
            // collection window's own owner.
            maskContentsWindow.WindowState = WindowState.Maximized;
            maskContentsWindow.Owner = openerWindow;
            maskContentsWindow.OpenOwner = openerWindow;
            maskContentsWindow.MinWidth = 500d * InitializePresentation.SystemDpiScale;
            maskContentsWindow.MinHeight = 580d;
            maskContentsWindow.Show();
            return true;
        }

        private bool openCopy()
        {
            string filePath = this.getContentPath(this.data);
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            var openerWindow = this.getOpenerWindow();
            // When Open.OpenCheck returns false, no new window is created, but the link still
            // counts as handled.
            if (!Open.OpenCheck(typeof(ImageCopyWindow), openerWindow, "", "", filePath, true))
            {
                return true;
            }
            // The application's main window is the WPF owner, while OpenOwner records the window
            // the copy window was opened from.
            Window copyWindow = new ImageCopyWindow(filePath)
            {
                OpenOwner = openerWindow,
                Owner = InitializePresentation.AppClass.MainWindow,
            };
            copyWindow.Show();
            return true;
        }

        private bool openFlashCard()
        {
            string filePath = this.getContentPath(this.data);
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            var openerWindow = this.getOpenerWindow();
            if (!Open.OpenCheck(typeof(FlashCardWindow), openerWindow, this.bookSettingData.SelectClassName, "", filePath, true))
            {
                return true;
            }
            // The flash card window also gets the book settings, the fit type and the title.
            var flashCardWindow = new FlashCardWindow(this.bookSettingData, filePath, this.fitType, this.title);
            flashCardWindow.OpenOwner = openerWindow;
            flashCardWindow.Owner = InitializePresentation.AppClass.MainWindow;
            flashCardWindow.Show();
            return true;
        }
        #endregion

        #region 補助
        /// <summary>
        /// リンク要素の子要素の値を取得します。
        /// </summary>
        private string getLinkValue(string name)
        {
            // The indexer returns the first child element with that name, or null, which reads as
            // empty. Callers use this only while linkElement is set.
            var element = this.linkElement[name];
            return element != null ? element.InnerText : "";
        }

        /// <summary>
        /// コンテンツフォルダからの相対パス（または絶対パス）をフルパスにします。存在しない場合はnull。
        /// </summary>
        private string getContentPath(string path)
        {
            // Only an empty path returns null. Any other path is combined and returned whether or
            // not the file exists, and openFile checks existence later.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            return Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, this.bookSettingData.ContentDirectoryPath, path);
        }

        /// <summary>
        /// コンテンツ一覧からコンテンツ名の要素を取得します。
        /// </summary>
        private XmlElement getContentElement(string name)
        {
            if (string.IsNullOrEmpty(name) || this.bookSettingData.LinkListFileData == null)
            {
                return null;
            }
            // Returns the first element whose name attribute matches exactly; later duplicates are
            // never reached.
            foreach (XmlElement element in this.bookSettingData.LinkListFileData.SelectNodes(ConstMembers.XmlXpathList.LinkListContentElementPath))
            {
                if (element.GetAttribute("name") == name)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// リンク先の書籍の書籍設定データを取得します（表示中と別の書籍は読み込んで用意します）。
        /// </summary>
        private BookSettingData getBookSettingData()
        {
            // The current settings are reused for book items, for an empty book id, and for the
            // same book. Showing book B1 while bookId is B2 loads B2 instead.
            if (this.isBookItem || string.IsNullOrEmpty(this.bookId) || this.bookId == this.bookSettingData.BookId)
            {
                return this.bookSettingData;
            }
            var bookInfo = new BookInfo(this.bookId);
            if (!bookInfo.HasValue)
            {
                return null;
            }
            // A new read-only settings object copies the current class selection and is then
            // filled from the other book's folder.
            var otherSettingData = new BookSettingData();
            otherSettingData.BookDirectoryName = bookInfo.BookDirectoryName;
            otherSettingData.SelectClassName = this.bookSettingData.SelectClassName;
            otherSettingData.SelectClassDirectoryName = this.bookSettingData.SelectClassDirectoryName;
            otherSettingData.BookId = bookInfo.BookId;
            otherSettingData.ReadOnly = true;
            var bookData = new BookData();
            // User data is prepared first and load data second. If the first step fails, the
            // second is skipped and null is returned.
            if (!bookData.prepareUserData(otherSettingData, bookInfo.BookDirectory) || !bookData.prepareLoadData(otherSettingData))
            {
                return null;
            }
            return otherSettingData;
        }

        /// <summary>
        /// 開いた画面の親にするウィンドウ（マイコレクションから開く場合はその親）
        /// </summary>
        private Window getOpenerWindow()
        {
            // Windows opened from My Collection are parented to the collection window's owner; any
            // other window is used as it is.
            if (this.ownerWindow is MyCollectionWindow && this.ownerWindow.Owner != null)
            {
                return this.ownerWindow.Owner;
            }
            return this.ownerWindow;
        }
        #endregion
    }
}
