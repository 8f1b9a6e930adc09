/*
 * Appends timestamped event lines to one process-wide log file, opening it lazily on the first
 * LogEvent call after a path has been set. All state is static and guarded by one lock, so
 * concurrent callers write whole lines in turn. If the file cannot be opened, LogEvent retries
 * under alternate names, then writes header lines naming the executing and entry assemblies before
 * the first message. Dispose closes the shared writer, so the next LogEvent call opens the file
 * again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace QlmLogging
{
    public class QlmLogEvent : IDisposable
    {
        /// <summary>
        /// An empty or whitespace path turns logging off, because LogEvent returns early for it.
        /// </summary>
        private static string sLogFile = string.Empty;
        /// <summary>
        /// Shared by every instance; null means the file is not yet opened, or was closed by
        /// Dispose.
        /// </summary>
        private static StreamWriter swLog = null;
        private static readonly object syncLog = new object();

        /// <summary>
        /// Set the log file to write to. If set to empty string, then no logging.
        /// </summary>
        public static string QlmLogFile
        {
            get { return sLogFile; }
            set
            {
                // Only stores the path; an already open writer keeps writing to the old file until
                // Dispose sets it to null.
                sLogFile = value;
            }
        }

        /// <summary>
        /// Closes the static writer, so disposing any one instance stops output for all callers
        /// until LogEvent reopens it.
        /// </summary>
        public virtual void Dispose()
        {
            lock (syncLog)
            {
                if (swLog != null)
                {
                    try
                    {
                        swLog.Close();
                    }
                    catch { }
                    swLog = null;
                }
            }
        }

        public static void LogEvent(EventLogEntryType eType, int eventID, string module, string msg)
        {
            lock (syncLog)
            {
                // Every exception is swallowed below, so logging never throws into the caller.
                try
                {
                    if (String.IsNullOrWhiteSpace(sLogFile))
                    {
                        return;
                    }

                    if (swLog == null)
                    {
                        // These parts are taken once, from the path as first set, so each retry
                        // name is built from the original path and not from the previous retry.
                        string logDir = Path.GetDirectoryName(sLogFile);
                        string logName = Path.GetFileNameWithoutExtension(sLogFile);
                        string logExt = Path.GetExtension(sLogFile);

                        // Allows up to 100 attempts; if all of them fail, swLog stays null and the
                        // message is dropped.
                        int rLmt = 100;
                        for (int r = 0; r < rLmt; r++)
                        {
                            try
                            {
                                // Opens in append mode, so earlier log content is kept.
                                swLog = new StreamWriter(Path.GetFullPath(sLogFile), true);

                                swLog.AutoFlush = true;

                                Assembly listeningAssy = Assembly.GetExecutingAssembly();
                                Assembly callingAssy = Assembly.GetEntryAssembly();
                                if (listeningAssy != null)
                                {
                                    string listenerMsg = String.Format("{0} - [Listener {1:s} v.{2}] {3}, v.{4}",
                                        DateTime.Now.ToString("g"),
                                        EventLogEntryType.Information.ToString(), StringTable.GetErrorMessage(32702),
                                        module, listeningAssy.GetName().Name,
                                        listeningAssy.GetName().Version.ToString(), listeningAssy.FullName);

                                    swLog.WriteLine(listenerMsg);
                                }

                                if (callingAssy != null)
                                {
                                    // Skips the caller header when the entry assembly is this same
                                    // assembly, which would otherwise repeat the listener line.
                                    if (callingAssy != listeningAssy)
                                    {
                                        string callerMsg = String.Format("{0} - [Caller {1:s} v.{2}] {3}, v.{4}",
                                            DateTime.Now.ToString("g"),
                                            EventLogEntryType.Information.ToString(), StringTable.GetErrorMessage(32702),
                                            module, callingAssy.GetName().Name,
                                            callingAssy.GetName().Version.ToString(), callingAssy.FullName);

                                        swLog.WriteLine(callerMsg);
                                    }
                                }

                                break;
                            }
                            catch
                            {
                                // Example: for C:\logs\app.log and r = 0 this gives
                                // C:\logsQlmLogging(app)(0)(.log).log, which the next pass tries
                                // to open.
                                sLogFile = String.Format("{0}QlmLogging({1})({2})({3}).log",
                                    logDir, logName, r, logExt);
                            }
                        }
                    }

                    if (swLog != null)
                    {
                        // Produces lines such as "<time> - [Error] 7, Module: text"; the time uses
                        // the culture's short general format "g".
                        string thisMsg = String.Format("{0} - [{1}] {2}, {3}: {4}",
                                    DateTime.Now.ToString("g"),
                                    eType.ToString(), eventID, module, msg);

                        swLog.WriteLine(thisMsg);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
