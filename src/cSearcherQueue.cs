/*
 * Runs a batch of search commands against one remote search service, sending each request on its
 * own worker thread and handing parsed results back through CurrentThread callbacks. Start takes
 * one of the process-wide CountQuery slots and sends an init request. endInit stores the
 * transaction number from the init answer, expands each owner's first waiting command into
 * requests in cmdrun through localQueue, and starts one of them. When a request finishes,
 * endQuantum or endPack either sends a pack request or moves that owner on to its next unexpanded
 * command, and once none is left startRead fetches the owner's answer. QuantumResult parses that
 * answer with the fillResult parser of each of the owner's commands, starts owners not yet
 * running, and ends the batch when cmdrun is empty; most access to the shared lists locks the list
 * itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Text.RegularExpressions;

namespace textgenerator
{
    /// <summary>
    /// One instance carries one batch from Add through Start to OnEnd. Both endings clear waiting,
    /// so a new batch needs Add before Start does anything.
    /// </summary>
    class cSearcherQueue
    {
        
        /// <summary>
        /// Counts constructions across all instances; the constructor copies it into lPackID, so
        /// the first queue gets 1 and the second 2.
        /// </summary>
        public static int PackID=0;
        /// <summary>
        /// Caps cmdthread. The check uses &gt; and runs before a start, so the list can reach
        /// MaxCountThread + 1 entries, 6 with the default.
        /// </summary>
        public static int MaxCountThread=5;
        /// <summary>
        /// Number of queues in the process that hold a slot; Start raises it and only freeSlot
        /// lowers it.
        /// </summary>
        public static int CountQuery=0;
        /// <summary>
        /// With the default 5 and five queues holding slots, a sixth queue's Start ends at once
        /// through endAllQuantum.
        /// </summary>
        public static int MaxCountQuery=5;
        /// <summary>
        /// Sets how far the Google and Dmoz expanders page; see the worked examples there.
        /// </summary>
        public static int MaxCountAnswer=20;

	    /// <summary>
	    /// Commands added through Add. Entries sharing an ID form one owner: its commands run one
	    /// after another and are parsed from one answer read.
	    /// </summary>
	    public List<cSearcherQueueObject> waiting;
        /// <summary>
        /// Queued and running requests, tagged with OwnerID (the waiting ID) and ID (the page
        /// index). Only entries with ID 0 are ever started, and an empty list after a read ends the
        /// batch.
        /// </summary>
        public List<cQuantumQuery> cmdrun;
        /// <summary>
        /// Command and ID pairs already expanded, so each waiting command is sent once;
        /// QuantumResult builds one record per pair of the owner it reads.
        /// </summary>
        public List<cQuantumQuerySwitch> cmdweb;
        /// <summary>
        /// Worker threads started since the last Start or endInit; Kill aborts them and the thread
        /// cap counts them.
        /// </summary>
        public List<Thread> cmdthread;
        /// <summary>
        /// Answers list handed by ref to each cQuantumCommand; QuantumResult and endPack search it
        /// from the end for an owner's newest answer.
        /// </summary>
        public List<cQuantumAnswer> cmdans;
        /// <summary>
        /// Owners whose first request has been started; only the keys matter, every value written
        /// is true.
        /// </summary>
        public SortedList<int, bool> cmdIDrunning;

        public string Name;
	
    	public int lPackID;

        /// <summary>
        /// OnStart fires when Start takes a slot, OnExecution carries progress text, OnExited one
        /// parsed record per command, and OnEnd the end or failure of the batch. Each call site
        /// checks for null first.
        /// </summary>
        public CurrentThread OnStart;
        public CurrentThread OnExecution;
        public CurrentThread OnExited;
        public CurrentThread OnEnd;
        public CurrentThread OnTempoResult;

        /// <summary>
        /// Static index into siteList, shared by every queue; the constructor moves it on.
        /// </summary>
        public static int SiteID;

        public bool Stoping;

        /// <summary>
        /// Set by Kill so that Start does nothing; Add clears it again.
        /// </summary>
        private bool kill;
	    private string[] siteList;
	    /// <summary>
	    /// Transaction number from the init answer. endInit requires it to be nonzero, and each
	    /// later request is built with it.
	    /// </summary>
	    private int Trans;
	    /// <summary>
	    /// Message of the last exception caught in endInit; it is only stored.
	    /// </summary>
	    private string Error;

        /// <summary>
        /// Lower-case command name to the expander that queues that command's requests in cmdrun.
        /// </summary>
        SortedList<string, GenRemoteCommand> localQueue;
        /// <summary>
        /// Page command name, in the case the expanders write it, to the builder of the pack
        /// request sent after that page finishes.
        /// </summary>
        SortedList<string, GenRemotePack> localPack;
        /// <summary>
        /// Lower-case command name to the parser that fills a cQuantumCommand's record lists from
        /// the answer text.
        /// </summary>
        SortedList<string, GenRemoteResult> fillResult;

        /// <summary>
        /// Each pattern uses lazy groups with Singleline, so a field may span lines and stops at
        /// its first closing tag; IgnoreCase accepts tags in any case.
        /// </summary>
        private Regex ansGoogleLine;
        private Regex ansDmozLine;
        private Regex ansOvertureLine;
        private Regex ansScanDomainLine;

        /// <summary>
        /// Init retries since the last successful init; endInit resets it on success.
        /// </summary>
        private int retryInit;

        public cSearcherQueue(string name)
        {
            PackID++;
            this.lPackID = PackID;

            siteList=new string[2];

            siteList[0]="";
            siteList[1]=Properties.Settings.Default.SearchServiceUrl;

            // SiteID starts at 0, so the first queue moves it to 1; later queues move it to 2,
            // which wraps back to 1. After any construction requests go to siteList[1], the
            // configured SearchServiceUrl.
            SiteID++;
            if (SiteID >= siteList.Length) SiteID = 1;

            this.Name = name;
            this.waiting = new List<cSearcherQueueObject>();
            this.waiting.Clear();

            localQueue = new SortedList<string, GenRemoteCommand>();
            localQueue.Clear();
            // Keys are lower case because endInit, endQuantum and endPack look them up with
            // Command.ToLower().
            localQueue.Add("google", new GenRemoteCommand(Google));
            localQueue.Add("dmoz", new GenRemoteCommand(Dmoz));
            localQueue.Add("overture", new GenRemoteCommand(Overture));
            localQueue.Add("scandomain", new GenRemoteCommand(ScanDomain));

            localPack = new SortedList<string, GenRemotePack>();
            localPack.Clear();
            // Keys keep the mixed case that Google and Dmoz give their page requests, because
            // endQuantum looks the finished command up without ToLower.
            localPack.Add("GooglePage", new GenRemotePack(GooglePack));
            localPack.Add("DmozPage", new GenRemotePack(DmozPack));

            fillResult = new SortedList<string, GenRemoteResult>();
            fillResult.Clear();
            // Overture and scandomain get parsers but no pack step, since their page commands are
            // not in localPack.
            fillResult.Add("google", new GenRemoteResult(GoogleResult));
            fillResult.Add("dmoz", new GenRemoteResult(DmozResult));
            fillResult.Add("overture", new GenRemoteResult(OvertureResult));
            fillResult.Add("scandomain", new GenRemoteResult(ScanDomainResult));

            ansGoogleLine = new Regex(@"<ansgoogle><pos>(.*?)</pos><href>(.*?)</href><nam>(.*?)</nam><cmt>(.*?)</cmt><filename>(.*?)</filename><size>(.*?)</size><domain>(.*?)</domain></ansgoogle>", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
            ansDmozLine = new Regex(@"<ansdmoz><pos>(.*?)</pos><href>(.*?)</href><nam>(.*?)</nam><cmt>(.*?)</cmt><filename>(.*?)</filename><size>(.*?)</size><domain>(.*?)</domain></ansdmoz>", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
            ansOvertureLine = new Regex(@"<ansoverture><cnt>(.*?)</cnt><word>(.*?)</word></ansoverture>", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);
            ansScanDomainLine = new Regex(@"<href>(.*?)</href><pr>(.*?)</pr><text>(.*?)</text><expire>(.*?)</expire><create>(.*?)</create>", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);

            this.cmdrun = new List<cQuantumQuery>();
            this.cmdans = new List<cQuantumAnswer>();
            this.cmdthread = new List<Thread>();
            this.cmdweb = new List<cQuantumQuerySwitch>();
            this.cmdIDrunning = new SortedList<int, bool>();
            
            this.OnStart=null;
            this.OnExited=null;
            this.OnEnd=null;
            this.OnExecution=null;
            this.OnTempoResult=null;
            this.kill=false;
            this.Trans=0;
            this.Error="";
            // Stoping marks a queue that holds no CountQuery slot: set until Start takes one.
            this.Stoping = true;
            this.retryInit = 0;
        }

        /// <summary>
        /// Clears waiting and gives back the slot before aborting threads, then reports the cancel
        /// through OnEnd. kill stays set, so Start does nothing until Add is called.
        /// </summary>
        public void Kill()
        {
            this.kill=true;
            this.waiting.Clear();
            this.freeSlot();
            for (int i=0;i<this.cmdthread.Count;i++)
            {
                this.cmdthread[i].Abort();
            }
            if (this.OnEnd!=null)
            {
                this.OnEnd(null, this.Name+" canceled.");
            }
        }

        /// <summary>
        /// Clearing kill here is what lets a killed queue run again.
        /// </summary>
        public void Add(cSearcherQueueObject cmd)
        {
            this.kill=false;
            this.waiting.Add(cmd);
        }

        /// <summary>
        /// Does nothing after Kill or with an empty waiting list; otherwise takes a CountQuery slot
        /// or reports the refusal.
        /// </summary>
        public void Start()
        {
            if (this.kill==true) return;
            if (this.waiting.Count==0) return;
            // Refusal goes through endAllQuantum, which clears waiting and fires OnEnd with the
            // refusal. Stoping keeps it from giving back a slot this queue never took.
            if (cSearcherQueue.CountQuery>=cSearcherQueue.MaxCountQuery)
            {
                Stoping = true;
                this.endAllQuantum(null, "Can't start. Every more starting projects.");
                return;
            }
            Stoping = false;

            // The slot is taken only after the cap check, and each later failure path gives it
            // back through freeSlot.
            cSearcherQueue.CountQuery++;

            if (this.OnStart != null)
            {
                this.OnStart(null, this.Name + " initing.");
            }

            // Drops the lists of any earlier run, cmdIDrunning included, so every owner can start
            // again.
            this.cmdrun.Clear();
            this.cmdthread.Clear();
            this.cmdans.Clear();
            this.cmdweb.Clear();
            this.cmdIDrunning.Clear();

            // Init goes out with transaction 0 and an empty query; its answer reaches endInit
            // through OnTempoResult.
            cQuantumCommand curQuantum = new cQuantumCommand(ref this.cmdans, ref this.cmdrun, ref this.cmdthread,
                this.siteList[cSearcherQueue.SiteID], "init", 0, "", true, "");
            curQuantum.OnTempoResult += new CurrentThread(this.endInit);

            // The init request is listed in cmdrun while it runs; endInit clears it out.
            cQuantumQuery curRun = new cQuantumQuery();
            curRun.Command = "init";
            curRun.MethodGet=true;
            curRun.OwnerID = 0;
            curRun.ID = 0;
            curRun.Query = "";
            curRun.Param="";

            lock (this.cmdrun) this.cmdrun.Add(curRun);

            Thread curThread = new Thread(new ThreadStart(curQuantum.Exec));
            curQuantum.thread = curThread;
            // The thread is listed before it starts, so Kill can abort it as soon as it runs.
            lock (this.cmdthread)
            {
                this.cmdthread.Add(curThread);
                curThread.Start();
            }

            if (this.OnExecution != null)
            {
                this.OnExecution(null, this.Name + " init start");
            }

        }

	    /// <summary>
	    /// A null curThread ends the batch. A bad result, an unreadable answer or a zero
	    /// transaction each report through OnEnd, give back the slot and retry through Start. On
	    /// success it expands the waiting commands and starts one request.
	    /// </summary>
	    public void endInit(cExecerRun curThread, string status)
	    {
            if (this.OnExecution != null)
            {
                this.OnExecution(null, this.Name + " init ended.");
            }
		
            // Clearing cmdthread drops the init thread from the cap count. cmdIDrunning is kept as
            // Start left it.
            this.cmdrun.Clear();
            this.cmdthread.Clear();
            this.cmdans.Clear();
            this.cmdweb.Clear();

		    if (curThread==null)
		    {
		        if (this.OnEnd!=null)
		        {
                    this.OnEnd(null, "Path '"+cSearcherQueue.SiteID+"' " + this.Name + " Queue can't start. Init not start.");
		        }
                this.freeSlot();
                return;
		    }

		    // Each request here is started as a cQuantumCommand, so the callback argument is cast
		    // back to it.
		    cQuantumCommand curQuantum = (cQuantumCommand)curThread;

		    if (curQuantum.Result!="ok")
		    {
		       if (this.OnEnd!=null)
		       {
                   this.OnEnd(null, "Path '" + cSearcherQueue.SiteID + "' " + this.Name + " Queue can't start. No number transaction.");
		       }
               // A failed init gives back its slot and retries through Start until retryInit
               // passes 5. That allows one first try and up to 6 retries, 7 init attempts in all,
               // each reported through OnEnd.
               this.freeSlot();
               if (this.retryInit > 5)
               {
                   return;
               }
               if (this.OnEnd != null)
               {
                   this.OnEnd(null, "Path '" + cSearcherQueue.SiteID + "' " + this.Name + " Init retry " + this.retryInit);
               }
               this.retryInit++;
               this.Start();
               return;
		    }

		    try
		    {
			    // Any exception while reading the answer takes the retry path below.
			    if (curQuantum.lAnswer["command"]!="init") return;
            } catch (Exception e)
            {
                this.Error = e.Message;
                if (this.OnEnd != null)
                {
                    this.OnEnd(null, "Path '" + cSearcherQueue.SiteID + "' " + this.Name + " Queue can't start. Error reading answer init.");
                }
                this.freeSlot();
                if (this.retryInit > 5)
                {
                    return;
                }
                if (this.OnEnd != null)
                {
                    this.OnEnd(null, "Path '" + cSearcherQueue.SiteID + "' " + this.Name + " Init retry " + this.retryInit);
                }
                this.retryInit++;
                this.Start();
                return;
		    }

		    try
		    {
                // Convert.ToInt32 throws on non-numeric text or values outside the int range, and
                // turns a null string into 0, which the zero check below catches.
                this.Trans = Convert.ToInt32(curQuantum.lAnswer["ID"]);
		    }
		    catch(Exception e)
		    {
                this.Error = e.Message;
                if (this.OnEnd != null)
                {
                    this.OnEnd(null, "Path '" + cSearcherQueue.SiteID + "' " + this.Name + " Queue can't start. Error reading number transaction.");
                }
                this.freeSlot();
                if (this.retryInit > 5)
                {
                    return;
                }
                if (this.OnEnd != null)
                {
                    this.OnEnd(null, "Path '" + cSearcherQueue.SiteID + "' " + this.Name + " Init retry " + this.retryInit);
                }
                this.retryInit++;
                this.Start();
                return;
		    }

                if (this.Trans == 0)
                {
                    if (this.OnEnd != null)
                    {
                        this.OnEnd(null, "Path '" + cSearcherQueue.SiteID + "' " + this.Name + " Queue can't start. Number transaction can't be null.");
                    }
                    this.freeSlot();
                    if (this.retryInit > 5)
                    {
                        return;
                    }
                    if (this.OnEnd != null)
                    {
                        this.OnEnd(null, "Path '" + cSearcherQueue.SiteID + "' " + this.Name + " Init retry " + this.retryInit);
                    }
                    this.retryInit++;
                    this.Start();
                    return;
                }
                // Success resets the count, so a later run gets all its retries again.
                this.retryInit = 0;
	
                // Only the first waiting entry of each distinct ID expands here. For waiting (7,
                // google), (7, overture), (9, dmoz), google for 7 and dmoz for 9 are expanded, and
                // overture for 7 waits for endQuantum or endPack.
                SortedList<int, int> tempID = new SortedList<int, int>();
		        tempID.Clear();
		    for (int c=0; c<this.waiting.Count; c++)
		    {
		        if (!tempID.ContainsKey(this.waiting[c].ID))
		        {
		            tempID[this.waiting[c].ID]=1;
			
		        	cQuantumQuerySwitch curSwitch = new cQuantumQuerySwitch();
		        	curSwitch.Command = this.waiting[c].Command;
		        	curSwitch.ID = this.waiting[c].ID;

		        	lock (this.cmdweb)
		        	{
		        		if (this.cmdweb.Contains(curSwitch)) continue;
        				this.cmdweb.Add(curSwitch);
			        }

		            // The expander adds the command's requests to cmdrun. An unknown command
		            // leaves its pair in cmdweb with nothing queued.
		            if (this.localQueue.ContainsKey(this.waiting[c].Command.ToLower()))
	                {
		                this.localQueue[this.waiting[c].Command.ToLower()](this.waiting[c].Query, this.waiting[c].Command, this.waiting[c].Param, this.waiting[c].MethodGet, this.waiting[c].ID);
	                }
	            }
	        }
		
            if (this.OnExecution != null)
            {
                this.OnExecution(null, this.Name + " init successful.");
            }
	
            // Starts just the first ID 0 entry in cmdrun and breaks. In the example above that is
            // owner 7's first Google page, while owner 9 waits for QuantumResult. The owner goes
            // into cmdIDrunning so QuantumResult does not start it twice.
            lock (this.cmdrun)
            {
	            for (int c=0; c<this.cmdrun.Count; c++)
	            {
                    lock (this.cmdthread)
                    {
                        if (this.cmdthread.Count > cSearcherQueue.MaxCountThread) break;
                    }
                    if (this.cmdrun[c].ID == 0)
		            {
                        cQuantumCommand curQue = new cQuantumCommand(ref this.cmdans, ref this.cmdrun, ref this.cmdthread,
                            this.siteList[cSearcherQueue.SiteID], this.cmdrun[c].Command, this.Trans, this.cmdrun[c].Query, this.cmdrun[c].MethodGet, this.cmdrun[c].Param);
                        curQue.OwnerID = this.cmdrun[c].OwnerID;
                        // OnRunning relays progress through endPageQuantum; OnTempoResult hands
                        // the finished request to endQuantum.
                        curQue.OnRunning += new CurrentThread(this.endPageQuantum);
                        curQue.OnTempoResult += new CurrentThread(this.endQuantum);

                        Thread st = new Thread(new ThreadStart(curQue.Exec));
		        		curQue.thread=st;
						
						lock (this.cmdthread)
						{
							this.cmdthread.Add(st);
						}
						lock (this.cmdIDrunning)
						{
							if (!this.cmdIDrunning.ContainsKey(curQue.OwnerID))
							{
								this.cmdIDrunning[curQue.OwnerID]=true;
							}
						}
			
						st.Start();

                        break;
                    }
                }
            }
	    }

        /// <summary>
        /// Serves both the refusal in Start and the normal end from QuantumResult; an empty status
        /// is reported as "successful.". Clearing waiting means Start does nothing until Add.
        /// </summary>
        public void endAllQuantum(cExecerRun curThread, string status)
        {
            if (this.OnEnd != null)
            {
                this.OnEnd(null, this.Name + " " + (status != "" ? status : "successful."));
            }
            this.waiting.Clear();
            this.freeSlot();
        }

        /// <summary>
        /// Gives back the CountQuery slot that Start took, once. This also runs on paths that did
        /// not take one, which Stoping marks.
        /// </summary>
        private void freeSlot()
        {
            if (this.Stoping) return;
            this.Stoping = true;
            cSearcherQueue.CountQuery--;
        }

        /// <summary>
        /// Relays a running request's progress, prefixed with the queue name; a null thread is
        /// ignored.
        /// </summary>
        public void endPageQuantum(cExecerRun curThread, string status)
        {
            if (curThread == null) return;
            
            if (this.OnExecution != null)
            {
                this.OnExecution(curThread, this.Name + " " + status);
            }
        }

        /// <summary>
        /// Handles a finished page request: drops the owner's entries, then sends a pack request
        /// for Google and Dmoz pages, or moves the owner on to its next command, or reads its
        /// answer.
        /// </summary>
        public void endQuantum(cExecerRun curThread, string status)
        {
            if (curThread == null) return;
		
            if (this.OnExecution != null)
            {
                this.OnExecution(curThread, this.Name + " " + status);
            }

            // The owner's requests are removed and its next one is queued under one lock, so a read
            // that finishes meanwhile never finds cmdrun empty while this owner still has work.
            lock (this.cmdrun)
            {
                lock (this.cmdrun)
                {
                    int i = 0;
                    // Entries with ID above 0 for this owner go too, although they were never
                    // started.
                    while (i < this.cmdrun.Count)
                    {
                        if (this.cmdrun[i].OwnerID == ((cQuantumCommand)curThread).OwnerID)
                        {
                            this.cmdrun.Remove(this.cmdrun[i]);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }

                // The builder queues the pack request and startPack starts it. endPack then
                // carries on as the code below does.
                if (this.localPack.ContainsKey(((cQuantumCommand)curThread).Command))
                {
                    this.localPack[((cQuantumCommand)curThread).Command](((cQuantumCommand)curThread).OwnerID);
                    this.startPack(((cQuantumCommand)curThread).OwnerID);
                    return;
                }
		
                cQuantumQuerySwitch curSwitch=new cQuantumQuerySwitch();
                bool isexit = false;
		
                // Finds another waiting entry with the same ID whose command pair is not in cmdweb
                // yet, expands it and starts it. If there is none, the owner's answer is read. The
                // command is looked up in lower case, as in endInit. A miss still leaves the pair in
                // cmdweb, so the next pass moves on.
                while (!isexit)
                {
                    bool isnewactit = false;
    			    int k=0;
				
    				for (k = 0; k < this.waiting.Count; k++)
    			    {
    				    if (this.waiting[k].ID == ((cQuantumCommand)curThread).OwnerID)
    				    {
    					    curSwitch.Command = this.waiting[k].Command;
    					    curSwitch.ID = this.waiting[k].ID;
    	                    if (!this.cmdweb.Contains(curSwitch))
    	                    {
    	                        isnewactit = true;
    				            lock (this.cmdweb)
    				            {
    	        		            this.cmdweb.Add(curSwitch);
    				            }
    			                break;
    	                    }
    				    }
    			    }

    		        if (isnewactit)
    		        {
    		            if (this.localQueue.ContainsKey(curSwitch.Command.ToLower()))
                        {
    		                this.localQueue[curSwitch.Command.ToLower()](this.waiting[k].Query, this.waiting[k].Command, this.waiting[k].Param, this.waiting[k].MethodGet, this.waiting[k].ID);
                            // startWEB starts the first ID 0 request the expander just queued for
                            // this owner.
                            this.startWEB(curSwitch.ID);
                            isexit = true;
                        }
    		        }
    			    else
    			    {
    				    // No unexpanded command is left for the owner, so its answer is fetched.
    				    this.startRead(((cQuantumCommand)curThread).OwnerID);
    				    isexit = true;
    	                return;
    			    }
                }
            }
	    }

	    /// <summary>
	    /// Starts the owner's first ID 0 entry, which is the pack request, since the owner's other
	    /// entries were removed just before the builder ran. The finish goes to endPack, and
	    /// MaxCountThread is not checked here.
	    /// </summary>
	    private void startPack(int ownerid)
	    {
            lock (this.cmdrun)
            {
		        for (int i=0; i<this.cmdrun.Count; i++)
		        {
                    if (this.cmdrun[i].OwnerID == ownerid & this.cmdrun[i].ID == 0)
                    {
                        cQuantumCommand curQue = new cQuantumCommand(ref this.cmdans, ref this.cmdrun, ref this.cmdthread,
                            this.siteList[cSearcherQueue.SiteID], this.cmdrun[i].Command, this.Trans, this.cmdrun[i].Query, this.cmdrun[i].MethodGet, this.cmdrun[i].Param);
                        curQue.OwnerID = ownerid;
                        curQue.OnTempoResult += new CurrentThread(this.endPack);

                        Thread st = new Thread(new ThreadStart(curQue.Exec));
                        curQue.thread = st;

                        lock (this.cmdthread)
                        {
                            this.cmdthread.Add(st);
                        }

                        st.Start();
                        break;
                    }
                }
		    }
	    }
	
	    /// <summary>
	    /// Starts the owner's first ID 0 entry with the same callbacks endInit uses. It does not
	    /// check MaxCountThread itself.
	    /// </summary>
	    private void startWEB(int ownerid)
	    {
            lock (this.cmdrun)
            {
                for (int i=0; i<this.cmdrun.Count; i++)
                {
                    if (this.cmdrun[i].OwnerID == ownerid & this.cmdrun[i].ID == 0)
                    {
                        cQuantumCommand curQue = new cQuantumCommand(ref this.cmdans, ref this.cmdrun, ref this.cmdthread,
                            this.siteList[cSearcherQueue.SiteID], this.cmdrun[i].Command, this.Trans, this.cmdrun[i].Query, this.cmdrun[i].MethodGet, this.cmdrun[i].Param);
                        curQue.OwnerID = ownerid;
                        curQue.OnRunning += new CurrentThread(this.endPageQuantum);
                        curQue.OnTempoResult += new CurrentThread(this.endQuantum);

                        Thread st = new Thread(new ThreadStart(curQue.Exec));
                        curQue.thread = st;

                        lock (this.cmdthread)
                        {
                            this.cmdthread.Add(st);
                        }

                        st.Start();
                        break;
                    }
                }
            }
	    }
		
	    /// <summary>
	    /// Queues a ReadAnswer entry for the owner and starts it directly. The entry keeps cmdrun
	    /// from being empty until QuantumResult removes it, and the query comes from the owner's
	    /// first waiting entry.
	    /// </summary>
	    private void startRead(int ownerid)
	    {
		    int i=0;
            for (i=0; i<this.waiting.Count; i++)
            {
                if (this.waiting[i].ID == ownerid)
                {
                    break;
                }
            }

            cQuantumQuery curRun = new cQuantumQuery();
            curRun.Command = "ReadAnswer";
            curRun.MethodGet = true;
            curRun.OwnerID = ownerid;
            curRun.ID = 0;
            curRun.Query = this.waiting[i].Query;
            // Param carries the owner id, as the page and pack requests do.
            curRun.Param = "&id=" + ownerid;

            lock (this.cmdrun)
            {
                this.cmdrun.Add(curRun);
            }

            // The command is built from the same values rather than looked up in cmdrun; its
            // finish goes to QuantumResult.
            cQuantumCommand curQue = new cQuantumCommand(ref this.cmdans, ref this.cmdrun, ref this.cmdthread,
                            this.siteList[cSearcherQueue.SiteID], "ReadAnswer", this.Trans, curRun.Query, true, "&id=" + ownerid);
            curQue.OwnerID = ownerid;
            curQue.OnTempoResult += new CurrentThread(this.QuantumResult);

            Thread st = new Thread(new ThreadStart(curQue.Exec));
            curQue.thread=st;

            lock (this.cmdthread)
            {
                this.cmdthread.Add(st);
            }

            st.Start();
	    }

	    /// <summary>
	    /// Handles a finished answer read: drops the owner's entries, starts owners not yet
	    /// running, parses the answer once per command pair of the owner, and ends the batch when
	    /// nothing is left in cmdrun.
	    /// </summary>
	    public void QuantumResult(cExecerRun curThread, string status)
	    {
            if (curThread == null) return;
            if (this.OnExecution != null)
            {
                this.OnExecution(curThread, this.Name + " reading result query '" + ((cQuantumCommand)curThread).Query + "'");
            }

            // Removes the ReadAnswer entry and any other entry of this owner.
            lock (this.cmdrun)
            {
                int i = 0;
                while (i < this.cmdrun.Count)
                {
                    if (this.cmdrun[i].OwnerID == ((cQuantumCommand)curThread).OwnerID)
                    {
                        this.cmdrun.Remove(this.cmdrun[i]);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
		
		    // Once an owner is read, free thread slots go to owners endInit queued but did not
		    // start. cmdIDrunning makes sure each owner is started at most once. cmdrun is locked
		    // first, as startWEB and endInit lock it before cmdthread.
		    lock (this.cmdrun)
		    lock (this.cmdthread)
		    {
                lock (this.cmdIDrunning)
                {
                    for (int i = 0; i < this.waiting.Count; i++)
                    {
                        // With 5 threads listed one more owner is started, and the loop stops once
                        // there are 6.
                        if (this.cmdthread.Count > cSearcherQueue.MaxCountThread) break;
        	            if (!this.cmdIDrunning.ContainsKey(this.waiting[i].ID))
        	            {
					        this.cmdIDrunning[this.waiting[i].ID]=true;
        		            this.startWEB(this.waiting[i].ID);
                        }
		            }
                }
		    }

            string result = "";
            // Takes the latest stored answer for this owner, that of the read that just finished,
            // and removes it. With no answer, result stays empty and the parsers produce empty
            // records.
            lock (this.cmdans)
            {
                for (int i = this.cmdans.Count - 1; i >= 0; i--)
                {
                    if (this.cmdans[i].OwnerID == ((cQuantumCommand)curThread).OwnerID)
                    {
                        result = this.cmdans[i].ResultString;
                        this.cmdans.Remove(this.cmdans[i]);
                        break;
                    }
                }
            }
			
		    // One OnExited record per command pair of this owner, each parsed from the same result
		    // text. With google and overture for owner 7 in cmdweb, GoogleResult and
		    // OvertureResult both read that text and two records are sent.
		    lock (this.cmdweb)
		    {
			    for (int j=0; j < this.cmdweb.Count; j++)
			    {
				    if (this.cmdweb[j].ID==((cQuantumCommand)curThread).OwnerID && this.fillResult.ContainsKey(this.cmdweb[j].Command.ToLower()))
				    {
                        cQuantumCommand curCommand = new cQuantumCommand();
                        this.fillResult[this.cmdweb[j].Command.ToLower()](result, ref curCommand);
					
					    // Query is the read request's query, that of the owner's first waiting
					    // entry; ID and OwnerID both hold the owner's ID.
					    curCommand.Query=((cQuantumCommand)curThread).Query;
					    curCommand.Command=this.cmdweb[j].Command.ToLower();
					    curCommand.ID=this.cmdweb[j].ID;
					    curCommand.OwnerID=this.cmdweb[j].ID;

					    curCommand.trans=this.Trans;
					    curCommand.curStep=0;
					    curCommand.Project=this.Name;
					    // Status codes for the caller: "ok" gives search, "bad" gives Error, anything
					    // else gives Stopped.
					    switch (((cQuantumCommand)curThread).Result)
					    {
						    case "ok":
							    {
						            curCommand.curStep=(int)stategen.search;
							    } break;
						    case "bad":
							    {
						            curCommand.curStep=(int)stategen.Error;
							    } break;
							default:
							    {
						            curCommand.curStep=(int)stategen.Stopped;
							    } break;
					    }
					
				        if (this.OnExited!=null)
				        {
                            this.OnExited(curCommand,  this.Name+" read result query '"+curCommand.Query+"', command '"+curCommand.Command+"' successful. Code "+curCommand.curStep);
				        }
				    }
			    }
		    }
		
		    lock (this.cmdrun)
		    {
			    // cmdrun is empty only when no owner has a queued, running or reading entry, so
			    // this is the normal end of the batch.
			    if (this.cmdrun.Count==0)
			    {
				    this.endAllQuantum(null, "");
			    }
		    }
	    }
		
	    /// <summary>
	    /// Handles a finished pack request: reports its progress with the answer's ID, then moves
	    /// the owner on to its next command or reads its answer, as endQuantum does.
	    /// </summary>
	    public void endPack(cExecerRun curThread, string status)
	    {
            if (curThread==null) return;
            if (this.OnExecution!=null)
            {
				string id="";
					
				lock (this.cmdans)
				{
					for (int i=this.cmdans.Count-1; i>=0; i--)
					{
						if (this.cmdans[i].OwnerID==((cQuantumCommand)curThread).OwnerID)
						{
							// The owner's latest answer is the pack answer. Its ID is shown only in
							// the progress text. Without one the text ends empty.
							if (!this.cmdans[i].lAnswer.ContainsKey("ID"))
							{
								break;
							}
							id=this.cmdans[i].lAnswer["ID"];
							break;
						}
					}
				}
				this.OnExecution(curThread, this.Name+" packed query '"+((cQuantumCommand)curThread).Query+"' "+id);
			}
			
			// As in endQuantum, the owner's requests are removed and its next one queued under one
			// lock.
			lock (this.cmdrun)
			{
    			lock (this.cmdrun)
    			{
    				int i=0;
    				while (i<this.cmdrun.Count)
    				{
    					if (this.cmdrun[i].OwnerID==((cQuantumCommand)curThread).OwnerID)
    					{
    						this.cmdrun.Remove(this.cmdrun[i]);
    					}
    					else
    					{
    					    i++;
    					}
    				}
    			}
			
    		    cQuantumQuerySwitch curSwitch=new cQuantumQuerySwitch();
    		    bool isexit = false;
			
                // Same search as in endQuantum: the next waiting entry of this owner whose pair is
                // not yet in cmdweb.
                while (!isexit)
                {
                    bool isnewactit=false;
    			    int k=0;

    				for (k = 0; k < this.waiting.Count; k++)
    			    {
    				    if (this.waiting[k].ID == ((cQuantumCommand)curThread).OwnerID)
    				    {
    					    curSwitch.Command = this.waiting[k].Command;
    					    curSwitch.ID = this.waiting[k].ID;
    	                    if (!this.cmdweb.Contains(curSwitch))
    	                    {
    	                        isnewactit=true;
    				            lock (this.cmdweb)
    				            {
    	        		            this.cmdweb.Add(curSwitch);
    				            }
    			                break;
    	                    }
    				    }
    			    }
			    
    			    if (isnewactit)
    			    {
                        if (this.localQueue.ContainsKey(curSwitch.Command.ToLower()))
                        {
                            this.localQueue[curSwitch.Command.ToLower()](this.waiting[k].Query, this.waiting[k].Command, this.waiting[k].Param, this.waiting[k].MethodGet, this.waiting[k].ID);
                            this.startWEB(curSwitch.ID);
                            isexit = true;
                        }
                    }
                    else
                    {
                        this.startRead(((cQuantumCommand)curThread).OwnerID);
                        isexit = true;
                        return;
                    }
                }
			}
	    }

        /// <summary>
        /// Queues page requests for one Google command, ID counting from 0. With the default
        /// MaxCountAnswer 20, cnt is 10 and starts 0 and 10 give two entries with params
        /// "&amp;page=0&amp;id=7&amp;count=10" and "&amp;page=10&amp;id=7&amp;count=10" for ID 7.
        /// With 250, cnt is 100 and three entries are queued; with 0, none.
        /// </summary>
        public void Google(string Query, string Command, string Param, bool MethodGet, int ID)
        {
            int cnt = 100;
            if (cSearcherQueue.MaxCountAnswer < 100) cnt = 10;
            int start=0;
            int pos=0;
            while (start < cSearcherQueue.MaxCountAnswer)
            {
                cQuantumQuery curQue = new cQuantumQuery();
                curQue.Command = "GooglePage";
                curQue.MethodGet = true;
                curQue.OwnerID = ID;
                curQue.ID = pos;
                curQue.Query = Query;
                curQue.Param = "&page=" + start + "&id=" + ID + "&count=" + cnt;
                lock (this.cmdrun)
                {
                    this.cmdrun.Add(curQue);
                }
                start += cnt;
                pos++;
            }
        }

        
        /// <summary>
        /// Queues Dmoz page requests 20 at a time: 20 gives one entry with page 0, and 50 gives
        /// pages 0, 20 and 40.
        /// </summary>
        public void Dmoz(string Query, string Command, string Param, bool MethodGet, int ID)
        {
            int cnt = 20;
            if (cSearcherQueue.MaxCountAnswer < 20) cnt = 20;
            int start = 0;
            int pos = 0;
            while (start < cSearcherQueue.MaxCountAnswer)
            {
                cQuantumQuery curQue = new cQuantumQuery();
                curQue.Command = "DmozPage";
                curQue.MethodGet = true;
                curQue.OwnerID = ID;
                curQue.ID = pos;
                curQue.Query = Query;
                curQue.Param = "&page=" + start + "&id=" + ID + "&count=" + cnt;
                lock (this.cmdrun)
                {
                    this.cmdrun.Add(curQue);
                }
                start += cnt;
                pos++;
            }
        }

        /// <summary>
        /// Queues one OverturePage request with ID 0 and no paging. Its command is not in
        /// localPack, so no pack step follows.
        /// </summary>
        public void Overture(string Query, string Command, string Param, bool MethodGet, int ID)
        {
            cQuantumQuery curQue = new cQuantumQuery();
            curQue.Command = "OverturePage";
            curQue.MethodGet = true;
            curQue.OwnerID = ID;
            curQue.ID = 0;
            curQue.Query = Query;
            curQue.Param = "&id=" + ID;
            lock (this.cmdrun)
            {
                this.cmdrun.Add(curQue);
            }
        }

        /// <summary>
        /// Queues one DomainPage request with ID 0; like Overture, it has no pack step.
        /// </summary>
        public void ScanDomain(string Query, string Command, string Param, bool MethodGet, int ID)
        {
            cQuantumQuery curQue = new cQuantumQuery();
            curQue.Command = "DomainPage";
            curQue.MethodGet = true;
            curQue.OwnerID = ID;
            curQue.ID = 0;
            curQue.Query = Query;
            curQue.Param = "&id=" + ID;
            lock (this.cmdrun)
            {
                this.cmdrun.Add(curQue);
            }
        }

        /// <summary>
        /// Queues the GooglePack request with ID 0 so that startPack finds it. The query comes from
        /// the first waiting entry with this ID.
        /// </summary>
        public void GooglePack(int ID)
        {
		    int i = 0;
            for (i=0; i<this.waiting.Count; i++)
            {
                if (this.waiting[i].ID == ID)
                {
                    break;
                }
            }

            cQuantumQuery curRun = new cQuantumQuery();
            curRun.Command = "GooglePack";
            curRun.MethodGet = true;
            curRun.OwnerID = ID;
            curRun.ID = 0;
            curRun.Query = this.waiting[i].Query;
            curRun.Param = "&id="+ID;

            lock (this.cmdrun)
            {
                this.cmdrun.Add(curRun);
            }
        }

        /// <summary>
        /// Same as GooglePack, for the DmozPack command.
        /// </summary>
        public void DmozPack(int ID)
        {
            int i = 0;
            for (i = 0; i < this.waiting.Count; i++)
            {
                if (this.waiting[i].ID == ID)
                {
                    break;
                }
            }

            cQuantumQuery curRun = new cQuantumQuery();
            curRun.Command = "DmozPack";
            curRun.MethodGet = true;
            curRun.OwnerID = ID;
            curRun.ID = 0;
            curRun.Query = this.waiting[i].Query;
            curRun.Param = "&id=" + ID;

            lock (this.cmdrun)
            {
                this.cmdrun.Add(curRun);
            }
        }

        /// <summary>
        /// Each match adds one record. A line with pos 3, href h, nam n, cmt c, size s and domain d
        /// gives Pos["3"]="h", and Name, Href, Comment, Size and Dom under key "h" get n, h, c, s
        /// and d.
        /// </summary>
        public void GoogleResult(string web, ref cQuantumCommand result)
        {
            // Matches run over the whole answer text; with no match the lists stay empty after the
            // clears below.
            MatchCollection lines = ansGoogleLine.Matches(web);

            result.Name.Clear();
            result.Href.Clear();
            result.Comment.Clear();
            result.Pos.Clear();
            result.Size.Clear();
            result.Dom.Clear();

            for (int i = 0; i < lines.Count; i++)
            {
                result.Pos[lines[i].Groups[1].Value] = lines[i].Groups[2].Value;
                result.Name[lines[i].Groups[2].Value] = lines[i].Groups[3].Value;
                result.Href[lines[i].Groups[2].Value] = lines[i].Groups[2].Value;
                result.Comment[lines[i].Groups[2].Value] = lines[i].Groups[4].Value;
                result.Size[lines[i].Groups[2].Value] = lines[i].Groups[6].Value;
                result.Dom[lines[i].Groups[2].Value] = lines[i].Groups[7].Value;
            }
        }

        /// <summary>
        /// Same record layout as GoogleResult, read from ansdmoz lines.
        /// </summary>
        public void DmozResult(string web, ref cQuantumCommand result)
        {
            MatchCollection lines = ansDmozLine.Matches(web);

            result.Name.Clear();
            result.Href.Clear();
            result.Comment.Clear();
            result.Pos.Clear();
            result.Size.Clear();
            result.Dom.Clear();

            for (int i = 0; i < lines.Count; i++)
            {
                result.Pos[lines[i].Groups[1].Value] = lines[i].Groups[2].Value;
                result.Name[lines[i].Groups[2].Value] = lines[i].Groups[3].Value;
                result.Href[lines[i].Groups[2].Value] = lines[i].Groups[2].Value;
                result.Comment[lines[i].Groups[2].Value] = lines[i].Groups[4].Value;
                result.Size[lines[i].Groups[2].Value] = lines[i].Groups[6].Value;
                result.Dom[lines[i].Groups[2].Value] = lines[i].Groups[7].Value;
            }
        }

        /// <summary>
        /// Each line keys by its word: cnt 12 and word w give Name["w"]="w" and Cnt["w"]="12". The
        /// other lists are left empty.
        /// </summary>
        public void OvertureResult(string web, ref cQuantumCommand result)
        {
            MatchCollection lines = ansOvertureLine.Matches(web);

            result.Name.Clear();
            result.Href.Clear();
            result.Comment.Clear();
            result.Pos.Clear();
            result.Size.Clear();
            result.Dom.Clear();
            result.Cnt.Clear();

            for (int i = 0; i < lines.Count; i++)
            {
                result.Name[lines[i].Groups[2].Value] = lines[i].Groups[2].Value;
                result.Cnt[lines[i].Groups[2].Value] = lines[i].Groups[1].Value;
            }
        }

        /// <summary>
        /// Each line keys by its href: href h, pr p, text t, expire e and create c give
        /// Name["h"]="h", Pos["h"]="p", Comment["h"]="t", Data1["h"]="c" and Data2["h"]="e". Data3
        /// and Cnt are only cleared.
        /// </summary>
        public void ScanDomainResult(string web, ref cQuantumCommand result)
        {
            MatchCollection lines = ansScanDomainLine.Matches(web);

            result.Name.Clear();
            result.Href.Clear();
            result.Comment.Clear();
            result.Pos.Clear();
            result.Size.Clear();
            result.Dom.Clear();

            result.Cnt.Clear();
            result.Data1.Clear();
            result.Data2.Clear();
            result.Data3.Clear();

            for (int i = 0; i < lines.Count; i++)
            {
                result.Name[lines[i].Groups[1].Value] = lines[i].Groups[1].Value;
                result.Pos[lines[i].Groups[1].Value] = lines[i].Groups[2].Value;
                result.Comment[lines[i].Groups[1].Value] = lines[i].Groups[3].Value;
                result.Data1[lines[i].Groups[1].Value] = lines[i].Groups[5].Value;
                result.Data2[lines[i].Groups[1].Value] = lines[i].Groups[4].Value;
            }
        }

    }
}
