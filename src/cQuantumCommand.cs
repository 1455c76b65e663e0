using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace textgenerator
{
    /// <summary>
    /// One request to the search service: sends the command, the transaction number, the query
    /// and the Param text to the site, keeps the answer's tags by name and reports the answer to
    /// the queue that started it.
    /// </summary>
    public class cQuantumCommand : cSearcher
    {
        public Thread thread;
        public string Command;
        public int OwnerID = 0;
        public string Result = "";
        public SortedList<string, string> lAnswer = new SortedList<string, string>();

        private List<cQuantumAnswer> answers;
        private List<Thread> threads;
        private string site;
        private bool MethodGet;
        private string Param;

        // A tag that holds only text, such as <command>init</command> or <ID>12</ID>.
        private static Regex answerTag = new Regex(@"<([A-Za-z0-9_]+)>([^<]*)</\1>", RegexOptions.Compiled);

        /// <summary>
        /// A result record: the lists that the result parsers of cSearcherQueue fill.
        /// </summary>
        public cQuantumCommand()
        {
            this.Name = new SortedList<string, string>();
            this.Href = new SortedList<string, string>();
            this.Comment = new SortedList<string, string>();
            this.Pos = new SortedList<string, string>();
            this.Size = new SortedList<string, string>();
            this.Dom = new SortedList<string, string>();
            this.Cnt = new SortedList<string, string>();
            this.Data1 = new SortedList<string, string>();
            this.Data2 = new SortedList<string, string>();
            this.Data3 = new SortedList<string, string>();
        }

        public cQuantumCommand(ref List<cQuantumAnswer> ans, ref List<cQuantumQuery> run, ref List<Thread> thr,
            string site, string command, int trans, string query, bool methodGet, string param)
        {
            this.answers = ans;
            this.threads = thr;
            this.site = site;
            this.Command = command;
            this.trans = trans;
            this.Query = query;
            this.MethodGet = methodGet;
            this.Param = param;
        }

        public override void Exec()
        {
            string param = "command=" + this.Command + "&trans=" + this.trans + "&query=" + enurlencode(this.Query, false) + this.Param;
            string answer = "";
            try
            {
                WebRequest req;
                if (this.MethodGet)
                {
                    req = WebRequest.Create(this.site + "?" + param);
                }
                else
                {
                    req = WebRequest.Create(this.site);
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    byte[] body = Encoding.ASCII.GetBytes(param);
                    using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
                }
                using (WebResponse resp = req.GetResponse())
                using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                {
                    answer = sr.ReadToEnd();
                }
                // The first tag of a name counts, so the answer's own header wins over the data
                // lines that follow it.
                foreach (Match m in answerTag.Matches(answer))
                {
                    if (!this.lAnswer.ContainsKey(m.Groups[1].Value)) this.lAnswer[m.Groups[1].Value] = m.Groups[2].Value;
                }
                if (this.lAnswer.ContainsKey("result")) this.Result = this.lAnswer["result"];
            }
            catch (Exception e)
            {
                this.Error = e.Message;
                this.Result = "";
            }

            cQuantumAnswer curAnswer = new cQuantumAnswer();
            curAnswer.OwnerID = this.OwnerID;
            curAnswer.ResultString = answer;
            curAnswer.lAnswer = this.lAnswer;
            lock (this.answers) this.answers.Add(curAnswer);
            lock (this.threads) this.threads.Remove(this.thread);

            string status = this.Command + " " + (this.Result != "" ? this.Result : this.Error);
            if (this.OnRunning != null) this.OnRunning(this, status);
            if (this.OnTempoResult != null) this.OnTempoResult(this, status);
        }
    }
}
