/*
 * Runs cSearcherQueue jobs against a local SearchService.Server that serves two text files, and
 * checks the end and step messages the queue raises and the static CountQuery of running queues.
 * The constructor writes the files, starts the server on a free loopback port and points the
 * SearchServiceUrl setting at it. Dispose stops the server and resets CountQuery, which is static
 * and would otherwise carry over into the next test. Tests poll with Wait until the expected end
 * messages arrive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace textgenerator.Tests
{
    /// <summary>
    /// A queue of the program's own, run on its own against the search service stand-in: what it
    /// reports and how many queues it counts as running.
    /// </summary>
    public class QueueTests : IDisposable
    {
        /// <summary>
        /// A new folder name for each test instance keeps runs apart.
        /// </summary>
        private readonly string docs = Path.Combine(Path.GetTempPath(), "tq" + Guid.NewGuid().ToString("N"));
        private SearchService.Server server;
        /// <summary>
        /// The queue's events fill these lists and the test thread reads them, so every access
        /// locks the list.
        /// </summary>
        private List<string> ends = new List<string>();
        private List<string> steps = new List<string>();

        public QueueTests()
        {
            Directory.CreateDirectory(docs);
            File.WriteAllText(Path.Combine(docs, "apples.txt"), "Apple orchards\nApple pie is baked from apples.\n");
            File.WriteAllText(Path.Combine(docs, "bananas.txt"), "Bananas\nA banana split is served cold.\n");
            string url = "http://127.0.0.1:" + FreePort() + "/info/";
            server = new SearchService.Server(url, docs);
            server.Start();
            Properties.Settings.Default["SearchServiceUrl"] = url;
        }

        public void Dispose()
        {
            server.Stop();
            cSearcherQueue.CountQuery = 0;
            Directory.Delete(docs, true);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port, and the listener is stopped at once so that
            // the server can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        private cSearcherQueue Queue()
        {
            // Every queue is owned by fruit, so the end messages counted here start with that
            // name.
            cSearcherQueue q = new cSearcherQueue("fruit");
            q.OnEnd += (job, status) => { lock (ends) ends.Add(status); };
            q.OnExecution += (job, status) => { lock (steps) steps.Add(status); };
            return q;
        }

        private int Count(List<string> texts, string part)
        {
            lock (texts) return texts.FindAll(s => s.Contains(part)).Count;
        }

        private static void Wait(Func<bool> done)
        {
            // Waits up to 30 seconds, checking every 20 ms.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                if (DateTime.Now > end) throw new TimeoutException("The queue did not get there in time.");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void ASecondBatchOfTheSameOwnersRunsToItsEnd()
        {
            cSearcherQueue q = Queue();
            // The same queue object gets a second batch after the first one ends, and it must run
            // that batch too.
            for (int batch = 1; batch <= 2; batch++)
            {
                q.Add(new cSearcherQueueObject("apple pie", "google", 1));
                q.Add(new cSearcherQueueObject("banana split", "google", 2));
                q.Start();
                // Each batch adds one more successful end, so the count matches the batch number.
                Wait(() => Count(ends, "fruit successful.") == batch);
            }
            // Two jobs in each of two batches give four packed query steps, and CountQuery is back
            // to 0 once both batches end.
            Assert.Equal(4, Count(steps, "packed query"));
            Assert.Equal(0, cSearcherQueue.CountQuery);
        }

        [Fact]
        public void AnOwnersSecondCommandIsRunWhateverItsCase()
        {
            cSearcherQueue q = Queue();
            q.Add(new cSearcherQueueObject("apple pie", "google", 1));
            // The second command differs from the first only in case, and the two steps for apple
            // pie show that both ran.
            q.Add(new cSearcherQueueObject("apple pie", "Google", 1));
            q.Start();
            Wait(() => Count(ends, "fruit successful.") == 1);
            Assert.Equal(2, Count(steps, "packed query 'apple pie'"));
        }

        [Fact]
        public void ARefusedOrKilledQueueLeavesTheCountOfRunningQueuesRight()
        {
            // With CountQuery already at MaxCountQuery, Start refuses and reports it through OnEnd
            // before returning, so no Wait is needed.
            cSearcherQueue.CountQuery = cSearcherQueue.MaxCountQuery;
            cSearcherQueue refused = Queue();
            refused.Add(new cSearcherQueueObject("apple pie", "google", 1));
            refused.Start();
            Assert.Equal(new[] { "fruit Can't start. Every more starting projects." }, ends);
            Assert.Equal(cSearcherQueue.MaxCountQuery, cSearcherQueue.CountQuery);

            // Killed while its init waits on a service that takes the request and never answers.
            cSearcherQueue.CountQuery = 0;
            // This listener takes connections but never answers, so the queue's request gets no
            // reply.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            Properties.Settings.Default["SearchServiceUrl"] = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/info/";
            cSearcherQueue killed = Queue();
            killed.Add(new cSearcherQueueObject("apple pie", "google", 1));
            killed.Start();
            // Start counts the queue as running at once, before any reply comes.
            Assert.Equal(1, cSearcherQueue.CountQuery);
            killed.Kill();
            Assert.Equal(0, cSearcherQueue.CountQuery);
            // A second Kill must not lower the count again.
            killed.Kill();
            Assert.Equal(0, cSearcherQueue.CountQuery);
            silent.Stop();
        }
    }
}
