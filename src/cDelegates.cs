namespace textgenerator
{
    /// <summary>
    /// Raised by a job or a queue with the job (or null) and a status text.
    /// </summary>
    public delegate void CurrentThread(cExecerRun curThread, string status);

    /// <summary>
    /// Expands a queued command into requests to the service (cSearcherQueue.Google, Dmoz, ...).
    /// </summary>
    public delegate void GenRemoteCommand(string Query, string Command, string Param, bool MethodGet, int ID);

    /// <summary>
    /// Queues the pack request of owner ID (cSearcherQueue.GooglePack, DmozPack).
    /// </summary>
    public delegate void GenRemotePack(int ID);

    /// <summary>
    /// Parses an answer of the service into the lists of a result (cSearcherQueue.GoogleResult, ...).
    /// </summary>
    public delegate void GenRemoteResult(string web, ref cQuantumCommand result);

    /// <summary>
    /// Result codes that cSearcherQueue.QuantumResult gives: 128 for "ok", 255 for "bad", 0 otherwise.
    /// </summary>
    public enum stategen
    {
        Stopped = 0,
        search = 128,
        Error = 255
    }
}
