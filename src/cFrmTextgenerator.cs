/*
 * Main window of a text generator that keeps its settings, projects, queries and answers in a Jet
 * database, reached through OLE DB with a new connection opened and closed in each method. Project
 * and query names are copied into the in-memory tables dtProject and dtQuery, which the two grids
 * show. Answers are drawn as an HTML page with paging in a WebBrowser. A run builds a
 * cSearcherQueue whose events are sent back to the UI thread; each finished cSearcher goes into
 * waiting, and a one-second timer writes one of them per tick into Answer and WorkProject. Saving
 * reads the page's checkboxes and comment boxes back into the database, then splits the text of
 * the selected answers into numbered html files listed by an index.html page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections;

namespace textgenerator
{
    /// <summary>
    /// The form owns all database access, the run queues and the rendered answer page; every
    /// handler that changes data reloads the grids or the page itself afterwards.
    /// </summary>
    public class cFrmTextgenerator : Form
    {
        #region Поля и свойства

        /// <summary>
        /// Searchers that finished running, queued by endCommand and taken one per tick by
        /// tRecordBase_Tick, which writes their answers to the database.
        /// </summary>
        private Queue<cSearcher> waiting;
        /// <summary>
        /// Search queues that are still running; bGO_Click and execCurrentToolStripMenuItem_Click
        /// add to it and endPack removes from it, and the timer stops only when this list and
        /// waiting are both empty.
        /// </summary>
        private List<cSearcherQueue> pack;
        /// <summary>
        /// Full path of the log file that Log rewrites, set by the constructor to a file in the
        /// startup folder.
        /// </summary>
        public string nameLog;
        /// <summary>
        /// Path of stoplist.txt in the startup folder, set by InitTable.
        /// </summary>
        public string namestopList;

        /// <summary>
        /// OLE DB connection string read by every database method; it starts as the string from the
        /// application settings and InitTable replaces it with one pointing at txtgen.mdb in the
        /// folder stored under the "Path" setting.
        /// </summary>
        public string Provider;
        /// <summary>
        /// Message of the last exception caught by a database method; updateProject, updateQuery
        /// and the timer reset it to "" and check it to decide whether to go on to the next
        /// statement.
        /// </summary>
        string Error;

        /// <summary>
        /// Matches tags, entities, a semicolon, two whitespace characters, CR or LF; delControl
        /// deletes every match.
        /// </summary>
        Regex exControl = new Regex(@"(?:(<.*?>)|(&.*?;)|(;)|(\s\s)|(\r)|(\n))", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Parses the form HTML read back from the browser: group 1 is "checked" when the box
        /// carries that attribute, group 2 is the number after name=on, and group 3 is the text
        /// inside the following textarea.
        /// </summary>
        Regex updAnswer = new Regex(@"<input\s?type=checkbox(?:\s?|\s?(checked)\s?)value=on\s?name=on([0-9]*)>.*?<textarea\s?.*?>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Matches a whole span element with its content, so linked fragments in a result comment
        /// are dropped before the other clean-up steps.
        /// </summary>
        Regex delhref = new Regex(@"<span\s+.*?>.*?</span>", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Matches any remaining tag, an entity such as &amp;amp; or &amp;#39;, and CR or LF.
        /// </summary>
        Regex deltag = new Regex(@"<.*?>|&[a-z0-9#]*;|\n|\r", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Matches a run of three dots, which is deleted so the dots are not taken for sentence
        /// ends.
        /// </summary>
        Regex delppp = new Regex(@"\.\.\.", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Matches letters, a dot and letters with no space between, such as "end.Start"; corSense
        /// puts the space back.
        /// </summary>
        Regex chgpsp = new Regex(@"([a-z]+)\.([a-z]+)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Matches two whitespace characters; the clean-up loops replace them with one space until
        /// the text stops getting shorter.
        /// </summary>
        Regex dblsp = new Regex(@"\s\s", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Matches a file name made of non-digit characters, optional digits and html, such as
        /// garde_007.html or index.html; bSave_Click deletes such files before writing new ones.
        /// </summary>
        Regex prjFile = new Regex(@"([^0-9\\]+)[0-9]*.html", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// A sentence is the shortest text up to a dot that is followed by whitespace; group 1
        /// holds the sentence with its dot.
        /// </summary>
        Regex sence = new Regex(@"(.*?\.)\s", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// True while the constructor loads data, so the CellEndEdit handlers ignore edits caused
        /// by the loading.
        /// </summary>
        private bool init;
        /// <summary>
        /// Set while a tick writes a searcher's answers, so a tick that starts in the meantime
        /// returns without taking another one.
        /// </summary>
        private bool busyrecord;

        /// <summary>
        /// Start-up window shown while the constructor connects to the database and fills the
        /// grids.
        /// </summary>
        private cFrmShow sh;
        /// <summary>
        /// Options window, created on the first click of Options and shown again on later clicks.
        /// </summary>
        public cFrmOption op;

        /// <summary>
        /// Query cell text captured when an edit starts; updateQuery uses it to find the row to
        /// rename, and it is reset to "" after each edit.
        /// </summary>
        private string oldQuery;
        /// <summary>
        /// Project cell text captured when an edit starts; updateProject uses it to find the
        /// project to rename, and it is reset to "" after each edit.
        /// </summary>
        private string oldProject;

        #endregion

        #region TForms
        private System.ComponentModel.IContainer components;
        private ToolStrip tsMain;
        private ToolStripDropDownButton tsFile;
        private ToolStripDropDownButton tsTools;
        private ToolStripDropDownButton mHelp;
        private ToolStripMenuItem tsHelp;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsTech;
        private ToolStripMenuItem tsUpdate;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsAbout;
        private ToolStripLabel tlWorking;
        private StatusStrip stStatus;
        private ToolStripStatusLabel tsStatus;
        private TabControl tcMain;
        private TabPage tpQuery;
        private TabPage tpAnswer;
        private ToolStripMenuItem tsToolsAdvMode;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tsToolsOption;
        private ToolStripMenuItem tsFileExit;
        
        /// <summary>
        /// DataSet holding dtQuery and dtProject, bound to the grids through srcQuery and
        /// srcProject.
        /// </summary>
        private DataSet history;
        /// <summary>
        /// In-memory list of queries with columns Query (unique), Perc (step counter kept as text)
        /// and Status, refilled by selectQuery.
        /// </summary>
        private DataTable dtQuery;
        private DataColumn dcQueryQuery;
        private BindingSource srcQuery;
        private DataGridView dgQuery;
        private DataColumn dcQueryPerc;
        private DataColumn dcQueryStatus;
        private Panel panel1;
        private Button bGO;
        private Panel panel2;
        private Button bSave;
        private WebBrowser web;
        private Panel panel3;
        private Button bRight;
        private Button b9;
        private Button b8;
        private Button b7;
        private Button b6;
        private Button b5;
        private Button b4;
        private Button b3;
        private Button b2;
        private Button b1;
        private Button bLeft;
        private Button bLast;
        private Button bFirst;
        /// <summary>
        /// One-second timer that blinks the working label and writes finished searchers to the
        /// database; it is started with each run and stops itself when nothing is left.
        /// </summary>
        private System.Windows.Forms.Timer tRecordBase;
        private ToolStripDropDownButton tsProcess;
        private ToolStripMenuItem execCurrentProjectToolStripMenuItem;
        private ToolStripMenuItem execToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem execCurrentToolStripMenuItem;
        private DataGridViewTextBoxColumn queryDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn percDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn statusDataGridViewTextBoxColumn;
        private Label lSizeQProject;
        private Label lSizeAProject;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        /// <summary>
        /// In-memory list of project names (unique), refilled by selectProject.
        /// </summary>
        private DataTable dtProject;
        private DataColumn dcProjectName;
        private BindingSource srcProject;
        private DataGridView dgProject;
        private Splitter splitter1;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор формы
        /// 
        /// При запуске приложения:
        /// - Запуск потока формы sh
        /// - Соединение с БД
        /// - Инициализация отображения QueryResearcher 
        /// </summary>
        public cFrmTextgenerator()
        {
            // Keeps the grid edit handlers inactive until loading is complete.
            init = true;
            Error = "";
            // The log file lives next to the executable.
            nameLog = Application.StartupPath + @"\urlresearcher.log";

            oldQuery = "";
            oldProject = "";

            busyrecord = false;

            // The start-up window is created first so it is on screen during the slow database
            // work below.
            sh = new cFrmShow();
            // Lock object for Log, created before any code can write to the log.
            writeBuf = new bool[1];
            // Mono's X11 driver crashes when the start-up window runs its own message loop on a
            // second thread (seen), so it is shown from this thread and closes from the main loop.
            sh.Show();
            sh.Refresh();

            // dbValue needs a connection string before InitTable can read the "Path" setting, so
            // the one from the application settings is used first.
            Provider = textgenerator.Properties.Settings.Default.txtgenConnectionString;
            op = null;

            // Builds the controls, the DataSet and the bindings that InitTable then fills.
            InitializeComponent();
            // Mono drops a DataMember set before the DataSet holds its table, so it is set again.
            srcQuery.DataMember = "Query";
            srcProject.DataMember = "Project";

            // Both run lists start empty; nothing is added to them until a run is started from the
            // menu or the GO button.
            waiting = new Queue<cSearcher>();
            pack = new List<cSearcherQueue>();

            // Chooses the database, sets the mode and fills both grids and the answer page.
            InitTable();

            // Set only after all loading, so the start-up window stays up for the whole start.
            sh.end = true;
            // From here on, edits in the grids are written to the database.
            init = false;
        }

        #endregion

        #region Инициализация таблицы

        /// <summary>
        /// Инициализация таблицы
        /// 
        /// - Определение переменных на основании данных из БД (table Setting)
        /// - Инициализация переменных для отображения (query и answer)
        /// - Получение могда(Easy или Advance), в котором программа была закрыта при последнем запуске
        /// </summary>
        /// 
        private void InitTable()
        {
            // The stop list is looked up in the startup folder, not in the database folder.
            namestopList = Application.StartupPath + @"\stoplist.txt";

            // A stored folder is only tried; if txtgen.mdb cannot be opened there, the code falls
            // back to the startup folder.
            if (dbValue("Path") != "")
            {
                string Path = dbValue("Path");
                // The stored path is joined to the file name as it is, so it must end with a
                // backslash: "C:\data\" gives Data Source=C:\data\txtgen.mdb.
                Provider = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + Path + "txtgen.mdb;" + "Persist Security Info=True";
                OleDbConnection conn = new OleDbConnection(Provider);
                try
                {
                    // The connection is opened only to test the path; no data is read through it.
                    conn.Open();
                }
                catch (Exception e)
                {
                    // The failure is kept in Error; start-up goes on with the fallback below.
                    Error = e.Message;
                    // если не удалось указанному пути установить соединение, то устанавливается соединение по пути запуска программы
                    Provider = textgenerator.Properties.Settings.Default.txtgenConnectionString;
                    // The fallback path is written into the database named by the settings string,
                    // overwriting the stored folder that failed.
                    dbValue("Path", Application.StartupPath + @"\");
                    // Provider is rebuilt from the path just stored, which is now the startup
                    // folder.
                    Provider = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + dbValue("Path") + "txtgen.mdb;" + "Persist Security Info=True";
                }
                // Closes the test connection only when it actually opened.
                if (conn.State == ConnectionState.Open) conn.Close();
            }

            // With no stored folder, the startup folder is stored, so later reads of "Path" always
            // get a value ending with a backslash.
            if (dbValue("Path") == "") dbValue("Path", Application.StartupPath + @"\");

            // Определение на каком режиме (проекты или без проектов) закончено предыдущее выполнение программы
            switch (dbValue("Mode"))
            {
                // Easy mode hides the project list; the current project then stays whatever the
                // "Project" setting holds. Any other stored mode matches neither case and leaves
                // the designer's defaults.
                case "Easy":
                    dgProject.Visible = false;
                    this.Text = dbValue("NameOfProgramm") + " Easy mode.";
                    tsToolsAdvMode.Text = "Advance mode";
                    break;
                // Advance mode shows the project list and fills it before the queries are loaded.
                case "Advance":
                    dgProject.Visible = true;
                    this.Text = dbValue("NameOfProgramm") + " Advance mode.";
                    tsToolsAdvMode.Text = "Easy mode";
                    selectProject();
                    break;
            }
            // Инициализация БД запросов
            selectQuery();
            // Инициализация БД ответов
            refreshAnswer();
        }

        #endregion

        #region Вывод окна загрузки на экран
        /// <summary>
        /// Вывод окна загрузки(старта) на экран
        /// </summary>
        public void st()
        {
            // Shows the start-up window modally, so the caller is blocked until that window
            // closes.
            sh.ShowDialog();
        }
        #endregion

        #region PUBLIC метод db_value(string name) и db_value(string name, string val)

        /// <summary>
        /// PULIC метод получения значения 
        /// </summary>
        /// <param name="name">Имя поля</param>
        /// <returns>Значение поля</returns>
        public string dbValue(string name)
        {
            // Returns "" when the setting does not exist: ExecuteScalar gives null, ToString
            // throws, and the catch leaves s empty. A failing Open is outside the try and reaches
            // the caller.
            string s = "";
            OleDbConnection conn = new OleDbConnection(Provider);
            // Инициализация переменных подключения к БД
            conn.Open();
            // OLE DB binds ? placeholders by position, so the parameter name below is only a
            // label.
            OleDbCommand comm = new OleDbCommand("SELECT [Value] FROM Setting WHERE Name = ?");
            comm.CommandType = CommandType.Text;
            comm.Connection = conn;
            comm.Parameters.Add("Name", OleDbType.WChar);
            comm.Parameters[0].Value = name;
            try
            {
                // A NULL Value gives DBNull, whose ToString is "", so a NULL setting also reads as
                // "".
                s = comm.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            // Each call opens and closes its own connection, so dbValue can be called from inside
            // other methods that hold a connection open.
            conn.Close();
            return s;
        }

        /// <summary>
        /// PUBLIC метод записи значения
        /// 
        /// - проверка, что значения для объекта с заданным именем name, не существует, и в случае, если существует сделать update
        /// -если не существует, то сделать insert
        /// </summary>
        /// <param name="name">Имя поля</param>
        /// <param name="val">Значение поля</param>
        /// <returns>Значение поля после записи</returns>
        public string dbValue(string name, string val)
        {
            // Writes a setting, choosing UPDATE or INSERT by reading it first, and returns the
            // value read back afterwards.
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            // INSERT is the default text; the branch below replaces it when the setting already
            // has a value.
            OleDbCommand comm = new OleDbCommand("INSERT INTO `Setting` (`Name`, `Value`) VALUES (?, ?)");

            // Проверка новых данных name и val
            if (dbValue(name) != "")
            {
                // Подготовка команды comm
                comm.CommandText = "UPDATE `Setting` SET `Value` = ? WHERE (`Name` = ?)";
                comm.CommandType = CommandType.Text;
                comm.Connection = conn;
                // Parameters are added in the order of the ? marks in the UPDATE: Value first,
                // then Name.
                comm.Parameters.Add("Value", OleDbType.WChar);
                comm.Parameters.Add("Name", OleDbType.WChar);
                comm.Parameters[0].Value = val;
                comm.Parameters[1].Value = name;
            }
            else 
            {
                // подготовка команды comm:
                comm.CommandType = CommandType.Text;
                comm.Connection = conn;
                // добавление {названия полей }
                comm.Parameters.Add("Name", OleDbType.WChar);
                comm.Parameters.Add("Value", OleDbType.WChar);
                // добавление {параметров}
                comm.Parameters[0].Value = name;
                comm.Parameters[1].Value = val;
            }
            try
            {
                // There is no catch here, so a failing write reaches the caller after the finally
                // closes the connection.
                comm.ExecuteNonQuery();
            }
            finally
            { 
                // закрытие переменной conn
                conn.Close();
            }

            // Returns what the table now holds, e.g. dbValue("Path", "D:\x\") returns "D:\x\"
            // after the write.
            return dbValue(name);
        }

        #endregion

        #region Публичные методы работы с файлами и строками (Log, checkIfDirectory, path, filewoext, fileonlyext, filename, delControl, corSence)

        /// <summary>
        /// Пишет текст запроса в файл 
        /// </summary>
        /// <param name="str">Запрос</param>
        public void Log(string str)
        {
            // Appends a time-stamped line by reading the whole file and writing it back with the
            // new line added, so each call costs time in proportion to the file's size.
            string s;
            // Serialises callers on different threads, so one call's read and rewrite cannot
            // interleave with another's and lose a line.
            lock (writeBuf)
            {
                s = "";
                if (File.Exists(nameLog))
                {
                    // Skipped on the first call, when the file does not exist yet; then s stays ""
                    // and the file is created.
                    StreamReader sr = new StreamReader(nameLog);
                    s = sr.ReadToEnd();
                    sr.Close();
                }
                // Opening the writer truncates the file, which is why its old content was read
                // first.
                StreamWriter sw = new StreamWriter(nameLog);
                sw.Write(s);
                // The timestamp uses DateTime.ToString with the current culture's format.
                sw.WriteLine(DateTime.Now.ToString() + " " + str);
                sw.Close();
            }
        }

        // writeBuf(используется только в методе Log) - объект блокировок, чтобы решить проблему невозможности одновременного вызова метода Log из разных потоков
        bool[] writeBuf;

        /// <summary>
        /// Проверяет является ли объект dir папкой
        /// </summary>
        /// <param name="dir">Имя файла/папки</param>
        /// <returns>
        /// True - если является папкой, и 
        /// False - если файлом
        /// </returns>
        public bool CheckIfDirectory(string dir)
        {
            // File.GetAttributes throws when the path does not exist, so callers pass paths that
            // have just been listed.
            bool isDirectory = false;
            if ((File.GetAttributes(dir) & FileAttributes.Directory) == FileAttributes.Directory)
                isDirectory = true;
            return isDirectory;
        }


        /// <summary>
        /// Возвращает путь объекта fname, без имени файла fname, т.е. в качестве результата метод возвращает имя папки, в которой расположен объект fname
        /// </summary>
        /// <param name="fname">Имя файла</param>
        /// <returns>Возращает имя папки, если name является файлом, т.е возвращает имя папки, в которой расположен объект fname</returns>
        public string path(string fname)
        {
            // Cuts at the last backslash: "C:\a\b.txt" gives "C:\a"; a name with no backslash is
            // returned unchanged.
            string path = fname;
            if (fname.LastIndexOf("\\") != -1)
                path = fname.Substring(0, fname.LastIndexOf("\\"));
            return path;
        }

        /// <summary>
        /// Возвращает имя файла fname, без расширения
        /// </summary>
        /// <param name="fname">Полное имя файла</param>
        /// <returns>Имя файла без пути и расширения</returns>
        public string filewoext(string fname)
        {
            // Takes the name after the last backslash and cuts at its last dot: "C:\a\b.tar.gz"
            // gives "b.tar". Because filename returns "" when there is no backslash, "b.txt" gives
            // "".
            string wext = filename(fname);
            if (wext.LastIndexOf(".") != -1)
                wext = wext.Substring(0, wext.LastIndexOf("."));
            return wext;
        }


        /// <summary>
        /// Возвращает расширение файла fname, без имени
        /// </summary>
        /// <param name="fname">Полное имя файла</param>
        /// <returns>Расширение</returns>
        public string fileonlyext(string fname)
        {
            // Looks for the last dot in the whole string: "C:\a\b.txt" gives "txt", and a string
            // with no dot gives "".
            string onlyName = "";
            if (fname.LastIndexOf(".") != -1)
                onlyName = fname.Substring(fname.LastIndexOf(".") + 1);
            return onlyName;
        }

        /// <summary>
        /// Возвращает имя файла без пути
        /// </summary>
        /// <param name="fname">Полное имя файла</param>
        /// <returns>Имя файла без пути</returns>
        public string filename(string fname)
        {
            // "C:\a\b.txt" gives "b.txt", but a name with no backslash gives "" rather than the
            // name itself.
            string filename = "";
            if (fname.LastIndexOf("\\") != -1)
                filename = fname.Substring(fname.LastIndexOf("\\") + 1);
            return filename;
        }

        /// <summary>
        /// Убирает из имени все спец-символы или переносы
        /// </summary>
        /// <param name="fname">Исходная строка</param>
        /// <returns>Имя файла без спец-символов</returns>
        public string delControl(string fname)
        {
            // Removes every exControl match, e.g. "a&amp;b<br>" followed by CR LF becomes "ab".
            return exControl.Replace(fname, "");
        }

        /// <summary>
        /// Вставка пробела после точки между словами
        /// </summary>
        /// <param name="match">Найденное совпадение</param>
        /// <returns>Строка с пробелом после точки</returns>
        public string corSense(Match match)
        {
            // MatchEvaluator for chgpsp: the match "end.Start" becomes "end. Start", so the
            // sentence regex can split there.
            return match.Groups[1].Value + ". " + match.Groups[2].Value;
        }

        /// <summary>
        /// Экранирует значение для выражения фильтра DataTable.Select
        /// </summary>
        private static string escFilter(string value)
        {
            // Doubles each single quote so the value can sit inside '...' in a DataTable.Select
            // filter: "it's" becomes "it''s"; null becomes "".
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion

        #region Кнопка помощь
        /// <summary>
        /// Метод, выполняемый при нажатии кнопки помощь
        /// </summary>
        private void tsHelp_Click(object sender, System.EventArgs e)
        {
            // Opens the help page with the program the system associates with .htm files; Start
            // throws if the file is missing.
            Process pr = new Process();
            pr.StartInfo.FileName = Application.StartupPath + "\\Additions\\textgenerator.htm";
            pr.Start();
        }
        #endregion

        #region Кнопка технической поддержки
        /// <summary>
        /// обработчик события, который вызывается при нажатии кнопки Tech
        /// </summary>
        private void tsTech_Click(object sender, System.EventArgs e)
        {
            // The "TechClick" setting overrides the built-in support address; an empty setting
            // uses the built-in one.
            Process pr = new Process();
            if (dbValue("TechClick") == "") pr.StartInfo.FileName = "http://www.vendor.example/textgeneratorsupport.html";
            else pr.StartInfo.FileName = dbValue("TechClick");
            pr.Start();
        }
        #endregion

        #region Кнопка Update
        /// <summary>
        /// обработчик события, который вызывается при нажатии кнопки update
        /// </summary>
        private void tsUpdate_Click(object sender, System.EventArgs e)
        {
            // The "UpdataClick" setting, spelled this way in the Setting table, overrides the
            // built-in update address.
            Process pr = new Process();
            if (dbValue("UpdataClick") == "") pr.StartInfo.FileName = "http://www.vendor.example/textgeneratorupdate.html";
            else pr.StartInfo.FileName = dbValue("UpdataClick");
            pr.Start();
        }
        #endregion

        #region Кнопка О программе
        /// <summary>
        /// обработчик события, который вызывается при нажатии кнопки о программе
        /// </summary>
        private void tsAbout_Click(object sender, System.EventArgs e)
        {
            // A new About window is created and shown non-modally on each click.
            cFrmAbout about = new cFrmAbout();
            about.Show();
        }
        #endregion
     
        #region Методы работы с проектами (selectProject, updateProject, dgProject_CellBeginEdit, dgProject_CellEndEdit, dgProject_UserDeletingRow, dgProject_SelectionChanged)
        /// <summary>
        /// Метод для инициализации таблицы project
        /// </summary>
        private void selectProject()
        {
            // Reloads dtProject from the ListProject query.
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            OleDbCommand comm = new OleDbCommand("SELECT Name FROM ListProject", conn);
            comm.CommandType = CommandType.Text;
            OleDbDataAdapter adap = new OleDbDataAdapter(comm);
            DataSet ds = new DataSet();
            try
            {
                // Fill runs before Rows.Clear, so if the read fails the grid keeps its old rows.
                adap.Fill(ds);
                dtProject.Rows.Clear();
                foreach (DataRow dr in ds.Tables[0].Select())
                {       
                    DataRow row = dtProject.NewRow();
                    // dtProject has a unique constraint on Name, so a repeated name throws here
                    // and the catch leaves the list filled only up to that row.
                    row["Name"] = dr["Name"].ToString();
                    dtProject.Rows.Add(row);
                }    
            }
            catch (Exception error)
            {
                Error = error.Message;
            }
            conn.Close();
        }

        /// <summary>
        /// Метод, обновляющий(если проекты не совпадают) или добавляющий(если проекта с таким именем не существует) проект
        /// </summary>
        /// <param name="newProject">Имя создаваемого проекта</param>
        private void updateProject(string newProject)
        {
            // A new grid row has no begin-edit value, so old and new names are equal and the
            // project is simply looked up or inserted.
            if (oldProject == "") oldProject = newProject;
            // IDProject returns 0 when no project has that name; the two IDs choose the branch:
            // rename "alpha" to "beta" when beta is absent, insert when both are absent, change
            // nothing in Project when beta already exists.
            int projectOld = IDProject(oldProject);
            int projectNew = IDProject(newProject);
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            // Cleared so the check after the write reflects only this method's statements.
            Error = "";
            OleDbCommand comm;
            // The name is already taken, so no row is renamed or inserted and the code goes
            // straight to the link checks.
            if (projectNew == 0)
            {
                if (projectOld != 0)
                {
                    comm = new OleDbCommand("UPDATE `Project` SET `Name` = ? WHERE (`ID` = ?)", conn);
                    comm.CommandType = CommandType.Text;
                    comm.Parameters.Add("Name", OleDbType.WChar);
                    comm.Parameters[0].Value = newProject;
                    comm.Parameters.Add("ID", OleDbType.Integer);
                    comm.Parameters[1].Value = projectOld;
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        Error = e.Message;
                    }
                    comm.Parameters.RemoveAt(1);
                }
                else
                {
                    comm = new OleDbCommand("INSERT INTO `Project` (`Name`) VALUES (?)", conn);
                    comm.CommandType = CommandType.Text;
                    comm.Parameters.Add("Name", OleDbType.WChar);
                    comm.Parameters[0].Value = newProject;
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        Error = e.Message;
                    }
                }
            }
            // Continues only if the rename or insert did not fail.
            if (Error == "")
            {
                comm = new OleDbCommand("SELECT ID FROM `Project` WHERE (Name = ?)", conn);
                comm.CommandType = CommandType.Text;
                comm.Parameters.Add("Name", OleDbType.WChar);
                comm.Parameters[0].Value = newProject;
                try
                {
                    // projectOld is reused to hold the ID of the project now named newProject.
                    projectOld = Convert.ToInt32(comm.ExecuteScalar());
                }
                finally
                {
                    // Runs in a finally, so if the ID lookup throws, the steps below still run
                    // before the exception leaves the method.
                    if (projectOld != 0)
                    {
                        // The same command is reused: the single parameter is renamed and retyped
                        // for the count.
                        comm.CommandText = "SELECT count(Project) AS cnt FROM `WorkProject` WHERE (Project = ?)";
                        comm.Parameters[0].ParameterName = "Project";
                        comm.Parameters[0].OleDbType = OleDbType.Integer;
                        comm.Parameters[0].Value = projectOld;
                        int ans = 0;
                        try
                        {
                            ans = Convert.ToInt32(comm.ExecuteScalar());
                        }
                        catch (Exception e)
                        {
                            Error = e.Message;
                        }
                        // Only a project with no WorkProject row gets one holding just its Project
                        // ID, and only in that case is it made the current project.
                        if (ans == 0)
                        {
                            comm.CommandText = "INSERT INTO `WorkProject` (`Project`) VALUES (?)";
                            try
                            {
                                comm.ExecuteNonQuery();
                            }
                            finally
                            {
                                // This is a plain UPDATE, so it changes nothing when the Setting
                                // table has no "Project" row.
                                comm.CommandText = "UPDATE `Setting` SET `Value` = ? WHERE (`Name` = ?)";
                                comm.Parameters[0].ParameterName = "Value";
                                comm.Parameters[0].OleDbType = OleDbType.WChar;
                                comm.Parameters[0].Value = newProject;
                                comm.Parameters.Add("Name", OleDbType.WChar);
                                comm.Parameters[1].Value = "Project";
                                try
                                {
                                    comm.ExecuteNonQuery();
                                }
                                catch (Exception e)
                                {
                                    Error = e.Message;
                                }
                            }
                        }
                    }
                }
            }
            // Cleared so the next edit starts without a stale old name.
            oldProject = "";
            conn.Close();
        }

        /// <summary>
        /// Обработчик события, который вызывается в начале редактирования выбранного поля таблицы запросов
        /// </summary>
        private void dgProject_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Convert.ToString turns a null cell into "", which updateProject treats as a new
            // project.
            oldProject = Convert.ToString(((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value);
        }

        /// <summary>
        /// Метод, обрабатывающий событие окончания редактирования обновления строк таблицы проектов
        /// </summary>
        private void dgProject_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Edits raised while the grid is being filled are ignored.
            if (init) {
                oldProject = "";
                return;
            }
            // An empty cell, e.g. a new row left blank, is not written.
            if (((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value == null) {
                oldProject = "";
                return;
            }
            // After the rename or insert, the current project may have changed, so queries and
            // answers are reloaded.
            updateProject(((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value.ToString());
            oldProject = "";
            selectQuery();
            refreshAnswer();
        }

        /// <summary>
        /// Метод, удаляющий проект
        /// </summary>
        private void dgProject_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The project deleted is the one named in the "Project" setting, which
            // dgProject_SelectionChanged keeps equal to the selected row.
            int projectOld = IDProject(dbValue("Project"));
            // The number of projects in the grid decides whether the project is removed or the
            // last one is reset.
            DataRow[] rows = dtProject.Select();
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            // All links of the project are removed first, whatever branch follows.
            OleDbCommand comm = new OleDbCommand("DELETE FROM `WorkProject` WHERE (Project = ?)", conn);
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add("Project", OleDbType.Integer);
            comm.Parameters[0].Value = projectOld;
            try
            {
                comm.ExecuteNonQuery();
            }
            finally
            {
                // With more than one project, the Project row is deleted and the grid removes its
                // row as usual.
                if (rows.Length > 1)
                {
                    comm.CommandText = "DELETE FROM `Project` WHERE (ID = ?)";
                    comm.Parameters[0].ParameterName = "ID";
                    comm.Parameters[0].Value = projectOld;
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception error)
                    {
                        Error = error.Message;
                    }
                }
                else
                {
                    // With a single project left, nothing is deleted: the Project row with ID 1 is
                    // renamed "noname" and the deletion is cancelled.
                    comm.CommandText = "UPDATE `Project` SET `Name` = ? WHERE (`ID` = ?)";
                    comm.Parameters[0].ParameterName = "Name";
                    comm.Parameters[0].OleDbType = OleDbType.WChar;
                    comm.Parameters[0].Value = "noname";
                    comm.Parameters.Add("ID", OleDbType.Integer);
                    comm.Parameters[1].Value = 1;
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    finally
                    {
                        // Errors from the rename are dropped, so later code does not see them.
                        Error = "";
                        // A WorkProject row is inserted again for the project ID, since all its
                        // links were removed above.
                        comm.CommandText = "INSERT INTO `WorkProject` (`Project`) VALUES (?)";
                        comm.Parameters.RemoveAt(1);
                        comm.Parameters[0].ParameterName = "Project";
                        comm.Parameters[0].OleDbType = OleDbType.Integer;
                        comm.Parameters[0].Value = projectOld;
                        try
                        {
                            comm.ExecuteNonQuery();
                        }
                        finally
                        {
                            // Cancelling keeps the grid row, whose text is changed to match the
                            // database.
                            e.Cancel = true;
                            e.Row.Cells[0].Value = "noname";
                            // The current project becomes "noname".
                            comm.CommandText = "UPDATE `Setting` SET `Value` = ? WHERE (`Name` = ?)";
                            comm.Parameters[0].ParameterName = "Value";
                            comm.Parameters[0].OleDbType = OleDbType.WChar;
                            comm.Parameters[0].Value = "noname";
                            comm.Parameters.Add("Name", OleDbType.WChar);
                            comm.Parameters[1].Value = "Project";
                            try
                            {
                                comm.ExecuteNonQuery();
                            }
                            catch (Exception err)
                            {
                                Error = err.Message;
                            }
                        }
                    }

                }
                
            }
            // Queries and answers are reloaded for whatever project is now current.
            conn.Close();
            selectQuery();
            refreshAnswer();
        }

        /// <summary>
        /// Обработчик события, вызываемый при смене проекта
        /// </summary>
        private void dgProject_SelectionChanged(object sender, EventArgs e)
        {
            // With a whole row selected there are no selected cells, so the row's Name is used; in
            // that path the setting is written without comparing it first.
            if (dgProject.SelectedCells.Count == 0)
            {
                if (dgProject.SelectedRows.Count == 0) return;
                if (dgProject.SelectedRows[0].Cells["Name"].Value == null) return;
                dbValue("Project", dgProject.SelectedRows[0].Cells["Name"].Value.ToString());
            }
            else
            {
                // In the cell path, no reload happens when the project is already current or the
                // cell is empty, as on the new-row line.
                if (dgProject.SelectedCells[0].Value == null) return;
                String project = dgProject.SelectedCells[0].Value.ToString();
                if (project == dbValue("Project")) return;
                if (project == "") return;
                dbValue("Project", project);
            }
            // Reloads the query grid and the answer page for the newly chosen project.
            selectQuery();
            refreshAnswer();
        }
        #endregion

        #region Методы работы с таблицей запросов (selectQuery, IDQuery, IDProject, IDAnswer, IDStatus, txtStatus, syncQuery, updateQuery, dgQuery_CellBeginEdit, dgQuery_CellEndEdit, dgQuery_UserDeletingRow)
        /// <summary>
        /// Метод для инициализации таблицы запросов
        /// </summary>
        private void selectQuery()
        {
            // Reloads dtQuery from ListQuery; Perc is reset to "" for each row.
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            OleDbCommand comm = new OleDbCommand("SELECT [Project.Name], [Date], [Transaction], [Query.Name], [Status.Name] FROM ListQuery");
            comm.CommandType = CommandType.Text;
            comm.Connection = conn;
            OleDbDataAdapter adap = new OleDbDataAdapter(comm);
            DataSet ds = new DataSet();
            try
            {
                // There is no catch: a failing read reaches the caller after the connection
                // closes, and dtQuery keeps its old rows.
                adap.Fill(ds);
                dtQuery.Rows.Clear();
                // ListQuery can return one query name more than once; this list is used as a set
                // so only the first row per name is kept, which also keeps dtQuery's unique
                // constraint from throwing.
                SortedList<string, bool> sl = new SortedList<string, bool>();
                foreach (DataRow dr in ds.Tables[0].Select())
                {
                    if (sl.ContainsKey(dr["Query.Name"].ToString())) continue;
                    DataRow row = dtQuery.NewRow();
                    row["Query"] = dr["Query.Name"].ToString();
                    row["Perc"] = "";
                    row["Status"] = dr["Status.Name"].ToString();
                    dtQuery.Rows.Add(row);
                    sl[dr["Query.Name"].ToString()] = true;
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Метод для определения ID запроса по имени запроса
        /// </summary>
        /// <param name="query">Имя запроса</param>
        /// <returns>ID запроса</returns>
        private int IDQuery(string query)
        {
            // Returns 0 when no query has that name, since Convert.ToInt32(null) is 0, and also 0
            // after an error; callers treat 0 as not found.
            OleDbConnection conn = new OleDbConnection(Provider);
            int iq = 0;
            conn.Open();
            OleDbCommand comm = new OleDbCommand("SELECT ID FROM Query WHERE Name = ?");
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add("Name", OleDbType.WChar);
            comm.Parameters[0].Value = query;
            comm.Connection = conn;
            try
            {
                iq = Convert.ToInt32(comm.ExecuteScalar());
            }
            catch (Exception e)
            {
                Error = e.Message;
                iq = 0;
            }
            conn.Close();
            return iq;
        }

        /// <summary>
        /// Метод для определения ID проекта по имени проекта
        /// </summary>
        private int IDProject(string project)
        {
            // Returns 0 when no project has that name or the lookup fails, in the same way as
            // IDQuery.
            OleDbConnection conn = new OleDbConnection(Provider);
            int iq = 0;
            conn.Open();
            OleDbCommand comm = new OleDbCommand("SELECT ID FROM Project WHERE Name = ?");
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add("Name", OleDbType.WChar);
            comm.Parameters[0].Value = project;
            comm.Connection = conn;
            try
            {
                iq = Convert.ToInt32(comm.ExecuteScalar());
            }
            catch (Exception e)
            {
                Error = e.Message;
                iq = 0;
            }
            conn.Close();
            return iq;
        }

        /// <summary>
        /// Метод для определения ID ответа по ссылке ответа
        /// </summary>
        private int IDAnswer(string href)
        {
            // Returns 0 when no answer has that address or the lookup fails.
            OleDbConnection conn = new OleDbConnection(Provider);
            int ia = 0;
            conn.Open();
            OleDbCommand comm = new OleDbCommand("SELECT ID FROM Answer WHERE HREF = ?");
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add("HREF", OleDbType.WChar);
            comm.Parameters[0].Value = href;
            comm.Connection = conn;
            try
            {
                ia = Convert.ToInt32(comm.ExecuteScalar());
            }
            catch (Exception e)
            {
                Error = e.Message;
                ia = 0;
            }
            conn.Close();
            return ia;
        }

        /// <summary>
        /// Метод для определения ID статуса по имени статуса
        /// </summary>
        private int IDStatus(string status)
        {
            // Returns 0 when no status has that name, but 5 when the lookup throws, so callers
            // that test for 0 go on after a failure.
            OleDbConnection conn = new OleDbConnection(Provider);
            int ist = 0;
            conn.Open();
            OleDbCommand comm = new OleDbCommand("SELECT ID FROM Status WHERE Name = ?");
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add("Name", OleDbType.WChar);
            comm.Parameters[0].Value = status;
            comm.Connection = conn;
            try
            {
                ist = Convert.ToInt32(comm.ExecuteScalar());
            }
            catch (Exception e)
            {
                Error = e.Message;
                ist = 5;
            }
            conn.Close();
            return ist;
        }

        /// <summary>
        /// Метод, возвращающий статус запроса в текстовом виде
        /// </summary>
        /// <param name="query">Запрос</param>
        /// <returns>Строка</returns>
        private string txtStatus(string query)
        {
            // Chains three lookups: query name to Query ID, Query ID to the Status of the first
            // WorkProject row holding it (of any project), and that ID to the status name. "Ready"
            // is returned when a step finds nothing.
            OleDbConnection conn = new OleDbConnection(Provider);
            string t = "Ready"; // status полученный из таблицы Status

            conn.Open();
            int iq = 0;
            OleDbCommand comm = new OleDbCommand("SELECT ID FROM Query WHERE Name = ?");
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add("Name", OleDbType.WChar);
            comm.Parameters[0].Value = query;
            comm.Connection = conn;
            try
            {
                iq = Convert.ToInt32(comm.ExecuteScalar());
            }
            finally
            {
                // Runs in a finally, so it is skipped only when the query ID is 0; a thrown lookup
                // still leaves the method after this block.
                if (iq != 0)
                {
                    comm.CommandText = "SELECT Status FROM WorkProject WHERE Query = ?";
                    comm.Parameters[0].ParameterName = "Query";
                    comm.Parameters[0].OleDbType = OleDbType.Integer;
                    comm.Parameters[0].Value = iq;
                    int ist = 0;
                    // если при поиске Query в таблице Query получили не ноль, то попытаемся в таблице WorkProject получим Status
                    try
                    {
                        ist = Convert.ToInt32(comm.ExecuteScalar());
                    }
                    finally
                    {
                        // ist stays 0 when no WorkProject row holds the query, and the result
                        // stays "Ready".
                        if (ist != 0)
                        {
                            comm.CommandText = "SELECT Name FROM Status WHERE ID = ?";
                            comm.Parameters[0].ParameterName = "ID";
                            comm.Parameters[0].Value = ist;
                            try
                            {
                                t = comm.ExecuteScalar().ToString();
                            }
                            catch (Exception e)
                            {
                                Error = e.Message;
                                t = "Ready";
                            }
                        }
                    }
                }
            }
            conn.Close();

            return t;
        }

        private void syncQuery(ref OleDbConnection con, int idquery)
        {
        }

        /// <summary>
        /// Метод, добавляющий или обновляющий(если запрос уже существует) имя запроса и устанавливающий соответствие между проектом и запросом проекта
        /// </summary>
        /// <param name="newQuery">Новое имя запроса</param>
        private void updateQuery(string newQuery)
        {
            // A new grid row has no begin-edit value, so old and new names are equal and the query
            // is looked up or inserted.
            if (oldQuery == "") oldQuery = newQuery;
            int oldq = IDQuery(oldQuery);
            int projectid = IDProject(dbValue("Project"));
            int newq = IDQuery(newQuery);
            // Nothing is written when the current project cannot be found.
            if (projectid == 0) return;
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            Error = "";
            OleDbCommand comm;
            // The three ID lookups choose the branch: rename the old query when the new name is
            // free, insert when both names are unknown, and only link when the new name already
            // exists.
            if (newq == 0)
            {
                if (oldq != 0)
                {
                    comm = new OleDbCommand("UPDATE `Query` SET `Name` = ? WHERE (`ID` = ?)", conn);
                    comm.CommandType = CommandType.Text;
                    comm.Parameters.Add("Name", OleDbType.WChar);
                    comm.Parameters[0].Value = newQuery;
                    comm.Parameters.Add("ID", OleDbType.Integer);
                    comm.Parameters[1].Value = oldq;
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        Error = e.Message;
                    }
                    comm.Parameters.RemoveAt(1);
                }
                else
                {
                    comm = new OleDbCommand("INSERT INTO `Query` (`Name`) VALUES (?)", conn);
                    comm.CommandType = CommandType.Text;
                    comm.Parameters.Add("Name", OleDbType.WChar);
                    comm.Parameters[0].Value = newQuery;
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        Error = e.Message;
                    }
                }
            }
            // Linking continues only if the rename or insert did not fail.
            if (Error == "")
            {
                comm = new OleDbCommand("SELECT ID FROM `Query` WHERE (Name = ?)", conn);
                comm.CommandType = CommandType.Text;
                comm.Parameters.Add("Name", OleDbType.WChar);
                comm.Parameters[0].Value = newQuery;
                try
                {
                    // Reads back the ID the query now has under its new name.
                    newq = Convert.ToInt32(comm.ExecuteScalar());
                }
                finally
                {
                    if (newq != 0)
                    {
                        // Counts links between the current project and this query; the parameter
                        // is reused for Project and a second one is added for Query.
                        comm.CommandText = "SELECT count(Query) AS cnt FROM `WorkProject` WHERE (Project = ?) AND (Query = ?)";
                        comm.Parameters[0].ParameterName = "Project";
                        comm.Parameters[0].OleDbType = OleDbType.Integer;
                        comm.Parameters[0].Value = projectid;
                        comm.Parameters.Add("Query", OleDbType.Integer);
                        comm.Parameters[1].Value = newq;
                        int ans = 0;
                        try
                        {
                            ans = Convert.ToInt32(comm.ExecuteScalar());
                        }
                        finally
                        {
                            comm.Parameters.RemoveAt(1);
                            // With no link yet, a row of this project whose Query is 0 is looked
                            // for, so that row is filled in rather than a new one added.
                            if (ans == 0)
                            {
                                comm.CommandText = "SELECT ID FROM WorkProject WHERE (Project = ?) AND (Query = ?)";
                                comm.Parameters[0].ParameterName = "Project";
                                comm.Parameters[0].OleDbType = OleDbType.Integer;
                                comm.Parameters[0].Value = projectid;
                                comm.Parameters.Add("Query", OleDbType.Integer);
                                comm.Parameters[1].Value = 0;
                                int ans1 = 0;
                                try
                                {
                                    ans1 = Convert.ToInt32(comm.ExecuteScalar());
                                }
                                finally
                                {
                                    // No such row: a new WorkProject row links the project and the
                                    // query.
                                    if (ans1 == 0)
                                    {
                                        comm.CommandText = "INSERT INTO `WorkProject` (`Project`, `Query`) VALUES (?,?)";
                                        comm.Parameters[1].Value = newq;
                                        try
                                        {
                                            comm.ExecuteNonQuery();
                                        }
                                        catch (Exception e)
                                        {
                                            Error = e.Message;
                                        }
                                    }
                                    else
                                    {
                                        // Such a row exists: its Query is set; parameters are
                                        // renamed but still bind by position, new ID first, row ID
                                        // second.
                                        comm.CommandText = "UPDATE `WorkProject` SET `Query` = ? WHERE (`ID` = ?)";
                                        comm.Parameters[0].ParameterName = "Query";
                                        comm.Parameters[0].Value = newq;
                                        comm.Parameters[1].ParameterName = "ID";
                                        comm.Parameters[1].Value = ans1;
                                        try
                                        {
                                            comm.ExecuteNonQuery();
                                        }
                                        catch (Exception e)
                                        {
                                            Error = e.Message;
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
            conn.Close();
        }
      
        /// <summary>
        /// Обработчик события, который вызывается в начале редактирования выбранного поля таблицы запросов
        /// </summary>
        private void dgQuery_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Convert.ToString turns a null cell into "", which updateQuery treats as a new query.
            oldQuery = Convert.ToString(((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value);
        }

        /// <summary>
        /// Метод, обрабатывающий событие окончания редактирования обновления строк таблицы запросов
        /// </summary>
        private void dgQuery_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Edits raised while the grid is being filled are ignored.
            if (init) {
                oldQuery = "";
                return;
            }
            // An empty query cell is not written.
            if (((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value == null) {
                oldQuery = "";
                return;
            }
            // Writes the edit, then replaces the status column (index 2) with the status read from
            // the database.
            updateQuery(((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value.ToString());
            oldQuery = "";
            ((DataGridView)sender).Rows[e.RowIndex].Cells[2].Value = txtStatus(((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value.ToString());
            // The answer page is reloaded only when the status is "Successful".
            if (((DataGridView)sender).Rows[e.RowIndex].Cells[2].Value.ToString() == "Successful") refreshAnswer();
        }

        /// <summary>
        /// Метод, удаляющий запрос 
        /// </summary>
        private void dgQuery_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Without a database ID the method returns and the grid removes the row anyway.
            int oldq = IDQuery(e.Row.Cells[0].Value.ToString());
            if (oldq == 0) return;
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            // All WorkProject links of the query are removed, for every project, before the Query
            // row itself.
            OleDbCommand comm = new OleDbCommand("DELETE FROM `WorkProject` WHERE (`Query` = ?)", conn);
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add("Query", OleDbType.Integer);
            comm.Parameters[0].Value = oldq;
            comm.Connection = conn;
            try
            {
                comm.ExecuteNonQuery();
            }
            finally
            {
                comm.CommandText = "DELETE FROM `Query` WHERE (`ID` = ?)";
                // Only the parameter name changes; its value is still the query ID.
                comm.Parameters[0].ParameterName = "ID";
                try
                {
                    comm.ExecuteNonQuery();
                }
                catch (Exception er)
                {
                    Error = er.Message;
                }
            }
            conn.Close();
            // The answer page is reloaded without the deleted query's answers.
            refreshAnswer();
        }
        #endregion

        #region Методы работы с таблицей ответов (rowsAnswer, refreshAnswer, bFirst_Click)

        /// <summary>
        /// Метод, возвращающий все строки из таблицы ответов
        /// </summary>
        /// <returns>Строку, выбранную из таблицы ответов</returns>
        private DataRow[] rowsAnswer()
        {
            // Reads ListAnswer, keeps the first row for each HREF and returns the rows sorted by
            // AnsPos.
            DataRow[] dr = null;
            OleDbConnection conn = new OleDbConnection(Provider);
            OleDbDataAdapter adap;
            DataSet ds = new DataSet();
            conn.Open();
            OleDbCommand comm = new OleDbCommand("SELECT ID, [Project.Name], AnsPos, HREF, [Answer.Name], Comment, InWork, [Chief.Name], [Date] FROM ListAnswer");
            comm.CommandType = CommandType.Text;
            comm.Connection = conn;
            adap = new OleDbDataAdapter(comm);
            try
            {
                adap.Fill(ds);
            }
            finally
            {
                SortedList<string, bool> sl = new SortedList<string, bool>();
                // i grows only when a row is kept, because RemoveAt shifts the next row into
                // position i.
                for (int i = 0; i < ds.Tables[0].Rows.Count; )
                {
                    if (sl.ContainsKey(ds.Tables[0].Rows[i]["HREF"].ToString()))
                    {
                        ds.Tables[0].Rows.RemoveAt(i);
                    }
                    else
                    {
                        sl[ds.Tables[0].Rows[i]["HREF"].ToString()] = true;
                        i++;
                    }
                }
                // An empty filter selects every row; the sort puts answers in the order of their
                // search positions.
                dr = ds.Tables[0].Select("", "AnsPos ASC");
            }
            conn.Close();
            return dr;
        }

        
        /// <summary>
        /// Draws one page of answers into the browser and sets the paging buttons from the
        /// "CountRowsOFPage" and "CurrentPage" settings.
        /// </summary>
        private void refreshAnswer()
        {
            DataRow[] dr = rowsAnswer();
            if (dr == null) return;
            // Both settings must hold integers; an empty value makes Convert.ToInt32 throw
            // FormatException.
            int count = Convert.ToInt32(dbValue("CountRowsOFPage"));
            int page = Convert.ToInt32(dbValue("CurrentPage"));
            // Pages are counted from 0: with 10 rows per page, page 1 starts at row 10.
            int start = page * count;
            // Only a start past the end goes back to page one; a start equal to the row count
            // shows an empty table.
            if (start > dr.Length) start = 0;
            // Ceiling division: 25 rows at 10 per page give (25 + 9) / 10 = 3 pages.
            int max = (dr.Length + count - 1) / count;
            // Going back is offered only after the first page.
            if (page > 0)
            {
                bFirst.Visible = true;
                bLeft.Visible = true;
            }
            else
            {
                bFirst.Visible = false;
                bLeft.Visible = false;
            }
            // b1 always shows the current page, numbered from 1.
            if (max > 0)
            {
                b1.Visible = true;
                b1.Text = (page + 1).ToString();
            }
            else b1.Visible = false;
            // b2 to b9 show the next pages while they exist: with 3 pages and page 1 current, b1
            // shows 2, b2 shows 3 and b3 onward are hidden.
            if ((page + 1) < max) { b2.Visible = true; b2.Text = (page + 2).ToString(); }
            else b2.Visible = false;
            if ((page + 2) < max) { b3.Visible = true; b3.Text = (page + 3).ToString(); }
            else b3.Visible = false;
            if ((page + 3) < max) { b4.Visible = true; b4.Text = (page + 4).ToString(); }
            else b4.Visible = false;
            if ((page + 4) < max) { b5.Visible = true; b5.Text = (page + 5).ToString(); }
            else b5.Visible = false;
            if ((page + 5) < max) { b6.Visible = true; b6.Text = (page + 6).ToString(); }
            else b6.Visible = false;
            if ((page + 6) < max) { b7.Visible = true; b7.Text = (page + 7).ToString(); }
            else b7.Visible = false;
            if ((page + 7) < max) { b8.Visible = true; b8.Text = (page + 8).ToString(); }
            else b8.Visible = false;
            if ((page + 8) < max) { b9.Visible = true; b9.Text = (page + 9).ToString(); }
            else b9.Visible = false;
            // The forward buttons appear only when more than nine pages follow the current one;
            // bLast shows the page count, which bFirst_Click turns back into a zero-based page.
            if ((page + 9) < max)
            {
                bRight.Visible = true;
                bLast.Visible = true;
                bLast.Text = (max.ToString());
            }
            else
            {
                bRight.Visible = false;
                bLast.Visible = false;
            }
            // Each row carries a checkbox named on followed by the answer ID and a textarea named
            // com followed by the same ID; saveAnswer reads the page back through updAnswer and
            // depends on this layout.
            string html = @"<html><head></head><body>
                                <table border='1' width='100%' style='border-collapse: collapse' bordercolor='#000000'>
	                                <tr>
		                                <td width='6%' align=center><b>on/off</b></td>
		                                <td width='74%' align=center><b>text</b></td>
		                                <td width='20%' align=center><b>comment</b></td>
	                                </tr>
                           <form method='POST' action='test.php'>";
            for (int i = start; i < start + count; i++)
            {
                // Stops at the last row, so the last page may be short.
                if (i > dr.Length - 1) break;
                DataRow d = dr[i];
                html += @"<tr>
                    <td width='6%' align=center><input type=checkbox ";
                // A true InWork value ticks the box.
                if (d["InWork"].ToString().ToLower() == "true") html += "CHECKED ";
                
                html += @"value=ON name=on" + d["ID"].ToString() + @"></td>
                    <td width='74%' align=left><font color='#0000FF'>" + d["Answer.Name"].ToString() + @"</font><br>" + d["Comment"].ToString() + @"</td>
                    <td width='20%' align=left><textarea rows=4 name=com" + d["ID"].ToString() + " cols=25>";
                
                // The stored comment is put into the textarea so it can be edited and saved again.
                html += d["Chief.Name"].ToString();
                html += "</textarea></td></tr>";
            }
            html += "</table></form></body></html>";
            // Replacing DocumentText loads the new page asynchronously in the WebBrowser control.
            web.DocumentText = html;
            // Integer division by 1024 rounds down: 3000 characters show as 2 kB.
            lSizeQProject.Text = "Size of project " + dbValue("Project") + ": " + (getSizeAnswers() / 1024).ToString() + " kB";
            lSizeAProject.Text = lSizeQProject.Text;
        }

        /// <summary>
        /// Returns the sumProject value of SizeSelectedAnswerCurProject, or 0 when it is missing or
        /// the read fails.
        /// </summary>
        private int getSizeAnswers()
        {
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            int size;
            OleDbCommand comm = new OleDbCommand("SELECT sumProject FROM SizeSelectedAnswerCurProject", conn);
            comm.CommandType = CommandType.Text;
            try
            {
                size = Convert.ToInt32(comm.ExecuteScalar());
            }
            catch (Exception e)
            {
                Error = e.Message;
                size = 0;
            }
            conn.Close();
            return size;
            
        }

        /// <summary>
        /// Метод, вызывается при переходе по страницам ответов
        /// </summary>
        private void bFirst_Click(object sender, EventArgs e)
        {
            // The current page's ticks and comments are stored before the page changes; passing a
            // null sender keeps bSave_Click from opening the index page.
            bSave_Click(null, null);
            // синхронизация данных на страницу с БД

            switch (((Button)sender).Name)
            {
                // bN moves N-1 pages forward from the current one: on page 3 (shown as 4), b5 goes
                // to page 7 (shown as 8); bRight moves one page like b2, and bLast goes to the
                // page it shows minus one.
                case "bFirst": dbValue("CurrentPage", "0"); break;
                case "bLeft": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) - 1).ToString()); break;
                case "b1": break;
                case "b2": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) + 1).ToString()); break;
                case "b3": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) + 2).ToString()); break;
                case "b4": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) + 3).ToString()); break;
                case "b5": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) + 4).ToString()); break;
                case "b6": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) + 5).ToString()); break;
                case "b7": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) + 6).ToString()); break;
                case "b8": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) + 7).ToString()); break;
                case "b9": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) + 8).ToString()); break;
                case "bRight": dbValue("CurrentPage", (Convert.ToInt32(dbValue("CurrentPage")) + 1).ToString()); break;
                case "bLast": dbValue("CurrentPage", (Convert.ToInt32(bLast.Text) - 1).ToString()); break;
            }
            // Redraws with the new page number.
            refreshAnswer();
        }
        #endregion

        #region Таймер
        /// <summary>
        /// Отображающий состояние поиска
        /// </summary>
        private void tRecordBase_Tick(object sender, EventArgs e)
        {
            // Both counts are evaluated because & is used; with nothing running or waiting the
            // label is cleared and the timer stops.
            if (pack.Count == 0 & waiting.Count == 0)
            {
                tlWorking.Text = "";
                tRecordBase.Stop();
            }
            else 
            {
                tlWorking.Text = "working";
                // Flipping IsLink on each tick makes the working label blink.
                if (tlWorking.IsLink) tlWorking.IsLink = false;
                else tlWorking.IsLink = true;
            }

            // Writes at most one searcher per tick, and never while a previous one is still being
            // written.
            if (busyrecord | waiting.Count == 0) return;
            busyrecord = true;
            // The searcher is removed from the queue here, so the early returns below drop it for
            // good.
            cSearcher s = waiting.Dequeue();
            int a = 0;
            int p = IDProject(s.Project);
            int q = IDQuery(s.Query);
            // Results whose project or query is no longer in the database are discarded.
            if (q == 0 | p == 0)
            {
                busyrecord = false;
                return;
            }
            // A failed search only marks its query "Error"; the grid is updated only when the
            // query belongs to the current project.
            if (s.curStep == (int)stategen.Error)
            {
                setFlag(s.Project, s.Query, "Error");
                if (dbValue("Project") == s.Project)
                {
                    DataRow[] dr = dtQuery.Select("Query = '" + escFilter(s.Query) + "'");
                    if (dr.Length != 0) dr[0]["Status"] = "Error";
                }
                busyrecord = false;
                return;
            }
            // A stopped search puts its query back to "Ready".
            if (s.curStep == (int)stategen.Stopped)
            {
                setFlag(s.Project, s.Query, "Ready");
                if (dbValue("Project") == s.Project)
                {
                    DataRow[] dr = dtQuery.Select("Query = '" + escFilter(s.Query) + "'");
                    if (dr.Length != 0) dr[0]["Status"] = "Ready";
                }
                busyrecord = false;
                return;
            }
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            // Pos maps positions to result addresses; each key must be an integer string, since it
            // becomes AnsPos.
            foreach (string ks in s.Pos.Keys)
            {
                string key = s.Pos[ks];
                // Cleared per answer, so a failure on one answer does not block the next.
                Error = "";
                OleDbCommand comm = new OleDbCommand("SELECT ID FROM Answer WHERE HREF = ?", conn);
                comm.CommandType = CommandType.Text;
                comm.Parameters.Add("HREF", OleDbType.WChar);
                comm.Parameters[0].Value = key;
                try
                {
                    a = Convert.ToInt32(comm.ExecuteScalar());
                }
                finally
                {
                    // Only an address not yet in Answer is inserted; a known address keeps its
                    // stored text.
                    if (a == 0)
                    {
                        // PackComment is the result comment cleaned step by step. For example,
                        // "Fast cars...are good.Buy  now" loses the dots, gets a space after
                        // "good." and loses the double space, giving "Fast carsare good. Buy now."
                        // with Size 27.
                        comm.CommandText = "INSERT INTO `Answer` (`HREF`, `Name`, `Comment`, `PackComment`, `Size`) VALUES (?, ?, ?, ?, ?)";
                        comm.Parameters.Add("Name", OleDbType.WChar);
                        comm.Parameters[1].Value = s.Name[key];
                        comm.Parameters.Add("Comment", OleDbType.WChar);
                        comm.Parameters[2].Value = s.Comment[key];
                        string tempstr = s.Comment[key];
                        tempstr = delhref.Replace(tempstr, "");
                        tempstr = deltag.Replace(tempstr, "");
                        tempstr = delppp.Replace(tempstr, "");
                        // corSense inserts the missing space after each dot between words.
                        tempstr = chgpsp.Replace(tempstr, corSense);
                        // Each pass shortens runs of spaces, e.g. four spaces become two and then
                        // one; the loop ends when a pass leaves the length unchanged.
                        int startlen = tempstr.Length;
                        while ((tempstr = dblsp.Replace(tempstr, " ")).Length < startlen) startlen = tempstr.Length;
                        tempstr = tempstr.Trim();
                        // A final dot is added so the sentence regex in bSave_Click can find the
                        // last sentence; an empty text stays empty.
                        if (tempstr != "" && tempstr.Substring(tempstr.Length - 1, 1) != ".") tempstr += ".";
                        comm.Parameters.Add("PackComment", OleDbType.WChar);
                        comm.Parameters[3].Value = tempstr;
                        comm.Parameters.Add("Size", OleDbType.Integer);
                        comm.Parameters[4].Value = tempstr.Length;
                        try
                        {
                            comm.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            Error = ex.Message;
                        }
                        // Removed from the end backwards so index 0, the HREF, stays in place for
                        // the next statement.
                        comm.Parameters.RemoveAt(4);
                        comm.Parameters.RemoveAt(3);
                        comm.Parameters.RemoveAt(2);
                        comm.Parameters.RemoveAt(1);
                    }
                }
                // The answer is linked only if its insert did not fail.
                if (Error == "")
                {
                    comm.CommandText = "SELECT ID FROM Answer WHERE HREF = ?";
                    try
                    {
                        a = Convert.ToInt32(comm.ExecuteScalar());
                    }
                    finally
                    {
                        if (a != 0)
                        {
                            // The same command is reused for a count of links between this
                            // project, query and answer, with two parameters added.
                            comm.CommandText = "SELECT count(Query) AS cnt FROM `WorkProject` WHERE (Project = ?) AND (Query = ?) AND (Answer = ?)";
                            comm.Parameters[0].ParameterName = "Project";
                            comm.Parameters[0].OleDbType = OleDbType.Integer;
                            comm.Parameters[0].Value = p;
                            comm.Parameters.Add("Query", OleDbType.Integer);
                            comm.Parameters[1].Value = q;
                            comm.Parameters.Add("Answer", OleDbType.Integer);
                            comm.Parameters[2].Value = a;
                            int ans = 0;
                            try
                            {
                                ans = Convert.ToInt32(comm.ExecuteScalar());
                            }
                            finally
                            {
                                // With no such link, a row of this project and query whose Answer
                                // is 0 is looked for; a query linked by updateQuery may have one.
                                if (ans == 0)
                                {
                                    comm.CommandText = "SELECT ID FROM `WorkProject` WHERE (Project = ?) AND (Query = ?) AND (Answer = ?)";
                                    comm.Parameters[2].Value = 0;
                                    int wpid = 0;
                                    try
                                    {
                                        wpid = Convert.ToInt32(comm.ExecuteScalar());
                                    }
                                    finally
                                    {
                                        if (wpid != 0)
                                        {
                                            // The placeholder row is filled with three separate
                                            // updates: Answer, AnsPos and Status, each run in a
                                            // finally so the next runs even if one fails.
                                            comm.CommandText = "UPDATE `WorkProject` SET `Answer` = ? WHERE (`ID` = ?)";
                                            comm.Parameters[0].ParameterName = "Answer";
                                            comm.Parameters[0].Value = a;
                                            comm.Parameters[1].ParameterName = "ID";
                                            comm.Parameters[1].Value = wpid;
                                            // Two parameters are left to match the two ? marks.
                                            comm.Parameters.RemoveAt(2);
                                            try
                                            {
                                                comm.ExecuteNonQuery();
                                            }
                                            finally
                                            {
                                                comm.CommandText = "UPDATE `WorkProject` SET `AnsPos` = ? WHERE (`ID` = ?)";
                                                comm.Parameters[0].ParameterName = "AnsPos";
                                                comm.Parameters[0].Value = Convert.ToInt32(ks);
                                                try
                                                {
                                                    comm.ExecuteNonQuery();
                                                }
                                                finally
                                                {
                                                    comm.CommandText = "UPDATE `WorkProject` SET `Status` = ? WHERE (`ID` = ?)";
                                                    comm.Parameters[0].ParameterName = "Status";
                                                    comm.Parameters[0].Value = 3;
                                                    try
                                                    {
                                                        comm.ExecuteNonQuery();
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Error = ex.Message;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without a placeholder, a complete new link row is
                                            // inserted, reusing the three parameters and adding
                                            // two more.
                                            comm.CommandText = "INSERT INTO `WorkProject` (`Project`, `Query`, `Answer`, `AnsPos`, `Status`) VALUES (?, ?, ?, ?, ?)";
                                            comm.Parameters[0].ParameterName = "Project";
                                            comm.Parameters[0].Value = p;
                                            comm.Parameters[1].ParameterName = "Query";
                                            comm.Parameters[1].Value = q;
                                            comm.Parameters[2].ParameterName = "Answer";
                                            comm.Parameters[2].Value = a;
                                            comm.Parameters.Add("AnsPos", OleDbType.Integer);
                                            comm.Parameters[3].Value = Convert.ToInt32(ks);
                                            comm.Parameters.Add("Status", OleDbType.Integer);
                                            comm.Parameters[4].Value = 3;
                                            try
                                            {
                                                comm.ExecuteNonQuery();
                                            }
                                            catch (Exception ex)
                                            {
                                                Error = ex.Message;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            conn.Close();
            // After every answer has been tried, the query is marked "Successful" whatever
            // happened to single answers.
            setFlag(s.Project, s.Query, "Successful");
            if (dbValue("Project") == s.Project)
            {
                DataRow[] dr = dtQuery.Select("Query = '" + escFilter(s.Query) + "'");
                if (dr.Length != 0) dr[0]["Status"] = "Successful";
            }
            // Redraws the answer page so new answers show up.
            refreshAnswer();
            busyrecord = false;
        }
        #endregion

        #region Методы обработки файлов ответов (updateAnswer, selectStartQuery, setFlag)

        /// <summary>
        /// Cleans a comment the same way as the timer does and inserts the answer when its address
        /// is not yet stored; it writes no WorkProject link.
        /// </summary>
        private void updateAnswer(string href, string name, string comment)
        {
            int oldA = 0;
            string p = dbValue("Project");
            if (p == "") p = "noname";
            string comm = comment;
            comm = delhref.Replace(comm, "");
            comm = deltag.Replace(comm, "");
            comm = delppp.Replace(comm, "");
            comm = chgpsp.Replace(comm, corSense);
            int startlen = comm.Length;
            while ((comm = dblsp.Replace(comm, " ")).Length < startlen) startlen = comm.Length;
            comm = comm.Trim();
            if (comm != "" && comm.Substring(comm.Length - 1, 1) != ".") comm += ".";
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            OleDbCommand com = new OleDbCommand("SELECT ID FROM Answer WHERE HREF = ?", conn);
            com.CommandType = CommandType.Text;
            com.Parameters.Add("HREF", OleDbType.WChar);
            com.Parameters[0].Value = href;
            try
            {
                oldA = Convert.ToInt32(com.ExecuteScalar());
            }
            finally
            {
                // A known address is left as it is.
                if (oldA == 0)
                {
                    com.CommandText = "INSERT INTO `Answer` (`HREF`, `Name`, `Comment`, `PackComment`, `Size`) VALUES (?, ?, ?, ?, ?)";
                    com.Parameters.Add("Name", OleDbType.WChar);
                    com.Parameters[1].Value = name;
                    com.Parameters.Add("Comment", OleDbType.WChar);
                    com.Parameters[2].Value = comment;
                    com.Parameters.Add("PackComment", OleDbType.WChar);
                    com.Parameters[3].Value = comm;
                    com.Parameters.Add("Size", OleDbType.Integer);
                    com.Parameters[4].Value = comm.Length;
                    try
                    {
                        com.ExecuteNonQuery();
                    }
                    finally
                    {
                        com.CommandText = "SELECT ID FROM Answer WHERE HREF = ?";
                        com.Parameters.RemoveAt(2);
                        com.Parameters.RemoveAt(1);
                        try
                        {
                            oldA = Convert.ToInt32(com.ExecuteScalar());
                        }
                        catch (Exception e)
                        {
                            Error = e.Message;
                        }
                    }
                }
            }
            conn.Close();
        }

        /// <summary>
        /// Метод, выбирающий запросы для запуска
        /// </summary>
        /// <returns>Строки запросов, подготовленных к запуску</returns>
        private DataRow[] selectStartQuery()
        {
            // Returns the rows of ListQueryForRun; callers read their Name column as the query
            // text.
            DataRow[] dr;
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            OleDbCommand comm = new OleDbCommand("SELECT * FROM ListQueryForRun", conn);
            comm.CommandType = CommandType.Text;
            OleDbDataAdapter adap = new OleDbDataAdapter(comm);
            DataSet ds = new DataSet();
            try
            {
                adap.Fill(ds);
            }
            finally
            {
                // Runs in a finally, so a failing read also fails here on the missing table.
                dr = ds.Tables[0].Select();
            }
            conn.Close();
            return dr;
        }

        /// <summary>
        /// Метод, устанавливающий флаг выполнения операции на проекте
        /// </summary>
        private void setFlag(string project, string flag)
        {
            // Resolves the project from the "Project" setting and sets the status of every
            // WorkProject row of that project.
            int projectid = IDProject(dbValue("Project"));
            int statusid = IDStatus(flag);
            // Nothing is written when the project or the status is unknown.
            if (projectid == 0 | statusid == 0) return;
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            OleDbCommand comm = new OleDbCommand("UPDATE `WorkProject` SET `Status` = ? WHERE (`Project` = ?)", conn);
            comm.Parameters.Add("Status", OleDbType.Integer);
            comm.Parameters[0].Value = statusid;
            comm.Parameters.Add("Project", OleDbType.Integer);
            comm.Parameters[1].Value = projectid;
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            conn.Close();
        }

        /// <summary>
        /// Метод, устанавливающий флаг выполнения запроса
        /// </summary>
        private void setFlag(string project, string query, string flag)
        {
            // Sets the status of every WorkProject row linking this project and query, including
            // each of its answer rows.
            int projectid = IDProject(project);
            int queryid = IDQuery(query);
            int statusid = IDStatus(flag);
            // Any unknown name stops the update; the 5 that IDStatus returns after an error passes
            // this check.
            if (projectid == 0 | queryid == 0 | statusid == 0) return;
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            OleDbCommand comm = new OleDbCommand("UPDATE `WorkProject` SET `Status` = ? WHERE ((`Project` = ?) AND (`Query` = ?))", conn);
            comm.Parameters.Add("Status", OleDbType.Integer);
            comm.Parameters[0].Value = statusid;
            comm.Parameters.Add("Project", OleDbType.Integer);
            comm.Parameters[1].Value = projectid;
            comm.Parameters.Add("Query", OleDbType.Integer);
            comm.Parameters[2].Value = queryid;
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            conn.Close();
        }

        #endregion

        #region Процесс
        /// <summary>
        /// Выполнить запрос на текущем проекте
        /// </summary>
        private void execCurrentProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Puts every row of the current project to "Ready" first, so bGO_Click, which skips
            // "Successful" rows, runs them all again.
            setFlag(dbValue("Project"), "Ready");
            bGO_Click(null, null);
        }
        /// <summary>
        /// Продолжить выполнение запросов текущего проекта
        /// </summary>
        private void execToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs bGO_Click as it is, so rows that are "Successful" or "Pause" are not run again.
            bGO_Click(null, null);
        }
        /// <summary>
        /// Выполнить выделенный запрос
        /// </summary>
        private void execCurrentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs only the selected query in its own queue, using the cell selection or, if there
            // is none, the row selection.
            string prj = dbValue("Project");
            string q = "";
            if (dgQuery.SelectedCells.Count == 0)
            {
                if (dgQuery.SelectedRows.Count == 0) return;
                else q = dtQuery.Rows[dgQuery.SelectedRows[0].Index]["Query"].ToString();
            }
            else q = dtQuery.Rows[dgQuery.SelectedCells[0].RowIndex]["Query"].ToString();
            // The query text is looked up again in dtQuery; nothing runs if it is not there.
            DataRow[] drq = dtQuery.Select("Query = '" + escFilter(q) + "'");
            if (drq.Length == 0) return;
            // Shown as "Waiting" first, then "Execing" once it is in the queue.
            drq[0]["Status"] = "Waiting";
            setFlag(prj, q, "Waiting");
            // Handlers are attached before Start, so no event of this queue is missed.
            cSearcherQueue sq = new cSearcherQueue(dbValue("Project"));
            sq.OnStart += dispStatus;
            sq.OnTempoResult += dispStatus;
            sq.OnEnd += endPack;
            sq.OnExecution += dispStatus;
            sq.OnExited += endCommand;
            // The queue is recorded in pack so the timer keeps running until endPack removes it.
            pack.Add(sq);
            // The timer blinks the working label and writes results as they come back.
            tRecordBase.Start();
            cSearcherQueueObject sqo = new cSearcherQueueObject(q, "google", 1);
            sq.Add(sqo);
            setFlag(prj, q, "Execing");
            DataRow[] drq1 = dtQuery.Select("Query = '" + escFilter(q) + "'");
            if (drq1.Length != 0) drq1[0]["Status"] = "Execing";
            // Starts the search; its events come back through dispStatus, endCommand and endPack.
            sq.Start();
        }
        /// <summary>
        /// Обработчик кнопки, при нажатии которой, начинается выполнение запросов
        /// </summary>
        private void bGO_Click(object sender, EventArgs e)
        {
            // Looks up the three status IDs by name; IDStatus gives 0 for an unknown name, which
            // then takes part in the update below.
            int ispause = IDStatus("Pause");
            int issuccessful = IDStatus("Successful");
            int isready = IDStatus("Waiting");
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            // Every WorkProject row, of any project, whose status is neither "Pause" nor
            // "Successful" is set to "Waiting".
            OleDbCommand comm = new OleDbCommand("UPDATE `WorkProject` SET `Status` = ? WHERE ((`Status` <> ?) AND (`Status` <> ?))", conn);
            comm.CommandType = CommandType.Text;
            // The three parameters all have the name "Status"; OLE DB binds them by position, so
            // the duplicate names do not matter.
            comm.Parameters.Add("Status", OleDbType.Integer);
            comm.Parameters[0].Value = isready;
            comm.Parameters.Add("Status", OleDbType.Integer);
            comm.Parameters[1].Value = ispause;
            comm.Parameters.Add("Status", OleDbType.Integer);
            comm.Parameters[2].Value = issuccessful;
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                Error = x.Message;
            }
            conn.Close();
            DataRow[] drs = selectStartQuery();
            // With nothing to run, no queue is built and the timer is not started.
            if (drs.Length == 0) return;
            foreach (DataRow dr in drs)
            {
                DataRow[] drq = dtQuery.Select("Query = '" + escFilter(dr["Name"].ToString()) + "'");
                if (drq.Length != 0) drq[0]["Status"] = "Waiting";
            }
            // One queue takes every query to run, with handlers attached before Start.
            cSearcherQueue sq = new cSearcherQueue(dbValue("Project"));
            sq.OnStart += dispStatus;
            sq.OnTempoResult += dispStatus;
            sq.OnEnd += endPack;
            sq.OnExecution += dispStatus;
            sq.OnExited += endCommand;
            pack.Add(sq);
            tRecordBase.Start();
            // Priorities follow the row order of ListQueryForRun: 1, 2, 3 and so on.
            int prior = 1;
            string prj = dbValue("Project");
            foreach (DataRow dr in drs)
            {
                cSearcherQueueObject sqo = new cSearcherQueueObject(dr["Name"].ToString(), "google", prior);
                sq.Add(sqo);
                setFlag(prj, dr["Name"].ToString(), "Execing");
                DataRow[] drq = dtQuery.Select("Query = '" + escFilter(dr["Name"].ToString()) + "'");
                if (drq.Length != 0) drq[0]["Status"] = "Execing";
                prior++;
            }
            // Starts the whole queue.
            sq.Start();
        }

        /// <summary>
        /// Метод(обработчик), отображающий текущее состояние запросов
        /// </summary>
        public void dispStatus(cExecerRun obj, string status)
        {
            // Runs on the UI thread; a call from another thread posts itself back with BeginInvoke
            // and returns without waiting.
            if (!this.InvokeRequired)
            {
                tsStatus.Text = status;
                // Progress from a cQuantumCommand adds one to the step counter of its query: ""
                // becomes "1", "1" becomes "2". The type is checked by name, so a subclass with
                // another name is not counted.
                if (obj != null && obj.GetType().Name == "cQuantumCommand")
                {
                    DataRow[] dr;
                    lock (dtQuery)
                    {
                        dr = dtQuery.Select("Query = '" + escFilter(((cQuantumCommand)obj).Query) + "'");
                        if (dr.Length > 0)
                        {
                            int n = 0;
                            if (dr[0]["Perc"].ToString() != "") n = Convert.ToInt32(dr[0]["Perc"].ToString());
                            dr[0]["Perc"] = (n + 1).ToString();
                        }
                    }
                }
            }
            else
            {
                CurrentThread cT = new CurrentThread(dispStatus);
                this.BeginInvoke(cT, new object[] { obj, status });
            }
        }

        /// <summary>
        /// Метод(обработчик), вызывающий окончание запроса
        /// </summary>
        public void endCommand(cExecerRun obj, string status)
        {
            // A null object only updates the status text; otherwise the searcher is queued for the
            // timer before anything else, even when it was killed.
            if (!this.InvokeRequired)
            {
                if (obj == null)
                {
                    tsStatus.Text = status;
                    return;
                }
                waiting.Enqueue((cSearcher)obj);
                if (obj.kill)
                {
                    tsStatus.Text = "Ok";
                    return;
                }
                
                DataRow[] dr = dtQuery.Select("Query = '" + escFilter(((cSearcher)obj).Query) + "'");
                // The search step and any step other than Error both mark the query "Writing to
                // base", which the timer later replaces.
                switch (((cSearcher)obj).curStep)
                {
                    case (int)stategen.search:
                        setFlag(((cSearcher)obj).Project, ((cSearcher)obj).Query, "Writing to base");
                        if (dr.Length != 0) dr[0]["Status"] = "Writing to base";
                        break;
                    case (int)stategen.Error:
                        setFlag(((cSearcher)obj).Project, ((cSearcher)obj).Query, "Error");
                        if (dr.Length != 0) dr[0]["Status"] = "Error";
                        break;
                    default:
                        setFlag(((cSearcher)obj).Project, ((cSearcher)obj).Query, "Writing to base");
                        if (dr.Length != 0) dr[0]["Status"] = "Writing to base";
                        break;
                }
                tsStatus.Text = "'" + ((cSearcher)obj).Query + "' " + status;
            }
            else
            {
                CurrentThread cT = new CurrentThread(endCommand);
                this.BeginInvoke(cT, new object[] { obj, status });
            }
        }

        /// <summary>
        /// Метод(обработчик), вызывающий последовательное завершение запросов в очереди запуска
        /// </summary>
        public void endPack(cExecerRun obj, string status)
        {
            // Drops the oldest entry of pack, not the queue that raised the event; only the number
            // of entries matters to the timer.
            if (!this.InvokeRequired)
            {
                if (pack.Count > 0) pack.RemoveAt(0);
                tsStatus.Text = status;
            }
            else
            {
                CurrentThread cT = new CurrentThread(endPack);
                this.BeginInvoke(cT, new object[] { obj, status });
            }
        }
        #endregion

        #region Сохранение файла
        /// <summary>
        /// Обработчик события, сохраняющий выбранные станицы в виде файлов с расширениями .html
        /// </summary>
        private void bSave_Click(object sender, EventArgs e)
        {
            // saveAnswer stores the page's ticks and comments first, so the text written below
            // already includes them.
            string sAnswer = saveAnswer();
            string prj = dbValue("Project");
            string path = dbValue("Path");
            // The output folder is the project name inside the stored path, created when missing.
            if (!Directory.Exists(path + prj)) Directory.CreateDirectory(path + prj);
            // чистка папки со старыми файлами сохранения
            string[] fs = Directory.GetFiles(path + prj);
            foreach (string f in fs)
            {
                // Old output, including index.html, is removed so no file from an earlier save
                // survives.
                if (!CheckIfDirectory(f) && prjFile.IsMatch(f))
                    File.Delete(f);
            }
            // The index page is rewritten on each save; a link to each text file is added below.
            StreamWriter st = new StreamWriter(path + prj + "\\index.html");
            
            st.Write(@"<HTML><HEAD><TITLE>Text Generator. Project " + prj + "</TITLE></HEAD><BODY>");
            // The text is split into sentences; text after the last dot followed by whitespace is
            // not written.
            MatchCollection mc = sence.Matches(sAnswer);
            string tempst = "";
            string tempst1 = "";
            int numFiles = 1;
            foreach (Match m in mc)
            {
                tempst += " " + m.Groups[1].Value;
                // A sentence buffer longer than 500 characters becomes one paragraph.
                if (tempst.Length > 500)
                {
                    tempst1 += "<p>" + tempst + "</p>";
                    tempst = "";
                }
                // When paragraphs and buffer pass 1024 characters, a file is written. With
                // sentences of 300 characters: after two, a 609-character paragraph; after four,
                // 1218 characters, so file 1 holds two paragraphs.
                if (tempst.Length + tempst1.Length > 1024)
                {
                    if (tempst.Length != 0) tempst1 += "<p>" + tempst + "</p>";
                    String fileName = "";
                    String prefixNf = "";
                    // The file name uses at most the first five characters of the project name;
                    // the link text uses the full name.
                    if (prj.Length < 5)
                    {
                        fileName = path + prj + "\\" + prj + "_";
                        prefixNf = prj + "_";
                    }
                    else
                    {
                        fileName = path + prj + "\\" + prj.Substring(0, 5) + "_";
                        prefixNf = prj + "_";
                    }
                    // The number is padded to three digits: 7 gives 007, 42 gives 042, and 123
                    // stays 123.
                    if (numFiles < 10)
                    {
                        fileName += "00";
                        prefixNf += "00";
                    }
                    else if (numFiles < 100)
                    {
                        fileName += "0"; 
                        prefixNf += "0";
                    }
                    fileName += numFiles.ToString();
                    prefixNf += numFiles.ToString();
                    fileName += ".html";
                    StreamWriter st1 = new StreamWriter(fileName);
                    st1.Write(tempst1);
                    st1.Close();
                    // The link points at the full file path.
                    st.WriteLine("<a href='" + fileName + "'>" + prefixNf + "</a><br>");
                    tempst = "";
                    tempst1 = "";
                    numFiles++;
                }
            }
            // Text left over after the loop goes into one last file; here the link text also uses
            // at most five characters of the project name.
            if (tempst1 != "" | tempst != "")
            {
                if (tempst.Length != 0) tempst1 += "<p>" + tempst + "</p>";
                String fileName = "";
                String prefixNf = "";
                if (prj.Length < 5)
                {
                    fileName = path + prj + "\\" + prj + "_";
                    prefixNf = prj + "_";
                }
                else
                {
                    fileName = path + prj + "\\" + prj.Substring(0, 5) + "_";
                    prefixNf = prj.Substring(0, 5) + "_";
                }
                if (numFiles < 10)
                {
                    fileName += "00";
                    prefixNf += "00";
                }
                else if (numFiles < 100)
                {
                    fileName += "0"; 
                    prefixNf += "0";
                }
                fileName += numFiles.ToString();
                prefixNf += numFiles.ToString();
                fileName += ".html";
                StreamWriter st1 = new StreamWriter(fileName);
                st1.Write(tempst1);
                st1.Close();
                st.WriteLine("<a href='" + fileName + "'>" + prefixNf + "</a><br>");
            }
            // The size label is refreshed, since saving changed what counts as selected.
            lSizeQProject.Text = "Size of project " + dbValue("Project") + ": " + (getSizeAnswers() / 1024).ToString() + " kB"; 
            lSizeAProject.Text = lSizeQProject.Text;
            st.Close();
            // Only a real click opens the index page; paging passes a null sender.
            if (sender != null)
            {
                Process pr = new Process();
                pr.StartInfo.FileName = path + prj + "\\index.html";
                pr.Start();
            }
        }

        /// <summary>
        /// Метод сохранения отметок и комментариев ответов в БД
        /// </summary>
        /// <returns>Текст выбранных ответов текущего проекта</returns>
        private string saveAnswer()
        {
            // Returns "" when no page has been drawn yet or it has no form.
            if (web.Document == null) return "";
            if (web.Document.Forms.Count == 0) return "";
            SortedList<string, string> sl = new SortedList<string, string>();
            // Each match is one answer row of the page as the browser now holds it.
            MatchCollection mc = updAnswer.Matches(web.Document.Forms[0].InnerHtml);
            string sAnswer = "";
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            OleDbCommand comm = new OleDbCommand("UPDATE `WorkProject` SET `InWork` = ?, `Date` = ?, `Chief` = ?  WHERE (`ID` = ?)", conn);
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add("InWork", OleDbType.Boolean);
            comm.Parameters.Add("Date", OleDbType.Date);
            comm.Parameters.Add("Chief", OleDbType.Integer);
            comm.Parameters.Add("ID", OleDbType.Integer);
            OleDbCommand com = new OleDbCommand("SELECT ID FROM Chief WHERE Name = ?", conn);
            com.CommandType = CommandType.Text;
            com.Parameters.Add("Name", OleDbType.WChar);
            OleDbCommand com1 = new OleDbCommand("INSERT INTO `Chief` (`Name`) VALUES (?)", conn);
            com1.CommandType = CommandType.Text;
            com1.Parameters.Add("Name", OleDbType.WChar);
            foreach (Match m in mc)
            {
                // id starts as the answer ID from the checkbox name and is then reused for the ID
                // of the Chief row named by the comment text.
                int id = Convert.ToInt32(m.Groups[2].Value);
                com.Parameters[0].Value = m.Groups[3].Value;
                try
                {
                    id = Convert.ToInt32(com.ExecuteScalar());
                }
                finally
                {
                    // A comment not yet in Chief is inserted and its new ID read back.
                    if (id == 0)
                    {
                        com1.Parameters[0].Value = m.Groups[3].Value;
                        try
                        {
                            com1.ExecuteNonQuery();
                        }
                        finally
                        {
                            id = Convert.ToInt32(com.ExecuteScalar());
                        }
                    }
                    if (id != 0)
                    {
                        // The comparison is exact, so only an upper-case CHECKED attribute counts
                        // as ticked.
                        if (m.Groups[1].Value == "CHECKED") comm.Parameters[0].Value = true;
                        else comm.Parameters[0].Value = false;
                        comm.Parameters[1].Value = DateTime.Now;
                        comm.Parameters[2].Value = id;
                        // The number from the checkbox name is used as the WorkProject row ID.
                        comm.Parameters[3].Value = Convert.ToInt32(m.Groups[2].Value);
                        try
                        {
                            comm.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            Error = e.Message;
                        }
                    }
                }
            }
            sAnswer = "";
            // Reads the cleaned text of the selected answers of the current project.
            OleDbCommand com2 = new OleDbCommand("SELECT PackComment FROM SelectedAnswerCurProject", conn);
            OleDbDataAdapter adap = new OleDbDataAdapter(com2);
            DataSet ds = new DataSet();
            try
            {
                adap.Fill(ds);
            }
            finally
            {
                foreach (DataRow dr in ds.Tables[0].Select())
                {
                    // пробел после каждого ответа: предложение выделяется по точке и пробелу за ней
                    if (sAnswer == "") sAnswer = dr[0].ToString() + " ";
                    else sAnswer += dr[0].ToString() + " ";
                }
            }
            // Returns the joined text; each answer is followed by a space.
            conn.Close();
            return sAnswer;
        }
        #endregion

        #region Обработчики кнопок меню (New, Option, AdvanceMode)
        /// <summary>
        /// Обработчик кнопки New - полное очищение всех запросов/проектов/ответов (кроме noname) из таблиц БД txtgen и System.Data.DataSet history
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Empties all tables but the Chief and Project rows with ID 1, starting with
            // WorkProject, whose rows refer to the others.
            OleDbConnection conn = new OleDbConnection(Provider);
            conn.Open();
            OleDbCommand comm = new OleDbCommand("DELETE FROM `WorkProject`");
            comm.CommandType = CommandType.Text;
            comm.Connection = conn;
            try
            {
                comm.ExecuteNonQuery();
            }
            finally
            {
                // Each delete runs in the finally of the previous one, so all run even if one
                // fails.
                comm.CommandText = "DELETE FROM `Query`";
                try
                {
                    comm.ExecuteNonQuery();
                }
                finally
                {
                    comm.CommandText = "DELETE FROM `Answer`";
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    finally
                    {
                        // The Chief row with ID 1 is kept.
                        comm.CommandText = "DELETE FROM `Chief` WHERE (ID <> ?)";
                        comm.Parameters.Add("ID", OleDbType.Integer);
                        comm.Parameters[0].Value = 1;
                        try
                        {
                            comm.ExecuteNonQuery();
                        }
                        finally
                        {
                            // The Project row with ID 1 is kept; the command is given a second
                            // "ID" parameter, while the first keeps the value 1.
                            comm.CommandText = "DELETE FROM `Project` WHERE (ID <> ?)";
                            comm.Parameters.Add("ID", OleDbType.Integer);
                            comm.Parameters[0].Value = 1;
                            try
                            {
                                comm.ExecuteNonQuery();
                            }
                            catch (Exception er)
                            {
                                Error = er.Message;
                            }
                        }
                    }
                }
            }
            conn.Close();
            // The current project becomes "noname", then the lists and the page are reloaded.
            dbValue("Project", "noname");
            selectProject();
            selectQuery();
            refreshAnswer();
        }
        /// <summary>
        /// Обработчик кнопки Exit - закрытие программы
        /// </summary>
        private void tsFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Обработчик кнопки Option - обращение к cFrmOption для внесения изменений.
        /// </summary>
        private void tsToolsOption_Click(object sender, EventArgs e)
        {
            // The options window is created and initialised once and then shown again on later
            // clicks.
            if (op == null)
            {
                op = new cFrmOption();
                // The options window gets a reference to this form through Ow before Init runs.
                op.Ow = this;
                op.Init();
            }
            op.Show();
        }
        /// <summary>
        /// Обработчик кнопки AdvanceMode - переключение режима Easy/Advance
        /// </summary>
        private void tsToolsAdvMode_Click(object sender, EventArgs e)
        {
            // Toggles between the two modes and stores the choice; an unknown or missing mode
            // switches to Easy.
            switch (dbValue("Mode"))
            {
                case "Easy":
                    dbValue("Mode", "Advance");
                    dgProject.Visible = true;
                    // The project list is reloaded when it becomes visible.
                    selectProject();
                    this.Text = dbValue("NameOfProgramm") + " Advance mode.";
                    tsToolsAdvMode.Text = "Easy mode";
                    break;
                case "Advance":
                    dbValue("Mode", "Easy");
                    // Easy mode only hides the list; the current project stays as it was.
                    dgProject.Visible = false;
                    this.Text = dbValue("NameOfProgramm") + " Easy mode.";
                    tsToolsAdvMode.Text = "Advance mode";
                    break;
                default:
                    dbValue("Mode", "Easy");
                    dgProject.Visible = false;
                    this.Text = dbValue("NameOfProgramm") + " Easy mode.";
                    tsToolsAdvMode.Text = "Advance mode";
                    break;
            }
        }
        #endregion

        #region Методы InitializeComponent() и Dispose(bool disposing)

        /// <summary>
        /// Освобождение всех используемых ресурсов.
        /// </summary>
        /// <param name="disposing">Значение true, если нужно освободить управляемые ресурсы; в противном случае — значение false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which holds the timer and both binding sources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows
        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cFrmTextgenerator));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsProcess = new System.Windows.Forms.ToolStripDropDownButton();
            this.execCurrentProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.execToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.execCurrentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTools = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsToolsAdvMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsToolsOption = new System.Windows.Forms.ToolStripMenuItem();
            this.mHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsTech = new System.Windows.Forms.ToolStripMenuItem();
            this.tsUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tlWorking = new System.Windows.Forms.ToolStripLabel();
            this.stStatus = new System.Windows.Forms.StatusStrip();
            this.tsStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpQuery = new System.Windows.Forms.TabPage();
            this.dgQuery = new System.Windows.Forms.DataGridView();
            this.queryDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.percDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcQuery = new System.Windows.Forms.BindingSource(this.components);
            this.history = new System.Data.DataSet();
            this.dtQuery = new System.Data.DataTable();
            this.dcQueryQuery = new System.Data.DataColumn();
            this.dcQueryPerc = new System.Data.DataColumn();
            this.dcQueryStatus = new System.Data.DataColumn();
            this.dtProject = new System.Data.DataTable();
            this.dcProjectName = new System.Data.DataColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lSizeQProject = new System.Windows.Forms.Label();
            this.bGO = new System.Windows.Forms.Button();
            this.tpAnswer = new System.Windows.Forms.TabPage();
            this.web = new System.Windows.Forms.WebBrowser();
            this.panel3 = new System.Windows.Forms.Panel();
            this.bLast = new System.Windows.Forms.Button();
            this.bRight = new System.Windows.Forms.Button();
            this.b9 = new System.Windows.Forms.Button();
            this.b8 = new System.Windows.Forms.Button();
            this.b7 = new System.Windows.Forms.Button();
            this.b6 = new System.Windows.Forms.Button();
            this.b5 = new System.Windows.Forms.Button();
            this.b4 = new System.Windows.Forms.Button();
            this.b3 = new System.Windows.Forms.Button();
            this.b2 = new System.Windows.Forms.Button();
            this.b1 = new System.Windows.Forms.Button();
            this.bLeft = new System.Windows.Forms.Button();
            this.bFirst = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lSizeAProject = new System.Windows.Forms.Label();
            this.bSave = new System.Windows.Forms.Button();
            this.tRecordBase = new System.Windows.Forms.Timer(this.components);
            this.srcProject = new System.Windows.Forms.BindingSource(this.components);
            this.dgProject = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tsMain.SuspendLayout();
            this.stStatus.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.srcQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.history)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtProject)).BeginInit();
            this.panel1.SuspendLayout();
            this.tpAnswer.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.srcProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgProject)).BeginInit();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsFile,
            this.tsProcess,
            this.tsTools,
            this.mHelp,
            this.tlWorking});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(685, 25);
            this.tsMain.TabIndex = 15;
            // 
            // tsFile
            // 
            this.tsFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.toolStripSeparator8,
            this.tsFileExit});
            this.tsFile.Image = ((System.Drawing.Image)(resources.GetObject("tsFile.Image")));
            this.tsFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFile.Name = "tsFile";
            this.tsFile.Size = new System.Drawing.Size(36, 22);
            this.tsFile.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(103, 6);
            // 
            // tsFileExit
            // 
            this.tsFileExit.Name = "tsFileExit";
            this.tsFileExit.Size = new System.Drawing.Size(106, 22);
            this.tsFileExit.Text = "Exit";
            this.tsFileExit.ToolTipText = "Exit";
            this.tsFileExit.Click += new System.EventHandler(this.tsFileExit_Click);
            // 
            // tsProcess
            // 
            this.tsProcess.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsProcess.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.execCurrentProjectToolStripMenuItem,
            this.execToolStripMenuItem,
            this.toolStripSeparator7,
            this.execCurrentToolStripMenuItem});
            this.tsProcess.Image = ((System.Drawing.Image)(resources.GetObject("tsProcess.Image")));
            this.tsProcess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProcess.Name = "tsProcess";
            this.tsProcess.Size = new System.Drawing.Size(57, 22);
            this.tsProcess.Text = "Process";
            // 
            // execCurrentProjectToolStripMenuItem
            // 
            this.execCurrentProjectToolStripMenuItem.Name = "execCurrentProjectToolStripMenuItem";
            this.execCurrentProjectToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.execCurrentProjectToolStripMenuItem.Text = "Execute all query of current project";
            this.execCurrentProjectToolStripMenuItem.Click += new System.EventHandler(this.execCurrentProjectToolStripMenuItem_Click);
            // 
            // execToolStripMenuItem
            // 
            this.execToolStripMenuItem.Name = "execToolStripMenuItem";
            this.execToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.execToolStripMenuItem.Text = "Continue executing query of current project";
            this.execToolStripMenuItem.Click += new System.EventHandler(this.execToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(294, 6);
            // 
            // execCurrentToolStripMenuItem
            // 
            this.execCurrentToolStripMenuItem.Name = "execCurrentToolStripMenuItem";
            this.execCurrentToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.execCurrentToolStripMenuItem.Text = "Execute selected query";
            this.execCurrentToolStripMenuItem.Click += new System.EventHandler(this.execCurrentToolStripMenuItem_Click);
            // 
            // tsTools
            // 
            this.tsTools.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsToolsAdvMode,
            this.toolStripSeparator5,
            this.tsToolsOption});
            this.tsTools.Image = ((System.Drawing.Image)(resources.GetObject("tsTools.Image")));
            this.tsTools.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsTools.Name = "tsTools";
            this.tsTools.Size = new System.Drawing.Size(45, 22);
            this.tsTools.Text = "Tools";
            // 
            // tsToolsAdvMode
            // 
            this.tsToolsAdvMode.Name = "tsToolsAdvMode";
            this.tsToolsAdvMode.Size = new System.Drawing.Size(156, 22);
            this.tsToolsAdvMode.Text = "Advance mode";
            this.tsToolsAdvMode.Click += new System.EventHandler(this.tsToolsAdvMode_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(153, 6);
            // 
            // tsToolsOption
            // 
            this.tsToolsOption.Name = "tsToolsOption";
            this.tsToolsOption.Size = new System.Drawing.Size(156, 22);
            this.tsToolsOption.Text = "Options";
            this.tsToolsOption.Click += new System.EventHandler(this.tsToolsOption_Click);
            // 
            // mHelp
            // 
            this.mHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsHelp,
            this.toolStripSeparator1,
            this.tsTech,
            this.tsUpdate,
            this.toolStripSeparator2,
            this.tsAbout});
            this.mHelp.Image = global::textgenerator.Properties.Resources.toolssm;
            this.mHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mHelp.Name = "mHelp";
            this.mHelp.Size = new System.Drawing.Size(41, 22);
            this.mHelp.Text = "Help";
            this.mHelp.ToolTipText = "Help";
            // 
            // tsHelp
            // 
            this.tsHelp.Name = "tsHelp";
            this.tsHelp.Size = new System.Drawing.Size(191, 22);
            this.tsHelp.Text = "Help topic";
            this.tsHelp.Click += new System.EventHandler(this.tsHelp_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(188, 6);
            // 
            // tsTech
            // 
            this.tsTech.Name = "tsTech";
            this.tsTech.Size = new System.Drawing.Size(191, 22);
            this.tsTech.Text = "Technical Support";
            this.tsTech.Click += new System.EventHandler(this.tsTech_Click);
            // 
            // tsUpdate
            // 
            this.tsUpdate.Name = "tsUpdate";
            this.tsUpdate.Size = new System.Drawing.Size(191, 22);
            this.tsUpdate.Text = "Updates";
            this.tsUpdate.Click += new System.EventHandler(this.tsUpdate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(188, 6);
            // 
            // tsAbout
            // 
            this.tsAbout.Name = "tsAbout";
            this.tsAbout.Size = new System.Drawing.Size(191, 22);
            this.tsAbout.Text = "About Text Generator";
            this.tsAbout.Click += new System.EventHandler(this.tsAbout_Click);
            // 
            // tlWorking
            // 
            this.tlWorking.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tlWorking.LinkColor = System.Drawing.Color.Green;
            this.tlWorking.Name = "tlWorking";
            this.tlWorking.Size = new System.Drawing.Size(0, 22);
            // 
            // stStatus
            // 
            this.stStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatus});
            this.stStatus.Location = new System.Drawing.Point(0, 440);
            this.stStatus.Name = "stStatus";
            this.stStatus.Size = new System.Drawing.Size(685, 22);
            this.stStatus.TabIndex = 16;
            // 
            // tsStatus
            // 
            this.tsStatus.Name = "tsStatus";
            this.tsStatus.Size = new System.Drawing.Size(20, 17);
            this.tsStatus.Text = "Ok";
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpQuery);
            this.tcMain.Controls.Add(this.tpAnswer);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(203, 25);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(482, 415);
            this.tcMain.TabIndex = 17;
            // 
            // tpQuery
            // 
            this.tpQuery.Controls.Add(this.dgQuery);
            this.tpQuery.Controls.Add(this.panel1);
            this.tpQuery.Location = new System.Drawing.Point(4, 22);
            this.tpQuery.Name = "tpQuery";
            this.tpQuery.Padding = new System.Windows.Forms.Padding(3);
            this.tpQuery.Size = new System.Drawing.Size(474, 389);
            this.tpQuery.TabIndex = 0;
            this.tpQuery.Text = "Query";
            this.tpQuery.UseVisualStyleBackColor = true;
            // 
            // dgQuery
            // 
            this.dgQuery.AutoGenerateColumns = false;
            this.dgQuery.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgQuery.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.queryDataGridViewTextBoxColumn,
            this.percDataGridViewTextBoxColumn,
            this.statusDataGridViewTextBoxColumn});
            this.dgQuery.DataSource = this.srcQuery;
            this.dgQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgQuery.Location = new System.Drawing.Point(3, 28);
            this.dgQuery.Name = "dgQuery";
            this.dgQuery.Size = new System.Drawing.Size(468, 358);
            this.dgQuery.TabIndex = 1;
            this.dgQuery.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgQuery_UserDeletingRow);
            this.dgQuery.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgQuery_CellBeginEdit);
            this.dgQuery.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgQuery_CellEndEdit);
            // 
            // queryDataGridViewTextBoxColumn
            // 
            this.queryDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.queryDataGridViewTextBoxColumn.DataPropertyName = "Query";
            this.queryDataGridViewTextBoxColumn.HeaderText = "Query";
            this.queryDataGridViewTextBoxColumn.Name = "queryDataGridViewTextBoxColumn";
            // 
            // percDataGridViewTextBoxColumn
            // 
            this.percDataGridViewTextBoxColumn.DataPropertyName = "Perc";
            this.percDataGridViewTextBoxColumn.FillWeight = 70F;
            this.percDataGridViewTextBoxColumn.HeaderText = "Step";
            this.percDataGridViewTextBoxColumn.MinimumWidth = 70;
            this.percDataGridViewTextBoxColumn.Name = "percDataGridViewTextBoxColumn";
            this.percDataGridViewTextBoxColumn.ReadOnly = true;
            this.percDataGridViewTextBoxColumn.ToolTipText = "Step execution";
            this.percDataGridViewTextBoxColumn.Width = 70;
            // 
            // statusDataGridViewTextBoxColumn
            // 
            this.statusDataGridViewTextBoxColumn.DataPropertyName = "Status";
            this.statusDataGridViewTextBoxColumn.HeaderText = "Status";
            this.statusDataGridViewTextBoxColumn.Name = "statusDataGridViewTextBoxColumn";
            this.statusDataGridViewTextBoxColumn.ReadOnly = true;
            this.statusDataGridViewTextBoxColumn.ToolTipText = "Status";
            // 
            // srcQuery
            // 
            this.srcQuery.DataMember = "Query";
            this.srcQuery.DataSource = this.history;
            // 
            // history
            // 
            this.history.DataSetName = "history";
            this.history.Tables.AddRange(new System.Data.DataTable[] {
            this.dtQuery,
            this.dtProject});
            // 
            // dtQuery
            // 
            this.dtQuery.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcQueryQuery,
            this.dcQueryPerc,
            this.dcQueryStatus});
            this.dtQuery.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "Query"}, false)});
            this.dtQuery.TableName = "Query";
            // 
            // dcQueryQuery
            // 
            this.dcQueryQuery.Caption = "Query";
            this.dcQueryQuery.ColumnName = "Query";
            this.dcQueryQuery.DefaultValue = "nonquery";
            // 
            // dcQueryPerc
            // 
            this.dcQueryPerc.Caption = "Step";
            this.dcQueryPerc.ColumnName = "Perc";
            // 
            // dcQueryStatus
            // 
            this.dcQueryStatus.Caption = "Status";
            this.dcQueryStatus.ColumnName = "Status";
            // 
            // dtProject
            // 
            this.dtProject.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcProjectName});
            this.dtProject.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "Name"}, false)});
            this.dtProject.TableName = "Project";
            // 
            // dcProjectName
            // 
            this.dcProjectName.Caption = "Name";
            this.dcProjectName.ColumnName = "Name";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lSizeQProject);
            this.panel1.Controls.Add(this.bGO);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(468, 25);
            this.panel1.TabIndex = 2;
            // 
            // lSizeQProject
            // 
            this.lSizeQProject.AutoSize = true;
            this.lSizeQProject.Dock = System.Windows.Forms.DockStyle.Right;
            this.lSizeQProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lSizeQProject.Location = new System.Drawing.Point(425, 0);
            this.lSizeQProject.Name = "lSizeQProject";
            this.lSizeQProject.Size = new System.Drawing.Size(43, 24);
            this.lSizeQProject.TabIndex = 1;
            this.lSizeQProject.Text = "size";
            // 
            // bGO
            // 
            this.bGO.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bGO.Dock = System.Windows.Forms.DockStyle.Left;
            this.bGO.Image = global::textgenerator.Properties.Resources.GO;
            this.bGO.Location = new System.Drawing.Point(0, 0);
            this.bGO.Name = "bGO";
            this.bGO.Size = new System.Drawing.Size(25, 25);
            this.bGO.TabIndex = 0;
            this.bGO.UseVisualStyleBackColor = true;
            this.bGO.Click += new System.EventHandler(this.bGO_Click);
            // 
            // tpAnswer
            // 
            this.tpAnswer.Controls.Add(this.web);
            this.tpAnswer.Controls.Add(this.panel3);
            this.tpAnswer.Controls.Add(this.panel2);
            this.tpAnswer.Location = new System.Drawing.Point(4, 22);
            this.tpAnswer.Name = "tpAnswer";
            this.tpAnswer.Padding = new System.Windows.Forms.Padding(3);
            this.tpAnswer.Size = new System.Drawing.Size(474, 389);
            this.tpAnswer.TabIndex = 1;
            this.tpAnswer.Text = "Answer";
            this.tpAnswer.UseVisualStyleBackColor = true;
            // 
            // web
            // 
            this.web.Dock = System.Windows.Forms.DockStyle.Fill;
            this.web.Location = new System.Drawing.Point(3, 53);
            this.web.MinimumSize = new System.Drawing.Size(20, 20);
            this.web.Name = "web";
            this.web.Size = new System.Drawing.Size(468, 333);
            this.web.TabIndex = 5;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.bLast);
            this.panel3.Controls.Add(this.bRight);
            this.panel3.Controls.Add(this.b9);
            this.panel3.Controls.Add(this.b8);
            this.panel3.Controls.Add(this.b7);
            this.panel3.Controls.Add(this.b6);
            this.panel3.Controls.Add(this.b5);
            this.panel3.Controls.Add(this.b4);
            this.panel3.Controls.Add(this.b3);
            this.panel3.Controls.Add(this.b2);
            this.panel3.Controls.Add(this.b1);
            this.panel3.Controls.Add(this.bLeft);
            this.panel3.Controls.Add(this.bFirst);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 28);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(468, 25);
            this.panel3.TabIndex = 6;
            // 
            // bLast
            // 
            this.bLast.Location = new System.Drawing.Point(420, 0);
            this.bLast.Name = "bLast";
            this.bLast.Size = new System.Drawing.Size(35, 25);
            this.bLast.TabIndex = 13;
            this.bLast.Text = "50";
            this.bLast.UseVisualStyleBackColor = true;
            this.bLast.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // bRight
            // 
            this.bRight.Location = new System.Drawing.Point(385, 0);
            this.bRight.Name = "bRight";
            this.bRight.Size = new System.Drawing.Size(35, 25);
            this.bRight.TabIndex = 11;
            this.bRight.Text = ">>";
            this.bRight.UseVisualStyleBackColor = true;
            this.bRight.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // b9
            // 
            this.b9.Location = new System.Drawing.Point(350, 0);
            this.b9.Name = "b9";
            this.b9.Size = new System.Drawing.Size(35, 25);
            this.b9.TabIndex = 9;
            this.b9.Text = "9";
            this.b9.UseVisualStyleBackColor = true;
            this.b9.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // b8
            // 
            this.b8.Location = new System.Drawing.Point(315, 0);
            this.b8.Name = "b8";
            this.b8.Size = new System.Drawing.Size(35, 25);
            this.b8.TabIndex = 8;
            this.b8.Text = "8";
            this.b8.UseVisualStyleBackColor = true;
            this.b8.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // b7
            // 
            this.b7.Location = new System.Drawing.Point(280, 0);
            this.b7.Name = "b7";
            this.b7.Size = new System.Drawing.Size(35, 25);
            this.b7.TabIndex = 7;
            this.b7.Text = "7";
            this.b7.UseVisualStyleBackColor = true;
            this.b7.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // b6
            // 
            this.b6.Location = new System.Drawing.Point(245, 0);
            this.b6.Name = "b6";
            this.b6.Size = new System.Drawing.Size(35, 25);
            this.b6.TabIndex = 6;
            this.b6.Text = "6";
            this.b6.UseVisualStyleBackColor = true;
            this.b6.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // b5
            // 
            this.b5.Location = new System.Drawing.Point(210, 0);
            this.b5.Name = "b5";
            this.b5.Size = new System.Drawing.Size(35, 25);
            this.b5.TabIndex = 5;
            this.b5.Text = "5";
            this.b5.UseVisualStyleBackColor = true;
            this.b5.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // b4
            // 
            this.b4.Location = new System.Drawing.Point(175, 0);
            this.b4.Name = "b4";
            this.b4.Size = new System.Drawing.Size(35, 25);
            this.b4.TabIndex = 4;
            this.b4.Text = "4";
            this.b4.UseVisualStyleBackColor = true;
            this.b4.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // b3
            // 
            this.b3.Location = new System.Drawing.Point(140, 0);
            this.b3.Name = "b3";
            this.b3.Size = new System.Drawing.Size(35, 25);
            this.b3.TabIndex = 3;
            this.b3.Text = "3";
            this.b3.UseVisualStyleBackColor = true;
            this.b3.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // b2
            // 
            this.b2.Location = new System.Drawing.Point(105, 0);
            this.b2.Name = "b2";
            this.b2.Size = new System.Drawing.Size(35, 25);
            this.b2.TabIndex = 2;
            this.b2.Text = "2";
            this.b2.UseVisualStyleBackColor = true;
            this.b2.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // b1
            // 
            this.b1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.b1.Location = new System.Drawing.Point(70, 0);
            this.b1.Name = "b1";
            this.b1.Size = new System.Drawing.Size(35, 25);
            this.b1.TabIndex = 1;
            this.b1.Text = "1";
            this.b1.UseVisualStyleBackColor = true;
            this.b1.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // bLeft
            // 
            this.bLeft.Location = new System.Drawing.Point(35, 0);
            this.bLeft.Name = "bLeft";
            this.bLeft.Size = new System.Drawing.Size(35, 25);
            this.bLeft.TabIndex = 0;
            this.bLeft.Text = "<<";
            this.bLeft.UseVisualStyleBackColor = true;
            this.bLeft.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // bFirst
            // 
            this.bFirst.Location = new System.Drawing.Point(0, 0);
            this.bFirst.Name = "bFirst";
            this.bFirst.Size = new System.Drawing.Size(35, 25);
            this.bFirst.TabIndex = 12;
            this.bFirst.Text = "1";
            this.bFirst.UseVisualStyleBackColor = true;
            this.bFirst.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lSizeAProject);
            this.panel2.Controls.Add(this.bSave);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(468, 25);
            this.panel2.TabIndex = 3;
            // 
            // lSizeAProject
            // 
            this.lSizeAProject.AutoSize = true;
            this.lSizeAProject.Dock = System.Windows.Forms.DockStyle.Right;
            this.lSizeAProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lSizeAProject.Location = new System.Drawing.Point(425, 0);
            this.lSizeAProject.Name = "lSizeAProject";
            this.lSizeAProject.Size = new System.Drawing.Size(43, 24);
            this.lSizeAProject.TabIndex = 2;
            this.lSizeAProject.Text = "size";
            // 
            // bSave
            // 
            this.bSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bSave.Dock = System.Windows.Forms.DockStyle.Left;
            this.bSave.Image = global::textgenerator.Properties.Resources.save;
            this.bSave.Location = new System.Drawing.Point(0, 0);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(25, 25);
            this.bSave.TabIndex = 0;
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // tRecordBase
            // 
            this.tRecordBase.Interval = 1000;
            this.tRecordBase.Tick += new System.EventHandler(this.tRecordBase_Tick);
            // 
            // srcProject
            // 
            this.srcProject.DataMember = "Project";
            this.srcProject.DataSource = this.history;
            // 
            // dgProject
            // 
            this.dgProject.AutoGenerateColumns = false;
            this.dgProject.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgProject.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn});
            this.dgProject.DataSource = this.srcProject;
            this.dgProject.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgProject.Location = new System.Drawing.Point(0, 25);
            this.dgProject.Name = "dgProject";
            this.dgProject.Size = new System.Drawing.Size(200, 415);
            this.dgProject.TabIndex = 18;
            this.dgProject.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgProject_UserDeletingRow);
            this.dgProject.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgProject_CellBeginEdit);
            this.dgProject.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProject_CellEndEdit);
            this.dgProject.SelectionChanged += new System.EventHandler(this.dgProject_SelectionChanged);
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(200, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 415);
            this.splitter1.TabIndex = 19;
            this.splitter1.TabStop = false;
            // 
            // cFrmTextgenerator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(685, 462);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.dgProject);
            this.Controls.Add(this.stStatus);
            this.Controls.Add(this.tsMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "cFrmTextgenerator";
            this.Text = "Text generator v 1.5(Easy mode)";
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.stStatus.ResumeLayout(false);
            this.stStatus.PerformLayout();
            this.tcMain.ResumeLayout(false);
            this.tpQuery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.srcQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.history)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtProject)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tpAnswer.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.srcProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgProject)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
