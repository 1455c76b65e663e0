/*
 * Checks the project side of the main window. One test checks the switch between Easy and Advance
 * mode, which shows or hides the project grid, sets the title and is kept after reopening. The
 * other picks, deletes, adds and renames projects through the grid, with the current project and
 * its queries following each change.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace textgenerator.Tests
{
    public class ProjectTests : WindowTest
    {
        [Fact]
        public void AdvanceModeShowsProjectsAndIsKeptAcrossStarts()
        {
            Open();
            // The menu item toggles the mode; starting from Easy it turns Advance on and stores it
            // in the Mode setting.
            Call(Form, "tsToolsAdvMode_Click", null, null);
            Assert.Equal("Advance", Setting("Mode"));
            Assert.Equal("Text generator v 1.5 Advance mode.", Form.Text);
            Assert.True(Get<DataGridView>(Form, "dgProject").Visible);
            Assert.Equal("noname", Get<DataTable>(Form, "dtProject").Rows[0]["Name"]);
            // Closing and reopening shows that the mode is read back from the setting, not kept in
            // the form.
            Form.Close();

            Open();
            Assert.Equal("Text generator v 1.5 Advance mode.", Form.Text);
            Assert.True(Get<DataGridView>(Form, "dgProject").Visible);
            Call(Form, "tsToolsAdvMode_Click", null, null);
            Assert.Equal("Easy", Setting("Mode"));
            Assert.Equal("Text generator v 1.5 Easy mode.", Form.Text);
            Assert.False(Get<DataGridView>(Form, "dgProject").Visible);
        }

        [Fact]
        public void ProjectsAreSelectedDeletedAddedAndRenamed()
        {
            Exec("UPDATE Setting SET [Value] = 'Advance' WHERE Name = 'Mode'");
            Exec("INSERT INTO Project (Name) VALUES ('fruit')");
            Exec("INSERT INTO Query (Name) VALUES ('apple pie')");
            Exec("INSERT INTO Query (Name) VALUES ('banana split')");
            // The existing WorkProject row 1 belongs to noname and now points to apple pie; banana
            // split goes to fruit, project 2.
            Exec("UPDATE WorkProject SET Query = 1 WHERE ID = 1");
            Exec("INSERT INTO WorkProject (Project, Query) VALUES (2, 2)");
            Open();
            DataGridView projects = Get<DataGridView>(Form, "dgProject");
            DataTable queries = Get<DataTable>(Form, "dtQuery");

            // Selecting a project in the list makes it current and loads its queries.
            projects.CurrentCell = projects.Rows[1].Cells[0];
            Assert.Equal("fruit", Setting("Project"));
            // The query table is refilled on each switch, so row 0 holds the chosen project's
            // query.
            Assert.Equal("banana split", queries.Rows[0]["Query"]);
            projects.CurrentCell = projects.Rows[0].Cells[0];
            Assert.Equal("noname", Setting("Project"));
            Assert.Equal("apple pie", queries.Rows[0]["Query"]);

            // Deleting a row removes the current project and its queries' rows.
            projects.CurrentCell = projects.Rows[1].Cells[0];
            Call(Form, "dgProject_UserDeletingRow", projects, new DataGridViewRowCancelEventArgs(projects.Rows[1]));
            Assert.Equal(new[] { "noname" }, Rows("SELECT Name FROM Project"));
            // No WorkProject row may still point to project 2 once it is gone.
            Assert.Empty(Rows("SELECT ID FROM WorkProject WHERE Project = 2"));

            // A new project becomes the current one, with no queries yet; then it is renamed.
            Type(Form, "dgProject", System.DBNull.Value, "vegetable");
            // The DBNull old value above stands for the grid's empty new row.
            Assert.Equal("vegetable", Setting("Project"));
            Assert.Equal(0, queries.Rows.Count);
            // Renaming changes the same Project row rather than adding one, so only two names
            // remain.
            Type(Form, "dgProject", "vegetable", "vegetables");
            Assert.Equal(new[] { "noname", "vegetables" }, Rows("SELECT Name FROM Project ORDER BY ID"));
        }
    }
}
