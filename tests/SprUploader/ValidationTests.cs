/*
 * Drives SprUploadWindowViewModel.Validate through broken and then fixed inputs. Validate returns
 * every message joined by newlines, or null when nothing is broken. The indexer then gives each
 * property's own message, or null. Answer options are checked only while CanAnswer is true.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Dorlania.CYTETEC.PrintCreator.SprUploader;
using Xunit;

namespace Cytetec.Tests.SprUploader
{
    /// <summary>
    /// The send dialog's input rules, read back through the view model's IDataErrorInfo indexer
    /// (BaseViewModel over ValidationHandler).
    /// </summary>
    public class ValidationTests
    {
        [Fact]
        public void Validate_SetsAndClearsEachBrokenRule()
        {
            // A new view model has no layout variety selected, so an empty name yields two
            // messages.
            var vm = new SprUploadWindowViewModel { FileName = "" };

            string message = vm.Validate();

            Assert.Equal("・「プリント名」を入力してください。\n" +
                "・「問のみ」「問＋答」「問＋解説」のうち、少なくとも 1 種類選択してください。", message);
            Assert.Equal("・「プリント名」を入力してください。", vm["FileName"]);
            Assert.NotNull(vm["LayoutVariety"]);
            Assert.Null(vm["Comment"]);

            vm.FileName = "a/b";
            Assert.Equal("・「プリント名」に「 / 」は使用できません。", vm.Validate().Split('\n')[0]);

            vm.FileName = "   ";
            // 51 characters is one over the memo limit.
            vm.Comment = new string('あ', 51);
            vm.Validate();
            Assert.Equal("・「プリント名」に空白のみの文字列は指定できません。", vm["FileName"]);
            Assert.Equal("・「送信メモ」を 50 文字以下で入力してください。", vm["Comment"]);

            // Fifty characters outside the Basic Multilingual Plane, 100 UTF-16 units in all, are
            // accepted as a name.
            vm.FileName = string.Concat(Enumerable.Repeat("𠮷", 50));
            vm.Comment = null;
            // Selecting one layout clears the layout rule. A null memo is allowed.
            vm.LayoutVariety[0] = true;
            Assert.Null(vm.Validate());
            Assert.Null(vm["FileName"]);
            Assert.Null(vm["LayoutVariety"]);
        }

        [Fact]
        public void AnswerOptions_AreCheckedOnlyWhenAnswersAreTaken()
        {
            var vm = new SprUploadWindowViewModel { FileName = "テスト", CanAnswer = true };
            vm.LayoutVariety[0] = true;
            // The options are empty, whitespace only, and nine characters, one over the limit of
            // eight.
            vm.AnswerOptions = new ObservableCollection<string> { "", " ", "とてもよくわかった" };

            vm.Validate();
            // Option messages are numbered from 1 by position, and all of them sit under the one
            // AnswerOptions key.
            Assert.Equal("・「回答選択肢 1」を入力してください。\n" +
                "・「回答選択肢 2」に空白のみの文字列は指定できません。\n" +
                "・「回答選択肢 3」を 8 文字以下で入力してください。", vm["AnswerOptions"]);

            // Unfilled later options are fine once the first has text.
            vm.AnswerOptions = new ObservableCollection<string> { "はい", null, null };
            Assert.Null(vm.Validate());

            vm.AnswerOptions = new ObservableCollection<string> { null, null, null };
            vm.CanAnswer = false;
            // When answers are not taken, even all-null options pass.
            Assert.Null(vm.Validate());
        }
    }
}
