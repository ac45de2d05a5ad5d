using System;

namespace BraneLia.CimLib
{
    /// <summary>Reports one profile loaded by PopulateFromGateway; set Stop to end the load.</summary>
    public class PopulateProgressEventArgs : EventArgs
    {
        private int total;
        private int count;
        private string id;
        private GatewayResponse response;

        internal PopulateProgressEventArgs(int total, int count, string id, GatewayResponse response)
        {
            this.total = total;
            this.count = count;
            this.id = id;
            this.response = response;
        }

        /// <summary>The number of profiles to load.</summary>
        public int Total
        {
            get { return total; }
        }

        /// <summary>The number of profiles fetched so far, this one included.</summary>
        public int Count
        {
            get { return count; }
        }

        /// <summary>The id of the profile fetched.</summary>
        public string Id
        {
            get { return id; }
        }

        /// <summary>The gateway's response for this profile.</summary>
        public GatewayResponse Response
        {
            get { return response; }
        }

        /// <summary>Set to true to load no more profiles.</summary>
        public bool Stop { get; set; }
    }
}
