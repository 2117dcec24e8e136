/*
 * Static helpers that clear read-only flags, delete, copy and locate files and folders, most of
 * them walking a folder tree recursively and swallowing IO errors. The delete methods work
 * depth-first: they remove the files in a folder, recurse into each subfolder, then remove that
 * subfolder once it is empty. A false result travels back up the recursion and stops the remaining
 * siblings from being visited. Unless errors are hidden, a failed delete shows a warning box where
 * the user either continues or cancels, and cancel returns false. The copy methods clear
 * destination files, overwrite them from the source, then recurse into subfolders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Forms;

using Dorlania.CYTETEC.Presentation.Common.Check;
using Dorlania.CYTETEC.Presentation.Classes;


namespace Dorlania.CYTETEC.Presentation.Common.IO
{
	/// <summary>
	/// ディレクトリに対する処理クラス
	/// </summary>
	public static class Directory
	{

		/// <summary>
		/// 削除エラー時のメッセージ
		/// </summary>
		private static readonly string deleteErrorMessage = "一時ファイルの削除に失敗しました。ファイルが使用中の可能性があります。\n"
			+ "このメッセージが繰り返し表示される場合は、\n"
			+ "パソコンを一旦再起動してから再度プレゼンテーションを起動してください。";

		/// <summary>
		/// ディレクトリの属性を解除する
		/// </summary>
		/// <param name="targetDirectoryInfo">ディレクトリ情報</param>
		public static void RemoveAttribute(DirectoryInfo targetDirectoryInfo)
		{
			// Only the read-only bit is tested, but assigning Normal replaces every attribute, so
			// Hidden or System flags on the same folder are cleared as well.
			if ((targetDirectoryInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
				targetDirectoryInfo.Attributes = FileAttributes.Normal;
			}
			// A failure while listing or changing attributes ends this level silently; files
			// already changed stay changed and the remaining subfolders are skipped.
			try {
				FileInfo[] fileInfos = targetDirectoryInfo.GetFiles();
				foreach (var fileInfo in fileInfos) {
					if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
						fileInfo.Attributes = FileAttributes.Normal;
					}
				}
				DirectoryInfo[] directoryInfos = targetDirectoryInfo.GetDirectories();
				foreach (var directoryInfo in directoryInfos) {
					RemoveAttribute(directoryInfo);
				}
			}
			catch {
			}
		}


		/// <summary>
		/// 所定の拡張子のファイルを削除する
		/// </summary>
		/// <param name="targetDirectory">対象ディレクトリパス</param>
		/// <param name="extensions">所定の拡張子(.付きで指定)</param>
		public static void DeleteFile(string targetDirectory, params string[] extensions)
		{
			// A null, empty or missing path makes the method return without doing anything.
			if (string.IsNullOrEmpty(targetDirectory) || !System.IO.Directory.Exists(targetDirectory)) {
				return;
			}

			try {
				string[] targetFiles = System.IO.Directory.GetFiles(targetDirectory);
				// Files whose extension matches an entry in extensions are kept, and every other
				// file in this folder (not its subfolders) is deleted. The match ignores case and
				// includes the dot, because Path.GetExtension returns ".xml" for "a.xml". Example:
				// with ".xml", "a.XML" is kept and "b.txt" is deleted; with no extensions given,
				// every file is deleted.
				bool delFlag = true;
				foreach (string f in targetFiles) {
					delFlag = true;
					foreach (string e in extensions) {
						if (string.Compare(Path.GetExtension(f), e, true) == 0) {
							delFlag = false;
							break;
						}
					}

					if (delFlag) {
						// A file that cannot be deleted is skipped so the rest are still tried.
						try {
							System.IO.File.Delete(f);
						}
						catch {
						}
					}
				}
			}
			catch {
			}
		}


		/// <summary>
		/// 非表示の機能付きのファイル削除処理を行う
		/// </summary>
		/// <param name="targetDirectoryInfo">対象ディレクトリ</param>
		/// <returns>処理結果</returns>
		public static bool DeleteFiles(DirectoryInfo targetDirectoryInfo, bool errorHidden, params string[] designatedFiles)
		{
			// A missing folder counts as success, so callers treat a folder that is already gone
			// as done.
			if (!targetDirectoryInfo.Exists) {
				return true;
			}

			bool ret = true;

			if ((targetDirectoryInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
				targetDirectoryInfo.Attributes = FileAttributes.Normal;
			}

			// 指定フォルダのファイルを削除する
			bool delFlag = true;
			FileInfo[] files = null;
			try {
				// If the files cannot be listed, false is returned before any subfolder is
				// touched.
				files = targetDirectoryInfo.GetFiles();
			}
			catch {
				return false;
			}
			foreach (FileInfo fileInfo in files) {
				delFlag = true;
				// 削除対象ファイルではない時は、何もしない
				foreach (string designatedFile in designatedFiles) {
					if (designatedFile == fileInfo.Name) {
						delFlag = false;
						break;
					}
				}
				try {
					if (delFlag) {
						if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
							fileInfo.Attributes = FileAttributes.Normal;
						}
						fileInfo.Delete();
					}
				}
				catch (Exception e) {
					// With errorHidden set, the failure is skipped silently; otherwise OK
					// continues with the next file and Cancel returns false at once.
					if (!errorHidden) {
						if (MessageBoxEx.Show(null,
												deleteErrorMessage + "\n\n【エラーの詳細】\n" + e.Message,
												MessageBoxButton.OKCancel,
												MessageBoxImage.Warning,
												MessageBoxResult.OK,
												"削除を無視して操作を続行", "", "", "操作をキャンセル", "") == System.Windows.MessageBoxResult.Cancel) {
							return false;
						}
					}
				}
			}

			// 指定フォルダ配下のフォルダのファイルを削除する
			DirectoryInfo[] dirs = null;
			try {
				dirs = targetDirectoryInfo.GetDirectories();
			}
			catch {
				return false;
			}
			foreach (DirectoryInfo dirInfo in dirs) {
				// The same errorHidden and designatedFiles are passed down. A false from any
				// subtree becomes this call's result and leaves the remaining siblings unvisited.
				ret = DeleteFiles(dirInfo, errorHidden, designatedFiles);
				if (!ret) {
					break;
				}

				try {
					// The subfolder is removed only if it ended up empty, so a subfolder still
					// holding a kept file survives, and so do all of its parents.
					FileSystemInfo[] fileSystemInfos = dirInfo.GetFileSystemInfos();
					if (fileSystemInfos.Length == 0) {
						// 空のディレクトリだったら削除する
						dirInfo.Delete();
					}
				}
				catch (Exception e) {
					if (!errorHidden) {
						if (MessageBoxEx.Show(null,
												deleteErrorMessage + "\n\n【エラーの詳細】\n" + e.Message,
												MessageBoxButton.OKCancel,
												MessageBoxImage.Warning,
												MessageBoxResult.OK,
												"削除を無視して操作を続行", "", "", "操作をキャンセル", "") == System.Windows.MessageBoxResult.Cancel) {
							return false;
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// 指定対象のディレクトリ以外を削除する
		/// </summary>
		/// <param name="targetDirectoryInfo">対象フォルダ</param>
		/// <param name="designatedDirectory">指定対象ディレクトリ</param>
		/// <returns>削除できたらtrue 削除バッファー不足があった場合はfalse</returns>
		public static bool DeleteFilesWithoutDesignatedDirectory(DirectoryInfo targetDirectoryInfo, params string[] designatedDirectory)
		{
			// Every file directly in the target is deleted with no exceptions; the name list
			// applies only to subfolders, and errors are always reported to the user.
			if (!targetDirectoryInfo.Exists) {
				return true;
			}

			bool ret = true;

			if ((targetDirectoryInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
				targetDirectoryInfo.Attributes = FileAttributes.Normal;
			}

			// 指定フォルダのファイルを削除する
			FileInfo[] files = null;
			try {
				files = targetDirectoryInfo.GetFiles();
			}
			catch {
				return false;
			}
			foreach (FileInfo fileInfo in files) {
				try {
					if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
						fileInfo.Attributes = FileAttributes.Normal;
					}
					fileInfo.Delete();
				}
				catch (Exception e) {
					if (MessageBoxEx.Show(null,
											deleteErrorMessage + "\n\n【エラーの詳細】\n" + e.Message,
											MessageBoxButton.OKCancel,
											MessageBoxImage.Warning,
											MessageBoxResult.OK,
											"削除を無視して操作を続行", "", "", "操作をキャンセル", "") == System.Windows.MessageBoxResult.Cancel) {
						return false;
					}
				}
			}

			// 指定フォルダ配下のフォルダのファイルを削除する
			DirectoryInfo[] dirs = null;
			try {
				dirs = targetDirectoryInfo.GetDirectories();
			}
			catch {
				return false;
			}
			foreach (DirectoryInfo dirInfo in dirs) {
				bool noDelDirInfo = false;
				// Names are compared case-sensitively with each subfolder's own name, and a
				// matching subfolder is skipped together with everything inside it.
				foreach (string designatedDir in designatedDirectory) {
					if (dirInfo.Name == designatedDir) {
						noDelDirInfo = true;
					}
				}

				if (!noDelDirInfo) {
					// Each non-designated subfolder is emptied through DeleteFiles with prompts
					// enabled and no kept files, then removed below if nothing is left.
					ret = DeleteFiles(dirInfo, false);
					if (!ret) {
						break;
					}

					try {
						FileSystemInfo[] fileSystemInfos = dirInfo.GetFileSystemInfos();
						if (fileSystemInfos.Length == 0) {
							// 空のディレクトリだったら削除する
							dirInfo.Delete();
						}
					}
					catch (Exception e) {
						if (MessageBoxEx.Show(null,
												deleteErrorMessage + "\n\n【エラーの詳細】\n" + e.Message,
												MessageBoxButton.OKCancel,
												MessageBoxImage.Warning,
												MessageBoxResult.OK,
												"削除を無視して操作を続行", "", "", "操作をキャンセル", "") == System.Windows.MessageBoxResult.Cancel) {
							return false;
						}
					}
				}
				else {
					// 指定ディレクトリ以下のフォルダは削除しない
					continue;
				}
			}
			return ret;
		}


		/// <summary>
		/// 指定対象のディレクトリを削除する
		/// </summary>
		/// <param name="targetDirectoryInfo">対象フォルダ</param>
		/// <returns>削除できたらtrue 削除バッファー不足があった場合はfalse</returns>
		public static bool DeleteDirectory(DirectoryInfo targetDirectoryInfo, bool errorHidden = false)
		{
			// The tree is first emptied through DeleteFiles; Delete(true) then removes the
			// remaining folders. The result is true only when the folder was missing or the final
			// delete succeeded.
			if (targetDirectoryInfo.Exists) {
				// ファイルを削除
				if (DeleteFiles(targetDirectoryInfo, errorHidden)) {
					try {
						targetDirectoryInfo.Delete(true);
						return true;
					}
					catch (Exception e) {
						if (!errorHidden && MessageBoxEx.Show(null,
												deleteErrorMessage + "\n\n【エラーの詳細】\n" + e.Message,
												MessageBoxButton.OKCancel,
												MessageBoxImage.Warning,
												MessageBoxResult.OK,
												"削除を無視して操作を続行", "", "", "操作をキャンセル", "") == System.Windows.MessageBoxResult.Cancel) {
							return false;
						}
					}
				}
			}
			else {
				return true;
			}
			// Reached when DeleteFiles returned false, or when the final delete threw and the
			// error was hidden or the user chose to continue; each of these cases reports false.
			return false;
		}


		/// <summary>
		/// 指定対象のディレクトリを削除する
		/// </summary>
		/// <param name="targetDirectoryInfo">対象フォルダ</param>
		/// <param name="deleteDirectoryNames">削除対象とするフォルダ名</param>
		/// <returns>削除できたらtrue 削除バッファー不足があった場合はfalse</returns>
		public static bool DeleteDirectories(DirectoryInfo targetDirectoryInfo, params string[] deleteDirectoryNames)
		{
			// The target itself is tested first, so a root whose name is in the list is deleted as
			// a whole.
			if (!targetDirectoryInfo.Exists) {
				return true;
			}

			bool delDirectoryFlag = false;
			foreach (string designatedDir in deleteDirectoryNames) {
				// A match ignores case and stops the descent. The DeleteFiles result and any
				// Delete failure are ignored, so a matched folder always reports true.
				if (string.Compare(targetDirectoryInfo.Name, designatedDir, true) == 0) {
					DeleteFiles(targetDirectoryInfo, false);
					if (targetDirectoryInfo.Exists) {
						try {
							targetDirectoryInfo.Delete(true);
						}
						catch { }
					}
					return true;
				}
			}

			bool ret = true;
			DirectoryInfo[] dirs = null;
			try {
				dirs = targetDirectoryInfo.GetDirectories();
			}
			catch {
				delDirectoryFlag = false;
				return delDirectoryFlag;
			}
			foreach (DirectoryInfo dirInfo in dirs) {
				// Every level is searched for matches; false arises only when subfolders cannot be
				// listed, and it stops the remaining siblings.
				ret = DeleteDirectories(dirInfo, deleteDirectoryNames);
				if (!ret) {
					break;
				}
			}
			return ret;
		}


		/// <summary>
		/// ディレクトリのコピー処理を行う(再帰的処理)
		/// </summary>
		/// <param name="fromDirectoryInfo">コピー元ディレクトリ</param>
		/// <param name="toDirectoryInfo">コピー先ディレクトリ</param>
		public static void CopyDirectory(DirectoryInfo fromDirectoryInfo, DirectoryInfo toDirectoryInfo, params string[] protectFiles)
		{
			if (!fromDirectoryInfo.Exists) {
				return;
			}

			// コピー先のディレクトリがなければ作成する
			if (!toDirectoryInfo.Exists) {
				try {
					// The new folder takes the source's attributes. If creation fails, the
					// GetFiles call below throws because the folder does not exist, and the method
					// returns without copying.
					toDirectoryInfo.Create();
					toDirectoryInfo.Attributes = fromDirectoryInfo.Attributes;
				}
				catch {
				}
			}

			bool ok = false;
			FileInfo[] fileInfos = null;
			try {
				fileInfos = toDirectoryInfo.GetFiles();
			}
			catch {
				return;
			}
			//コピー先のすべてのファイルを削除する
			foreach (FileInfo fileInfo in fileInfos) {
				try {
					// Before a file named lock.dat is deleted, LockCheck.CloseLoackFile is called,
					// but only when LockCheck.lockPCName equals this machine's name; the name test
					// is case-sensitive.
					if (fileInfo.Name == "lock.dat" && LockCheck.lockPCName == System.Environment.MachineName) {
						LockCheck.CloseLoackFile();
					}
					if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
						fileInfo.Attributes = FileAttributes.Normal;
					}
					fileInfo.Delete();
				}
				catch {
				}
			}

			FileInfo[] fileInfosForm = null;
			try {
				fileInfosForm = fromDirectoryInfo.GetFiles();
			}
			catch {
				return;
			}

			// コピー元のすべてのファイルをコピー
			foreach (FileInfo fileInfo in fileInfosForm) {
				ok = true;
				// protectFiles entries are matched against the file name ignoring case, and
				// matching source files are not copied at any depth.
				foreach (string protectFileName in protectFiles) {
					if (string.Compare(fileInfo.Name, protectFileName, true) == 0) {
						ok = false;
						break;
					}
				}

				if (ok) {
					try {
						// Copying overwrites any existing file, and a file that fails to copy is
						// skipped silently.
						fileInfo.CopyTo(Path.Combine(toDirectoryInfo.FullName, fileInfo.Name), true);
					}
					catch {
					}
				}
			}
			DirectoryInfo[] directoryInfos = null;
			try {
				directoryInfos = fromDirectoryInfo.GetDirectories();
			}
			catch {
				return;
			}

			// コピー元のサブディレクトリを再帰的に呼び出す
			foreach (DirectoryInfo subDirectoryInfo in directoryInfos) {
				// The destination child path is built from the source subfolder's name, so the
				// destination tree mirrors the source layout.
				DirectoryInfo toChildDirectoryInfo = new DirectoryInfo(Path.Combine(toDirectoryInfo.FullName, subDirectoryInfo.Name));
				CopyDirectory(subDirectoryInfo, toChildDirectoryInfo, protectFiles);
			}
		}


		/// <summary>
		/// ディレクトリのコピー処理を行う(再帰的処理)
		/// </summary>
		/// <param name="fromDirectoryInfo">コピー元ディレクトリ</param>
		/// <param name="toDirectoryInfo">コピー先ディレクトリ</param>
		public static void CopyDirectoryWithoutDesignatedDirectory(DirectoryInfo fromDirectoryInfo, DirectoryInfo toDirectoryInfo, bool fileDelete = true, params string[] noCopyDirectories)
		{
			if (!fromDirectoryInfo.Exists) {
				return;
			}

			// コピー先のディレクトリがなければ作成する
			if (!toDirectoryInfo.Exists) {
				try {
					toDirectoryInfo.Create();
					toDirectoryInfo.Attributes = fromDirectoryInfo.Attributes;
				}
				catch {
				}
			}
			// With fileDelete false, destination files are kept, but same-named files are still
			// overwritten by the copy below.
			if (fileDelete) {
				FileInfo[] existFileInfos = null;
				try {
					existFileInfos = toDirectoryInfo.GetFiles();
				}
				catch {
					return;
				}
				foreach (FileInfo fileInfo in existFileInfos) {
					try {
						if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
							fileInfo.Attributes = FileAttributes.Normal;
						}
						fileInfo.Delete();
					}
					catch {
					}
				}
			}

			FileInfo[] fileInfos = null;
			try {
				fileInfos = fromDirectoryInfo.GetFiles();
			}
			catch {
				return;
			}

			// コピー元のすべてのファイルをコピー
			foreach (FileInfo fileInfo in fileInfos) {
				try {
					fileInfo.CopyTo(Path.Combine(toDirectoryInfo.FullName, fileInfo.Name), true);
				}
				catch {
				}
			}
			DirectoryInfo[] directoryInfos = null;
			try {
				directoryInfos = fromDirectoryInfo.GetDirectories();
			}
			catch {
				return;
			}

			// コピー元のサブディレクトリを再帰的に呼び出す
			foreach (DirectoryInfo subDirectoryInfo in directoryInfos) {
				bool copy = true;
				// Names are matched case-sensitively at every depth, so a matching folder name
				// deep in the tree is also left uncopied.
				foreach (string noCopyFolder in noCopyDirectories) {
					if (subDirectoryInfo.Name == noCopyFolder) {
						copy = false;
						break;
					}
				}

				if (copy) {
					DirectoryInfo toChildDirectoryInfo = new DirectoryInfo(Path.Combine(toDirectoryInfo.FullName, subDirectoryInfo.Name));
					CopyDirectoryWithoutDesignatedDirectory(subDirectoryInfo, toChildDirectoryInfo, fileDelete, noCopyDirectories);
				}
			}
		}


		/// <summary>
		/// フォルダ選択ダイアログを開く
		/// </summary>
		/// <exception cref="Exception">このメソッド内で発生する全ての例外は全て握りつぶされる。</exception>
		/// <param name="defaultPath">ダイアログでデフォルト選択されているパス</param>
		/// <returns>選択されたパス 選択されなかった場合は不正な値</returns>
		public static string SelectDirectory(string defaultPath = null, string title = null)
		{
			// An empty string is returned when the dialog is cancelled or fails.
			string ret = "";
			using (var fbd = new FolderBrowserDialog()) {
				try {
					// A null title uses the default prompt; an empty title is used as given.
					fbd.Description = title == null ? "フォルダーを選択してください" : title;
					if (!string.IsNullOrEmpty(defaultPath)) {
						fbd.SelectedPath = defaultPath;
					}
					if (fbd.ShowDialog() == DialogResult.OK) {
						ret = fbd.SelectedPath;
					}
				}
				catch {
					// Any failure from the dialog is shown to the user and swallowed, so the
					// caller still gets an empty string.
					MessageBoxEx.Show(null, "フォルダーの選択に失敗しました。");
				}
			}
			return ret;
		}


		#region ファイルの削除
		/// <summary>
		/// ReadOnly属性でも強制的にファイルを削除する
		/// </summary>
		/// <param name="targetFileInfo">対象ファイル</param>
		public static void DeleteFilesNeglectUndeletable(FileInfo targetFileInfo)
		{
			if (!targetFileInfo.Exists) {
				return;
			}

			// Records whether the read-only bit was cleared, so the catch can set it again if the
			// delete fails.
			bool IsAttributeUpdated = false;

			//属性のチェック
			if ((targetFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
				IsAttributeUpdated = true;
				targetFileInfo.Attributes = FileAttributes.Normal;
			}

			//ファイルの削除
			try {
				targetFileInfo.Delete();
			}
			//消せない場合は属性を元に戻す 
			catch {
				// Only ReadOnly is set back, so any other attributes the file had before the
				// Normal assignment are not restored.
				if (IsAttributeUpdated) {
					//属性を元に戻す
					targetFileInfo.Attributes = FileAttributes.ReadOnly;
				}
			}
		}


		/// <summary>
		/// ReadOnly属性でも強制的にフォルダを削除する
		/// </summary>
		public static void DeleteDirectoryNeglectUndeletable(DirectoryInfo targetDirectoryInfo)
		{
			try {
				if (targetDirectoryInfo.Exists) {
					// Files are removed through DeleteFilesNeglectUndeletable, which swallows its
					// own failures, and subfolders are removed recursively. The final
					// non-recursive Delete then throws if anything is left, and that failure is
					// swallowed. The folder's own read-only flag is not cleared here.
					foreach (FileInfo file in targetDirectoryInfo.GetFiles()) {
						DeleteFilesNeglectUndeletable(file);
					}

					foreach (DirectoryInfo subDir in targetDirectoryInfo.GetDirectories()) {
						DeleteDirectoryNeglectUndeletable(subDir);
					}

					targetDirectoryInfo.Delete();
				}
			}
			catch {
			}
		}
		#endregion


		/// <summary>
		/// メインディレクトリ以下に対象ファイル(ディレクトリ)が存在するか
		/// </summary>
		/// <param name="ObjectPath"></param>
		/// <param name="bExistCheck">対象ファイル(ディレクトリ)が存在するかどうか</param>
		/// <returns>trueの場合はメインディレクトリ以下に対象ファイル(ディレクトリ)が存在する</returns>
		public static bool IsUnderMainDirectory(string ObjectPath, string MainDirectoryPath, bool bExistCheck = true)
		{
			bool bRetFlag = false;

			// フォルダの存在チェック
			if (bExistCheck) {
				// With bExistCheck set, the main folder must exist and the object must exist as
				// either a file or a folder; otherwise the result is false.
				if (!System.IO.Directory.Exists(MainDirectoryPath) || (!System.IO.File.Exists(ObjectPath) && !System.IO.Directory.Exists(ObjectPath))) {
					return bRetFlag;
				}
			}

			try {
				// Both paths are made absolute and lower-cased, so the comparison below ignores
				// case.
				string compairObjectStr = Path.GetFullPath(ObjectPath).ToLower();
				// Appending "_" and then taking the parent trims any trailing separator, so the
				// main path has the same form as GetDirectoryName output: "C:\App\" becomes
				// "C:\App\_", then "c:\app".
				string compairedObjectStr = Path.GetDirectoryName(Path.Combine(Path.GetFullPath(MainDirectoryPath), "_")).ToLower();

				//チェック対象のパスがファイルだったらディレクトリだけのパスにする
				//対象がファイル→対象がディレクトリだった場合は同一のパスになり、エラーになられた場合を防ぐため
				if (System.IO.File.Exists(compairObjectStr)) {
					// A file is replaced by its folder, so "c:\app\data\a.txt" is compared as
					// "c:\app\data".
					compairObjectStr = Path.GetDirectoryName(compairObjectStr);
				}

				//チェック
				int compRes;
				// The object path climbs toward the root while the main path sorts before it.
				// Example: main "c:\app", object "c:\app\data": the shorter prefix sorts first and
				// gives a negative result, so the object climbs to "c:\app", which gives 0 and
				// returns true. At a root, GetDirectoryName returns null, and comparing with null
				// gives a positive value, which ends the loop with false.
				do {
					//パスが同一の場合、一致する
					compRes = compairedObjectStr.CompareTo(compairObjectStr);
					if (compRes == 0) {
						bRetFlag = true;
						break;
					}
					//パスが異なる場合、現在のフォルダの上の階層のフォルダのパスにして再チェック(無限ループ対策で1つ上の階層がなくなったらそのまま終了)
					compairObjectStr = Path.GetDirectoryName(compairObjectStr);
				} while (compRes < 0);
			}
			catch {
				// Any exception, such as a malformed path rejected by GetFullPath, yields false.
				bRetFlag = false;
			}

			return bRetFlag;
		}
	}
}
