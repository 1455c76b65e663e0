using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace textgenerator.Tests
{
    /// <summary>
    /// Each test gets a fresh database made from txtgen.sql in a folder of its own, which the
    /// program's Path setting points at, and opens the main window on it.
    /// </summary>
    public abstract class WindowTest : IDisposable
    {
        protected readonly string Dir;
        protected readonly string Db;
        protected cFrmTextgenerator Form;

        protected WindowTest()
        {
            Dir = Path.Combine(Path.GetTempPath(), "tg" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            Db = Path.Combine(Dir, "txtgen.mdb");
            SqliteConnection.CreateFile(Db);
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "txtgen.sql")));
            Exec("INSERT INTO Setting (Name, [Value]) VALUES ('Path', ?)", Dir + "\\");
            AppDomain.CurrentDomain.SetData("DataDirectory", Dir);
        }

        public virtual void Dispose()
        {
            foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
            {
                f.Close();
                f.Dispose();
            }
            Directory.Delete(Dir, true);
        }

        protected cFrmTextgenerator Open()
        {
            Form = new cFrmTextgenerator();
            Form.Show();
            Pump(() => OpenForm<cFrmShow>() == null);
            return Form;
        }

        /// <summary>
        /// A grid row as a user leaves it after typing: the cell's old text is there when the
        /// grid's CellBeginEdit handler runs and the new text when its CellEndEdit handler runs.
        /// (Mono's bound grid does not keep its rows in step with the table, so the row is a
        /// grid of its own, as the handlers read it.) A new row holds the column's default.
        /// </summary>
        protected static DataGridView Type(Form form, string grid, object oldText, string text)
        {
            DataGridView g = new DataGridView();
            g.Columns.Add("Name", "Name");
            g.Columns.Add("Perc", "Perc");
            g.Columns.Add("Status", "Status");
            g.Rows.Add(oldText, "", "");
            Call(form, grid + "_CellBeginEdit", g, new DataGridViewCellCancelEventArgs(0, 0));
            g.Rows[0].Cells[0].Value = text;
            Call(form, grid + "_CellEndEdit", g, new DataGridViewCellEventArgs(0, 0));
            return g;
        }

        protected static T OpenForm<T>() where T : Form
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f is T) return (T)f;
            }
            return null;
        }

        /// <summary>
        /// Runs the window's messages until the condition holds; fails after 30 seconds.
        /// </summary>
        protected static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                if (DateTime.Now > end) throw new TimeoutException("The window did not get there in time.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Calls a handler or method of an object by name, as its menu item, button or grid does.
        /// </summary>
        protected static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        protected static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        protected void Exec(string sql, params object[] values)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Db))
            {
                conn.Open();
                SqliteCommand comm = new SqliteCommand(sql, conn);
                foreach (object v in values) comm.Parameters.Add(new SqliteParameter { Value = v });
                comm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The rows of a query, each row's columns joined by '|'.
        /// </summary>
        protected List<string> Rows(string sql, params object[] values)
        {
            List<string> rows = new List<string>();
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Db))
            {
                conn.Open();
                SqliteCommand comm = new SqliteCommand(sql, conn);
                foreach (object v in values) comm.Parameters.Add(new SqliteParameter { Value = v });
                using (IDataReader r = comm.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string[] cols = new string[r.FieldCount];
                        for (int i = 0; i < cols.Length; i++) cols[i] = Convert.ToString(r[i]);
                        rows.Add(string.Join("|", cols));
                    }
                }
            }
            return rows;
        }

        protected string Setting(string name)
        {
            List<string> rows = Rows("SELECT [Value] FROM Setting WHERE Name = ?", name);
            return rows.Count == 0 ? null : rows[0];
        }
    }

    static class FormsExtensions
    {
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }
    }
}
