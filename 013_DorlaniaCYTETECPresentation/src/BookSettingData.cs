/*
 * Holds the paths, loaded XML documents and tool settings for the book that is currently open, as
 * one mutable object that callers fill in and then read back. Most setters are write-once: they
 * store a value only while the backing field is null or empty, or has no value for nullable bools
 * and object references, and they quietly ignore any later assignment. Assigning BookId also looks
 * the book up through Common.Book.BookInfo and fills in the name, subject, directory and contents
 * page number. Reset returns most fields to null so the same instance can be filled again for
 * another book, and the Change methods overwrite chosen values past the write-once guard.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// 図書毎の設定データ
    /// </summary>
    public class BookSettingData
    {
        /// <summary>
        /// 個別教材（ドリル）の選択情報保持
        /// </summary>
        private string selectClassName;

        /// <summary>
        /// 個別教材（ドリル）の選択情報保持用ディレクトリ名
        /// </summary>
        private string selectClassDirectoryName;

        /// <summary>
        /// 個別教材（ドリル）図形書き込みデータ保存用ディレクトリ
        /// </summary>
        private string savePaperObjectDirectoryPath;

        /// <summary>
        /// 個別教材（ドリル）図形書き込みリストファイル
        /// </summary>
        private string savePaperObjectDataPath;

        /// <summary>
        /// 目次・補助目次作成図形書き込みデータ保存用ディレクトリ
        /// </summary>
        private string saveContentsObjectDirectoryPath;

        /// <summary>
        /// ノート用図形書き込みデータ保存用ディレクトリ
        /// </summary>
        private string saveNoteObjectDirectoryPath;

        /// <summary>
        /// ノート図形書き込みリストファイルファイル
        /// </summary>
        private string saveNoteObjectDataPath;

        /// <summary>
        /// キャプチャ保存用ディレクトリ
        /// </summary>
        private string saveCapturesDirectoryPath;

        /// <summary>
        /// 個別教材（ドリル）印刷時キャプチャ画像保存一時ディレクトリ
        /// </summary>
        private string tempPrinTImageDirectoryPath;

        /// <summary>
        /// 個別教材（ドリル）初期化解凍先退避ディレクトリ
        /// </summary>
        private string tempOriginalBoardDirectoryPath;

        /// <summary>
        /// 図書名
        /// </summary>
        private string bookName;

        /// <summary>
        /// ブックID
        /// </summary>
        private string bookId;

        /// <summary>
        /// 図書表示モード
        /// 　true：図書利用モード
        /// 　false：図書閲覧モード
        /// </summary>
        private bool? bookOpenMode;

        /// <summary>
        /// 科目名
        /// </summary>
        private string subjectName;

        /// <summary>
        /// 図書フォルダ名
        /// </summary>
        private string bookDirectoryName;

        /// <summary>
        /// 図書ディレクトリパス
        /// </summary>
        private string bookDirectoryPath;

        /// <summary>
        /// 図書 data ディレクトリパス
        /// </summary>
        private string dataDirectoryPath;

        /// <summary>
        /// 図書情報（file.xml / file2.xml）の書き込み制御
        /// </summary>
        private bool? readOnly;

        /// <summary>
        /// 図書 indexファイルパス
        /// </summary>
        private string indexFilePath;

        /// <summary>
        /// 図書 paper.xml ファイルパス
        /// </summary>
        private string paperDataPath;

        /// <summary>
        /// 図書 paperimg.xml ファイルパス
        /// </summary>
        private string paperImageDataPath;

        /// <summary>
        /// 図書 paperimg.stgg ファイルパス
        /// </summary>
        private string paperImageConfigPath;

        /// <summary>
        /// 図書 paper ディレクトリパス
        /// </summary>
        private string tempPaperDirectoryPath;

        /// <summary>
        /// 図書 link一時ディレクトリパス
        /// </summary>
        private string linkTempDirectoryPath;

        /// <summary>
        /// 図書 linkディレクトリパス
        /// </summary>
        private string linkDirectoryPath;

        /// <summary>
        /// link.xmlファイルデータ（本文教科書ジャンプ用）
        /// </summary>
        private System.Xml.XmlDocument linkListFileData;

        /// <summary>
        /// file.xmlファイルデータ
        /// </summary>
        private System.Xml.Linq.XDocument fileListDocument;

        /// <summary>
        /// データオープン補助情報
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<DataInformation.OpenData> openDataCollection;

        /// <summary>
        /// 図書 目次・補助目次 HTML ディレクトリパス
        /// </summary>
        private string contentDirectoryPath;

        /// <summary>
        /// 図書 しおり情報 XMLファイルパス
        /// </summary>
        private string bookmarkDataPath;

        /// <summary>
        /// しおり情報 XMLファイルパス
        /// </summary>
        private string bookmarkTempDataPath;

        /// <summary>
        /// 図書 教材ダウンロードファイルパス
        /// </summary>
        private string materialFilePath;

        /// <summary>
        /// 図書 教材カテゴリリストファイルパス
        /// </summary>
        private string materialCategoryFilePath;

        /// <summary>
        /// 図書 教材プレビューファイルディレクトリパス
        /// </summary>
        private string materialPreviewDirectoryPath;

        /// <summary>
        /// 図書 教材Data ディレクトリパス
        /// </summary>
        private string materiaDataDirectoryPath;

        /// <summary>
        /// 図書 スタンプ ファイルパス
        /// </summary>
        private string stampFilePath;

        /// <summary>
        /// カスタムボタン
        /// </summary>
        private BitmapSource customButton;

        /// <summary>
        /// WebViewでのstgg読み込み用
        /// </summary>
        private string stggPath;

        /// <summary>
        /// 印刷リスト設定ファイルのパス
        /// </summary>
        private string printListPath;

        /// <summary>
        /// 目次ページのページ番号
        /// </summary>
        private int contentPageNo;

        /// <summary>
        /// タイマーの設定時間リスト
        /// </summary>
        private string timerSetTime;

        /// <summary>
        /// ストップウォッチのモードリスト
        /// </summary>
        private int stopWatchMode;

        /// <summary>
        /// フラッシュカードのセッティングデータ
        /// </summary>
        private FlashCardSettingData flashCardSetting = new FlashCardSettingData();

        /// <summary>
        /// WEBグランセカスタムツールセットのリスト
        /// </summary>
        private List<SettingCustomTool> tools = new List<SettingCustomTool>();

        /// <summary>
        /// 選択科目名取得
        /// </summary>
        public string SelectClassName
        {
            // Write-once: the setter stores a value only while the field is null or empty, so the
            // first non-empty assignment wins and later ones are dropped without error. Reset does
            // not clear this field, so once it holds a non-empty value it keeps it for the life of
            // the instance.
            get { return this.selectClassName; }
            set
            {
                if (string.IsNullOrEmpty(this.selectClassName))
                {
                    this.selectClassName = value;
                }
            }
        }

        /// <summary>
        /// 選択科目ディレクトリ取得
        /// </summary>
        public string SelectClassDirectoryName
        {
            // Follows the same write-once rule as SelectClassName, and Reset also leaves this
            // field untouched, so it keeps its first non-empty value from one book to the next.
            get { return this.selectClassDirectoryName; }
            set
            {
                if (string.IsNullOrEmpty(this.selectClassDirectoryName))
                {
                    this.selectClassDirectoryName = value;
                }
            }
        }

        /// <summary>
        /// 個別教材（ドリル）保存用ディレクトリパス
        /// </summary>
        public string SavePaperObjectDirectoryPath
        {
            get { return this.savePaperObjectDirectoryPath; }
            set
            {
                // Assigning null or an empty string leaves the field empty, so a later call can
                // still set it. For example, setting "" and then "a" stores "a", but setting "a"
                // and then "b" keeps "a".
                if (string.IsNullOrEmpty(this.savePaperObjectDirectoryPath))
                {
                    this.savePaperObjectDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// 個別教材（ドリル）保存用dataファイルパス
        /// </summary>
        public string SavePaperObjectDataPath
        {
            // Paired with SavePaperObjectDirectoryPath. Reset clears both, so after Reset each
            // book sets its own pair.
            get { return this.savePaperObjectDataPath; }
            set
            {
                if (string.IsNullOrEmpty(this.savePaperObjectDataPath))
                {
                    this.savePaperObjectDataPath = value;
                }
            }
        }

        /// <summary>
        /// 目次・補助目次作成用ディレクトリパス
        /// </summary>
        public string SaveContentsObjectDirectoryPath
        {
            get { return this.saveContentsObjectDirectoryPath; }
            set
            {
                // Cleared by Reset, so after the first non-empty value a different path can be
                // stored only once Reset has run.
                if (string.IsNullOrEmpty(this.saveContentsObjectDirectoryPath))
                {
                    this.saveContentsObjectDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// ノート用保存ディレクトリパス
        /// </summary>
        public string SaveNoteObjectDirectoryPath
        {
            get { return this.saveNoteObjectDirectoryPath; }
            set
            {
                // The note directory and the note list file path are separate write-once fields;
                // setting one does not fill or check the other.
                if (string.IsNullOrEmpty(this.saveNoteObjectDirectoryPath))
                {
                    this.saveNoteObjectDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// ノート（ドリル）保存用dataファイルパス
        /// </summary>
        public string SaveNoteObjectDataPath
        {
            get { return this.saveNoteObjectDataPath; }
            set
            {
                if (string.IsNullOrEmpty(this.saveNoteObjectDataPath))
                {
                    this.saveNoteObjectDataPath = value;
                }
            }
        }

        /// <summary>
        /// 保存用ディレクトリパス
        /// </summary>
        public string SaveCapturesDirectoryPath
        {
            get { return this.saveCapturesDirectoryPath; }
            set
            {
                // Reset sets this field back to null, which lets the next book store its own
                // capture directory.
                if (string.IsNullOrEmpty(this.saveCapturesDirectoryPath))
                {
                    this.saveCapturesDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// 印刷用ディレクトリパス
        /// </summary>
        public string TempPrinTImageDirectoryPath
        {
            // Unlike most properties here, this setter overwrites the field on every assignment,
            // including with null, and Reset leaves the value in place.
            get { return this.tempPrinTImageDirectoryPath; }
            set { this.tempPrinTImageDirectoryPath = value; }
        }

        /// <summary>
        /// 初期化解凍先退避先ディレクトリパス
        /// </summary>
        public string TempOriginalBoardDirectoryPath
        {
            // Plain overwrite like TempPrinTImageDirectoryPath; Reset also keeps this value.
            get { return this.tempOriginalBoardDirectoryPath; }
            set { this.tempOriginalBoardDirectoryPath = value; }
        }

        /// <summary>
        /// 図書名
        /// </summary>
        public string BookName
        {
            get { return this.bookName; }
            set
            {
                // BookName can also be written by the BookId setter and by ChangeBookName, and
                // both of them bypass this guard.
                if (string.IsNullOrEmpty(this.bookName))
                {
                    this.bookName = value;
                }
            }
        }

        /// <summary>
        /// ブックID
        /// </summary>
        public string BookId
        {
            get { return this.bookId; }
            set
            {
                // Only the first non-empty BookId is accepted. A second assignment does nothing,
                // including the BookInfo lookup, until Reset clears bookId.
                if (string.IsNullOrEmpty(this.bookId))
                {
                    this.bookId = value;

                    // ブック情報を取得して反映する
                    Common.Book.BookInfo bookInfo = new Common.Book.BookInfo(this.bookId);
                    if (bookInfo != null)
                    {
                        // These four assignments write the fields directly, so they replace values
                        // already stored through the guarded BookName, SubjectName and
                        // BookDirectoryPath setters and the ContentPageNo setter. For example, if
                        // BookName was set to "A" first and BookInfo reports "B", bookName ends as
                        // "B".
                        this.bookName = bookInfo.BookName;
                        this.subjectName = bookInfo.BookSubject;
                        this.bookDirectoryPath = bookInfo.BookDirectory;
                        this.contentPageNo = bookInfo.ContentPageNo;
                    }
                }
            }
        }

        /// <summary>
        /// 目次ページのページ番号
        /// </summary>
        public int ContentPageNo
        {
            // A plain int that overwrites on every set and starts at 0. Reset does not touch it,
            // so the previous book's value remains until the BookId lookup or this setter replaces
            // it.
            get { return this.contentPageNo; }
            set { this.contentPageNo = value; }
        }

        /// <summary>
        /// 図書表示モード
        /// </summary>
        public bool? BookOpenMode
        {
            get { return this.bookOpenMode; }
            set
            {
                // For nullable bools the write-once test is HasValue. Assigning null keeps the
                // field unset, while assigning false locks it just as true does.
                if (!this.bookOpenMode.HasValue)
                {
                    this.bookOpenMode = value;
                }
            }
        }

        /// <summary>
        /// 科目名
        /// </summary>
        public string SubjectName
        {
            get { return this.subjectName; }
            set
            {
                // SubjectName is also filled from BookInfo when BookId is assigned, and that
                // overwrites whatever this setter stored.
                if (string.IsNullOrEmpty(this.subjectName))
                {
                    this.subjectName = value;
                }
            }
        }

        /// <summary>
        /// 図書ディレクトリ名
        /// </summary>
        public string BookDirectoryName
        {
            get { return this.bookDirectoryName; }
            set
            {
                // The BookId lookup fills only BookDirectoryPath, not this name, so the name is
                // set only through this setter.
                if (string.IsNullOrEmpty(this.bookDirectoryName))
                {
                    this.bookDirectoryName = value;
                }
            }
        }

        /// <summary>
        /// 図書ディレクトリパス
        /// </summary>
        public string BookDirectoryPath
        {
            get { return this.bookDirectoryPath; }
            set
            {
                // BookInfo.BookDirectory, written by the BookId setter, replaces any value stored
                // here earlier, whichever order the two assignments come in after this one.
                if (string.IsNullOrEmpty(this.bookDirectoryPath))
                {
                    this.bookDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// 図書 data ディレクトリパス
        /// </summary>
        public string DataDirectoryPath
        {
            get { return this.dataDirectoryPath; }
            set
            {
                // Write-once and cleared by Reset, like the other per-book paths.
                if (string.IsNullOrEmpty(this.dataDirectoryPath))
                {
                    this.dataDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// 図書情報ファイルの書き込み制御
        /// </summary>
        public bool? ReadOnly
        {
            get { return this.readOnly; }
            set
            {
                // Only the first non-null assignment sticks. ChangeReadOnly is the way to switch
                // between true and false afterwards.
                if (!this.readOnly.HasValue)
                {
                    this.readOnly = value;
                }
            }
        }

        /// <summary>
        /// 図書 indexファイルパス
        /// </summary>
        public string IndexFilePath
        {
            get { return this.indexFilePath; }
            set
            {
                // The index, paper, paper image and paper config paths below are independent
                // write-once fields; Reset clears every one of them.
                if (string.IsNullOrEmpty(this.indexFilePath))
                {
                    this.indexFilePath = value;
                }
            }
        }

        /// <summary>
        /// 図書 paper.xml ファイルパス
        /// </summary>
        public string PaperDataPath
        {
            get { return this.paperDataPath; }
            set
            {
                if (string.IsNullOrEmpty(this.paperDataPath))
                {
                    this.paperDataPath = value;
                }
            }
        }

        /// <summary>
        /// 図書 paperimg.xml ファイルパス
        /// </summary>
        public string PaperImageDataPath
        {
            get { return this.paperImageDataPath; }
            set
            {
                if (string.IsNullOrEmpty(this.paperImageDataPath))
                {
                    this.paperImageDataPath = value;
                }
            }
        }

        /// <summary>
        /// 図書 paperimg.stgg ファイルパス
        /// </summary>
        public string PaperImageConfigPath
        {
            get { return this.paperImageConfigPath; }
            set
            {
                if (string.IsNullOrEmpty(this.paperImageConfigPath))
                {
                    this.paperImageConfigPath = value;
                }
            }
        }

        /// <summary>
        /// 図書 paper ディレクトリパス
        /// </summary>
        public string TempPaperDirectoryPath
        {
            get { return this.tempPaperDirectoryPath; }
            set
            {
                // Despite the Temp prefix, this path is cleared by Reset like the permanent ones,
                // unlike TempPrinTImageDirectoryPath.
                if (string.IsNullOrEmpty(this.tempPaperDirectoryPath))
                {
                    this.tempPaperDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// 図書 link ディレクトリパス
        /// </summary>
        public string LinkDirectoryPath
        {
            get { return this.linkDirectoryPath; }
            set
            {
                // LinkDirectoryPath and LinkTempDirectoryPath are set independently; each is
                // write-once and Reset clears both.
                if (string.IsNullOrEmpty(this.linkDirectoryPath))
                {
                    this.linkDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// 図書 link一時ディレクトリパス
        /// </summary>
        public string LinkTempDirectoryPath
        {
            get { return this.linkTempDirectoryPath; }
            set
            {
                if (string.IsNullOrEmpty(this.linkTempDirectoryPath))
                {
                    this.linkTempDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// link.xmlファイルデータ（本文教科書ジャンプ用）
        /// </summary>
        public System.Xml.XmlDocument LinkListFileData
        {
            get { return this.linkListFileData; }
            set
            {
                // Object-valued properties use a null test instead of IsNullOrEmpty. The first
                // non-null XmlDocument is kept by reference, so changes made through that
                // reference are seen by every reader of this property.
                if (this.linkListFileData == null)
                {
                    this.linkListFileData = value;
                }
            }
        }

        /// <summary>
        /// file.xmlファイルデータ
        /// </summary>
        public System.Xml.Linq.XDocument FileListDocument
        {
            get { return this.fileListDocument; }
            set
            {
                // The same null-based write-once rule applies to the parsed file.xml; to load
                // another document, the instance must first be Reset.
                if (this.fileListDocument == null)
                {
                    this.fileListDocument = value;
                }
            }
        }

        /// <summary>
        /// データオープン補助情報
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DataInformation.OpenData> OpenDataCollection
        {
            get { return this.openDataCollection; }
            set
            {
                // The collection is stored by reference, so callers can still add or remove items
                // after it is set. Reset drops the reference rather than clearing the items, so
                // other holders of the old collection keep its contents.
                if (this.openDataCollection == null)
                {
                    this.openDataCollection = value;
                }
            }
        }

        /// <summary>
        /// 図書 目次 / 補助目次 HTML ファイルコンテンツディレクトリパス
        /// 図書 パーツ HTML ファイルコンテンツディレクトリパス
        /// </summary>
        public string ContentDirectoryPath
        {
            get { return this.contentDirectoryPath; }
            set
            {
                // One path serves both the contents HTML and the parts HTML, as its summary says;
                // whichever is assigned first fixes it for the book.
                if (string.IsNullOrEmpty(this.contentDirectoryPath))
                {
                    this.contentDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// 図書 しおり情報 XMLファイルパス
        /// </summary>
        public string BookmarkDataPath
        {
            get { return this.bookmarkDataPath; }
            set
            {
                // BookmarkDataPath and BookmarkTempDataPath are separate write-once fields;
                // setting one does not fill the other.
                if (string.IsNullOrEmpty(this.bookmarkDataPath))
                {
                    this.bookmarkDataPath = value;
                }
            }
        }

        /// <summary>
        /// しおり情報 一時XMLファイルパス
        /// </summary>
        public string BookmarkTempDataPath
        {
            get { return this.bookmarkTempDataPath; }
            set
            {
                if (string.IsNullOrEmpty(this.bookmarkTempDataPath))
                {
                    this.bookmarkTempDataPath = value;
                }
            }
        }

        /// <summary>
        /// ダウンロード教材リストファイルパス
        /// </summary>
        public string MaterialFilePath
        {
            get { return this.materialFilePath; }
            set
            {
                // ChangeMaterialFilePath overwrites this field unconditionally, so that method,
                // not this setter, replaces the path once it has been set.
                if (string.IsNullOrEmpty(this.materialFilePath))
                {
                    this.materialFilePath = value;
                }
            }
        }

        /// <summary>
        /// ダウンロード教材カテゴリリストファイルパス
        /// </summary>
        public string MaterialCategoryFilePath
        {
            get { return this.materialCategoryFilePath; }
            set
            {
                // ChangeMaterialCategoryFilePath is the matching unconditional overwrite for this
                // field.
                if (string.IsNullOrEmpty(this.materialCategoryFilePath))
                {
                    this.materialCategoryFilePath = value;
                }
            }
        }

        /// <summary>
        /// 教材 data ディレクトリパス
        /// </summary>
        public string MateriaDataDirectoryPath
        {
            get { return this.materiaDataDirectoryPath; }
            set
            {
                // Write-once; Reset sets it back to null together with the other material paths.
                if (string.IsNullOrEmpty(this.materiaDataDirectoryPath))
                {
                    this.materiaDataDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// スタンプ ファイルパス
        /// </summary>
        public string StampFilePath
        {
            get { return this.stampFilePath; }
            set
            {
                if (string.IsNullOrEmpty(this.stampFilePath))
                {
                    this.stampFilePath = value;
                }
            }
        }
        /// <summary>
        /// 教材プレビューファイル一時ディレクトリパス
        /// </summary>
        public string MaterialPreviewDirectoryPath
        {
            get { return this.materialPreviewDirectoryPath; }
            set
            {
                if (string.IsNullOrEmpty(this.materialPreviewDirectoryPath))
                {
                    this.materialPreviewDirectoryPath = value;
                }
            }
        }

        /// <summary>
        /// カスタムボタン
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource CustomButton
        {
            get { return customButton; }
            set
            {
                // Uses the same null test as the other object properties. A BitmapSource assigned
                // after the first one is ignored until Reset sets the field back to null.
                if (this.customButton == null)
                {
                    this.customButton = value;
                }
            }
        }

        /// <summary>
        /// WebViewでのstgg読み込み用
        /// </summary>
        public string StggPath
        {
            get { return this.stggPath; }
            set
            {
                // Write-once string path; cleared by Reset.
                if (string.IsNullOrEmpty(this.stggPath))
                {
                    this.stggPath = value;
                }
            }
        }

        /// <summary>
        /// 印刷リスト設定ファイルのパス
        /// </summary>
        public string PrintListPath 
        { 
            get { return this.printListPath; }
            set
            {
                // Write-once string path; cleared by Reset.
                if (string.IsNullOrEmpty(this.printListPath))
                {
                    this.printListPath = value;
                }
            }
        }

        /// <summary>
        /// 図書名を更新する。
        /// </summary>
        /// <param name="bookName"></param>
        public void ChangeBookName(string bookName)
        {
            // Ignores null or empty input, so it can replace a name but never clear it. For
            // example, ChangeBookName("") leaves the current name as it is.
            if (string.IsNullOrEmpty(bookName) == false)
            {
                this.bookName = bookName;
            }
        }

        /// <summary>
        /// 編集モードを書き換える
        /// </summary>
        /// <param name="readOnly"></param>
        public void ChangeReadOnly(bool readOnly)
        {
            // Sets the value directly, bypassing the write-once guard in the ReadOnly setter, and
            // always leaves the field with a value, never null.
            this.readOnly = readOnly;
        }

        /// <summary>
        /// タイマーの設定時間リスト
        /// </summary>
        public string TimerSetTime
        {
            // The timer, stopwatch and flash card settings use plain setters and are not cleared
            // by Reset, so they carry over when the instance is reused for another book.
            get { return this.timerSetTime; }
            set
            {
                this.timerSetTime = value;
            }
        }

        /// <summary>
        /// ストップウォッチのモードリスト
        /// </summary>
        public int StopWatchMode
        {
            get { return this.stopWatchMode; }
            set
            {
                this.stopWatchMode = value;
            }
        }
        
        /// <summary>
        /// フラッシュカードのセッティングデータ
        /// </summary>
        public FlashCardSettingData flashCardSettingData 
        {
            get { return this.flashCardSetting; }
            set
            {
                // flashCardSetting starts as a new FlashCardSettingData; this setter replaces the
                // reference and also accepts null.
                this.flashCardSetting = value;
            }
        }

        public void ChangeMaterialFilePath(string newPath)
        {
            // Overwrites with no check, so null or an empty string clears the path and reopens the
            // write-once MaterialFilePath setter.
            this.materialFilePath = newPath;
        }

        public void ChangeMaterialCategoryFilePath(string newPath)
        {
            // The same unconditional overwrite, for the category list path.
            this.materialCategoryFilePath = newPath;
        }

        /// <summary>
        /// ブック情報用のメンバ変数をリセット
        /// </summary>
        public void Reset()
        {
            // Reset nulls the per-book fields and clears tools, after which every write-once
            // setter accepts a new value again. It leaves selectClassName,
            // selectClassDirectoryName, tempPrinTImageDirectoryPath,
            // tempOriginalBoardDirectoryPath, contentPageNo, timerSetTime, stopWatchMode and
            // flashCardSetting unchanged.
            this.savePaperObjectDirectoryPath = null;
            this.savePaperObjectDataPath = null;
            this.saveContentsObjectDirectoryPath = null;
            this.saveNoteObjectDirectoryPath = null;
            this.saveNoteObjectDataPath = null;
            this.saveCapturesDirectoryPath = null;
            this.bookName = null;
            // Clearing bookId re-enables the BookInfo lookup on the next BookId assignment.
            this.bookId = null;
            // Setting the nullable bools back to null lets BookOpenMode and, below, ReadOnly
            // accept a first value again.
            this.bookOpenMode = null;
            this.subjectName = null;
            this.bookDirectoryName = null;
            this.bookDirectoryPath = null;
            this.dataDirectoryPath = null;
            this.readOnly = null;
            this.indexFilePath = null;
            this.paperDataPath = null;
            this.paperImageDataPath = null;
            this.paperImageConfigPath = null;
            this.tempPaperDirectoryPath = null;
            this.linkDirectoryPath = null;
            this.linkTempDirectoryPath = null;
            this.linkListFileData = null;
            this.fileListDocument = null;
            this.openDataCollection = null;
            this.contentDirectoryPath = null;
            this.bookmarkDataPath = null;
            this.bookmarkTempDataPath = null;
            this.materialFilePath = null;
            this.materialCategoryFilePath = null;
            this.materiaDataDirectoryPath = null;
            this.stampFilePath = null;
            this.materialPreviewDirectoryPath = null;
            this.customButton = null;
            this.stggPath = null;
            this.printListPath = null;
            // WEBグランセのカスタムツールセット
            this.tools.Clear();
        }
        /// <summary>
        /// WEBグランセカスタムツールセットのリストを取得。
        /// </summary>
        public List<SettingCustomTool> Tools
        {
            // The getter returns the live list, so callers may add items to it directly, and items
            // added this way also count in the setter's emptiness test.
            get { return this.tools; }
            set
            {
                // The list is replaced only while the current one is empty; once it holds any
                // tool, assignments are ignored until Reset clears it. Reset empties the existing
                // list in place, so a list previously passed in through this setter is emptied
                // too.
                if (this.tools.Any() == false)
                {
                    this.tools = value;
                }
            }
        }
    }
}
