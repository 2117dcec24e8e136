/*
 * Reads Data.txt from a data directory as Shift_JIS tab-separated lines and turns each line into
 * an OpenData record holding a directory, a file name, and semicolon-separated data-type and
 * content ids. Each record checks whether its file exists under a root directory. It also resolves
 * its ids to names by searching the Items trees built by Items.CreateItems.
 * OpenDataEqualityComparer matches records on directory and file name, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

namespace Dorlania.CYTETEC.DataInformation
{
    public class OpenData
    {
        #region ItemCollectionON̍쐬
        /// <summary>
        /// Returns null for a blank data or root directory, and an empty collection when Data.txt
        /// is missing. Lines starting with // are skipped. Every other line, blank ones included,
        /// yields a record, and missing columns arrive as null through ElementAtOrDefault.
        /// </summary>
        public static ObservableCollection<OpenData> CreatOpenDataCollection(string dataDirectory, string rootDirectory, Items contentItems = null, Items dataTypeItems = null)
        {
            if (string.IsNullOrWhiteSpace(dataDirectory) || string.IsNullOrWhiteSpace(rootDirectory))
                { return null; }

            ObservableCollection<OpenData> openDatas = new ObservableCollection<OpenData>();
            // Data.txt̎擾
            var dataListPath = Path.Combine(dataDirectory, ConstMembers.FileNameList.DataList);
            if (File.Exists(dataListPath))
            {
                string[] readData = File.ReadAllLines(dataListPath, System.Text.Encoding.GetEncoding("Shift_JIS"));
                foreach (string str in readData)
                {
                    // 暫定対応です
                    if ( ! str.StartsWith("//"))
                    {
                        string[] strs = str.Split('\t');
                        // The constructor takes dataTypeItems before contentItems, the reverse of
                        // this method's parameters, so the arguments are passed in swapped
                        // positions.
                        var openData = new OpenData(rootDirectory, strs.ElementAtOrDefault(0), strs.ElementAtOrDefault(1), strs.ElementAtOrDefault(2), strs.ElementAtOrDefault(3), dataTypeItems, contentItems);
                        openDatas.Add(openData);
                    }
                }
            }

            return openDatas;
        }
        #endregion

        #region RXgN^
        public OpenData(string rootDirectory, string directory, string filename, string datatypeStr, string contentStr, Items dataTypeItems = null, Items contentItems = null)
        {
            string[] dt = null;
            try
            {
                if (string.IsNullOrEmpty(datatypeStr))
                    dt = null;
                else
                    dt = datatypeStr.Split(';');
            }
            catch (Exception)
            {
                dt = null;
            }
            
            string[] ct = null;
            try
            {
                if (string.IsNullOrEmpty(contentStr))
                    ct = null;
                else
                    ct = contentStr.Split(';');
            }
            catch (Exception)
            {
                ct = null;
            }

            try
            {
                // Nulls become empty strings before Path.Combine. A record with no file name then
                // combines to the directory itself, which File.Exists reports as false.
                rootDirectory = ((rootDirectory == null) ? string.Empty : rootDirectory);
                directory = ((directory == null) ? string.Empty : directory);
                filename = ((filename == null) ? string.Empty : filename);

                this.Directory = ((directory == null) ? string.Empty : directory);
                this.FileName = ((filename == null) ? string.Empty : filename);

                // ファイルが存在するかどうかを取る
                var dataPath = Path.Combine(rootDirectory, directory, filename);
                if (File.Exists(dataPath))
                    IsExist = true;
                else
                    IsExist = false;
            }
            catch (Exception)
            {
                // If building or checking the path throws, both id arrays are dropped, so both
                // display strings come out empty and IsExist stays false.
                dt = null;
                ct = null;
            }

            this.DataType = dt;
            this.Content = ct;

            DataTypeString = CreateDetailString(dataTypeItems, this.DataType);
            ContentString = CreateDetailString(contentItems, this.Content);
        }
        #endregion

        #region ς
        /// <summary>
        /// Pairs every node of the tree, in pre-order, with every id and keeps the names whose ID
        /// equals an id. The output therefore follows tree order rather than id order, and a
        /// duplicated id repeats its name. Example: node X (id 1) with child Y (id 2) and ids [2,
        /// 1] give the pairs (X,2), (X,1), (Y,2), (Y,1). X and Y match, and the method returns "X
        /// Y" once Trim drops the trailing space.
        /// </summary>
        private string CreateDetailString(Items items, string[] datas)
        {
            string str = string.Empty;
            if (items != null && datas != null && datas.Count() > 0)
            {
                var strs = items.ItemCollection.Descendants( (i) => i.Children )
                    .SelectMany( (item) => datas, (item, data) => new { item = item, data = data })
                    .Where( (i) => i.item.ID == i.data )
                    .Select( (i) => i.item.Name );
                if (strs != null)
                    foreach (string s in strs)
                        str += s + " ";
            }

            return str.Trim();
        }
        #endregion

        #region More...
        public string Directory { get; private set; }
        public string FileName { get; private set; }
        #endregion

        #region tB[h
        public string[] DataType { get; private set; }
        public string DataTypeString { get; set; }
        public string[] Content { get; private set; }
        public string ContentString { get; set; }
        #endregion

        #region t@C~
        public bool IsExist { get; private set; }
        #endregion
    }


    #region Comparer#
    /// <summary>
    /// GetHashCode upper-cases Directory and FileName before joining them, so names that differ
    /// only in case hash alike, in line with the case-insensitive Equals.
    /// </summary>
    internal class OpenDataEqualityComparer : IEqualityComparer<OpenData>
    {
        #region 3997
        /// <summary>
        /// OpenData ̓
        /// @Directory ƒt@C [Mk]
        /// </summary>
        public bool Equals(OpenData od1, OpenData od2)
        {
            if (string.Compare(od1.Directory, od2.Directory, true) == 0 &&
                    string.Compare(od1.FileName, od2.FileName, true) == 0)
                return true;
            else
                return false;
        }
        #endregion

        #region 3965 err3997
        public int GetHashCode(OpenData od)
        {
            var str = string.Format("{0}\\{1}", od.Directory.ToUpper(), od.FileName.ToUpper());
            return str.GetHashCode();
        }
        #endregion
    }
    #endregion Comparer#
}
