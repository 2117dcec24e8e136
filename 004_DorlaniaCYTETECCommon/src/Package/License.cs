/*
 * Decides whether an installed package may run on this computer by reading license.xml beside the
 * package XML and counting licenses against the computers marked in use. The constructor derives
 * everything from the package XML path: the remote server name for network paths, the
 * install-source computer from LatestInstallInfo.ini, and a dictionary of license entries keyed by
 * Id. IsAvailable looks up the package's entry and sums its per-serial license counts through
 * getLicenseCount. It compares that sum with the number of selected computers and falls back to
 * isAvailableDefault when data is missing. Serial numbers are decrypted and classified through
 * InstallInfoXml, whose serial type picks the counting rules, and a count of -1 means unlimited
 * throughout.
 */
namespace Dorlania.CYTETEC.Common.Package
{
    using CYTETECInstallInfo;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml.Linq;

    internal class License
    {
        /// <summary>
        /// Captured once when the type is first used, so expiry checks in every instance compare
        /// against that moment rather than the time of the call.
        /// </summary>
        private static DateTime nowDateTime = DateTime.Now;

        /// <summary>
        /// Compared case-insensitively with the server, install-source and computers-entry names.
        /// </summary>
        private static string executingComputerName = Environment.MachineName;

        private string exeType;

        private string serverComputerName;

        private string installSourceComputerName;

        /// <summary>
        /// License.xml package elements keyed by their Id attribute. It stays null when the file is
        /// missing, unreadable or has duplicate Ids, and then every lookup returns null.
        /// </summary>
        private Dictionary<string, XElement> licenseXml;

        private string instPackageXmlPath;

        /// <summary>
        /// Set only when a package XML path is given, and passed to InstallInfoXml alongside it to
        /// resolve serial number types.
        /// </summary>
        private string oldCytetecIdXmlPath;

        [DllImport("mpr.dll")]
        private static extern uint WNetGetConnection(string lpLocalName, StringBuilder lpRemoteName, ref uint lpnLength);

        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);

        /// <summary>
        /// The fields are assigned first because each helper called afterwards reads
        /// instPackageXmlPath. An empty path leaves the server and install-source names and
        /// licenseXml null.
        /// </summary>
        public License(string instPackageXmlPath, string exeType)
        {
            this.exeType = exeType;
            this.instPackageXmlPath = instPackageXmlPath;
            if (!string.IsNullOrEmpty(this.instPackageXmlPath))
            {
                this.oldCytetecIdXmlPath = Path.Combine(Path.GetDirectoryName(this.instPackageXmlPath), "Old", "old_cytetec_id.xml");
            }

            this.serverComputerName = this.getServerComputerName();
            this.installSourceComputerName = this.getInstallSourceComputerName();
            this.readLicenseXml();
        }

