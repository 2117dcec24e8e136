/*
 * Feeds CsvCreator the answer JSON, which holds a title array and rows of answer_contents, and
 * checks the text Save writes. The header is written plain. The date-time, the name containing a
 * comma, and values containing quotes or line breaks are quoted, with inner quotes doubled. A null
 * value becomes an empty field. Valid JSON with no rows loads but leaves IsEmpty true. Non-JSON
 * and null return false.
 */
using System.IO;
using System.Text;
using Dorlania.CYTETEC.PrintCreator.SprUploader;
using Xunit;

namespace Cytetec.Tests.SprUploader
{
    public class CsvCreatorTests
    {
        [Fact]
        public void AnswersJson_IsSavedAsCsvWithQuotedColumns()
        {
            string path = Path.Combine(TestFolder.Create(), "answers.csv");
            var csv = new CsvCreator();

            Assert.True(csv.LoadFromJson(
                "{\"title\":[\"回答日時\",\"名前\",\"回答\"]," +
                "\"answer_contents\":[[\"2020/04/01 10:00\",\"佐藤, 花子\",\"わかった\"],[\"2020/04/01 10:05\",\"鈴木\",\"\\\"ふつう\\\"\"],[null,\"田中\",\"わからない\"]]}"));
            // Rows are present, so the creator is not empty.
            Assert.False(csv.IsEmpty);
            Assert.True(csv.Save(path));

            Assert.Equal(new[]
            {
                "回答日時,名前,回答",
                "\"2020/04/01 10:00\",\"佐藤, 花子\",わかった",
                "\"2020/04/01 10:05\",鈴木,\"\"\"ふつう\"\"\"",
                ",田中,わからない",
            }, File.ReadAllLines(path, Encoding.UTF8));
        }

        [Fact]
        public void AnAnswerWithALineBreak_StaysInOneQuotedColumn()
        {
            string path = Path.Combine(TestFolder.Create(), "answers.csv");
            var csv = new CsvCreator();

            Assert.True(csv.LoadFromJson("{\"title\":[\"名前\",\"回答\"],\"answer_contents\":[[\"鈴木\",\"一行目\\n二行目\"]]}"));
            Assert.True(csv.Save(path));

            string nl = System.Environment.NewLine;
            // Rows end with Environment.NewLine. The line break inside the answer stays a bare \n
            // within its quotes.
            Assert.Equal("名前,回答" + nl + "鈴木,\"一行目\n二行目\"" + nl, File.ReadAllText(path, Encoding.UTF8));
        }

        [Fact]
        public void NoAnswersOrBadJson_AreToldApart()
        {
            var empty = new CsvCreator();
            var bad = new CsvCreator();

            // An empty answer_contents array is valid input, but it leaves nothing to save.
            Assert.True(empty.LoadFromJson("{\"title\":[\"名前\"],\"answer_contents\":[]}"));
            Assert.True(empty.IsEmpty);
            Assert.False(bad.LoadFromJson("<html>"));
            // Both calls fail, and no rows are left behind, so IsEmpty stays true.
            Assert.False(bad.LoadFromJson(null));
            Assert.True(bad.IsEmpty);
        }
    }
}
