/*
 * Dialog that asks for the folder where the install-folder search begins. The static
 * RootSearchFolder outlives each dialog, so the next one opens at the last accepted folder, and
 * the caller reads bSearchStart after the form closes to learn whether to search. A folder is
 * accepted only if isValidFolderForSearching passes, which combines an existence check with
 * Searching.isValidInstallFolder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Dorlania.CYTETEC.TestMasterSearcher
{
	/// <summary>
	/// インストールフォルダを探索するフォルダを指定する画面です。
	/// </summary>
	public class RootFolderSpecify : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label_Head;
		private System.Windows.Forms.TextBox textBoxRootFolder;
		private System.Windows.Forms.Button buttonReferenceFolder;
		private System.Windows.Forms.Button buttonSearchStart;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// 探索開始ボタンで閉じた場合はtrue
		/// </summary>
		public bool bSearchStart;

		/// <summary>
		/// 探索を開始するフォルダ
		/// </summary>
		public static string RootSearchFolder;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            this.label_Head = new System.Windows.Forms.Label();
            this.textBoxRootFolder = new System.Windows.Forms.TextBox();
            this.buttonReferenceFolder = new System.Windows.Forms.Button();
            this.buttonSearchStart = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Head
            // 
            this.label_Head.AutoSize = true;
            this.label_Head.Location = new System.Drawing.Point(17, 20);
            this.label_Head.Name = "label_Head";
            this.label_Head.Size = new System.Drawing.Size(300, 13);
            this.label_Head.TabIndex = 0;
            this.label_Head.Text = "インストールフォルダを探すフォルダを指定して、探索開始ボタンを押してください。";
            // 
            // textBoxRootFolder
            // 
            this.textBoxRootFolder.Location = new System.Drawing.Point(20, 50);
            this.textBoxRootFolder.Name = "textBoxRootFolder";
            this.textBoxRootFolder.Size = new System.Drawing.Size(405, 20);
            this.textBoxRootFolder.TabIndex = 1;
            // 
            // buttonReferenceFolder
            // 
            this.buttonReferenceFolder.Location = new System.Drawing.Point(431, 47);
            this.buttonReferenceFolder.Name = "buttonReferenceFolder";
            this.buttonReferenceFolder.Size = new System.Drawing.Size(87, 25);
            this.buttonReferenceFolder.TabIndex = 2;
            this.buttonReferenceFolder.Text = "参 照";
            this.buttonReferenceFolder.UseVisualStyleBackColor = true;
            this.buttonReferenceFolder.Click += new System.EventHandler(this.buttonReferenceFolder_Click);
            // 
            // buttonSearchStart
            // 
            this.buttonSearchStart.Location = new System.Drawing.Point(337, 90);
            this.buttonSearchStart.Name = "buttonSearchStart";
            this.buttonSearchStart.Size = new System.Drawing.Size(87, 25);
            this.buttonSearchStart.TabIndex = 3;
            this.buttonSearchStart.Text = "探索開始";
            this.buttonSearchStart.UseVisualStyleBackColor = true;
            this.buttonSearchStart.Click += new System.EventHandler(this.buttonSearchStart_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(431, 90);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // RootFolderSpecify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 127);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSearchStart);
            this.Controls.Add(this.buttonReferenceFolder);
            this.Controls.Add(this.textBoxRootFolder);
            this.Controls.Add(this.label_Head);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RootFolderSpecify";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "探索フォルダの指定";
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        /// <summary>
        /// 前回指定したフォルダ、なければカレントディレクトリのドライブを初期値とします。
        /// </summary>
        public RootFolderSpecify()
        {
            // Windows フォーム デザイナ サポートに必要です。
            this.InitializeComponent();
            this.bSearchStart = false;
            if (string.IsNullOrEmpty(RootSearchFolder))
            {
                // With no earlier choice the default is the drive root of the current directory,
                // e.g. C:\work\app gives C:\.
                textBoxRootFolder.Text = Path.GetPathRoot(Environment.CurrentDirectory);
            }
            else
            {
                textBoxRootFolder.Text = RootSearchFolder;
            }
        }

        private void buttonReferenceFolder_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog1.Description = "インストールフォルダを探すフォルダを選択してください。";
            // Only an existing folder is preselected; otherwise the browser opens at its own
            // default.
            if (Directory.Exists(textBoxRootFolder.Text))
            {
                folderBrowserDialog1.SelectedPath = textBoxRootFolder.Text;
            }
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxRootFolder.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void buttonSearchStart_Click(object sender, System.EventArgs e)
        {
            string folder = textBoxRootFolder.Text;
            // A rejected folder keeps the dialog open with the text intact so the user can correct
            // it.
            if (!isValidFolderForSearching(folder))
            {
                MessageBox.Show("指定されたフォルダは探索できません。", "探索フォルダ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Stored only after validation, so a rejected entry never becomes the next dialog's
            // default.
            RootSearchFolder = folder;
            this.bSearchStart = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // bSearchStart stays false, which is how the caller tells cancel from start; closing
            // from the title bar gives the same result.
            this.Close();
        }

        /// <summary>
        /// 探索対象のフォルダかどうか
        /// 存在しないフォルダ、隠しかつシステム属性のフォルダ、Windowsフォルダは対象外
        /// </summary>
        /// <param name="folder">フォルダ</param>
        /// <returns>探索対象ならtrue</returns>
        public static bool isValidFolderForSearching(string folder)
        {
            // The && short-circuits, so Searching.isValidInstallFolder only sees folders that
            // exist.
            return Directory.Exists(folder) && Searching.isValidInstallFolder(folder);
        }
	}
}
