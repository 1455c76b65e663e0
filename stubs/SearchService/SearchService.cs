// Stand-in for the remote search service that cSearcherQueue sends its commands to (the address
// in the program's SearchServiceUrl setting), which cannot be had here. A small HTTP server on
// this machine: it answers init, GooglePage, GooglePack and ReadAnswer by searching a folder of
// local text documents for the query's words. Start: searchservice.exe <address> <folder>, for
// example searchservice.exe http://127.0.0.1:8090/info/ documents
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SearchService
{
    public class Server
    {
        private HttpListener listener;
        private string folder;
        private int lastTrans = 0;
        // The hits kept by GooglePage, by transaction and id, as <ansgoogle> lines.
        private Dictionary<string, List<string>> kept = new Dictionary<string, List<string>>();

        public Server(string address, string folder)
        {
            this.folder = folder;
            listener = new HttpListener();
            listener.Prefixes.Add(address);
        }

        public static void Main(string[] args)
        {
            Server server = new Server(args[0], args[1]);
            server.Start();
            Console.WriteLine("Search service stand-in on " + args[0] + ", documents in " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread loop = new Thread(Listen);
            loop.IsBackground = true;
            loop.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string raw = context.Request.RawUrl;
                string query = raw.IndexOf('?') < 0 ? "" : raw.Substring(raw.IndexOf('?') + 1);
                if (context.Request.HasEntityBody)
                {
                    using (StreamReader body = new StreamReader(context.Request.InputStream)) query += "&" + body.ReadToEnd();
                }
                byte[] answer = Encoding.UTF8.GetBytes(Answer(Parameters(query)));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The answer to one command, as the tags that cQuantumCommand reads.
        /// </summary>
        public string Answer(Dictionary<string, string> p)
        {
            string command = Value(p, "command");
            if (command == "init")
            {
                lock (kept) return Head(command, "ok", (++lastTrans).ToString());
            }
            int trans;
            if (!int.TryParse(Value(p, "trans"), out trans) || trans < 1 || trans > lastTrans)
            {
                return Head(command, "bad", "");
            }
            string key = trans + "/" + Value(p, "id");
            switch (command)
            {
                case "GooglePage":
                    int page, count;
                    int.TryParse(Value(p, "page"), out page);
                    int.TryParse(Value(p, "count"), out count);
                    List<string> hits = Search(Value(p, "query"));
                    List<string> lines = new List<string>();
                    for (int i = page; i < hits.Count && i < page + count; i++)
                    {
                        lines.Add("<ansgoogle><pos>" + (i + 1) + "</pos>" + hits[i] + "</ansgoogle>");
                    }
                    lock (kept) kept[key] = lines;
                    return Head(command, "ok", Value(p, "id"));
                case "GooglePack":
                    return Head(command, "ok", Value(p, "id"));
                case "ReadAnswer":
                    List<string> read;
                    lock (kept)
                    {
                        if (!kept.TryGetValue(key, out read)) read = new List<string>();
                    }
                    return Head(command, "ok", Value(p, "id")) + "\n" + string.Join("\n", read.ToArray());
                default:
                    return Head(command, "bad", "");
            }
        }

        private static string Head(string command, string result, string id)
        {
            return "<command>" + command + "</command><result>" + result + "</result><ID>" + id + "</ID>";
        }

        private static string Value(Dictionary<string, string> p, string name)
        {
            string value;
            return p.TryGetValue(name, out value) ? value : "";
        }

        /// <summary>
        /// The documents that hold every word of the query, in file name order, each as the
        /// inner tags of an answer line: address, title, the sentences that hold the query's
        /// words, file name, size and domain.
        /// </summary>
        private List<string> Search(string query)
        {
            List<string> hits = new List<string>();
            List<Regex> words = new List<Regex>();
            foreach (Match w in Regex.Matches(query, @"\w+"))
            {
                words.Add(new Regex(@"\b" + Regex.Escape(w.Value) + @"\b", RegexOptions.IgnoreCase));
            }
            if (words.Count == 0) return hits;
            string[] files = Directory.GetFiles(folder);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string text = File.ReadAllText(file, Encoding.UTF8);
                if (!words.TrueForAll(w => w.IsMatch(text))) continue;
                string[] lines = text.Trim().Split(new char[] { '\n' }, 2);
                StringBuilder sentences = new StringBuilder();
                foreach (Match s in Regex.Matches(lines.Length > 1 ? lines[1] : "", @"[^.!?]+[.!?]"))
                {
                    if (words.Exists(w => w.IsMatch(s.Value))) sentences.Append(" ").Append(s.Value.Trim());
                }
                hits.Add("<href>" + new Uri(Path.GetFullPath(file)).AbsoluteUri + "</href><nam>" + lines[0].Trim() + "</nam><cmt>" + sentences.ToString().Trim()
                    + "</cmt><filename>" + Path.GetFileName(file) + "</filename><size>" + new FileInfo(file).Length + "</size><domain>localhost</domain>");
            }
            return hits;
        }

        /// <summary>
        /// The parameters of a request, each value read as cSearcher.enurlencode writes it.
        /// </summary>
        public static Dictionary<string, string> Parameters(string query)
        {
            Dictionary<string, string> p = new Dictionary<string, string>();
            foreach (string pair in query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) p[pair.Substring(0, eq)] = Decode(pair.Substring(eq + 1));
            }
            return p;
        }

        /// <summary>
        /// enurlencode keeps ASCII letters and digits, writes other characters up to 255 as %XX and
        /// characters above 255 as two bytes %HH%LL, high byte first (Cyrillic: %04%LL). A high
        /// byte below 32 starts such a pair; its low byte may come unescaped, as the client's URI
        /// class writes an escaped letter or digit back as itself.
        /// </summary>
        public static string Decode(string value)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] != '%' || i + 2 >= value.Length)
                {
                    s.Append(value[i]);
                    continue;
                }
                int c = Convert.ToInt32(value.Substring(i + 1, 2), 16);
                i += 2;
                if (c < 32 && i + 3 < value.Length && value[i + 1] == '%')
                {
                    c = c * 256 + Convert.ToInt32(value.Substring(i + 2, 2), 16);
                    i += 3;
                }
                else if (c < 32 && i + 1 < value.Length)
                {
                    c = c * 256 + value[i + 1];
                    i += 1;
                }
                s.Append((char)c);
            }
            return s.ToString();
        }
    }
}
