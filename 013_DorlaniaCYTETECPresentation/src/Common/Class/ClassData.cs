/*
 * Finds a free numbered class folder name for a new class, counting up from class1. A name is free
 * only when that folder is missing under the data save path and no class entry in the imported
 * class list uses it. The full path is returned and the bare name is written back through the ref
 * parameter.
 */
using System.Windows;
using System.IO;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation.Common.Class
{
    /// <summary>
    /// クラスに関する共通処理
    /// </summary>
    internal class ClassData
    {
        /// <summary>
        /// クラスに関する共通処理
        /// </summary>
        public ClassData()
        {
        }

        /// <summary>
        /// 作成するクラスのディレクトリチェック
        /// </summary>
        /// <param name="importClassList">クラス一覧ドキュメント</param>
        /// <param name="classDirectoryName">--作成するクラス作成ディレクトリ</param>
        /// <returns></returns>
        public static string CheckNewClassDirectory(XmlDocument importClassList, ref string classDirectoryName)
        {
            string classDirectory = null;

            // Candidates run from class1 to class999. For example, if class1 and class2 exist on
            // disk and class3 is neither on disk nor listed, the result is the class3 path and
            // classDirectoryName becomes "class3".
            for (int i = 1; i < 1000; ++i)
            {
                classDirectory = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[] { 
                    InitializePresentation.DataSavePath, 
                    "class" + i 
                });

                // A folder missing on disk is still passed over when the import list already
                // assigns that name to a class.
                if (!Directory.Exists(classDirectory))
                {
                    // 存在しないディレクトリの場合はチェックしたディレクトリを作成するディレクトリとして返す
                    if (importClassList.SelectSingleNode(
                        "/presentation/classes/class[@directory ='class" + i + "']") == null)
                    {
                        classDirectoryName = "class" + i;
                        break;
                    }
                }
                else
                {
                    // クラスディレクトリ上限まで達しても存在する場合
                    if (i == 1000)
                    {
                        classDirectory = null;
                    }
                }
            }

            return classDirectory;
        }
    }
}
