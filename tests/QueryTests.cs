/*
 * Adds, renames and deletes queries by typing into and deleting from the main window's query grid.
 * It checks both the Query table and the ListQuery view, which pairs each query with its project
 * and status names.
 */
using System.Windows.Forms;
using Xunit;

namespace textgenerator.Tests
{
    public class QueryTests : WindowTest
    {
        [Fact]
        public void QueriesAreAddedRenamedAndDeletedThroughTheGrid()
        {
            Open();
            DataGridView row = Type(Form, "dgQuery", "nonquery", "apple pie");
            // A new query shows Ready in its third column.
            Assert.Equal("Ready", row.Rows[0].Cells[2].Value);
            row = Type(Form, "dgQuery", "nonquery", "banana split");
            Assert.Equal(new[] { "noname|apple pie|Ready", "noname|banana split|Ready" }, Rows("SELECT [Project.Name], [Query.Name], [Status.Name] FROM ListQuery"));

            Type(Form, "dgQuery", "apple pie", "apple cider");
            Assert.Equal(new[] { "apple cider", "banana split" }, Rows("SELECT Name FROM Query ORDER BY ID"));

            // banana split, the query typed last, is the one expected to go.
            Call(Form, "dgQuery_UserDeletingRow", row, new DataGridViewRowCancelEventArgs(row.Rows[0]));
            Assert.Equal(new[] { "apple cider" }, Rows("SELECT Name FROM Query"));
            Assert.Equal(new[] { "apple cider" }, Rows("SELECT [Query.Name] FROM ListQuery"));
        }
    }
}
