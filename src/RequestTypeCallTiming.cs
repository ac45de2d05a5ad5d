using System;

namespace BraneLia.CimLib
{
    /// <summary>How many calls of one request type went to the gateway, and how long they took.</summary>
    public class RequestTypeCallTiming
    {
        private CimServiceRequestType requestType;
        private int calls;
        private TimeSpan totalTime;

        internal RequestTypeCallTiming(CimServiceRequestType requestType, TimeSpan firstCallTime)
        {
            this.requestType = requestType;
            AddTime(firstCallTime);
        }

        /// <summary>The request type timed.</summary>
        public CimServiceRequestType RequestType
        {
            get { return requestType; }
        }

        /// <summary>The number of calls made.</summary>
        public int Calls
        {
            get { return calls; }
        }

        /// <summary>The time of all calls together.</summary>
        public TimeSpan TotalTime
        {
            get { return totalTime; }
        }

        /// <summary>The mean time of a call.</summary>
        public TimeSpan AverageTime
        {
            get { return new TimeSpan(totalTime.Ticks / calls); }
        }

        internal void AddTime(TimeSpan callTime)
        {
            calls++;
            totalTime += callTime;
        }
    }
}
