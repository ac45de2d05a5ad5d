using System;
using System.Collections.Generic;

namespace BraneLia.CimLib
{
    /// <summary>Reports the end of PopulateFromGateway.</summary>
    public class PopulateCompletedEventArgs : EventArgs
    {
        private int total;
        private int loaded;
        private GatewayResponse idsResponse;
        private Dictionary<string, GatewayResponse> errors;
        private bool stopped;

        internal PopulateCompletedEventArgs(int total, int loaded, GatewayResponse idsResponse, Dictionary<string, GatewayResponse> errors, bool stopped)
        {
            this.total = total;
            this.loaded = loaded;
            this.idsResponse = idsResponse;
            this.errors = errors;
            this.stopped = stopped;
        }

        /// <summary>The number of profile ids the gateway gave.</summary>
        public int Total
        {
            get { return total; }
        }

        /// <summary>The number of profiles loaded without error.</summary>
        public int Loaded
        {
            get { return loaded; }
        }

        /// <summary>The gateway's response to the request for the ids.</summary>
        public GatewayResponse IdsResponse
        {
            get { return idsResponse; }
        }

        /// <summary>The responses of the profiles that failed to load, by profile id.</summary>
        public Dictionary<string, GatewayResponse> Errors
        {
            get { return errors; }
        }

        /// <summary>True when a progress handler stopped the load.</summary>
        public bool Stopped
        {
            get { return stopped; }
        }
    }
}
