/*
 * Runs the folder search behind a modal progress dialog, using a worker thread that searchMain
 * drives from Load. The worker walks the tree under RootFolderSpecify.RootSearchFolder
 * breadth-first twice. The first walk only counts folders to set the progress bar's maximum. The
 * second walk adds every folder that Program.IsTestMasterRootFolder accepts to the shared static
 * list SelectOldExeForm.InstallFolders. Control updates from the worker go through Invoke or
 * BeginInvoke with the delegates declared here. The public bCancel flag is set on the UI thread
 * and polled by both loops, and when the form closes after an incomplete or cancelled search the
 * shared list is emptied.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace Dorlania.CYTETEC.TestMasterSearcher
{
	// 探索スレッドから画面を更新するときのデリゲート
	public delegate void labelPathChangeDelegate(string path);
	/// <summary>
	/// One delegate type serves three lambdas in searchInstallEnvironment: set value and minimum,
	/// set maximum, and add an increment to the value.
	/// </summary>
	public delegate void progressBarCommonDelegate(int value);
	public delegate void changeProgressBarDelegate();
	public delegate void formClosingDelegate();

	/// <summary>
	/// Searching の概要の説明です。
	/// </summary>
	public class Searching : System.Windows.Forms.Form
	{

        /// <summary>
        /// Read once per process; isValidInstallFolder compares a folder to it ignoring case, and
        /// if windir is unset this is null and no non-null folder ever matches it.
        /// </summary>
        private static readonly string windowsFolder = System.Environment.GetEnvironmentVariable("windir");
        private string desktopFolder;
        /// <summary>
        /// Becomes true only when the second walk finishes without bCancel; FormClosing uses it to
        /// decide whether the found folders survive.
        /// </summary>
        private bool bCompletedSearching;
        /// <summary>
        /// Public so SelectOldExeForm can read it after ShowDialog returns; set by the Cancel
        /// button and by FormClosing, and checked by both walks at every dequeue.
        /// </summary>
        public  bool bCancel;
        /// <summary>
        /// Static, so it always refers to the worker started by the most recent Load; FormClosing
        /// tests it for liveness.
        /// </summary>
        private static Thread th;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ProgressBar progressBarSearching;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelPath;

		public Searching()
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

            // 追加初期化定義
            desktopFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            bCancel = false;
            bCompletedSearching = false;
            labelPath.Text = "";
		}
    
        /// <summary>
        /// Starting the worker from Load rather than the constructor means the window handle
        /// exists, which the worker's Invoke calls need.
        /// </summary>
        private void Searching_Load(object sender, System.EventArgs e)
        {
            try
            {
                th = new Thread(new ThreadStart(this.searchMain));
                // A foreground thread keeps the process alive until it ends, even if the main
                // window is gone.
                th.IsBackground = false;
                th.Start();
            }
            catch (Exception ex)
            {
                string mes = ex.Message;
                return;
            }
        }

        /// <summary>
        /// Runs both when the user cancels and when the worker's BeginInvoke closes the form, so
        /// the cleanup here covers both paths.
        /// </summary>
        private void Searching_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (th.IsAlive)
            {
                th.Abort();
            }
            // After a normal finish the flag is true and bCancel false, so the list is kept;
            // closing in any other state marks the search cancelled and empties the list.
            if (!bCompletedSearching || bCancel)
            {
                // 探索が完了していない場合はすべてのフォルダがクリアされる
                bCancel = true;
                SelectOldExeForm.InstallFolders.Clear();
            }
        }

        /// <summary>
        /// Target of the worker's BeginInvoke, so Close runs on the UI thread.
        /// </summary>
        private void SearchingFormClose()
        {
            this.Close();
        }

        /// <summary>
        /// Answering No leaves the worker running untouched; only Yes sets the flag the loops poll
        /// before closing.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            string msg = "キャンセルしてもよろしいですか。";
            string caption = "Studyaid D.B.";
            MessageBoxButtons mbb = MessageBoxButtons.YesNo;
            MessageBoxIcon icon = MessageBoxIcon.Question;
            DialogResult result = MessageBox.Show(msg, caption, mbb, icon);
            if (result == DialogResult.Yes)
            {
                bCancel = true;
                this.Close();
            }
        }
        // direcroryが特定の場合は、falseを返す(探索対象外とする)。
        internal static bool isValidInstallFolder(string folder)
        {
            //  return value
            bool ret = true;

            // ルートフォルダはチェックしない
            if (Path.GetDirectoryName(folder) == null)
            {
                // Path.GetDirectoryName returns null for a root such as "C:\", so drive roots are
                // accepted without the attribute check.
                return ret;
            }

            // hidden && system folder will return false
            System.IO.FileInfo fileData = new System.IO.FileInfo(string.Format("{0}", folder));
            // FileInfo.Attributes on a directory path returns the directory's own attributes.
            if ((fileData.Attributes & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden)
            {
                // A folder is rejected only when it is both Hidden and System; a folder that is
                // only hidden passes.
                if ((fileData.Attributes & System.IO.FileAttributes.System) == System.IO.FileAttributes.System)
                {
                    ret = false;
                }
            }
            // Windows Folder will return false
            if (string.Equals(folder, windowsFolder, StringComparison.OrdinalIgnoreCase))
            {
                // Only the exact Windows folder is rejected here, not the folders below it.
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 与えられたフォルダ配下のサブフォルダ数を取得する
        /// </summary>
        /// <param name="rootFolder">フォルダ数を取得するフォルダ</param>
        /// <returns>サブフォルダ数</returns>
        private int getSubFolderCount(string rootFolder)
        {
            //  labelPathを呼び出すとき
            labelPathChangeDelegate mylabelPathChangeDelegate = new labelPathChangeDelegate(
                (string str) =>
                {
                    // Runs on the UI thread because it is only called through Invoke.
                    this.labelPath.Text = str;
                }
            );

            //  初期化
            int counter = 0;
            // キュー作成
            Queue qFolder = new Queue();

            // ルートフォルダをキューに詰める
            qFolder.Enqueue(rootFolder);
            
            // サブフォルダ数
            int allfolder = 0;

            // 異常件数
            int errCount = 0;
            //サブフォルダを取得し、キューに入れる。
            while (qFolder.Count > 0)
            {
                // キューが空になるまで、以下の操作を繰り返す
                // キャンセルボタンを押した場合、処理を終了する。
                if (bCancel)
                {
                    // On cancel the partial count is still returned; searchMain then also stops at
                    // once, because the second loop checks the same flag.
                    break;
                }

                // キューからフォルダを取り出し、サブフォルダを取得
                string folderFullpath = (string)qFolder.Dequeue();
                // Counted before the filter, so rejected folders are part of the total too.
                allfolder++;

                // 整合性のとれていないフォルダは除外する
                if (RootFolderSpecify.isValidFolderForSearching(folderFullpath))
                {

                    // おおよそ32フォルダに1回程度の割合で表示する
                    if (((allfolder & 31) == 0) && this.InvokeRequired)
                    {
                        // (allfolder & 31) == 0 holds at 32, 64, 96 and so on; InvokeRequired is
                        // true on the worker, so the label is refreshed only from there.
                        this.Invoke(mylabelPathChangeDelegate, new object[] {folderFullpath});
                    }
                    // A folder whose listing throws, for example from denied access, adds to
                    // errCount and its subtree is never enqueued.
                    try
                    {
                        // サブフォルダ取得
                        string[] subFolders = Directory.GetDirectories(folderFullpath);
                        foreach (string subFolder in subFolders)
                        {
                            qFolder.Enqueue(subFolder);
                        }
                    }
                    catch (Exception ex)
                    {
                        // 取得できなかった場合はカウントのみ行う
                        errCount++;
                        string e1 = ex.Message;
                    }
                }

            }

            // 全体のフォルダ数を算出
            counter = allfolder + errCount;

            // 最後には空文字を出力
            try
            {
                // Clears the path label once counting ends.
                labelPathChangeDelegate lcd = mylabelPathChangeDelegate;
                if (this.InvokeRequired)
                {
                    this.Invoke(lcd, new object[] { "" });
                }
            }
            catch
            {
            }
            // The total counts a failed folder twice, which matches the extra increment
            // searchInstallEnvironment adds for the same failure. For example, 100 dequeued
            // folders with 3 failures give 103.
            return counter;
        }

        /// <summary>
        /// 与えられたフォルダ配下すべてに対して調査を行い、インストールフォルダを取得する
        /// 与えられたフォルダはあらかじめインストールされていないと仮定
        /// </summary>
        /// <param name="rootFolder">インストールチェックを行うフォルダ</param>
        /// <param name="allFolderCount">チェック対象のフォルダ数(およそ)</param>
        /// <param name="installFolder">調査完了した場合のインストールフォルダ</param>
        private void searchInstallEnvironment(string rootFolder, int allFolderCount, ref List<string> installFolder)
        {
            // progressbarコントロールの値を設定する
            progressBarCommonDelegate mycommonDelegate = new progressBarCommonDelegate(
                (int value) =>
                {
                    // Invoked once with 0, so the bar starts at 0 with minimum 0.
                    this.progressBarSearching.Value = value;
                    this.progressBarSearching.Minimum = value;
                }
            );
            this.Invoke(mycommonDelegate ,new object[]{0});

            // progresbarコントロールの最大値を設定する
            progressBarCommonDelegate myMaximumDelegate = new progressBarCommonDelegate(
                (int value) =>
                {
                    this.progressBarSearching.Maximum = value;
                }
            );
            // The first walk's count becomes the maximum the increments below add up toward.
            this.Invoke(myMaximumDelegate, new object[] { allFolderCount });

            // progressbarコントロールの値を進める（増分）
            progressBarCommonDelegate mycommonDelegate2 = new progressBarCommonDelegate(
                (int value) =>
                {
                    // Each call adds the number of folders handled since the previous report.
                    this.progressBarSearching.Value += value;
                }
            );

            // キュー作成
            Queue qFolder = new Queue();

            // ルートフォルダをキューに詰める
            qFolder.Enqueue(rootFolder);

            // サブフォルダ数
            int folderCounter = 0;

            // 異常件数
            int errCount = 0;

            // サブフォルダを取得し、キューに入れる。
            while (qFolder.Count > 0)
            {
                // キューが空になるまで、以下の操作を繰り返す
                // キャンセルボタンを押した場合、処理を終了する。
                if (bCancel)
                {
                    break;
                }

                // キューからフォルダを取り出し、サブフォルダを取得
                string folderFullpath = (string)qFolder.Dequeue();
                // Folders the filter rejects still raise this counter, and their count is carried
                // into the next accepted folder's report.
                folderCounter++;

                // 整合性のとれていないフォルダは除外する
                if (RootFolderSpecify.isValidFolderForSearching(folderFullpath))
                {
                    // インストールフォルダかどうかをチェック
                    if (Program.IsTestMasterRootFolder(folderFullpath))
                    {
                        // 未登録の場合はリストに追加
                        if (!installFolder.Contains(folderFullpath))
                        {
                            // The Contains check keeps each path once; string comparison in
                            // List.Contains is ordinal and case-sensitive.
                            installFolder.Add(folderFullpath);
                        }
                    }

                    // Matching folders are still descended into, so nested matches are also found.
                    try
                    {
                        // サブフォルダを取得する
                        string[] subFolders = Directory.GetDirectories(folderFullpath);

                        foreach (string subFolder in subFolders)
                        {
                            // キューに詰める
                            qFolder.Enqueue(subFolder);
                        }
                    }
                    catch (Exception ex)
                    {
                        // 取得できなかった場合はカウントのみ行う
                        folderCounter++;
                        // folderCounter was bumped a second time for the failed listing, so the
                        // bar advances by the same amount getSubFolderCount added for it.
                        errCount++;
                        string e = ex.Message;
                    }

                    // プログレスバーの値を進める
                    try
                    {
                        progressBarCommonDelegate mycd = mycommonDelegate2;
                        // Invoke is synchronous, so the worker waits until the bar has moved; a
                        // failure while updating is caught and the walk continues.
                        this.Invoke(mycd, new object[] { folderCounter });
                    }
                    catch (Exception ex)
                    {
                        string e = ex.Message;
                    }
                    // Resetting only after a report means two rejected folders followed by one
                    // accepted folder produce an increment of 3.
                    folderCounter = 0;
                }
            }
            // A cancelled walk leaves the flag false, so FormClosing empties the list.
            if (!bCancel)
            {
                // 探索完了
                this.bCompletedSearching = true;
            }
        }

        /// <summary>
        /// The designer starts the bar in Marquee style while the count is unknown; Continuous
        /// makes the counted progress visible.
        /// </summary>
        private void changeProgressBar()
        {
            this.buttonCancel.Enabled = false;
            this.progressBarSearching.Style = ProgressBarStyle.Continuous;
            this.buttonCancel.Enabled = true;
        }

        /// <summary>
        /// Order matters: the count must finish first because it becomes the bar's maximum, and the
        /// style switch follows it. InstallFolders is a static field, so it can be passed by ref
        /// and the form that opened this dialog sees the additions.
        /// </summary>
        private void searchMain()
        {
            int searchFolderCounter = getSubFolderCount(RootFolderSpecify.RootSearchFolder);

            if (this.InvokeRequired)
            {
                this.Invoke(new changeProgressBarDelegate(this.changeProgressBar));
            }

            // インストールフォルダ探索を開始する
            this.searchInstallEnvironment(RootFolderSpecify.RootSearchFolder,
                                            searchFolderCounter,
                                            ref SelectOldExeForm.InstallFolders);
            // BeginInvoke posts the close and returns, so the worker can end without waiting for
            // the UI thread.
            this.BeginInvoke(new formClosingDelegate(SearchingFormClose));
        }
	
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; the base class handles
			// the rest.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonCancel = new System.Windows.Forms.Button();
            this.progressBarSearching = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.labelPath = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonCancel.Location = new System.Drawing.Point(160, 114);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // progressBarSearching
            // 
            this.progressBarSearching.Location = new System.Drawing.Point(18, 82);
            this.progressBarSearching.Name = "progressBarSearching";
            this.progressBarSearching.Size = new System.Drawing.Size(360, 21);
            this.progressBarSearching.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarSearching.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(16, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(319, 26);
            this.label1.TabIndex = 2;
            this.label1.Text = "インストールフォルダを探しています。しばらくお待ちください。\r\n(※フォルダ数が多い場合、長時間かかる可能性があります。)";
            // 
            // labelPath
            // 
            this.labelPath.AutoEllipsis = true;
            this.labelPath.Location = new System.Drawing.Point(18, 58);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(360, 21);
            this.labelPath.TabIndex = 3;
            this.labelPath.Text = "C:\\";
            // 
            // Searching
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 147);
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBarSearching);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Searching";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "インストール環境調査中...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Searching_FormClosing);
            this.Load += new System.EventHandler(this.Searching_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}
