/*
 * Manages the screen captures taken for one teaching material, kept as PNG files in a per-material
 * folder. The parameterized constructor derives that folder and a "recommend" folder from the
 * material's XHTML path, then loads at most 20 capture file names in order of last write time.
 * Capture grabs a screen rectangle, saves it under a timestamped name, puts the bitmap on the
 * clipboard and rescans the folder. ShowCaptureList opens the list window and rescans after it
 * closes, and DeleteGarbageFolders removes the folder when no captures are listed. The last
 * captured bitmap is held in the static LastBmp so the clipboard data stays alive until
 * DeleteLastBitmap frees it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Dorlania.CYTETEC.Presentation.Classes;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using Bitmap = System.Drawing.Bitmap;

namespace Dorlania.CYTETEC.Presentation.Common.Export
{
    public class ContentsScene
    {
        #region 定数定義
        /// <summary>
        /// キャプチャ保存枚数
        /// </summary>
        private const int MaxImageCount = 20;
        /// <summary>
        /// おすすめ教材を格納しているフォルダ名
        /// </summary>
        private const string RecommendFolderName = @"recommend";
        /// <summary>
        /// 保存する画像ファイルの拡張名
        /// </summary>
        public const string SaveImageExt = ".png";
        #endregion

        #region 宣言
        /// <summary>
        /// キャプチャファイル名リスト
        /// </summary>
        private List<string> imageFileNameList;
        /// <summary>
        /// 保存先フォルダパス
        /// </summary>
        private string saveFolderPath;
        /// <summary>
        /// おすすめ教材フォルダパス
        /// </summary>
        private string recommendFolderPath;
        /// <summary>
        /// キャプチャした画像Bitmap(クリップボード貼り付け用)
        /// </summary>
        public static Bitmap LastBmp = null;
        /// <summary>
        /// 保存時のフォーマット
        /// </summary>
        private readonly ImageFormat saveImageFormat;
        #endregion

        #region プロパティ
        /// <summary>
        /// キャプチャ生成済み個数
        /// </summary>
        public int CaptureCount
        {
            // This counts the names in imageFileNameList, which every loader caps at
            // MaxImageCount.
            get { return this.imageFileNameList.Count; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 保存先を持たないContentsSceneクラスのコンストラクタ（キャプチャ画像はまだない）
        /// </summary>
        public ContentsScene()
        {
            this.imageFileNameList = new List<string>();
            this.saveImageFormat = System.Drawing.Imaging.ImageFormat.Png;
        }

        /// <summary>
        /// ContentsSceneクラスのコンストラクタ
        /// </summary>
        /// <param name="SaveRootCapturesFolderPath">キャプチャ保存先のルートパス</param>
        /// <param name="XhtmlPath">教材XMLファイルのフルパス</param>
        public ContentsScene(string SaveRootCapturesFolderPath, string XhtmlPath)
        {
            // キャプチャ保存フォルダパス作成
            this.saveFolderPath = string.Format("{0}-{1}", SaveRootCapturesFolderPath, Path.GetFileName(Path.GetDirectoryName(XhtmlPath)));
            // おすすめ教材のフォルダパス作成
            this.recommendFolderPath = Path.Combine(Path.GetDirectoryName(XhtmlPath), RecommendFolderName);
            // ファイル格納リストを作成
            this.imageFileNameList = new List<string>();
            // キャプチャファイルリストを検索
            if (Directory.Exists(this.saveFolderPath))
            {
                // The save folder is the root path plus "-" plus the name of the folder holding
                // XhtmlPath. For example, root C:\cap\captures and C:\books\b01\index.xhtml give
                // C:\cap\captures-b01. Any error while listing is swallowed, which leaves the list
                // empty or partly filled.
                try
                {
                    // 作成された日時でソートし、拡張子を確認してファイルリストを作成
                    var FileInfo = from f in Directory.GetFiles(this.saveFolderPath, "*", SearchOption.TopDirectoryOnly)
                                   orderby File.GetLastWriteTime(f)
                                   where Path.GetExtension(f).ToLower().Equals(SaveImageExt) &&
                                        ((Path.GetFileNameWithoutExtension(f)[Path.GetFileNameWithoutExtension(f).Length - 1] == 'C') ||
                                        (Path.GetFileNameWithoutExtension(f)[Path.GetFileNameWithoutExtension(f).Length - 1] == 'S'))
                                   select f;
                    // ファイルのみを格納
                    int i = 0;
                    // The query keeps .png files (extension compared in lower case) whose base
                    // name ends in 'C' or 'S', ordered from the oldest write time.
                    foreach (var f in FileInfo)
                    {
                        this.imageFileNameList.Add(Path.GetFileName(f));
                        // The pre-increment stops the loop right after the twentieth name is
                        // added.
                        if (++i >= MaxImageCount)
                            break;
                    }
                }
                catch { }
            }
            else
            {
                // A missing folder is created now, even before any capture. If it stays empty,
                // DeleteGarbageFolders removes it.
                Directory.CreateDirectory(this.saveFolderPath);
            }
            // 保存画像形式PNG
            this.saveImageFormat = System.Drawing.Imaging.ImageFormat.Png;
        }
        #endregion

        #region キャプチャ関連
        /// <summary>
        /// 画面キャプチャを行い、保存する
        /// </summary>
        /// <param name="UpperLeftPt">コンテンツ部分の左上の座標</param>
        /// <param name="Width">コンテンツ部分の横幅</param>
        /// <param name="Height">コンテンツ部分の縦幅</param>
        public void Capture(Point UpperLeftPt, int Width, int Height)
        {
            var path = string.Empty;
            string fileName = string.Empty, message = string.Empty;

            // The folder is recreated here in case it was deleted after construction.
            if (!Directory.Exists(this.saveFolderPath))
            {
                Directory.CreateDirectory(this.saveFolderPath);
            }

            // At the limit, no capture is taken and an exclamation message is shown instead.
            if (this.imageFileNameList.Count < MaxImageCount)
            {
                // ファイル名作成
                int retry = 0;
                try
                {
                    do
                    {
                        retry++;
                        // Names follow yyMMdd_HHmmssfff plus 'C' plus .png. The 'C' suffix is one
                        // of the two endings the list scan accepts.
                        fileName = DateTime.Now.ToString("yyMMdd_HHmmssfff") + 'C' + SaveImageExt;
                        path = Path.Combine(this.saveFolderPath, fileName);
                    } while (File.Exists(path) && retry < 10);
                    // This throws whenever the loop ran ten times, which happens when the first
                    // nine generated names all already existed.
                    if (retry >= 10)
                    {
                        // ファイル作成エラー
                        throw new Exception("一時ファイル作成エラー");
                    }

                    // Bitmap作成
                    var capture = new Bitmap(Width, Height);
                    var graph = System.Drawing.Graphics.FromImage(capture);
                    using (graph)
                    {
                        // The WPF coordinates are rounded to whole pixels by Convert.ToInt32. The
                        // screen area starting there, of size Width by Height, is copied to the
                        // bitmap's origin.
                        graph.CopyFromScreen(new System.Drawing.Point(Convert.ToInt32(UpperLeftPt.X),
                                                                      Convert.ToInt32(UpperLeftPt.Y)),
                                             new System.Drawing.Point(0, 0),
                                             capture.Size);
                        graph.Dispose();
                    }
                    // The file is written before the clipboard step, so a clipboard failure does
                    // not lose the capture.
                    capture.Save(path, this.saveImageFormat);

                    //クリップボードに貼り付け
                    try
                    {
                        Clipboard.Clear();
                        // With copy set to false, the clipboard holds a reference to capture, so
                        // the bitmap must not be disposed while it is on the clipboard.
                        Clipboard.SetDataObject(capture, false);
                        // The previous bitmap is freed before the new one replaces it, so only one
                        // capture bitmap is retained at a time.
                        ContentsScene.DeleteLastBitmap();
                        ContentsScene.LastBmp = capture;
                    }
                    catch { }

                    // ファイルリスト更新
                    this.SetImageFileNameList();
                }
                catch (Exception ex)
                {
                    // The exception text is appended in parentheses only when it is non-empty.
                    message = "キャプチャファイルの作成に失敗しました。" + Environment.NewLine;
                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        message = message + "(" + ex.Message + ")";
                    }
                    MessageBoxEx.Show(null, message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                message = string.Format("保存できるキャプチャ画像の上限は{0}枚です。", MaxImageCount) + Environment.NewLine + "先にキャプチャ画像リストから削除してください。";
                MessageBoxEx.Show(null, message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// ファイルリストを取得
        /// </summary>
        public void SetImageFileNameList()
        {
            // Directory.GetFiles runs when the query is built, before Clear. If the folder is
            // missing, the exception is swallowed and the list keeps its previous entries.
            try
            {
                // 作成された日時でソートし、拡張子を確認してファイルリストを作成
                var FileInfo = from f in Directory.GetFiles(this.saveFolderPath, "*", SearchOption.TopDirectoryOnly)
                               orderby File.GetLastWriteTime(f)
                               where Path.GetExtension(f).ToLower().Equals(SaveImageExt) &&
                                    ((Path.GetFileNameWithoutExtension(f)[Path.GetFileNameWithoutExtension(f).Length - 1] == 'C') ||
                                    (Path.GetFileNameWithoutExtension(f)[Path.GetFileNameWithoutExtension(f).Length - 1] == 'S'))
                               select f;

                // ファイルのみを格納
                this.imageFileNameList.Clear();
                int i = 0;
                foreach (var f in FileInfo)
                {
                    this.imageFileNameList.Add(Path.GetFileName(f));
                    if (++i >= MaxImageCount)
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// キャプチャ一覧ウインドウ表示
        /// </summary>
        /// <param name="OpenOwnerWindow">オーナーウインドウ</param>
        /// <param name="IsRecommendOpen">おすすめ教材切り替えフラグ</param>
        public void ShowCaptureList(Window OpenOwnerWindow, bool IsRecommendOpen = false)
        {
            // The window opens only when the save folder exists. Otherwise the user is told that
            // no captures exist.
            if (Directory.Exists(this.saveFolderPath))
            {
                // The window receives both the capture folder and the material's "recommend"
                // folder, and IsRecommendOpen is passed through to it.
                var window = new CaptureListWindow(this.saveFolderPath, this.recommendFolderPath, OpenOwnerWindow, IsRecommendOpen);
                window.ShowDialog();
                // ウインドウを閉じたタイミングでリストを更新
                imageFileNameList.Clear();
                // ShowDialog blocks until the window closes. The list is then rebuilt from disk,
                // so changes made in the window are reflected.
                SetImageFileNameList();
            }
            else
            {
                MessageBoxEx.Show(null, "キャプチャされていません。");
            }
        }

        /// <summary>
        /// キャプチャが無い場合、保存フォルダを削除
        /// </summary>
        public void DeleteGarbageFolders()
        {
            // Directory.Delete without recursion fails on a folder that still holds files. For
            // example, a folder with only non-matching files gives an empty list but is not
            // removed, and the error is ignored.
            if (this.imageFileNameList.Count() == 0)
            {
                try
                {
                    Directory.Delete(this.saveFolderPath);
                }
                catch { }
            }
        }

        /// <summary>
        /// 画像のDispose
        /// </summary>
        public static void DeleteLastBitmap(bool IsCripboardClear = false)
        {
            try
            {
                if (LastBmp != null)
                {
                    // GetHbitmap creates a new GDI bitmap handle, which DeleteObject releases at
                    // once.
                    DeleteObject(LastBmp.GetHbitmap());
                    LastBmp.Dispose();
                    // The clipboard is cleared only on request, because it may still reference the
                    // bitmap being disposed.
                    if (IsCripboardClear)
                        Clipboard.Clear();
                    // Setting LastBmp to null makes later calls do nothing until another capture
                    // is stored.
                    LastBmp = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// This imports the native GDI function that frees the handle obtained in DeleteLastBitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        #endregion

    }
}
