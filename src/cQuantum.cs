using System.Collections.Generic;

namespace textgenerator
{
    /// <summary>
    /// One command waiting in a cSearcherQueue: the query, the command that expands it and the
    /// owner ID that its requests and results carry.
    /// </summary>
    public class cSearcherQueueObject
    {
        public string Query;
        public string Command;
        public string Param = "";
        public bool MethodGet = true;
        public int ID;

        public cSearcherQueueObject(string query, string command, int id)
        {
            this.Query = query;
            this.Command = command;
            this.ID = id;
        }
    }

    /// <summary>
    /// One request queued for the service. ID is its place among the owner's requests.
    /// </summary>
    public class cQuantumQuery
    {
        public string Command;
        public bool MethodGet;
        public int OwnerID;
        public int ID;
        public string Query;
        public string Param;
    }

    /// <summary>
    /// A command that has been expanded for an owner. Two are equal when command and ID are.
    /// </summary>
    public class cQuantumQuerySwitch
    {
        public string Command;
        public int ID;

        public override bool Equals(object obj)
        {
            cQuantumQuerySwitch other = obj as cQuantumQuerySwitch;
            return other != null && other.Command == this.Command && other.ID == this.ID;
        }

        public override int GetHashCode()
        {
            return (this.Command == null ? 0 : this.Command.GetHashCode()) ^ this.ID;
        }
    }

    /// <summary>
    /// An answer of the service to one request of an owner: the whole text and its tags by name.
    /// </summary>
    public class cQuantumAnswer
    {
        public int OwnerID;
        public string ResultString;
        public SortedList<string, string> lAnswer;
    }
}
