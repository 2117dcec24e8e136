/*
 * Exercises the archive helpers in the common SprOperator code. SprFile packs a folder and can
 * extract all of it or one entry. TmxFile packs the folder around a print file but leaves out
 * .tmesec files. CheckNewData tells new archives from old presen data. ClassInfoXml writes class
 * ranges and reads them back, and FolderCopy copies subfolders only when asked. Each test works in
 * its own temp folder.
 */
using System.IO;
using Dorlania.CYTETEC.Common.SprOperator;
using Xunit;

namespace Cytetec.Tests.SprOperator
{
    public class SprFileTests
    {
        [Fact]
        public void SaveSprFile_ThenExtract_GivesBackTheFiles()
        {
            // Create accepts nested paths such as "data/Document" and makes every level.
            string root = TestFolder.Create("data/Document", "out");
            File.WriteAllText(Path.Combine(root, "data", "Document", "Document.prt"), "print");
            var spr = new SprFile(Path.Combine(root, "a.spr"));

            Assert.True(spr.SaveSprFile(Path.Combine(root, "data")));
            // ExtractSprData returns the folder it extracted into. Entries are stored relative to
            // the packed folder, so "data" itself does not appear.
            string extracted = spr.ExtractSprData(Path.Combine(root, "out"));

            Assert.Equal("print", File.ReadAllText(Path.Combine(extracted, "Document", "Document.prt")));
            // Entry names use forward slashes, and GetFile returns the path of the one extracted
            // file.
            string single = spr.GetFile("Document/Document.prt", Path.Combine(root, "out"));
            Assert.Equal("print", File.ReadAllText(single));
            // A name that is not in the archive gives null.
            Assert.Null(spr.GetFile("Document/none.prt", Path.Combine(root, "out")));
            // A source folder that does not exist makes SaveSprFile return false instead of
            // throwing.
            Assert.False(spr.SaveSprFile(Path.Combine(root, "missing")));
        }

        [Fact]
        public void CreateTmxFile_PacksThePrintFolderWithoutTheSecFiles()
        {
            string root = TestFolder.Create("data/sub", "out");
            File.WriteAllText(Path.Combine(root, "data", "Document.tm"), "print");
            File.WriteAllText(Path.Combine(root, "data", "sub", "1.png"), "png");
            File.WriteAllText(Path.Combine(root, "data", "a.tmesec"), "sec");
            var tmx = new TmxFile(Path.Combine(root, "a.tmx"));

            // The call takes the print file's path, and packs that file's whole folder, including
            // subfolders. A null return is the success result.
            Assert.Null(tmx.CreateTmxFile(Path.Combine(root, "data", "Document.tm"), Path.Combine(root, "a.tmx"), "Document.tm"));
            string extracted = tmx.ExtractTmxData(Path.Combine(root, "out"));

            Assert.Equal("print", File.ReadAllText(Path.Combine(extracted, "Document.tm")));
            Assert.Equal("png", File.ReadAllText(Path.Combine(extracted, "sub", "1.png")));
            // Files with the .tmesec extension are left out of the archive.
            Assert.False(File.Exists(Path.Combine(extracted, "a.tmesec")));
        }

        [Fact]
        public void CheckNewData_FalseWhenTheArchiveHoldsOldPresenData()
        {
            // The "new" archive holds a Document folder. The "old" one holds ObjectData.xml at its
            // root, next to an empty Data folder.
            string root = TestFolder.Create("new/Document", "old/Data");
            File.WriteAllText(Path.Combine(root, "new", "Document", "1.png"), "x");
            File.WriteAllText(Path.Combine(root, "old", "ObjectData.xml"), "<x/>");
            var made = new SprFile(Path.Combine(root, "new.spr"));
            var old = new SprFile(Path.Combine(root, "old.spr"));
            made.SaveSprFile(Path.Combine(root, "new"));
            old.SaveSprFile(Path.Combine(root, "old"));

            Assert.True(made.CheckNewData());
            Assert.True(made.CheckPresenData());
            Assert.False(old.CheckNewData());
            // An archive that was never written counts as not new.
            Assert.False(new SprFile(Path.Combine(root, "none.spr")).CheckNewData());
        }

        [Fact]
        public void ClassInfoXml_AddThenLoad_GivesClassFiles()
        {
            string root = TestFolder.Create();
            string xml = Path.Combine(root, "ClassInfo.xml");
            var writer = new ClassInfoXml(xml);
            // The arguments are a class number, a kind, a start file and an end file. Each
            // successful add returns CodeSuccess.
            Assert.Equal(ClassInfoXml.CodeSuccess, writer.AddClassInfoXml(1, "SideSmall", "00_01", "00_03"));
            Assert.Equal(ClassInfoXml.CodeSuccess, writer.AddClassInfoXml(2, "SideSmall", "00_04", "00_05"));

            // With true as the second argument, the object reads the file written above.
            var reader = new ClassInfoXml(xml, true);
            Assert.Equal(2, reader.GetTotalClassCount());
            Assert.Equal("00_01", reader.GetStartFile("SideSmall"));
            // With index 1, GetEndFile gives the first class's end. Without an index, it gives the
            // end of the last class added, "00_05".
            Assert.Equal("00_03", reader.GetEndFile("SideSmall", 1));
            Assert.Equal("00_05", reader.GetEndFile("SideSmall"));
            // A kind with no classes gives an empty string, not null.
            Assert.Equal("", reader.GetStartFile("Wide"));
        }

        [Fact]
        public void FolderCopy_CopiesSubfoldersOnlyWhenAsked()
        {
            string root = TestFolder.Create("src/sub");
            File.WriteAllText(Path.Combine(root, "src", "a.txt"), "a");
            File.WriteAllText(Path.Combine(root, "src", "sub", "b.txt"), "b");

            // With false, only the files at the top level are copied, and no subfolder is created.
            FileHandling.FolderCopy(Path.Combine(root, "src"), Path.Combine(root, "flat"), false);
            FileHandling.FolderCopy(Path.Combine(root, "src"), Path.Combine(root, "deep"), true);

            Assert.True(File.Exists(Path.Combine(root, "flat", "a.txt")));
            Assert.False(Directory.Exists(Path.Combine(root, "flat", "sub")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(root, "deep", "sub", "b.txt")));
        }
    }
}
