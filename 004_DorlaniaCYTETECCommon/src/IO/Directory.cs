/*
 * Creates a fresh randomly named subdirectory and copies directory trees recursively.
 * CreateRandomNameDirecory reports each failure as null instead of throwing, while DirectoryCopy
 * lets IO exceptions propagate to the caller.
 */
using System.IO;

namespace Dorlania.CYTETEC.Common.IO
{
	public static class Directory
	{
		#region ランダム名のディレクトリを作成する
		/// <summary>
		/// ランダム名のディレクトリを作成する
		/// </summary>
		/// <param name="targetDirectory">ディレクトリを作成したいパス</param>
		/// <returns>作成成功した場合は作成したディレクトリ名を格納したディレクトリ情報　作成失敗した場合はnull</returns>
		public static DirectoryInfo CreateRandomNameDirecory(string targetDirectory)
		{
			// GetRandomFileName returns an 8.3-style random name, dot included, so the created
			// directory name carries an extension-like suffix.
			string random = System.IO.Path.GetRandomFileName();
			string path = System.IO.Path.Combine(targetDirectory, random);
			DirectoryInfo di;
			try
			{
				di = new DirectoryInfo(path);
			}
			catch
			{
				return null;
			}
			// 生成したランダム名がすでに存在していた場合は１度だけ再試行する
			if (di.Exists)
			{
				random = System.IO.Path.GetRandomFileName();
				path = System.IO.Path.Combine(targetDirectory, random);
				try
				{
					di = new DirectoryInfo(path);
				}
				catch
				{
					return null;
				}
				if (di.Exists)
				{
					return null;
				}
			}
			try
			{
				di.Create();
			}
			catch
			{
				return null;
			}
			return di;
		}
		#endregion

		public static void DirectoryCopy(string src_path, string dst_path)
		{
			// コピー先のディレクトリがなければ作成する
			DirectoryInfo src_di = new DirectoryInfo(src_path);
			DirectoryInfo dst_di = new DirectoryInfo(dst_path);

			// Attributes are copied only onto a newly created destination; an existing destination
			// keeps its own attributes.
			if (dst_di.Exists == false)
			{
				dst_di.Create();
				dst_di.Attributes = src_di.Attributes;
			}

			// ファイルをコピー
			foreach (FileInfo fi in src_di.GetFiles())
			{
				// Overwrite is true, so same-named files are replaced; files present only in the
				// destination are left in place.
				fi.CopyTo(dst_di.FullName + @"\" + fi.Name, true);
			}

			// ディレクトリをコピー（再帰を使用）
			foreach (DirectoryInfo di in src_di.GetDirectories())
			{
				DirectoryCopy(di.FullName, dst_di.FullName + @"\" + di.Name);
			}
		}
	}
}
