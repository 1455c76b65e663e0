/*
 * Checks the File, Tools and Help menu handlers of the main window. New resets the data to the
 * single noname project, Exit disposes the form, Options edits the stop word list and the lines
 * per page, and About opens its own form. Each test seeds the database where it needs to, calls
 * Open, then invokes the handler directly and checks tables, settings and forms.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace textgenerator.Tests
{
    public class MenuTests : WindowTest
    {
        [Fact]
        public void NewEmptiesQueriesAnswersAndProjectsButNoname()
        {
            Exec("INSERT INTO Project (Name) VALUES ('fruit')");
            Exec("INSERT INTO Query (Name) VALUES ('apple pie')");
            Exec("INSERT INTO Answer (HREF, Name) VALUES ('file:///a', 'Apples')");
            Exec("INSERT INTO Chief (Name) VALUES ('good')");
            // fruit is project 2 because noname already holds ID 1; Advance mode is set so that
            // the project grid is shown and fruit can be selected.
            Exec("INSERT INTO WorkProject (Project, Query, Answer) VALUES (2, 1, 1)");
            Exec("UPDATE Setting SET [Value] = 'Advance' WHERE Name = 'Mode'");
            Open();
            DataGridView list = Get<DataGridView>(Form, "dgProject");
            // Selecting fruit makes it current and loads its one query, so the reset has something
            // to clear.
            list.CurrentCell = list.Rows[1].Cells[0];
            Assert.Equal("fruit", Setting("Project"));
            Assert.Equal(1, Get<DataTable>(Form, "dtQuery").Rows.Count);

            Call(Form, "newToolStripMenuItem_Click", null, null);

            Assert.Equal(new[] { "1|noname" }, Rows("SELECT ID, Name FROM Project"));
            // Chief is left with a single row, ID 1, whose name is empty.
            Assert.Equal(new[] { "1|" }, Rows("SELECT ID, Name FROM Chief"));
            Assert.Empty(Rows("SELECT ID FROM Query UNION ALL SELECT ID FROM Answer UNION ALL SELECT ID FROM WorkProject"));
            Assert.Equal(0, Get<DataTable>(Form, "dtQuery").Rows.Count);
            Assert.Equal("noname", Setting("Project"));
            DataTable projects = Get<DataTable>(Form, "dtProject");
            Assert.Equal(1, projects.Rows.Count);
            Assert.Equal("noname", projects.Rows[0]["Name"]);

            // Typing over the nonquery row adds a query, and it must land in project 1 now that
            // noname is current again.
            Type(Form, "dgQuery", "nonquery", "kiwi");
            Assert.Equal(new[] { "1" }, Rows("SELECT WorkProject.Project FROM WorkProject JOIN Query ON Query.ID = WorkProject.Query WHERE Query.Name = 'kiwi'"));
        }

        [Fact]
        public void ExitClosesTheProgram()
        {
            Open();
            Call(Form, "tsFileExit_Click", null, null);
            Assert.True(Form.IsDisposed);
        }

        [Fact]
        public void OptionsEditExportAndImportStopWordsAndSetLinesPerPage()
        {
            Open();
            // namestopList is pointed at a file under the test folder, so export and import read
            // and write there.
            Form.namestopList = Path.Combine(Dir, "stoplist.txt");
            Call(Form, "tsToolsOption_Click", null, null);
            cFrmOption op = Form.op;
            Assert.True(op.Visible);

            // These steps add the and a, rename a to an, then add of, which the delete handler
            // then removes.
            Type(op, "dgStopList", null, "the");
            Type(op, "dgStopList", null, "a");
            Type(op, "dgStopList", "a", "an");
            DataGridView row = Type(op, "dgStopList", null, "of");
            Call(op, "dgStopList_UserDeletingRow", row, new DataGridViewRowCancelEventArgs(row.Rows[0]));
            Assert.Equal(new[] { "the", "an" }, Rows("SELECT Name FROM StopList ORDER BY ID"));

            op.Init();
            Call(op, "tbExport_Click", null, null);
            string[] exported = File.ReadAllLines(Form.namestopList);
            // The order of lines in the file is not checked, so the lines are sorted before
            // comparing.
            System.Array.Sort(exported);
            Assert.Equal(new[] { "an", "the" }, exported);

            // Import trims spaces, skips the blank line and does not add the again, so only of is
            // appended after the existing rows.
            File.WriteAllLines(Form.namestopList, new[] { "the", " of ", "" });
            Call(op, "tbImport_Click", null, null);
            Assert.Equal(new[] { "the", "an", "of" }, Rows("SELECT Name FROM StopList ORDER BY ID"));

            // Changing the spinner writes CountRowsOFPage straight away, with no save step in
            // between.
            Get<NumericUpDown>(op, "nCountAnsPage").Value = 5;
            Assert.Equal("5", Setting("CountRowsOFPage"));
        }

        [Fact]
        public void HelpPageShipsBesideTheProgramAndAboutOpens()
        {
            Open();
            // The help page is looked up in the Additions folder under the program's base
            // directory.
            Assert.Contains("Text Generator", File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Additions", "textgenerator.htm")));

            Call(Form, "tsAbout_Click", null, null);
            Assert.NotNull(OpenForm<cFrmAbout>());
        }
    }
}
