/*
 * Provides a lock shared between nodes through a lock file whose first line holds the owner's node
 * name and a UTC time, joined by @. The constructor asks Owner who holds the file: it creates the
 * file when the lock is free, goes ahead without writing when this node already holds it, and
 * throws TimeoutException otherwise. Dispose deletes the file, so instances belong in a using
 * block.
 */
using DorveTo;
using System;
using System.Diagnostics;
using System.IO;
using QlmLogging;

internal class FileLock : IDisposable
{
    private const string lockExt = "LockFile";
    /// <summary>
    /// Static, so all FileLock constructions in this process run one at a time; Dispose takes no
    /// lock.
    /// </summary>
    private static readonly object _myLock = new object();
    private string _file;
    private string _computerName;
    /// <summary>
    /// Owner waits this long for another node's file to vanish before deleting it;
    /// _currentLockTimeMS counts this instance's waiting.
    /// </summary>
    private int _maxLockTimeMS = 60 * 1000;
    private int _currentLockTimeMS = 0;
    private int _delayTimeBncMs = 50;
    private int _maxRetryBnc = 10;

    internal enum LockState
    {
        Free = 0,
        Held = 1,
        Foreign = 2
    }

    public FileLock(string lockFile, string nodeName)
    {
        lock (_myLock)
        {
            this._file = lockFile;
            this._computerName = nodeName;

            var owner = Owner();
            if (owner == LockState.Free)
            {
                //create a lock file
                for (var i = 0; !WriteLockFile(nodeName); i++)
                {
                    if (i > _maxRetryBnc)
                    {
                        QlmLogEvent.LogEvent(EventLogEntryType.Information, 0, nameof(FileLock),
                            Resources.LICMGR_COULD_NOT_OBTAIN_LOCK_FILE + ": " + lockFile);
                        throw new TimeoutException(Resources.QlmLicServerComputerConfigFile + Environment.NewLine +
                                Resources.LICMGR_COULD_NOT_OBTAIN_LOCK_FILE + Environment.NewLine + lockFile);
                    }
                    System.Threading.Thread.Sleep(_delayTimeBncMs);
                }
            }
            else if (owner == LockState.Foreign)
            {
                QlmLogEvent.LogEvent(EventLogEntryType.Information, 0, nameof(FileLock),
                    Resources.LICMGR_COULD_NOT_OBTAIN_LOCK_FILE + " (owner): " + lockFile);
                throw new TimeoutException(Resources.QlmLicServerComputerConfigFile + Environment.NewLine +
                    Resources.LICMGR_COULD_NOT_OBTAIN_LOCK_FILE + Environment.NewLine + lockFile);
            }
        }
    }

    public void Dispose()
    {
        File.Delete(_file);
    }


    /// <summary>
    /// Returns Free when no file exists and Held when the name before the first @ matches this
    /// node, ignoring case. Otherwise it waits for the file to vanish and returns Free; unexpected
    /// errors yield Foreign.
    /// </summary>
    private LockState Owner()
    {
        var FailSafeResult = LockState.Foreign;
        try
        {
            if (File.Exists(_file))
            {
                QlmLogEvent.LogEvent(EventLogEntryType.Information, 0, nameof(FileLock), string.Format(Resources.LICMGR_CHECKING_LOCK_FILE, _file));
                try
                {
                    using (var fs = File.OpenText(_file))
                    {
                        var data = fs.ReadLine();
                        string[] split = { "@" };
                        // A line without @ is compared whole; an empty file makes data null, and
                        // the exception is caught below, so the file counts as another node's.
                        var lines = data.Split(split, StringSplitOptions.None);
                        var result = lines[0];

                        var valid = string.Compare(result, _computerName, true) == 0;
                        if (valid)
                        {
                            QlmLogEvent.LogEvent(EventLogEntryType.Information, 0, nameof(FileLock), string.Format(Resources.LICMGR_LOCK_FILE_OWNER, _file, result));
                            return LockState.Held;
                        }
                    }
                }
                catch (Exception readError)
                {
                    QlmLogEvent.LogEvent(EventLogEntryType.Error, 0, nameof(FileLock),
                        string.Format("{0} `{1}`:{2}", Resources.LICMGR_ERROR_CHECKING_INTEGRITY_FILE, _file, readError.ToString()));
                }
            }
            else
            {
                QlmLogEvent.LogEvent(EventLogEntryType.Information, 0, nameof(FileLock), string.Format(Resources.LICMGR_LOCK_FILE_OWNER2, _file));
                return LockState.Free;
            }

            // Polls every 50 ms; once the counter passes 60000, after 1201 polls, each poll tries
            // to delete the file and logs any failure.
            while (File.Exists(_file))
            {
                //see if the lock file can ever be removed
                var maxTimeReached = _currentLockTimeMS > _maxLockTimeMS;
                if (maxTimeReached)
                {
                    try
                    {
                        //remove the lock as a last resort
                        QlmLogEvent.LogEvent(EventLogEntryType.Warning, 0, nameof(FileLock), string.Format(Resources.LICMGR_LOCK_TIMEOUT, _file));
                        File.Delete(_file);
                    }
                    catch (Exception removeError)
                    {
                        QlmLogEvent.LogEvent(EventLogEntryType.Error, 0, nameof(FileLock),
                            string.Format(Resources.LICMGR_ERROR_REMOVING_INTEGRITY_FILE, _file, removeError.ToString()));
                    }
                }

                //try again
                _currentLockTimeMS += _delayTimeBncMs;
                System.Threading.Thread.Sleep(_delayTimeBncMs);
            }
            FailSafeResult = LockState.Free;
        }
        catch (Exception e)
        {
            QlmLogEvent.LogEvent(EventLogEntryType.Error, 0, nameof(FileLock),
                string.Format("{0} `{1}`:{2}", Resources.LICMGR_ERROR_CHECKING_INTEGRITY_FILE, _file, e.ToString()));
        }

        return FailSafeResult;
    }


    private bool WriteLockFile(string nodeName)
    {
        var FailSafeResult = false;
        try
        {
            // CreateNew throws if the file exists, so only one writer can create it;
            // FileShare.None blocks other access while writing.
            using (var l = new StreamWriter(new FileStream(_file, FileMode.CreateNew, FileAccess.Write, FileShare.None)))
            {
                // Written as name@time for Owner to split; the time uses current-culture
                // formatting.
                l.WriteLine("{0}@{1}", nodeName, DateTime.UtcNow.ToString());
            }
            FailSafeResult = true;
        }
        catch (Exception e)
        {
            QlmLogEvent.LogEvent(EventLogEntryType.Error, 0, nameof(FileLock),
                string.Format(Resources.LICMGR_ERROR_WRITING_INTEGRITY_FILE, _file, nodeName, e.ToString()));
        }
        return FailSafeResult;
    }
}
