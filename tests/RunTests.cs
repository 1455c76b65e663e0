/*
 * Drives the main window's run commands against a local HTTP search server that the constructor
 * starts over two text documents, then checks the Status values the query table went through, the
 * status bar text and the rows left in the database. The constructor seeds three queries in
 * project 1, the first already at status 3. Each test calls the local Open so the recording
 * handlers are attached, then waits with WaitForEnd or Pump while the window's messages run.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace textgenerator.Tests
{
    /// <summary>
    /// Runs of queries against the search service stand-in, started on documents that the test
    /// makes; each query's Status values are recorded as the main window shows them.
    /// </summary>
    public class RunTests : WindowTest
    {
        private SearchService.Server server;
        /// <summary>
        /// Each Status value proposed for a dtQuery row, keyed by that row's Query text, in the
        /// order the window set them; a query never touched after Open has no key.
        /// </summary>
        private Dictionary<string, List<string>> statuses = new Dictionary<string, List<string>>();
        /// <summary>
        /// Every text the tsStatus label takes, in order, so tests can read the last message or
        /// count repeats.
        /// </summary>
        private List<string> statusBar = new List<string>();

        public RunTests()
        {
            string docs = Path.Combine(Dir, "documents");
            Directory.CreateDirectory(docs);
            File.WriteAllText(Path.Combine(docs, "apples.txt"), "Apple orchards\nApple pie is baked from apples. Cider is pressed in autumn.\n");
            File.WriteAllText(Path.Combine(docs, "yabloki.txt"), "Яблоки\nЯблоки собирают осенью. Груши растут рядом.\n");
            // Binding port 0 lets the system pick a free port; the listener is stopped at once so
            // the search server can bind the port put into the URL.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/info/";
            free.Stop();
            server = new SearchService.Server(url, docs);
            server.Start();
            // The window reads the service address from this setting, so it is set before any test
            // opens the window.
            Properties.Settings.Default["SearchServiceUrl"] = url;

            // apple pie has run before; яблоки and kiwi are ready.
            Exec("INSERT INTO Query (Name) VALUES ('apple pie')");
            Exec("INSERT INTO Query (Name) VALUES ('яблоки')");
            Exec("INSERT INTO Query (Name) VALUES ('kiwi')");
            // Status 3 is the value the first test expects rows to hold after success; the two
            // rows added next start at status 1.
            Exec("UPDATE WorkProject SET Query = 1, Status = 3 WHERE ID = 1");
            Exec("INSERT INTO WorkProject (Project, Query, Status) VALUES (1, 2, 1)");
            Exec("INSERT INTO WorkProject (Project, Query, Status) VALUES (1, 3, 1)");
        }

        public override void Dispose()
        {
            server.Stop();
            base.Dispose();
        }

        /// <summary>
        /// Hides the base Open and attaches the recorders only after the window has loaded, so
        /// values set while loading are not recorded.
        /// </summary>
        private new void Open()
        {
            base.Open();
            Get<DataTable>(Form, "dtQuery").ColumnChanged += (sender, e) =>
            {
                if (e.Column.ColumnName != "Status") return;
                string query = e.Row["Query"].ToString();
                if (!statuses.ContainsKey(query)) statuses[query] = new List<string>();
                // ProposedValue is the incoming value, so each assignment is recorded, repeats of
                // the same value included.
                statuses[query].Add(e.ProposedValue.ToString());
            };
            ToolStripStatusLabel bar = Get<ToolStripStatusLabel>(Form, "tsStatus");
            bar.TextChanged += (sender, e) => statusBar.Add(bar.Text);
        }

        private void WaitForEnd(params string[] queries)
        {
            // A query with no entry yet keeps the wait going, and the run counts as over only once
            // tlWorking is empty as well; otherwise Pump throws after 30 seconds.
            Pump(() => System.Array.TrueForAll(queries, q => statuses.ContainsKey(q) && statuses[q][statuses[q].Count - 1] == "Successful")
                && Get<ToolStripLabel>(Form, "tlWorking").Text == "");
        }

        /// <summary>
        /// The order of statuses a query passes through on a successful run.
        /// </summary>
        private static readonly string[] flow = { "Waiting", "Execing", "Writing to base", "Successful" };

        [Fact]
        public void ExecuteAllRunsEveryQueryOfTheProjectAndStoresTheAnswers()
        {
            Open();
            Call(Form, "execCurrentProjectToolStripMenuItem_Click", null, null);
            WaitForEnd("apple pie", "яблоки", "kiwi");

            // Execute all reruns the first query even though it had already succeeded.
            Assert.Equal(flow, statuses["apple pie"]);
            Assert.Equal(flow, statuses["яблоки"]);
            DataTable queries = Get<DataTable>(Form, "dtQuery");
            Assert.True(int.Parse(queries.Rows[0]["Perc"].ToString()) >= 3);
            Assert.Equal("noname successful.", statusBar[statusBar.Count - 1]);
            // Inner joins with Answer drop kiwi, which matches no document, so two rows are
            // expected; the middle column holds the first sentence of each document's body.
            Assert.Equal(new[] { "apple pie|Apple orchards|Apple pie is baked from apples.|3", "яблоки|Яблоки|Яблоки собирают осенью.|3" },
                Rows("SELECT Query.Name, Answer.Name, Answer.PackComment, WorkProject.Status FROM WorkProject JOIN Query ON Query.ID = WorkProject.Query JOIN Answer ON Answer.ID = WorkProject.Answer ORDER BY Query.ID"));
            Assert.Contains("Apple orchards", Get<WebBrowser>(Form, "web").DocumentText);
        }

        [Fact]
        public void ContinueRunsOnlyTheQueriesNotYetSuccessful()
        {
            Open();
            Call(Form, "execToolStripMenuItem_Click", null, null);
            WaitForEnd("яблоки", "kiwi");

            // The first query starts at status 3, so Continue leaves it alone and nothing is
            // recorded for it.
            Assert.False(statuses.ContainsKey("apple pie"));
            Assert.Equal(flow, statuses["яблоки"]);
            // kiwi finishes without an answer, so only the Cyrillic query has a nonzero Answer.
            Assert.Equal(new[] { "яблоки" }, Rows("SELECT Query.Name FROM WorkProject JOIN Query ON Query.ID = WorkProject.Query WHERE Answer <> 0"));
        }

        [Fact]
        public void GoButtonEndsAQueryFoundNowhereSuccessfulWithNoAnswers()
        {
            Open();
            Call(Form, "bGO_Click", Get<Button>(Form, "bGO"), System.EventArgs.Empty);
            WaitForEnd("яблоки", "kiwi");

            Assert.Equal(flow, statuses["kiwi"]);
            // A query with no match still reaches Successful, and its row keeps Answer 0.
            Assert.Equal(new[] { "0|Successful" }, Rows("SELECT WorkProject.Answer, Status.Name FROM WorkProject JOIN Status ON Status.ID = WorkProject.Status WHERE Query = 3"));
        }

        [Fact]
        public void ExecuteSelectedRunsTheSelectedQueryOnly()
        {
            Open();
            DataGridView grid = Get<DataGridView>(Form, "dgQuery");
            // Grid row 1 is the second query, the Cyrillic one, as the assertions below show.
            grid.CurrentCell = grid.Rows[1].Cells[0];
            Call(Form, "execCurrentToolStripMenuItem_Click", null, null);
            WaitForEnd("яблоки");

            Assert.Equal(flow, statuses["яблоки"]);
            Assert.False(statuses.ContainsKey("kiwi"));
            Assert.Equal(new[] { "Яблоки" }, Rows("SELECT Answer.Name FROM WorkProject JOIN Answer ON Answer.ID = WorkProject.Answer"));
        }

        [Fact]
        public void WithNoServiceTheQueueSaysItCannotStart()
        {
            // Stopping the server before Open leaves nothing listening at the configured URL.
            server.Stop();
            Open();
            Call(Form, "bGO_Click", null, null);
            // The first try and six retries each fail, and each gives back the queue's slot.
            Pump(() => statusBar.FindAll(s => s.Contains("Queue can't start")).Count == 7 && Get<ToolStripLabel>(Form, "tlWorking").Text == "");

            // kiwi reaches Execing and stays there when the queue cannot start.
            Assert.Equal(new[] { "Waiting", "Execing" }, statuses["kiwi"]);
            Assert.Empty(Rows("SELECT ID FROM Answer"));
            Assert.DoesNotContain("noname successful.", statusBar);
            // CountQuery is read through the type, so it is static and a leftover count would
            // carry into later tests.
            Assert.Equal(0, cSearcherQueue.CountQuery);
        }

        [Fact]
        public void AnErrorResultStaysAnErrorWhenItIsWritten()
        {
            Open();
            cQuantumCommand result = new cQuantumCommand();
            result.Project = "noname";
            result.Query = "kiwi";
            // The step says Error while the message says successful, so this checks which of the
            // two decides the status.
            result.curStep = (int)stategen.Error;
            Call(Form, "endCommand", result, "read result query 'kiwi' successful. Code 255");
            Call(Form, "tRecordBase_Tick", null, System.EventArgs.Empty);

            // Error is recorded twice: once by endCommand and again when the tick writes the
            // result.
            Assert.Equal(new[] { "Error", "Error" }, statuses["kiwi"]);
            Assert.Equal(new[] { "Error" }, Rows("SELECT Status.Name FROM WorkProject JOIN Status ON Status.ID = WorkProject.Status WHERE Query = 3"));
        }
    }
}
