/*
 * DBGroupDictionary stores groups of package IDs and, for a given ID, yields every other ID that
 * shares a group with it. InstallInfo.Startable decides whether the application may start. It
 * locates the data folder relative to the executing assembly through Path.CombinePath and
 * ConstMembers, then checks the drive type and a marker file.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.Xml;
using System.Linq;

namespace Dorlania.CYTETEC.Common.Package
{
	public class DBGroupDictionary
	{
		/// <summary>
		/// Groups are stored as given, so a lazy sequence passed to Add is re-enumerated on each
		/// lookup.
		/// </summary>
		private List<IEnumerable<string>> dbGroups;

		public DBGroupDictionary()
		{
			dbGroups = new List<IEnumerable<string>>();
		}
		public void Add(IEnumerable<string> packageIDs)
		{
			// Null or empty groups are ignored; duplicate groups are kept.
			if (packageIDs == null || !packageIDs.Any())
			{
				return;
			}

			dbGroups.Add(packageIDs);
		}
		public IEnumerable<string> this[string packageID]
		{
			get
			{
				if (dbGroups == null)
				{
					return null;
				}

				// Lazy query: with groups {A,B} and {B,C}, this["B"] yields A and C, this["A"]
				// yields B, and an unknown ID yields an empty sequence; Distinct removes repeats
				// from overlapping groups.
				return dbGroups
					.Where(
						dbGroup =>
							dbGroup.Contains(packageID)
					)
					.SelectMany(
						dbGroup => dbGroup,
						(dbGroup, samePackageID) => new
						{
							dbGroup,
							samePackageID,
						}
					)
					.Where(
						a => !string.Equals(a.samePackageID, packageID)
					)
					.Select(
						a => a.samePackageID
					)
					.Distinct();
			}
		}
	}

	public static class InstallInfo
	{
		// 最後の全集版を読み込むパッケージの情報を収めたファイル
		private const string latestInstallInfoFile = "LatestInstallInfo.ini";

		public static bool Startable()
		{
			try
			{
				// Directory of this assembly, not the process current directory.
				string assembly = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				// パッケージが格納されているパス
				string pkgPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, assembly, ConstMembers.SystemDefaultValueList.DataPath);
				// With existsCheck true, CombinePath returns null when the data folder is missing,
				// so the application is then not startable.
				if (string.IsNullOrEmpty(pkgPath)) {
					return false;
				}
				string drive = System.IO.Path.GetPathRoot(pkgPath);
				// DVDドライブ扱いの場合は、一律起動可。
				if (Char.IsLetter(drive, 0) && (new DriveInfo(drive)).DriveType == DriveType.CDRom)
				{
					return true;
				}
				// 最後のパッケージファイルがあるかどうかを確認。
				// これは、未インストールの場合、デモ起動の場合用に主に使用する。
				if(File.Exists( System.IO.Path.Combine(pkgPath, latestInstallInfoFile )))
				{
					return true;
				}
				// インストールのレジストリ情報が未登録等でインストールしている場合は起動不可。
				return false;
			}
			catch
			{
				// Any exception, such as a drive that cannot be queried, means not startable.
				return false;
			}
		}
    }
}