        /// <summary>
        /// Tri-state result: true when usable and false when not. Null means the computers in use
        /// exceed the unexpired license count, but counting expired serials would leave room
        /// (unlimited or more licenses), so expiry causes the shortfall. Example: 2 unexpired
        /// licenses, 3 computers in use and 3 licenses counting expired ones give null; with 2
        /// either way the result is false.
        /// </summary>
        public bool? IsAvailable(XElement package, bool oldDefaultLicense)
        {
            if (package == null)
            {
                return false;
            }

            var packageInLicense = this.getPackageInLicense((string)package.Attribute("Id"));
            // Without a license entry the package runs only if oldDefaultLicense grants it one
            // default license and isAvailableDefault accepts this computer.
            if (packageInLicense == null)
            {
                if (this.getLicenseCountDefault(package, oldDefaultLicense) == 0)
                {
                    return false;
                }
                else
                {
                    return this.isAvailableDefault(package);
                }
            }

            // This count gives expired serials 0, and a result of -1 (unlimited) needs no computer
            // count.
            var serialNumberLicenseCount = this.getLicenseCount(packageInLicense, package, true, oldDefaultLicense);
            if (serialNumberLicenseCount == -1)
            {
                return true;
            }

            // Within the license count, availability depends on whether this computer itself is
            // selected in the computers list.
            if (this.getUseComputerCount(packageInLicense) <= serialNumberLicenseCount)
            {
                return this.isComputerUsed(packageInLicense, package);
            }

            // Recounts without the expiry check to tell an expiry shortfall apart from plain
            // over-use.
            var serialNumberCount = this.getLicenseCount(packageInLicense, package, false, oldDefaultLicense);
            if (serialNumberCount == -1 || serialNumberLicenseCount < serialNumberCount)
            {
                return null;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A server name is kept only for network paths whose host differs from this machine.
        /// </summary>
        public bool IsExecutingFromNetwork()
        {
            return this.serverComputerName != null;
        }

        /// <summary>
        /// Returns 1 when running from another computer's share. Returns -1 for a UNC path or
        /// mapped network drive whose host is this machine or could not be resolved, and 0 for a
        /// local path or no path.
        /// </summary>
        public int GetExecutingModeFromNetwork()
        {
            if (this.serverComputerName != null)
            {
                return 1;
            }

            if (string.IsNullOrEmpty(this.instPackageXmlPath))
            {
                return 0;
            }

            if (this.instPackageXmlPath.StartsWith(@"\\"))
            {
                return -1;
            }

            // Only the first character is used as the drive name, so the path is expected to start
            // with a drive letter.
            DriveInfo drive = new DriveInfo(this.instPackageXmlPath.Substring(0, 1));
            if (drive.DriveType == DriveType.Network)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// True when any serial number under the package's license entry carries an expiry year and
        /// month. Entries of serial types 1 to 4 never report one.
        /// </summary>
        public bool ExistsExpirationDate(string packageId)
        {
            var packageInLicense = this.getPackageInLicense(packageId);
            if (packageInLicense == null)
            {
                return false;
            }

            if (this.IsOldCytetecPackage(packageInLicense))
            {
                return false;
            }

            var serialNumbers = packageInLicense.Element("serial_numbers");
            if (serialNumbers == null)
            {
                return false;
            }

            foreach (var serialNumber in serialNumbers.Elements())
            {
                if (serialNumber == null)
                {
                    continue;
                }

                if (this.existsExpirationDateSerialNumber((string)serialNumber.Attribute("number")))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Serial types 1 to 4 come from InstallInfoXml via the element's Id attribute. Any other
        /// value, including 0 for a missing Id, is not treated as old. getLicenseCountDefault also
        /// passes package elements here.
        /// </summary>
        public bool IsOldCytetecPackage(XElement packageInLicense)
        {
            var serialNumberType = this.getSerialNumberTypeFromPackage(packageInLicense);
            switch (serialNumberType)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Example: "\\SRV\share\CytetecPackage.xml" loses its leading backslashes to give
        /// "SRV\share\...". The text before the first backslash, "SRV", is then returned unless it
        /// matches this machine's name.
        /// </summary>
        private string getServerComputerName()
        {
            if (string.IsNullOrEmpty(this.instPackageXmlPath))
            {
                return null;
            }

            // [\\コンピューター名\フォルダ\CytetecPackge.xml]
            string path = null;
            if (this.instPackageXmlPath.StartsWith(@"\\"))
            {
                path = this.instPackageXmlPath.Substring(2);
            }
            else
            {
                var driveLetter = this.instPackageXmlPath.Substring(0, 1);
                var drive = new DriveInfo(driveLetter);
                if (drive.DriveType == DriveType.Network)
                {
                    var buff = new StringBuilder(260);
                    uint len = (uint)buff.Capacity;
                    // Asks Windows for the remote UNC name behind the mapped drive, e.g. "Z:".
                    // Substring(2) strips its leading backslashes so both branches yield the same
                    // form.
                    WNetGetConnection(driveLetter + ":", buff, ref len);
                    path = buff.ToString().Substring(2);
                }
            }

            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            int idx = path.IndexOf("\\");
            string computerName = idx == -1 ? path : path.Substring(0, idx);
            // A share on this machine counts as local, so null is returned and
            // IsExecutingFromNetwork is false.
            if (string.Equals(computerName, License.executingComputerName, StringComparison.CurrentCultureIgnoreCase))
            {
                return null;
            }

            return computerName;
        }

        /// <summary>
        /// Reads LatestInstallInfo.ini beside the package XML. The [USER] ComputerName value is
        /// returned only when NetworkInstall is "1" and the name is non-empty.
        /// </summary>
        private string getInstallSourceComputerName()
        {
            if (string.IsNullOrEmpty(this.instPackageXmlPath))
            {
                return null;
            }

            var path = Path.Combine(Path.GetDirectoryName(this.instPackageXmlPath), "LatestInstallInfo.ini");
            var buff = new StringBuilder(260);
            uint len = (uint)buff.Capacity;
            // The default "0" makes a missing file or key read as not a network install.
            GetPrivateProfileString("USER", "NetworkInstall", "0", buff, len, path);
            if (!string.Equals(buff.ToString(), "1"))
            {
                return null;
            }

            // The empty default makes a missing ComputerName key return null below.
            GetPrivateProfileString("USER", "ComputerName", string.Empty, buff, len, path);
            var name = buff.ToString();
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return name;
        }

        /// <summary>
        /// The constructor ignores the boolean result; any failure simply leaves licenseXml null.
        /// </summary>
        private bool readLicenseXml()
        {
            if (string.IsNullOrEmpty(this.instPackageXmlPath))
            {
                return false;
            }

            var path = Path.Combine(Path.GetDirectoryName(this.instPackageXmlPath), "license.xml");
            if (!File.Exists(path))
            {
                return false;
            }

            XDocument document;
            try
            {
                document = XDocument.Load(path);
            }
            catch
            {
                return false;
            }

            if (document == null)
            {
                return false;
            }

            if (document.Root == null)
            {
                return false;
            }

            var packages = document.Root.Element("packages");
            if (packages == null)
            {
                return false;
            }

            try
            {
                // Elements without an Id are skipped. A repeated Id makes ToDictionary throw
                // before assignment, which is caught so licenseXml stays null.
                this.licenseXml = packages.Elements().Where(package => !string.IsNullOrEmpty((string)package.Attribute("Id"))).ToDictionary(package => (string)package.Attribute("Id"));
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null for an empty Id, when license.xml was not loaded, or when no entry has that
        /// Id.
        /// </summary>
        private XElement getPackageInLicense(string packageId)
        {
            if (string.IsNullOrEmpty(packageId))
            {
                return null;
            }

            if (this.licenseXml == null)
            {
                return null;
            }

            XElement packageInLicense;
            if (!this.licenseXml.TryGetValue(packageId, out packageInLicense))
            {
                return null;
            }

            return packageInLicense;
        }

        /// <summary>
        /// Sums the per-serial counts of one license entry, so serials counting 2, 0 and 3 give 5.
        /// A single unlimited serial (-1) makes the whole result -1. A missing serial_numbers
        /// element or a zero total falls back to getLicenseCountDefault. With checkAvailable set,
        /// expired serials contribute 0.
        /// </summary>
        private int getLicenseCount(XElement packageInLicense, XElement package, bool checkAvailable, bool oldDefaultLicense)
        {
            if (packageInLicense == null)
            {
                return 0;
            }

            var serialNumberType = this.getSerialNumberTypeFromPackage(packageInLicense);

            var totalLicenseCount = 0;
            var serialNumbers = packageInLicense.Element("serial_numbers");
            if (serialNumbers == null)
            {
                return this.getLicenseCountDefault(package, oldDefaultLicense);
            }
            else
            {
                // The decrypted strings of all sibling serials let getSerialNumberLicenseCount
                // check site licenses against the rest of the package.
                var serialNumberStrings = this.getSerialNumberStrings(serialNumbers);
                foreach (var serialNumber in serialNumbers.Elements())
                {
                    var licenseCount = this.getSerialNumberLicenseCount(serialNumberType, serialNumber, serialNumberStrings, checkAvailable);
                    if (licenseCount == -1)
                    {
                        return -1;
                    }

                    totalLicenseCount += licenseCount;
                }

                if (totalLicenseCount == 0)
                {
                    return this.getLicenseCountDefault(package, oldDefaultLicense);
                }
                else
                {
                    return totalLicenseCount;
                }
            }
        }

        private int getSerialNumberTypeFromPackage(XElement packageInLicense)
        {
            if (packageInLicense == null)
            {
                return 0;
            }

            var packageId = (string)packageInLicense.Attribute("Id");
            if (string.IsNullOrEmpty(packageId))
            {
                return 0;
            }

            return InstallInfoXml.GetSerialNumberType(packageId, this.instPackageXmlPath, this.oldCytetecIdXmlPath);
        }

        /// <summary>
        /// The query is deferred, so each enumeration decrypts the serials again. Entries that
        /// decrypt to null or empty are left out.
        /// </summary>
        private IEnumerable<string> getSerialNumberStrings(XElement serialNumbers)
        {
            if (serialNumbers == null)
            {
                return null;
            }

            return serialNumbers.Elements().Select(serialNumber => new { serialNumber = serialNumber, numberString = this.getDecryptSerialNumber((string)serialNumber.Attribute("number")) }).Where(a => !string.IsNullOrEmpty(a.numberString)).Select(a => a.numberString);
        }

        /// <summary>
        /// Returns the licenses one serial grants: -1 for unlimited, otherwise a count, and 0 when
        /// the serial has no number. The rules depend on the package's serial type. The type and
        /// count attributes parse to 0 when missing or non-numeric.
        /// </summary>
        private int getSerialNumberLicenseCount(int serialNumberType, XElement serialNumber, IEnumerable<string> serialNumberStrings, bool checkAvailable)
        {
            if (serialNumber == null)
            {
                return 0;
            }

            var numberString = (string)serialNumber.Attribute("number");
            if (string.IsNullOrEmpty(numberString))
            {
                return 0;
            }

            var number = this.getDecryptSerialNumber(numberString);
            var lnumberType = (string)serialNumber.Attribute("type");
            int type = 0;
            if (!int.TryParse(lnumberType, out type)) type = 0;
            var lnumberCount = (string)serialNumber.Attribute("count");
            int count = 0;
            if (!int.TryParse(lnumberCount, out count)) count = 0;
            switch (serialNumberType)
            {
                case 1:
                case 2:
                case 3:
                    // Types 1 to 3 go by the serial's type attribute: 1 takes the count attribute
                    // (at least 1), 2 is unlimited, and anything else is one license.
                    switch (type)
                    {
                        case 1:
                            if (count == 0)
                            {
                                count = 1;
                            }

                            break;
                        case 2:
                            count = -1;
                            break;
                        default:
                            count = 1;
                            break;
                    }

                    break;

                case 4:
                    // Type 4 reads the last two characters of the decrypted 15-character number. A
                    // malformed number counts as one license.
                    if (string.IsNullOrEmpty(number) || number.Length != 15)
                    {
                        count = 1;
                        break;
                    }

                    switch (number.Substring(13))
                    {
                        // An "SL" serial is unlimited only when it is in the isSpecialFreeLicense
                        // list; otherwise it keeps the count attribute's value.
                        case "SL":
                            if (isSpecialFreeLicense(number))
                            {
                                count = -1;
                            }

                            break;
                        case "FL":
                            count = -1;
                            break;
                        default:
                            count = 1;
                            break;
                    }

                    // Any result other than one license, including unlimited, survives only if
                    // isValidSiteLisenseForNetwork accepts it; otherwise it is reduced to a single
                    // license.
                    if (count == 1 || this.isValidSiteLisenseForNetwork(serialNumberType, number, serialNumberStrings))
                    {
                        break;
                    }

                    count = 1;
                    break;
                default:
                    // Other types also need a 15-character number, but here a malformed one grants
                    // nothing.
                    if (string.IsNullOrEmpty(number) || number.Length != 15)
                    {
                        count = 0;
                        break;
                    }

                    // Restores the colon-separated 4:7:4 layout InstallInfoXml expects, e.g.
                    // "AAAABBBBBBBCCCC" becomes "AAAA:BBBBBBB:CCCC".
                    var serial_numberformat = string.Format("{0}:{1}:{2}", number.Substring(0, 4), number.Substring(4, 7), number.Substring(11));
                    var licenseCountFromSerialNumber = InstallInfoXml.GetLicenseCountFromSerialNumber(serial_numberformat);
                    // A negative count from InstallInfoXml grants nothing and 0 means unlimited.
                    if (licenseCountFromSerialNumber < 0)
                    {
                        count = 0;
                    }
                    else if (licenseCountFromSerialNumber == 0)
                    {
                        count = -1;
                    }
                    else
                    {
                        count = licenseCountFromSerialNumber;
                    }

                    // Multi-seat and unlimited serials drop to one license unless they are backed
                    // as a valid site license.
                    if (count == -1 || count > 1)
                    {
                        if (!this.isValidSiteLisenseForNetwork(serialNumberType, number, serialNumberStrings))
                        {
                            count = 1;
                        }
                    }

                    // Expiry is applied last, so an expired serial gives 0 even when it was
                    // unlimited. IsAvailable's recount skips this step.
                    if (checkAvailable && this.expiredLicense(serial_numberformat))
                    {
                        count = 0;
                    }

                    break;
            }

            return count;
        }

        /// <summary>
        /// Removes the colons from InstallInfoXml's decrypted serial so the length checks and
        /// substring positions work on the bare characters. Null or empty results pass through
        /// unchanged.
        /// </summary>
        private string getDecryptSerialNumber(string encryptNumber)
        {
            var serialNumber = InstallInfoXml.GetDecryptSerialNumber(encryptNumber);
            if (string.IsNullOrEmpty(serialNumber))
            {
                return serialNumber;
            }

            return serialNumber.Replace(":", string.Empty);
        }

        /// <summary>
        /// Decides whether a multi-seat or unlimited serial is backed by the package's other
        /// serials. Types 1 to 3 always pass. For type 4, "SL" and "FL" serials need a different
        /// serial sharing the first 11 characters, and others pass. For other types, a '0' at index
        /// 11 passes; otherwise a different serial must share the first 8 characters.
        /// </summary>
        private bool isValidSiteLisenseForNetwork(int serialNumberType, string numberString, IEnumerable<string> serialNumberStrings)
        {
            var isValid = false;
            switch (serialNumberType)
            {
                case 1:
                case 2:
                case 3:
                    isValid = true;
                    break;

                case 4:
                    if (string.IsNullOrEmpty(numberString) || numberString.Length != 15)
                    {
                        break;
                    }

                    var sLsl = numberString.Substring(13);
                    if (sLsl == "SL" || sLsl == "FL")
                    {
                        if (serialNumberStrings == null)
                        {
                            break;
                        }

                        // The string.Equals test keeps a serial from matching itself, so a
                        // site-license serial with no partner fails.
                        isValid = serialNumberStrings.Where(str => !string.Equals(str, numberString) && string.Compare(str, 0, numberString, 0, 11) == 0).Any();
                    }
                    else
                    {
                        isValid = true;
                    }

                    break;

                default:
                    if (!string.IsNullOrEmpty(numberString) && numberString.Length == 15)
                    {
                        if (numberString[11] == '0')
                        {
                            isValid = true;
                        }
                        else if (serialNumberStrings != null)
                        {
                            isValid = serialNumberStrings.Where(str => !string.Equals(str, numberString) && string.Compare(str, 0, numberString, 0, 8) == 0).Any();
                        }
                    }

                    break;
            }

            return isValid;
        }

        /// <summary>
        /// Fixed list of "SL" serials that getSerialNumberLicenseCount treats as unlimited under
        /// type 4.
        /// </summary>
        private bool isSpecialFreeLicense(string serialNumber)
        {
            switch (serialNumber)
            {
                case "JMAS0701995CWSL":
                case "HMAS0701977CWSL":
                case "HMCS0800829CWSL":
                case "HMAS0802333CWSL":
                case "HMES0801222CWSL":
                case "HMAS0802356CWSL":
                case "HMAS0802341CWSL":
                case "HMAS0802340CWSL":
                case "HMAS0801740CWSL":
                case "HMAS0800623CWSL":
                case "HMAS0801716CWSL":
                case "HPAS0800714CWSL":
                case "HCAS0800788CWSL":
                case "HMES0801369CWSL":
                case "HMES0702084CWSL":
                case "HMAS0802324CWSL":
                case "HMBS0802288CWSL":
                case "HMAS0801517CWSL":
                case "HMAS0801719CWSL":
                case "HMAS0801232CWSL":
                case "HMAS0801737CWSL":
                case "HMES0802372CWSL":
                case "HMAS0800985CWSL":
                case "HMAS0800365CWSL":
                case "HMAS0800752CWSL":
                case "HMAS0800319CWSL":
                case "HMAS0801466CWSL":
                case "JMAS0800153CWSL":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Expects a colon-formatted serial. A year of 2000 or earlier or a month of 0 means no
        /// expiry. The expiry month itself still passes: with month 3 of year Y, month 3 is valid
        /// and month 4 is expired.
        /// </summary>
        private bool expiredLicense(string serialNumber)
        {
            var year = InstallInfoXml.GetExpiringYearFromSerialNumber(serialNumber);
            var month = InstallInfoXml.GetExpiringMonthFromSerialNumber(serialNumber);
            if (year <= 2000 || month == 0)
            {
                return false;
            }

            return nowDateTime.Year > year || (nowDateTime.Year == year && nowDateTime.Month > month);
        }

        /// <summary>
        /// Counts the computers drawing on the license. The local machine counts 1 unless a local
        /// entry is deselected, and each selected network entry adds 1. Example: no deselected
        /// local entry and two selected network entries give 3. Without a computers element the
        /// total is 1.
        /// </summary>
        private int getUseComputerCount(XElement packageInLicense)
        {
            if (packageInLicense == null)
            {
                return 1;
            }

            var computers = packageInLicense.Element("computers");
            return this.getUseLocalComputerCount(computers) + this.getUseNetworkComputerCount(computers);
        }

        private int getUseLocalComputerCount(XElement computers)
        {
            if (computers == null)
            {
                return 1;
            }

            foreach (var computer in computers.Elements())
            {
                if (string.Equals((string)computer.Attribute("type"), "local")
                    && string.Equals((string)computer.Attribute("select"), "false"))
                {
                    return 0;
                }
            }

            return 1;
        }

        private int getUseNetworkComputerCount(XElement computers)
        {
            if (computers == null)
            {
                return 0;
            }

            var useComputerCount = 0;
            foreach (var computer in computers.Elements())
            {
                if (string.Equals((string)computer.Attribute("type"), "network")
                    && string.Equals((string)computer.Attribute("select"), "true"))
                {
                    useComputerCount++;
                }
            }

            return useComputerCount;
        }

        /// <summary>
        /// IsExecutingFromNetwork picks the list: remote runs need their own network entry, and
        /// local runs need the local entry not to be deselected.
        /// </summary>
        private bool isComputerUsed(XElement packageInLicense, XElement package)
        {
            if (packageInLicense == null)
            {
                return false;
            }

            var computers = packageInLicense.Element("computers");
            if (this.IsExecutingFromNetwork())
            {
                return this.isComputerUsedNetwork(computers, package);
            }
            else
            {
                return this.isComputerUsedLocal(computers, package);
            }
        }

        private bool isComputerUsedLocal(XElement computers, XElement package)
        {
            // An absent or empty computers list defers to isAvailableDefault.
            if (computers == null || !computers.HasElements)
            {
                return this.isAvailableDefault(package);
            }

            return !(computers.Elements().Where(computer => string.Equals((string)computer.Attribute("type"), "local") && string.Equals((string)computer.Attribute("select"), "false")).Any());
        }

        private bool isComputerUsedNetwork(XElement computers, XElement package)
        {
            if (computers == null || !computers.HasElements)
            {
                return this.isAvailableDefault(package);
            }

            // The entry's name is matched case-insensitively against this machine's name, and the
            // entry must also be selected.
            return (computers.Elements().Where(computer => string.Equals((string)computer.Attribute("type"), "network") && string.Equals((string)computer.Attribute("name"), License.executingComputerName, StringComparison.CurrentCultureIgnoreCase) && string.Equals((string)computer.Attribute("select"), "true")).Any());
        }

        /// <summary>
        /// With no install-source name recorded, the package runs only when not executing from
        /// another computer. With one, it runs only on that install-source computer. package is
        /// checked only for null.
        /// </summary>
        private bool isAvailableDefault(XElement package)
        {
            if (package == null)
            {
                return false;
            }

            if (this.installSourceComputerName == null)
            {
                return !this.IsExecutingFromNetwork();
            }
            else
            {
                return string.Equals(this.installSourceComputerName, License.executingComputerName, StringComparison.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Grants one default license only when oldDefaultLicense is set and the package's serial
        /// type is 1 to 4; otherwise returns 0.
        /// </summary>
        private int getLicenseCountDefault(XElement package, bool oldDefaultLicense)
        {
            if (!oldDefaultLicense)
            {
                return 0;
            }

            if (package == null)
            {
                return 0;
            }

            var count = 0;
            if (this.IsOldCytetecPackage(package))
            {
                count = 1;
            }

            return count;
        }

        /// <summary>
        /// Uses the same decryption and 4:7:4 formatting as getSerialNumberLicenseCount, but
        /// reports only whether an expiry year and month are present, not whether they have passed.
        /// </summary>
        private bool existsExpirationDateSerialNumber(string encryptNumber)
        {
            if (string.IsNullOrEmpty(encryptNumber))
            {
                return false;
            }

            var decryptNumber = this.getDecryptSerialNumber(encryptNumber);
            if (string.IsNullOrEmpty(decryptNumber) || decryptNumber.Length != 15)
            {
                return false;
            }

            var serial_numberformat = string.Format("{0}:{1}:{2}", decryptNumber.Substring(0, 4), decryptNumber.Substring(4, 7), decryptNumber.Substring(11));
            var year = InstallInfoXml.GetExpiringYearFromSerialNumber(serial_numberformat);
            var month = InstallInfoXml.GetExpiringMonthFromSerialNumber(serial_numberformat);
            if (year <= 2000 || month == 0)
            {
                return false;
            }

            return true;
        }
    }
}
