using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace BraneLia.CimLib.Common
{
    /// <summary>
    /// Sets up the library's trace switches and writes trace lines. A switch's level comes from the
    /// application's configuration file (system.diagnostics/switches) and can be changed in code;
    /// a name always gives back the same switch, so every part of the library that traces under
    /// "global" follows the level set on CimLib. What is written is also kept in Messages.
    /// </summary>
    internal static class TraceHelper
    {
        private static readonly Dictionary<string, TraceSwitch> switches = new Dictionary<string, TraceSwitch>();
        private static readonly List<string> messages = new List<string>();
        private static Exception lastException;

        /// <summary>True when the last ConfigureTrace call failed; LastException tells why.</summary>
        internal static bool ErrorOccurred
        {
            get { return lastException != null; }
        }

        internal static Exception LastException
        {
            get { return lastException; }
        }

        /// <summary>The lines written through WriteLine, oldest first.</summary>
        internal static List<string> Messages
        {
            get { return messages; }
        }

        /// <summary>
        /// Returns the switch of that name, or null when it could not be made (a broken
        /// configuration file, for one).
        /// </summary>
        internal static TraceSwitch ConfigureTrace(string name, string description)
        {
            lastException = null;
            lock (switches)
            {
                TraceSwitch traceSwitch;
                if (!switches.TryGetValue(name, out traceSwitch))
                {
                    try
                    {
                        traceSwitch = new TraceSwitch(name, description);
                        TraceLevel level = traceSwitch.Level; // reads the configuration file
                        switches.Add(name, traceSwitch);
                    }
                    catch (Exception e)
                    {
                        lastException = e;
                        traceSwitch = null;
                    }
                }
                return traceSwitch;
            }
        }

        /// <summary>
        /// Also gives the file that a configured file trace listener writes to, or an empty string.
        /// </summary>
        internal static TraceSwitch ConfigureTrace(string name, string description, out string traceFile)
        {
            TraceSwitch traceSwitch = ConfigureTrace(name, description);
            traceFile = string.Empty;
            if (traceSwitch != null)
            {
                foreach (TraceListener listener in Trace.Listeners)
                {
                    TextWriterTraceListener textListener = listener as TextWriterTraceListener;
                    StreamWriter writer = (textListener != null) ? textListener.Writer as StreamWriter : null;
                    FileStream stream = (writer != null) ? writer.BaseStream as FileStream : null;
                    if (stream != null)
                    {
                        traceFile = stream.Name;
                        break;
                    }
                }
            }
            return traceSwitch;
        }

        /// <summary>
        /// Writes the message when the switch is at the given level or above.
        /// </summary>
        internal static void WriteLine(TraceSwitch traceSwitch, TraceLevel level, string message)
        {
            if (traceSwitch != null && level != TraceLevel.Off && traceSwitch.Level >= level)
            {
                string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}", DateTime.Now, level, message);
                lock (messages)
                {
                    messages.Add(line);
                }
                Trace.WriteLine(line);
                Trace.Flush();
            }
        }
    }
}
