/*
 * Tests the TestMasterSearcher program in three ways. It checks the entry point's return code for
 * bad arguments. It checks the tests that decide whether a folder is an install root and whether
 * an exe is valid. It also runs a search over a folder tree. The search depends on static state:
 * SearchExe, RootSearchFolder and InstallFolders are set first, the private searchMain is called
 * by reflection, and results collect in SelectOldExeForm.InstallFolders. Each test therefore sets
 * the statics it relies on.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Dorlania.CYTETEC.TestMasterSearcher;
using Xunit;

namespace Cytetec.Tests.TestMasterSearcher
{
    public class ProgramTests
    {
        /// <summary>
        /// The assembly's entry point is called by reflection, with the whole argument array passed
        /// as its single parameter.
        /// </summary>
        private static int Main(params string[] args)
        {
            return (int)typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// A folder counts as an install when it holds an empty MasterEng.exe, an InstallIni.xml
        /// and at least one subfolder. The flags leave out the last two.
        /// </summary>
        private static string MakeInstall(string folder, bool installIni = true, bool subFolder = true)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "MasterEng.exe"), "");
            if (installIni)
                File.WriteAllText(Path.Combine(folder, "InstallIni.xml"), "<x/>");
            if (subFolder)
                Directory.CreateDirectory(Path.Combine(folder, "Data"));
            return folder;
        }

        [Fact]
        public void Main_WrongArguments_Return10()
        {
            string data = TestFolder.Create();
            // A lone argument, a different exe name, and a data folder that does not exist all
            // return 10.
            Assert.Equal(10, Main(data));
            Assert.Equal(10, Main("Master.exe", data));
            Assert.Equal(10, Main("MasterEng.exe", Path.Combine(data, "missing")));
        }

        [Fact]
        public void RootFolderAndExe_NeedExeInstallIniAndASubfolder()
        {
            // The checks compare against SearchExe, so it must be set first.
            Program.SearchExe = Program.MasterEngExe;
            string root = TestFolder.Create();
            string install = MakeInstall(Path.Combine(root, "ok"));

            Assert.True(Program.IsTestMasterRootFolder(install));
            Assert.False(Program.IsTestMasterRootFolder(MakeInstall(Path.Combine(root, "noini"), installIni: false)));
            Assert.False(Program.IsTestMasterRootFolder(MakeInstall(Path.Combine(root, "nosub"), subFolder: false)));
            Assert.True(Program.IsValidTestMasterExe(Path.Combine(install, "MasterEng.exe")));
            File.WriteAllText(Path.Combine(install, "Other.exe"), "");
            // Another exe name fails, even inside a valid install folder.
            Assert.False(Program.IsValidTestMasterExe(Path.Combine(install, "Other.exe")));
        }

        [Fact]
        public void Search_FindsEveryInstallFolderUnderTheRoot()
        {
            Program.SearchExe = Program.MasterEngExe;
            string root = TestFolder.Create();
            string first = MakeInstall(Path.Combine(root, "a", "Eng"));
            string second = MakeInstall(Path.Combine(root, "b", "c", "Eng2"));
            // This folder lacks InstallIni.xml, so the search must skip it.
            MakeInstall(Path.Combine(root, "d", "NoIni"), installIni: false);
            RootFolderSpecify.RootSearchFolder = root;
            // The list is static and collects results, so it starts empty here.
            SelectOldExeForm.InstallFolders = new List<string>();

            using (var searching = new Searching())
            {
                // a window handle for its Invoke calls; the form is not shown
                System.IntPtr handle = searching.Handle;
                // searchMain is private and runs synchronously on the test thread.
                typeof(Searching).GetMethod("searchMain", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(searching, null);
            }

            // Both nested installs are found, with "a" before "b", and the folder without an ini
            // is left out.
            Assert.Equal(new[] { first, second }, SelectOldExeForm.InstallFolders);
        }
    }
}
