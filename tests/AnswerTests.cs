/*
 * Drives the answers tab of the main window through its handlers and checks the HTML it shows, the
 * rows it saves and the files it writes. Each test seeds answers with AddAnswers, opens the
 * window, then reads the shown page with Page and moves between pages with Click. The first test
 * checks paging at two answers per page. The second ticks and comments answers in the live page,
 * saves, and checks the stored rows, the generated page files and the size label.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace textgenerator.Tests
{
    public class AnswerTests : WindowTest
    {
        /// <summary>
        /// Answers of the query apple pie in project noname, in this order on the page.
        /// </summary>
        private void AddAnswers(params string[] packComments)
        {
            // The query gets ID 1 and each answer ID i + 1 only when these tables start empty, and
            // the WorkProject insert below depends on those IDs.
            Exec("INSERT INTO Query (Name) VALUES ('apple pie')");
            for (int i = 0; i < packComments.Length; i++)
            {
                // Names are padded to two digits so a Contains check for Answer 01 cannot also
                // match Answer 10 or later; Comment and PackComment both hold the text, and Size
                // is its length in characters.
                Exec("INSERT INTO Answer (HREF, Name, Comment, PackComment, Size) VALUES (?, ?, ?, ?, ?)",
                    "file:///a" + i, string.Format("Answer {0:00}", i + 1), packComments[i], packComments[i], packComments[i].Length);
                // Each answer is tied to project 1 and query 1 at position i + 1, so the order on
                // the page follows the order of the arguments; every row gets status 3.
                Exec("INSERT INTO WorkProject (Project, Query, Answer, AnsPos, Status) VALUES (1, 1, ?, ?, 3)", i + 1, i + 1);
            }
        }

        private string Page()
        {
            return Get<WebBrowser>(Form, "web").DocumentText;
        }

        private void Click(string button)
        {
            // Every page button goes through bFirst_Click with the button itself as sender, so the
            // page that comes up depends only on which sender is passed.
            Call(Form, "bFirst_Click", Get<Button>(Form, button), System.EventArgs.Empty);
        }

        [Fact]
        public void PageButtonsReachEveryAnswerUpToAShortLastPage()
        {
            // At two rows per page, 23 answers make 12 pages: 11 full ones and a last page that
            // holds only Answer 23.
            Exec("UPDATE Setting SET [Value] = '2' WHERE Name = 'CountRowsOFPage'");
            string[] answers = new string[23];
            for (int i = 0; i < answers.Length; i++) answers[i] = "Text " + i + ".";
            AddAnswers(answers);
            Open();
            Get<TabControl>(Form, "tcMain").SelectedIndex = 1;

            Assert.Contains("Answer 01", Page());
            Assert.Contains("Answer 02", Page());
            // Answer 03 would open page 2, so its absence shows that only the first page is drawn.
            Assert.DoesNotContain("Answer 03", Page());
            Assert.False(Get<Button>(Form, "bFirst").Visible);
            Assert.Equal("9", Get<Button>(Form, "b9").Text);
            Assert.True(Get<Button>(Form, "bLast").Visible);
            Assert.Equal("12", Get<Button>(Form, "bLast").Text);

            Click("bLast");
            // CurrentPage counts from zero, so the twelfth page is stored as 11.
            Assert.Equal("11", Setting("CurrentPage"));
            Assert.Contains("Answer 23", Page());
            Assert.DoesNotContain("Answer 22", Page());
            Assert.False(Get<Button>(Form, "b2").Visible);

            // bLeft steps back one page, to the page holding Answers 21 and 22.
            Click("bLeft");
            Assert.Contains("Answer 21", Page());
            Assert.Contains("Answer 22", Page());
            // From that page b2 is expected to lead to the page holding Answer 23.
            Click("b2");
            Assert.Contains("Answer 23", Page());
            Click("bFirst");
            Assert.Contains("Answer 01", Page());
        }

        [Fact]
        public void SaveStoresTicksAndCommentsAndWritesTheTickedTextAsPages()
        {
            string[] answers = new string[3];
            for (int a = 0; a < 3; a++)
            {
                StringBuilder text = new StringBuilder();
                // Each answer is twelve sentences tagged with its letter A, B or C, so the written
                // pages can be searched for the answers they hold.
                for (int s = 1; s <= 12; s++) text.Append("Sentence " + s + " of answer " + (char)('A' + a) + " tells a little more about apples. ");
                answers[a] = text.ToString().Trim();
            }
            AddAnswers(answers);
            Open();

            // The user ticks the first and the last answer and comments the first.
            HtmlDocument page = Get<WebBrowser>(Form, "web").Document;
            // Inputs and textareas are taken in page order, so index 0 belongs to the first answer
            // and index 2 to the third.
            page.GetElementsByTagName("input")[0].SetAttribute("checked", "checked");
            page.GetElementsByTagName("input")[2].SetAttribute("checked", "checked");
            page.GetElementsByTagName("textarea")[0].InnerText = "keep this";
            Call(Form, "bSave_Click", null, null);

            // Each row joins InWork with the Chief name: a comment is saved as the name of a Chief
            // row, and a ticked answer without a comment shows nothing after the bar. The Answer
            // <> 0 filter leaves out WorkProject rows that carry no answer.
            Assert.Equal(new[] { "True|keep this", "False|", "True|" },
                Rows("SELECT WorkProject.InWork, Chief.Name FROM WorkProject LEFT JOIN Chief ON Chief.ID = WorkProject.Chief WHERE Answer <> 0 ORDER BY WorkProject.ID"));
            // Pages are written under Dir in a folder named after the project.
            string folder = Path.Combine(Dir, "noname");
            string index = File.ReadAllText(Path.Combine(folder, "index.html"));
            Assert.Contains("nonam_001.html", index);
            Assert.Contains("nonam_002.html", index);
            // Both pages are read together because the test does not fix which answer lands on
            // which page.
            string text1 = File.ReadAllText(Path.Combine(folder, "nonam_001.html")) + File.ReadAllText(Path.Combine(folder, "nonam_002.html"));
            Assert.Contains("Sentence 1 of answer A", text1);
            Assert.Contains("Sentence 12 of answer C tells a little more about apples.", text1);
            // Answer B was left unticked, so none of its text may appear.
            Assert.DoesNotContain("answer B", text1);
            Assert.Equal("Size of project noname: 1 kB", Get<Label>(Form, "lSizeAProject").Text);

            // With no answer ticked, the index has no pages.
            page = Get<WebBrowser>(Form, "web").Document;
            // Setting checked to an empty string or to false both have to count as unticked.
            page.GetElementsByTagName("input")[0].SetAttribute("checked", "");
            page.GetElementsByTagName("input")[2].SetAttribute("checked", "false");
            Call(Form, "bSave_Click", null, null);
            // With nothing ticked the index keeps no links, and the earlier page files are deleted
            // so that only index.html is left.
            Assert.DoesNotContain("<a href", File.ReadAllText(Path.Combine(folder, "index.html")));
            Assert.Equal(new[] { "index.html" }, System.Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));
        }
    }
}
