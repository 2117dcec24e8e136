using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.PrintControls
{
	/// <summary>
	/// 印刷作成ダイアログの共通処理。プログラムのフォルダーはインストール先の2階層下
	/// (root\System\プログラム名) にあり、Data はその ../../Data にある。
	/// </summary>
	public static class GlobalMethod
	{
		/// <summary>
		/// 実行中のプログラムのフォルダー（別の場所で動かすときは設定する）
		/// </summary>
		public static string ProgramPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

		/// <summary>
		/// ユーザーごとのアプリケーションデータの保存先（別の場所で動かすときは設定する）
		/// </summary>
		public static string UserAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dorlania");

		/// <summary>
		/// インストール先のルート
		/// </summary>
		public static string CYTETECRootPath
		{
			get { return Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, ProgramPath, "../.."); }
		}

		/// <summary>
		/// インストールデータのフォルダー
		/// </summary>
		public static string CYTETECDataPath
		{
			get { return Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, ProgramPath, "../../Data"); }
		}

		/// <summary>
		/// このプログラムのアプリケーションデータのフォルダー（なければ作成する）
		/// </summary>
		public static string CYTETECAppPath
		{
			get
			{
				string path = getAppDataPath(ProgramPath);
				try
				{
					Directory.CreateDirectory(path);
				}
				catch
				{
					//なにもしない
				}
				return path;
			}
		}

		/// <summary>
		/// プレゼンテーションのアプリケーションデータのフォルダー（キャプチャの保存先がある）
		/// </summary>
		public static string CYTETECAppPathForPresen
		{
			get { return getAppDataPath(Path.Combine(CYTETECRootPath, "System", "Presen")); }
		}

		/// <summary>
		/// XMLファイルを読み込む。読めない場合は null を返す。
		/// </summary>
		public static XDocument GetDocument(string path)
		{
			try
			{
				return XDocument.Load(path);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// プレゼンテーションと同じ規則で、プログラムのフォルダーからアプリケーションデータのフォルダー名を作成する
		///    ":" → ""、"_" → "__"、"-" → "-_"、"\" → "-"
		/// </summary>
		private static string getAppDataPath(string programPath)
		{
			DirectoryInfo program = new DirectoryInfo(programPath);
			string fullPath = Path.Combine(program.Parent.Parent.FullName, program.Name);
			string replacePath = fullPath.Replace(":", "");
			replacePath = replacePath.Replace("_", "__");
			replacePath = replacePath.Replace("-", "-_");
			replacePath = replacePath.Replace(Path.DirectorySeparatorChar.ToString(), "-");
			replacePath = replacePath.ToUpper();
			return Path.Combine(UserAppDataPath, replacePath);
		}
	}
}
