/*
 * A dialog that links a chosen executable by writing its folder to an ini file through IniFile, or
 * unlinks it by deleting that file. The text box starts from the ini entry or the default install
 * path, and OK is enabled only while Program.IsValidTestMasterExe accepts its text. Auto-detection
 * runs RootFolderSpecify, then Searching, and reads the shared static InstallFolders list. When
 * more than one folder is found, SelectInstallFolder is shown before the path is filled in. Browse
 * fills the box from a file dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using Dorlania.CYTETEC.Searcher.Properties;

namespace Dorlania.CYTETEC.TestMasterSearcher
{
	/// <summary>
	/// SelectOldExeForm の概要の説明です。
	/// </summary>
	public class SelectOldExeForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonReferenceFile;
		private System.Windows.Forms.TextBox textBoxTestMasterExePath;
		private System.Windows.Forms.Label label_Head;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonAutoGetExePath;
		private System.Windows.Forms.Label label_Second;
		private System.Windows.Forms.PictureBox pictureBoxEng;
		private System.Windows.Forms.PictureBox pictureBoxJpn;
        private Button buttonDelinkTestMaster;
        /// <summary>
        /// Shared static list filled by the Searching worker; it is emptied here before each auto
        /// search and by Searching when a search ends incomplete. After SelectInstallFolder closes,
        /// a count of one means a folder was chosen.
        /// </summary>
        public static List<string> InstallFolders;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer's component container only on an explicit dispose.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectOldExeForm));
            this.buttonReferenceFile = new System.Windows.Forms.Button();
            this.textBoxTestMasterExePath = new System.Windows.Forms.TextBox();
            this.label_Head = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAutoGetExePath = new System.Windows.Forms.Button();
            this.label_Second = new System.Windows.Forms.Label();
            this.pictureBoxEng = new System.Windows.Forms.PictureBox();
            this.pictureBoxJpn = new System.Windows.Forms.PictureBox();
            this.buttonDelinkTestMaster = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxJpn)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonReferenceFile
            // 
            this.buttonReferenceFile.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonReferenceFile.Location = new System.Drawing.Point(526, 75);
            this.buttonReferenceFile.Name = "buttonReferenceFile";
            this.buttonReferenceFile.Size = new System.Drawing.Size(87, 25);
            this.buttonReferenceFile.TabIndex = 0;
            this.buttonReferenceFile.Text = "参 照";
            this.buttonReferenceFile.UseVisualStyleBackColor = true;
            this.buttonReferenceFile.Click += new System.EventHandler(this.buttonReferenceFile_Click);
            // 
            // textBoxTestMasterExePath
            // 
            this.textBoxTestMasterExePath.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxTestMasterExePath.Location = new System.Drawing.Point(37, 78);
            this.textBoxTestMasterExePath.Name = "textBoxTestMasterExePath";
            this.textBoxTestMasterExePath.Size = new System.Drawing.Size(481, 20);
            this.textBoxTestMasterExePath.TabIndex = 1;
            this.textBoxTestMasterExePath.TextChanged += new System.EventHandler(this.textBoxTestMasterExePath_TextChanged);
            // 
            // label_Head
            // 
            this.label_Head.AutoSize = true;
            this.label_Head.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_Head.Location = new System.Drawing.Point(17, 20);
            this.label_Head.Name = "label_Head";
            this.label_Head.Size = new System.Drawing.Size(349, 13);
            this.label_Head.TabIndex = 2;
            this.label_Head.Text = "北星テストマスターの実行ファイルを指定して、OKボタンを押してください。";
            // 
            // buttonOK
            // 
            this.buttonOK.Enabled = false;
            this.buttonOK.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonOK.Location = new System.Drawing.Point(432, 132);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(87, 25);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonCancel.Location = new System.Drawing.Point(527, 132);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAutoGetExePath
            // 
            this.buttonAutoGetExePath.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonAutoGetExePath.Location = new System.Drawing.Point(14, 132);
            this.buttonAutoGetExePath.Name = "buttonAutoGetExePath";
            this.buttonAutoGetExePath.Size = new System.Drawing.Size(87, 25);
            this.buttonAutoGetExePath.TabIndex = 5;
            this.buttonAutoGetExePath.Text = "自動取得";
            this.buttonAutoGetExePath.UseVisualStyleBackColor = true;
            this.buttonAutoGetExePath.Click += new System.EventHandler(this.buttonAutoGetExePath_Click);
            // 
            // label_Second
            // 
            this.label_Second.AutoSize = true;
            this.label_Second.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_Second.Location = new System.Drawing.Point(17, 47);
            this.label_Second.Name = "label_Second";
            this.label_Second.Size = new System.Drawing.Size(292, 13);
            this.label_Second.TabIndex = 6;
            this.label_Second.Text = "パスが不明な場合は、自動取得ボタンを押してください。";
            // 
            // pictureBoxEng
            // 
            this.pictureBoxEng.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxEng.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxEng.ErrorImage = null;
            this.pictureBoxEng.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxEng.Image")));
            this.pictureBoxEng.InitialImage = null;
            this.pictureBoxEng.Location = new System.Drawing.Point(18, 80);
            this.pictureBoxEng.Name = "pictureBoxEng";
            this.pictureBoxEng.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxEng.TabIndex = 7;
            this.pictureBoxEng.TabStop = false;
            this.pictureBoxEng.Visible = false;
            // 
            // pictureBoxJpn
            // 
            this.pictureBoxJpn.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxJpn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxJpn.ErrorImage = null;
            this.pictureBoxJpn.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxJpn.Image")));
            this.pictureBoxJpn.InitialImage = null;
            this.pictureBoxJpn.Location = new System.Drawing.Point(18, 80);
            this.pictureBoxJpn.Name = "pictureBoxJpn";
            this.pictureBoxJpn.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxJpn.TabIndex = 8;
            this.pictureBoxJpn.TabStop = false;
            this.pictureBoxJpn.Visible = false;
            // 
            // buttonDelinkTestMaster
            // 
            this.buttonDelinkTestMaster.Enabled = false;
            this.buttonDelinkTestMaster.Location = new System.Drawing.Point(108, 132);
            this.buttonDelinkTestMaster.Name = "buttonDelinkTestMaster";
            this.buttonDelinkTestMaster.Size = new System.Drawing.Size(87, 25);
            this.buttonDelinkTestMaster.TabIndex = 9;
            this.buttonDelinkTestMaster.Text = "連携解除";
            this.buttonDelinkTestMaster.UseVisualStyleBackColor = true;
            this.buttonDelinkTestMaster.Click += new System.EventHandler(this.buttonDelinkTestMaster_Click);
            // 
            // SelectOldExeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(621, 160);
            this.ControlBox = false;
            this.Controls.Add(this.buttonDelinkTestMaster);
            this.Controls.Add(this.pictureBoxEng);
            this.Controls.Add(this.label_Second);
            this.Controls.Add(this.buttonAutoGetExePath);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label_Head);
            this.Controls.Add(this.textBoxTestMasterExePath);
            this.Controls.Add(this.buttonReferenceFile);
            this.Controls.Add(this.pictureBoxJpn);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectOldExeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "北星テストマスターとの連携";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxJpn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        /// <summary>
        /// InitializeComponent must run first. Setting the text box's Text then raises TextChanged,
        /// which sets OK's enabled state from the initial path even though the designer disables
        /// it.
        /// </summary>
        public SelectOldExeForm()
        {
            // Windows フォーム デザイナ サポートに必要です。
            this.InitializeComponent();
            textBoxTestMasterExePath.Text = getInitialTextForInstallTextBox();
            this.Text = Program.GetTestMasterName() + "との連携";
            // For a subject index that is neither English nor Japanese, getLabelText returns an
            // empty string and no icon is shown.
            label_Head.Text = this.getLabelText(Program.SubjectIndex);
            if (Program.SubjectIndex == Program.SubjectEng)
            {
                this.pictureBoxEng.Visible = true;
            }
            else if (Program.SubjectIndex == Program.SubjectJpn)
            {
                this.pictureBoxJpn.Visible = true;
            }
            // Created only once per process, so results persist across instances of this form.
            if (SelectOldExeForm.InstallFolders == null)
            {
                SelectOldExeForm.InstallFolders = new List<string>();
            }
            // Unlinking is offered only while the ini file exists when the form opens.
            this.buttonDelinkTestMaster.Enabled = File.Exists(Program.OldIniPath);
        }

        /// <summary>
        /// The dialog opens in the folder of the ini or default path; with neither available, it
        /// opens at the root of the current directory.
        /// </summary>
        private void buttonReferenceFile_Click(object sender, System.EventArgs e)
        {
            string setFullPath = this.getInitialTextForInstallTextBox();

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title =
                string.Format("{0}の実行ファイル({1})を選択してください。",
                    Program.GetTestMasterName(), Program.SearchExe);
            openFileDialog1.Filter = "exeファイル(*.exe)|*.exe";
            openFileDialog1.FileName = Program.SearchExe;
            openFileDialog1.RestoreDirectory = true;

            if (string.IsNullOrEmpty(setFullPath))
            {
                // For example, a current directory of "D:\work" gives "D:\".
                openFileDialog1.InitialDirectory = Path.GetPathRoot(Environment.CurrentDirectory);
            }
            else
            {
                openFileDialog1.InitialDirectory = Path.GetDirectoryName(setFullPath);
            }
            // The dialog result is not checked; the text box changes only when FileName names an
            // existing file.
            openFileDialog1.ShowDialog();

            if (File.Exists(openFileDialog1.FileName))
            {
                this.textBoxTestMasterExePath.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// GetFullPath resolves relative text against the current directory. Any exception from
        /// validation or writing falls through as a failure, and the form closes only on success.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            bool isSuccess = false;
            uint ret = 0;
            string exefullpath;
            try
            {
                // tofullpath
                exefullpath = string.Format("{0}", Path.GetFullPath(this.textBoxTestMasterExePath.Text));
                // check file : if not error, is valid
                if (Program.IsValidTestMasterExe(exefullpath))
                {
                    // write .ini file
                    ret = IniFile.WriteInfoForOldInstallIni(Path.GetDirectoryName(exefullpath),
                                                            Program.SubjectIndex,
                                                            Program.OldIniPath);
                    // The form treats a nonzero return from WriteInfoForOldInstallIni as a
                    // successful write.
                    if (ret != 0)
                    {
                        isSuccess = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string e1 = ex.Message;
            }
            if (isSuccess)
            {
                MessageBox.Show("連携情報を取得しました。", "処理結果", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
            }
            else
            {
                MessageBox.Show("連携情報の取得に失敗しました。", "処理結果", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The flow runs RootFolderSpecify first, then Searching, then SelectInstallFolder if
        /// needed. Each dialog is modal, so each step reads state the previous one left behind.
        /// </summary>
        private void buttonAutoGetExePath_Click(object sender, System.EventArgs e)
        {
            // またインストールチェックを行うのでクリアしておく
            InstallFolders.Clear();

            // 探索対象フォルダを選択
            RootFolderSpecify rootSpecifyForm = new RootFolderSpecify();
            // bSearchStart, read after this dialog closes, decides whether a search runs at all.
            rootSpecifyForm.ShowDialog();

            if (rootSpecifyForm.bSearchStart)
            {
                // 探索開始
                Searching searchingForm = new Searching();
                searchingForm.ShowDialog();

                // 探索をキャンセルした場合、処理を終了する
                if (!searchingForm.bCancel)
                {
                    // Only a list of two or more entries triggers the chooser; the count is read
                    // again afterwards.
                    if (InstallFolders.Count > 1)
                    {
                        // 複数選択の場合、どちらを対象とするか選択
                        SelectInstallFolder selectFolderForm = new SelectInstallFolder();
                        selectFolderForm.ShowDialog();
                    }
                    // Counts: exactly one fills in the executable path under that folder, zero
                    // reports nothing found, and two or more left after the chooser report that
                    // none was selected.
                    if (InstallFolders.Count == 1)
                    {
                        // 1件の場合、現在のテキストボックスを置き換える
                        textBoxTestMasterExePath.Text = Path.Combine(InstallFolders[0], Program.SearchExe);
                    }
                    else if (InstallFolders.Count == 0)
                    {
                        MessageBox.Show("インストール環境が見つかりませんでした。", "探索結果");
                    }
                    else
                    {
                        MessageBox.Show("インストール環境が選択されませんでした。", "探索結果");
                    }
                }
            }
        }
        /// <summary>
        /// The file's existence is rechecked at click time, so a missing file does nothing.
        /// DeleteOldInstallIni returns an error message, where an empty result means success, and
        /// the form closes only then.
        /// </summary>
        private void buttonDelinkTestMaster_Click(object sender, System.EventArgs e)
        {
            string message = "";
            string iniFullPath = Program.OldIniPath;
            if (File.Exists(iniFullPath))
            {
                DialogResult result = MessageBox.Show("連携を解除します。よろしいですか。",
                                                        "解除確認",
                                                         MessageBoxButtons.YesNo,
                                                         MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    message = IniFile.DeleteOldInstallIni(iniFullPath);
                    if (!string.IsNullOrEmpty(message))
                    {
                        MessageBox.Show(message,
                                        "解除失敗",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("連携を解除しました。",
                                        "解除成功",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                        this.Close();
                    }
                }
            }
        }


        /// <summary>
        /// Builds the heading from the subject's executable name; any index other than the two
        /// subjects yields an empty string.
        /// </summary>
        private string getLabelText(int subjectIndex)
        {
            string retStr = "";
            if (subjectIndex == Program.SubjectEng)
            {
                retStr = string.Format("{0}の実行ファイル({1})のパスを指定して、", 
                                    Program.GetTestMasterName(),
                                    Program.MasterEngExe)
                        + "OKボタンを押してください。";
            }
            else if (subjectIndex == Program.SubjectJpn)
            {
                retStr = string.Format("{0}の実行ファイル({1})のパスを指定して、",
                                            Program.GetTestMasterName(),
                                            Program.MasterJpnExe)
                        + "OKボタンを押してください。";
            }
            return retStr;
        }

        private void textBoxTestMasterExePath_TextChanged(object sender, System.EventArgs e)
        {
            // Runs on every keystroke, so OK tracks whether the current text is a valid
            // executable.
            this.buttonOK.Enabled = Program.IsValidTestMasterExe(textBoxTestMasterExePath.Text);
        }
        /// <summary>
        /// 入力欄に初期値を入れる
        /// </summary>
        private string getInitialTextForInstallTextBox()
        {
            // Tries the ini entry first, then the default path, and returns an empty string if
            // neither applies.
            string initText = "";
            string exeFullPath = "";
            string defaultIniFullPath = Program.OldIniPath;
            string rootFolder = Path.GetDirectoryName(Program.DefaultExePath); // defaultのフルパス→rootが返る
            try
            {
                // まず.iniファイルから取得する
                string fullFolderPath = "";
                // A non-empty folder from the ini is combined with Program.SearchExe, and any
                // exception reading it falls back to the default check.
                fullFolderPath = IniFile.GetPathForOldInstallIni(defaultIniFullPath, Program.SubjectIndex);
                if (!string.IsNullOrEmpty(fullFolderPath))
                {
                    exeFullPath = Path.Combine(fullFolderPath, Program.SearchExe);
                }
            }
            catch (Exception ex)
            {
                string e = ex.Message;
            }
            // The default path is used only when its folder passes IsTestMasterRootFolder.
            if (string.IsNullOrEmpty(exeFullPath))
            {
                // iniから取れなかった場合は従来のパスだと仮定する
                // default再度チェック
                if (Program.IsTestMasterRootFolder(rootFolder))
                {
                    exeFullPath = Program.DefaultExePath;
                }
            }
            initText = exeFullPath;
            return initText;
        }

    }
}
