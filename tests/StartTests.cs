/*
 * Seeds one query with one answer under project 1, opens the main window, and checks the title,
 * the query table, the browser text, the hidden project grid and the stored Path setting.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace textgenerator.Tests
{
    public class StartTests : WindowTest
    {
        [Fact]
        public void StartShowsTitleQueriesAndAnswersOfCurrentProject()
        {
            Exec("INSERT INTO Query (Name) VALUES ('apple pie')");
            Exec("UPDATE WorkProject SET Query = 1 WHERE ID = 1");
            Exec("INSERT INTO Answer (HREF, Name, Comment, PackComment, Size) VALUES ('file:///a', 'Apples', 'An apple.', 'An apple.', 9)");
            // This row links answer 1 to query 1 in project 1; the answer's name is what the
            // browser text must contain.
            Exec("INSERT INTO WorkProject (Project, Query, Answer, AnsPos, Status) VALUES (1, 1, 1, 1, 3)");

            Open();

            Assert.Equal("Text generator v 1.5 Easy mode.", Form.Text);
            DataTable queries = Get<DataTable>(Form, "dtQuery");
            Assert.Equal("apple pie", queries.Rows[0]["Query"]);
            Assert.Contains("Apples", Get<WebBrowser>(Form, "web").DocumentText);
            Assert.False(Get<DataGridView>(Form, "dgProject").Visible);
            Assert.Equal(Dir + "\\", Setting("Path"));
        }
    }
}
