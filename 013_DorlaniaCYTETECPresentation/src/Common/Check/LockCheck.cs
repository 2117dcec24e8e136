/*
 * Guards against a second instance by holding a lock.dat file in a chosen directory.
 * CreateLockFile writes this machine's name into the file, then keeps the file open in the static
 * lockStream with only reading shared, so another process cannot open it for writing while the
 * lock is held. lockPCName keeps the name read from a file that already existed. CheckLock reports
 * whether lockStream is still usable, and CloseLoackFile closes and deletes the file; calling
 * CreateLockFile again releases any lock already held.
 */
using System;
using System.Text;
using System.IO;

using Dorlania.CYTETEC.Common.IO;

namespace Dorlania.CYTETEC.Presentation.Common.Check
{
	/// <summary>
	/// プリントDBの二重起動を防止するための排他処理(カレントパス)
	/// </summary>
	public static class LockCheck
	{

		/// <summary>
		/// Null when no lock is held; CreateLockFile sets it, and CloseLoackFile or a failed create
		/// clears it.
		/// </summary>
		static FileStream lockStream = null;
		public static string lockPCName = "";

		/// <summary>
		/// 排他用ファイルのロックファイルの作成
		/// 成功:true
		/// 失敗:false
		/// </summary>
		/// <returns></returns>
		public static bool? CreateLockFile(string lockDirectoryPath, bool createDirectory = false)
		{
			//既に起動している場合は一時的に排他ロックを外してからプリントDBを起動
			if (lockStream != null)
			{
				try
				{
					CloseLoackFile();
				}
				catch
				{
					return false;
				}
			}

			//-----ロックファイルのディレクトリパスが正しいかをチェック------
			DirectoryInfo di = new DirectoryInfo(lockDirectoryPath);

			if (di.Exists == false)
			{
				if(createDirectory == true)
				{
					try
					{
						di.Create();
					}
					catch
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			string path = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, lockDirectoryPath, "lock.dat");

			if (string.IsNullOrEmpty(path))
			{
				return false;
			}


			//----------　ロックファイルの結果による処理　------------

			bool isExists = File.Exists(path);

			try
			{
				if (isExists == true)
				{
					//排他ファイルがあった場合⇒PC名(文字列)が入っている
					try
					{
						FileInfo fileInfo = new FileInfo(path);

						using (StreamReader sr = fileInfo.OpenText())
						{
							// The name is written without a line break, so the first line is the
							// whole stored name; an empty file gives null here, which then fails
							// the name comparison below.
							lockPCName = sr.ReadLine();
						}

						//ファイル属性が読み取り専用になっている場合は通常状態に変更する
						FileAttributes fAttributes = fileInfo.Attributes;
						if ((fAttributes & FileAttributes.ReadOnly) ==
								   FileAttributes.ReadOnly)
						{
							// Without this, the FileMode.Create open below would throw on a
							// read-only file and the method would return false.
							fileInfo.Attributes = FileAttributes.Normal;
						}
					}
					catch
					{
						lockPCName = "";
					}
				}

				//-----ロックファイル作成・排他ファイルにPC名を書き込む-----

				string nowPCName = Environment.MachineName;

				// If another process still holds the lock, this open throws and the outer catch
				// returns false.
				using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					//PC名を書き込み
					byte[] setByte;
					UTF8Encoding utf8 = new UTF8Encoding();
					setByte = utf8.GetBytes(nowPCName);
					fs.Write(setByte, 0, utf8.GetByteCount(nowPCName));
				}


				//------------２重ロック------------

				//FileShareのLockまたはReadより排他ロック

				lockStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);

				if (isExists == false)
				{
					//新規にロックファイルを作成した場合はロックファイルのPC名を設定
					lockPCName = nowPCName;
				}


				// Result: true when the lock is taken and the file was new or named this machine;
				// null when an existing file named another machine or could not be read
				// (lockPCName ""), with the lock still held; false on any failure.
				if (isExists == true)
				{
					//既存ロックファイルを開いた場合
					if (lockPCName != nowPCName)
					{
						//異なるPC名の場合
						return null;	//他PCで使用中
					}
				}
			}
			catch
			{
				if (lockStream != null)
				{
					lockStream.Close();
					lockStream = null;
				}
				return false;
			}

			return true;

		}



		/// <summary>
		/// 排他ロックの判定(プリントDB起動時に実行)
		/// </summary>
		/// <returns></returns>
		public static bool CheckLock()
		{
			bool isUpdate = true;

			if (lockStream != null)
			{
				try
				{
					// Reading Length throws once the stream has been closed, which turns the
					// result to false.
					long length = lockStream.Length;
				}
				catch
				{
					isUpdate = false;
				}
			}
			else
			{
				isUpdate = false;
			}

			return isUpdate;
		}

		/// <summary>
		/// 排他ファイルのロック解除(アップデータ起動時に実行)
		/// </summary>
		public static void CloseLoackFile()
		{
			if (lockStream != null)
			{
				FileInfo fi = new FileInfo(lockStream.Name);

				try
				{
					lockStream.Close();
					lockStream = null;

					if (fi.Exists)
					{
						// The delete runs only after the close succeeds; any error is swallowed,
						// so the file can be left behind.
						fi.Delete();	//コード2270039 原因不明のためファイル削除しない現象対応
					}
				}
				catch
				{

				}
			}
		}
	}
}
