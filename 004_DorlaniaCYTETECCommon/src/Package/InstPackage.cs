/*
 * Decides which packages listed in an installation XML file a given executable type may use. It
 * filters the root's child elements and asks a License built from the same file whether each one
 * is usable. Construction does all the work: init loads the file and picks candidate elements,
 * which for "presen" may be narrowed by a presentation.xml beside it. addAvailablePackage, and
 * addOldDefaultLicensePackage when a DBGroupDictionary is given, then sort the candidates into a
 * dictionary of usable packages keyed by Id and a list of packages whose license result was null.
 * The public queries read those two collections, the license and a JMathList.xml found next to the
 * installation file.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Windows;

namespace Dorlania.CYTETEC.Common.Package {
	public class InstPackage {
		/// <summary>
		/// Holds the attribute name used as the package key in every lookup.
		/// </summary>
		public struct XmlAttributeName {
			public const string ID = "Id";
		}

		/// <summary>
		/// Usable packages keyed by their Id attribute; it stays null when the file is missing or
		/// unreadable, and every query treats that as having no packages.
		/// </summary>
		private Dictionary<string, XElement> instPackageDictionary = null;
		/// <summary>
		/// Packages for which License.IsAvailable returned null rather than true or false.
		/// </summary>
		private List<XElement> expiredPackageList = null;
		private License license = null;
		private string instPackagePath = null;

		public InstPackage(string instPackageXmlPath, string exeType) {
			init(instPackageXmlPath, exeType, null);
		}
		public InstPackage(string instPackageXmlPath, string exeType, DBGroupDictionary dbGroupDictionary) {
			init(instPackageXmlPath, exeType, dbGroupDictionary);
		}
		/// <summary>
		/// The empty check also keeps a null key away from ContainsKey, which would throw.
		/// </summary>
		public bool IsAvailable(string packageID) {
			if (this.instPackageDictionary == null || string.IsNullOrEmpty(packageID)) {
				return false;
			}
			return this.instPackageDictionary.ContainsKey(packageID);
		}
		public bool ExistsAvailablePackage() {
			if (this.instPackageDictionary == null) {
				return false;
			}
			return this.instPackageDictionary.Any();
		}
		public bool IsExecutingFromNetwork() {
			return this.license.IsExecutingFromNetwork();
		}
		public int GetExecutingModeFromNetwork() {
			return this.license.GetExecutingModeFromNetwork();
		}
		/// <summary>
		/// The loop only looks for a counterexample, so an empty dictionary returns true as long as
		/// JMathList.xml can be read.
		/// </summary>
		public bool IsOnlyJMath() {
			if (this.instPackageDictionary == null) {
				return false;
			}

			var jMathList = this.createJMathList();
			if (jMathList == null) {
				return false;
			}

			foreach (var pair in this.instPackageDictionary) {
				if (pair.Value != null && !jMathList.Contains(pair.Key)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Looks across both the usable and the null-result packages and stops at the first Id the
		/// license reports an expiration date for.
		/// </summary>
		public bool ExistsExpirationDate() {
			if (this.license == null) {
				return false;
			}

			if (this.instPackageDictionary != null) {
				foreach (var pair in this.instPackageDictionary) {
					if (this.license.ExistsExpirationDate(pair.Key)) {
						return true;
					}
				}
			}
			if (this.expiredPackageList != null) {
				foreach (var e in this.expiredPackageList) {
					if (this.license.ExistsExpirationDate((string)e.Attribute(XmlAttributeName.ID))) {
						return true;
					}
				}
			}
			return false;
		}
		private void init(string instPackageXmlPath, string exeType, DBGroupDictionary dbGroupDictionary) {
			this.instPackagePath = instPackageXmlPath;
			// Returning here leaves the license null as well as both collections.
			if (!File.Exists(instPackageXmlPath)) {
				return;
			}

			this.license = new License(instPackageXmlPath, exeType);

			XDocument doc;
			try {
				doc = XDocument.Load(instPackageXmlPath);
				if (doc == null || doc.Root == null) {
					return;
				}
			} catch {
				return;
			}

			try {
				this.instPackageDictionary = new Dictionary<string, XElement>();
				this.expiredPackageList = new List<XElement>();

				// Without a group dictionary the first pass grants the old default license
				// directly; with one, old packages get a second pass in
				// addOldDefaultLicensePackage instead.
				var oldDefaultLicense = (dbGroupDictionary == null);
				IEnumerable<XElement> installedPackages = null;
				//プレゼン
				if (exeType == "presen") {
					//presentation.xml（プレゼンプレビュー用）が存在する場合、presentation.xmlのみを確認
					var presentationPath = Path.Combine(Path.GetDirectoryName(instPackageXmlPath), "presentation.xml");
					if (File.Exists(presentationPath)) {
						var presentationDoc = XDocument.Load(presentationPath);
						// This lazy query is evaluated again for each root element tested below,
						// and a missing presentation or packages element throws into the catch at
						// the end of init.
						var presenPackageList = presentationDoc
							.Element("presentation")
							.Element("packages")
							.Elements("package")
							.Attributes("id")
							.Distinct()
							.Select(a => a.Value);
						// Example: if presentation.xml lists ids A and B, only root elements whose
						// Id is A or B are examined; isInstalledPackage still checks their
						// attributes later.
						installedPackages = doc.Root
							.Elements()
							.Where(el => presenPackageList.Contains((string)el.Attribute(XmlAttributeName.ID)));
						this.addAvailablePackage(installedPackages, exeType, oldDefaultLicense);
					} else {
						//ないとき（通常時）は、従来どおり
						this.addAvailablePackage(doc.Root.Elements(), exeType, oldDefaultLicense);
					}
				} else {
					//プレゼン以外
					installedPackages = doc.Root
						.Elements()
						.Where(el => string.Compare((string)el.Attribute(exeType), "true", true) == 0
						|| string.Compare((string)el.Attribute("asoldprint"), "true", true) == 0);
					this.addAvailablePackage(installedPackages, exeType, oldDefaultLicense);
					// Must run after addAvailablePackage, because it skips Ids the first pass
					// already accepted and looks up group members that pass added.
					this.addOldDefaultLicensePackage(installedPackages, exeType, dbGroupDictionary);
				}
			} catch {
				// Reached on any exception in the block, such as Dictionary.Add meeting a
				// duplicate Id; packages added before the throw stay in the collections.
				MessageBox.Show("inst_package.xmlのIdが重複しています");
			}
		}
		private void addAvailablePackage(IEnumerable<XElement> packages, string exeType, bool oldDefaultLicense) {
			if (packages == null) {
				return;
			}

			//プレゼンの場合addOldDefaultLicensePackageは呼ばれず旧ステッチコードがインストールされているかは$printで確認が入る
			foreach (var package in packages) {
				var packageId = (string)package.Attribute(XmlAttributeName.ID);
				if (string.IsNullOrEmpty(packageId)) {
					continue;
				}

				// Three outcomes: true adds the package to the dictionary, null adds it to the
				// expired list, and false drops it.
				var available = this.isAvailablePackage(package, exeType, oldDefaultLicense);
				if (available == true) {
					this.instPackageDictionary.Add(packageId, package);
				} else if (available == null) {
					this.expiredPackageList.Add(package);
				}
			}
		}
		private void addOldDefaultLicensePackage(IEnumerable<XElement> packages, string exeType, DBGroupDictionary dbGroupDictionary) {
			if (packages == null || dbGroupDictionary == null) {
				return;
			}

			foreach (var package in packages) {
				var packageId = (string)package.Attribute(XmlAttributeName.ID);
				if (string.IsNullOrEmpty(packageId)) {
					continue;
				}
				// Only an old package that the first pass did not accept, and whose group has no
				// accepted new package, is evaluated again with the old default license forced on;
				// a package that gave null in the first pass can be appended to the expired list a
				// second time.
				if (this.instPackageDictionary.ContainsKey(packageId)) {
					continue;
				}
				if (!this.license.IsOldCytetecPackage(package)) {
					continue;
				}
				if (this.existsAvailableNewCytetecPackage(packageId, dbGroupDictionary)) {
					continue;
				}

				//DB使用可能の場合、アセンブリも使用可能なのでtrue扱いして良い
				var available = this.isAvailablePackage(package, exeType, true);
				if (available == true) {
					this.instPackageDictionary.Add(packageId, package);
				} else if (available == null) {
					this.expiredPackageList.Add(package);
				}
			}
		}
		private bool existsAvailableNewCytetecPackage(string packageId, DBGroupDictionary dbGroupDictionary) {
			if (dbGroupDictionary == null) {
				return false;
			}

			// Example: if this group lists X and Y, and Y is in the dictionary and is not old, the
			// loop returns true and the old package is skipped.
			var idList = dbGroupDictionary[packageId];
			if (idList == null) {
				return false;
			}

			foreach (var id in idList) {
				XElement package;
				if (this.instPackageDictionary.TryGetValue(id, out package) == false) {
					continue;
				}

				if (this.license.IsOldCytetecPackage(package) == false) {
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Returns false without consulting the license when the package is not installed for
		/// exeType; otherwise it passes on the license's three-state answer.
		/// </summary>
		private bool? isAvailablePackage(XElement package, string exeType, bool oldDefaultLicense) {
			if (!this.isInstalledPackage(package, exeType)) {
				return false;
			}

			return this.license.IsAvailable(package, oldDefaultLicense);
		}
		private bool isInstalledPackage(XElement package, string exeType) {
			if (package == null || exeType == null) {
				return false;
			}

			if (string.IsNullOrEmpty((string)package.Attribute(XmlAttributeName.ID))) {
				return false;
			}

			// Traced cases: for "print", asoldprint="true" counts; for "presen" with no presen
			// attribute, print or asoldprint decides; a presen attribute that is present but not
			// "true" excludes the package even when print is "true".
			var isCytetecPackage = false;
			if (string.Equals((string)package.Attribute(exeType), "true")) {
				isCytetecPackage = true;
			} else if (string.Equals(exeType, "print") && string.Equals((string)package.Attribute("asoldprint"), "true")) {
				isCytetecPackage = true;
			} else if (string.Equals(exeType, "presen")) {
				//プレゼンの場合で、presen属性がない場合
				var recommendation = "print";
				if (package.Attribute(exeType) == null) {
					if (string.Equals((string)package.Attribute(recommendation), "true") || string.Equals((string)package.Attribute("asoldprint"), "true")) {
						isCytetecPackage = true;
					}
				}
			}

			return isCytetecPackage;
		}

		/// <summary>
		/// Collects the distinct non-empty lowercase id attributes of the root's children, or
		/// returns null when the path is unset or the file is missing, unreadable or rootless; null
		/// makes IsOnlyJMath return false.
		/// </summary>
		private HashSet<string> createJMathList() {
			if (string.IsNullOrEmpty(this.instPackagePath)) {
				return null;
			}

			var jMathListPath = Path.Combine(Path.GetDirectoryName(this.instPackagePath), "JMathList.xml");
			if (!File.Exists(jMathListPath)) {
				return null;
			}

			XDocument doc;
			try {
				doc = XDocument.Load(jMathListPath);
			} catch {
				return null;
			}

			var root = doc.Root;
			if (root == null) {
				return null;
			}

			var list = new HashSet<string>();

			foreach (var e in root.Elements()) {
				var packageId = (string)e.Attribute("id");
				if (string.IsNullOrEmpty(packageId)) {
					continue;
				}
				if (list.Contains(packageId)) {
					continue;
				}

				list.Add(packageId);
			}

			return list;
		}
	}
}
