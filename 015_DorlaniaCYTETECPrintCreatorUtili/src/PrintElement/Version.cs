/*
 * Keeps a dotted version string and four integer parts in step. Setting VersionStringValue parses
 * the string into the parts through setVersionNumber. Setting VersionNumberValue rebuilds both the
 * parts and the string from one integer through setVersionString. Parsing never throws, because a
 * part that is not a number becomes 0. Only the parts that a given string reaches are assigned;
 * for example "2" changes only MajorVersion and leaves the other three as they were.
 */
using System;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintElement
{
    /// <summary>
    /// バージョン情報を取得します。
    /// 各バージョンについては
    /// (1)文字列型 　 (2)上2桁：MajorVersion 　 (3)次の1桁：MinorVersion
    /// (4)次の1桁：Revision 　 (5)次の1桁：BuildVersion
    /// 1.0.0.1 は作れない
    /// </summary>
    public class Version
    {
        // バージョン文字列 M.m.r.b
        private string _VersionStringValue;
        private int _MajorVersion;
        private int _MinorVersion;
        private int _Revision;
        private int _BuildVersion;

        /// <summary>
        /// バージョンの文字列を取得、設定します。
        /// </summary>
        public string VersionStringValue
        {
            get { return _VersionStringValue; }
            set
            {
                _VersionStringValue = value;
                setVersionNumber();
            }
        }

        /// <summary>
        /// メジャーバージョンを取得します。
        /// </summary>
        public int MajorVersion
        {
            get { return _MajorVersion; }
        }

        /// <summary>
        /// マイナーバージョンを取得します。
        /// </summary>
        public int MinorVersion
        {
            get { return _MinorVersion; }
        }

        /// <summary>
        /// リビジョンを取得します。
        /// </summary>
        public int Revision
        {
            get { return _Revision; }
        }

        /// <summary>
        /// ビルドバージョンを取得します。
        /// </summary>
        public int BuildVersion
        {
            get { return _BuildVersion; }
        }

        /// <summary>
        /// バージョンの数値を取得、設定します。
        /// </summary>
        public int VersionNumberValue
        {
            get { return _MajorVersion * 100 + _MinorVersion * 10 + _Revision; }
            set { setVersionString(value); }
        }

        /// <summary>
        /// バージョン情報を初期化します。
        /// </summary>
        public Version() { }

        /// <summary>
        /// バージョン情報を初期化します。
        /// </summary>
        public Version(string value)
        {
            VersionStringValue = value;
        }

        // 数値パーツを文字列パーツに設定する。
        // 100	1.0.0.0
        // 111	1.1.1.0
        // 312	3.1.2.0
        private void setVersionString(int value)
        {
            // The last digit becomes the revision and the next digit the minor version. Everything
            // above those goes to the major version, so 1234 gives 12.3.4.0.
            String[] ary = new String[4];
            _BuildVersion = 0;
            ary[3] = _BuildVersion.ToString();
            _Revision = value % 10;
            ary[2] = _Revision.ToString();
            value /= 10;
            _MinorVersion = value % 10;
            ary[1] = _MinorVersion.ToString();
            value /= 10;
            _MajorVersion = value;
            ary[0] = _MajorVersion.ToString();
            // The field is set directly instead of through the property, so setVersionNumber does
            // not parse the string again.
            _VersionStringValue = ary[0] + "." + ary[1] + "." + ary[2] + "." + ary[3];
        }

        // 文字列パーツを数値パーツに設定する
        // 1	10
        // 1.1	11
        // 1.5	15
        // 1.11	111
        // 1.2.3	123
        // 1.1.1.10	1110
        // 1.1.1.15	1115
        // 3.1.1.10	3110
        // 2.2.2.20	2220
        private void setVersionNumber()
        {
            // A null string, as passed by Print.Load when an attribute is missing, leaves all four
            // parts unchanged.
            if (_VersionStringValue == null)
                return;
            String[] ary = _VersionStringValue.Split('.');
            if (ary == null || ary.Length == 0)
                return;
            _MajorVersion = getNumber(ary[0]);
            if (ary.Length == 1)
                return;

            // Extra digits in the second part move down into the lower parts. "1.25" gives minor 2
            // and revision 5. "1.234" gives minor 2, revision 3 and build 4.
            int value = getNumber(ary[1]);
            if (value < 10)
                _MinorVersion = value;
            else if (value < 100)
            {
                _MinorVersion = value / 10;
                _Revision = value % 10;
            }
            else // >= 100
            {
                _MinorVersion = value / 100;
                _Revision = value % 100 / 10;
                _BuildVersion = value % 10;
            }

            if (ary.Length == 2)
                return;

            // A third part of 100 or more changes nothing here, so the revision keeps the value
            // the second part gave it.
            value = getNumber(ary[2]);
            if (value < 10)
                _Revision = value;
            else if (value < 100)
            {
                _Revision = value / 10;
                _BuildVersion = value % 10;
            }

            if (ary.Length == 3)
                return;

            value = getNumber(ary[3]);
            _BuildVersion = value % 10;
        }

        /// <summary>
        /// Int32.Parse throws on an empty string, on text that is not a number and on overflow.
        /// Each of these cases gives 0 here.
        /// </summary>
        private int getNumber(string value)
        {
            try
            {
                return Int32.Parse(value);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// バージョンの文字列を表示します。
        /// </summary>
        public override string ToString()
        {
            // A version that was never set prints as "", which Print.Save then writes into its
            // version attributes.
            if (_VersionStringValue != null)
                return _VersionStringValue;
            return "";
        }
    }
}
