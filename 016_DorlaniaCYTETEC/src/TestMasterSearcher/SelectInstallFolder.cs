/*
 * Dialog that lets the user pick one folder from the shared static list
 * SelectOldExeForm.InstallFolders. The constructor copies that list into the list box and
 * preselects the first entry; OK reduces the shared list to the chosen folder, and Cancel leaves
 * it unchanged. The list must be filled before the form is constructed, since later changes to it
 * are not shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dorlania.CYTETEC.TestMasterSearcher
{
	/// <summary>
	/// 探索で複数のインストールフォルダが見つかったとき、連携するフォルダを選ぶ画面です。
	/// OKで閉じるとSelectOldExeForm.InstallFoldersには選んだフォルダだけが残ります。
	/// </summary>
	public class SelectInstallFolder : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label_Head;
		private System.Windows.Forms.ListBox listBoxInstallFolders;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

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
            this.listBoxInstallFolders = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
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
            this.label_Head.Text = "インストール環境が複数見つかりました。連携するフォルダを選択してください。";
            // 
            // listBoxInstallFolders
            // 
            this.listBoxInstallFolders.HorizontalScrollbar = true;
            this.listBoxInstallFolders.Location = new System.Drawing.Point(20, 45);
            this.listBoxInstallFolders.Name = "listBoxInstallFolders";
            this.listBoxInstallFolders.Size = new System.Drawing.Size(498, 108);
            this.listBoxInstallFolders.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(337, 165);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(87, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(431, 165);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // SelectInstallFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 202);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listBoxInstallFolders);
            this.Controls.Add(this.label_Head);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectInstallFolder";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "インストールフォルダの選択";
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        public SelectInstallFolder()
        {
            // Windows フォーム デザイナ サポートに必要です。
            this.InitializeComponent();
            foreach (string folder in SelectOldExeForm.InstallFolders)
            {
                listBoxInstallFolders.Items.Add(folder);
            }
            // An empty list leaves nothing selected, and OK then behaves just like Cancel.
            if (listBoxInstallFolders.Items.Count > 0)
            {
                listBoxInstallFolders.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 選んだフォルダだけを残して閉じます。
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // SelectedItem is null only when nothing is selected, and the shared list is then kept
            // whole.
            string folder = (string)listBoxInstallFolders.SelectedItem;
            if (folder != null)
            {
                // Clear then Add: this change to the shared list is the dialog's only result.
                SelectOldExeForm.InstallFolders.Clear();
                SelectOldExeForm.InstallFolders.Add(folder);
            }
            this.Close();
        }

        /// <summary>
        /// 一覧はそのまま残るので、呼び出し元は未選択として扱います。
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
	}
}
