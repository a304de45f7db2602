/*
 * Watches the files that match a directory and file mask on a background thread, and stops with an
 * event once a condition set by a subclass holds. The monitoring thread keeps filesToMonitor_lp in
 * step with the directory listing, calls GetCurrentMonitorAbortConditionState on every round and
 * then waits about one second. When the condition holds, it raises AbortConditionMonitorTriggered,
 * sets AbortConditionTriggered and ends its loop. One subclass triggers when no matching file has
 * been written within a timespan. The other reads each file's new text as it grows and triggers
 * when any of its search strings appears. Callers start the thread with StartMonitoringAsync and
 * end it with StopMonitoring or Dispose.
 */
using Microsoft.VisualBasic;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    public abstract class FileAbortConditionMonitorBase : IAbortConditionMonitor
    {
        /// <summary>
        /// Backing delegates for the two events, null while nobody is subscribed; the monitoring
        /// thread invokes them directly.
        /// </summary>
        private IAbortConditionMonitor.ProcessMonitoringStartedEventHandler ProcessMonitoringStartedEvent;
        private IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler AbortConditionMonitorTriggeredEvent;

        public event IAbortConditionMonitor.ProcessMonitoringStartedEventHandler ProcessMonitoringStarted
        {
            // Lock-free subscribe: it builds the combined delegate from a snapshot and stores it
            // only if the field still holds that snapshot, retrying when another thread changed it
            // in between, so concurrent add and remove calls never lose a handler.
            add
            {
                IAbortConditionMonitor.ProcessMonitoringStartedEventHandler processMonitoringStartedEventHandler = ProcessMonitoringStartedEvent;
                IAbortConditionMonitor.ProcessMonitoringStartedEventHandler processMonitoringStartedEventHandler2;
                do
                {
                    processMonitoringStartedEventHandler2 = processMonitoringStartedEventHandler;
                    IAbortConditionMonitor.ProcessMonitoringStartedEventHandler value2 = (IAbortConditionMonitor.ProcessMonitoringStartedEventHandler)System.Delegate.Combine(processMonitoringStartedEventHandler2, value);
                    processMonitoringStartedEventHandler = System.Threading.Interlocked.CompareExchange<IAbortConditionMonitor.ProcessMonitoringStartedEventHandler>(ref ProcessMonitoringStartedEvent, value2, processMonitoringStartedEventHandler2);
                }
                while (processMonitoringStartedEventHandler != processMonitoringStartedEventHandler2);
            }
            remove
            {
                IAbortConditionMonitor.ProcessMonitoringStartedEventHandler processMonitoringStartedEventHandler = ProcessMonitoringStartedEvent;
                IAbortConditionMonitor.ProcessMonitoringStartedEventHandler processMonitoringStartedEventHandler2;
                do
                {
                    processMonitoringStartedEventHandler2 = processMonitoringStartedEventHandler;
                    IAbortConditionMonitor.ProcessMonitoringStartedEventHandler value2 = (IAbortConditionMonitor.ProcessMonitoringStartedEventHandler)System.Delegate.Remove(processMonitoringStartedEventHandler2, value);
                    processMonitoringStartedEventHandler = System.Threading.Interlocked.CompareExchange<IAbortConditionMonitor.ProcessMonitoringStartedEventHandler>(ref ProcessMonitoringStartedEvent, value2, processMonitoringStartedEventHandler2);
                }
                while (processMonitoringStartedEventHandler != processMonitoringStartedEventHandler2);
            }
        }

        public event IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler AbortConditionMonitorTriggered
        {
            // Same compare-and-retry pattern as ProcessMonitoringStarted, applied to the triggered
            // event.
            add
            {
                IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler abortConditionMonitorTriggeredEventHandler = AbortConditionMonitorTriggeredEvent;
                IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler abortConditionMonitorTriggeredEventHandler2;
                do
                {
                    abortConditionMonitorTriggeredEventHandler2 = abortConditionMonitorTriggeredEventHandler;
                    IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler value2 = (IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler)System.Delegate.Combine(abortConditionMonitorTriggeredEventHandler2, value);
                    abortConditionMonitorTriggeredEventHandler = System.Threading.Interlocked.CompareExchange<IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler>(ref AbortConditionMonitorTriggeredEvent, value2, abortConditionMonitorTriggeredEventHandler2);
                }
                while (abortConditionMonitorTriggeredEventHandler != abortConditionMonitorTriggeredEventHandler2);
            }
            remove
            {
                IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler abortConditionMonitorTriggeredEventHandler = AbortConditionMonitorTriggeredEvent;
                IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler abortConditionMonitorTriggeredEventHandler2;
                do
                {
                    abortConditionMonitorTriggeredEventHandler2 = abortConditionMonitorTriggeredEventHandler;
                    IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler value2 = (IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler)System.Delegate.Remove(abortConditionMonitorTriggeredEventHandler2, value);
                    abortConditionMonitorTriggeredEventHandler = System.Threading.Interlocked.CompareExchange<IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler>(ref AbortConditionMonitorTriggeredEvent, value2, abortConditionMonitorTriggeredEventHandler2);
                }
                while (abortConditionMonitorTriggeredEventHandler != abortConditionMonitorTriggeredEventHandler2);
            }
        }

        #region protected variables

        protected static readonly Logger log = LogManager.GetCurrentClassLogger();
        #endregion

        #region private variables
        /// <summary>
        /// Set once in the constructor; the directory is listed with the mask on every round.
        /// </summary>
        DirectoryInfo directoryWithFilesToBeMonitored_lp;
        String filemaskForFilesToBeMonitored_lp;
        /// <summary>
        /// Used for logging and passed to FilePaths.ContainsSubdirPattern, which decides whether
        /// subdirectories are searched too.
        /// </summary>
        String pathWithFileMask_lp;
        /// <summary>
        /// Full paths that already existed at construction when includeExistingFiles is false;
        /// filled only once, and matched by exact string equality against FileInfo.FullName.
        /// </summary>
        List<String> filesToIgnore_lp = new List<String>();
        /// <summary>
        /// Current set of monitored full paths, changed only by the monitoring thread; subclasses
        /// read it through FilesToMonitorCollection.
        /// </summary>
        List<String> filesToMonitor_lp = new List<String>();
        Thread monitoringThread = null;
        /// <summary>
        /// Read both by the outer loop and by the inner sleep loop, so a stop request is noticed
        /// within about 10 ms of the wait.
        /// </summary>
        Boolean StopMonitoringRequested = false;
        Boolean isRunning_lp = false;
        Boolean abortConditionTriggered_lp = false;
        #endregion

        #region properties
        protected abstract String GetFriendlyName();
        protected abstract String GetParamsString();
        public abstract String AbortReason
        {
            get;
        }
        protected ICollection<String> FilesToMonitorCollection
        {
            get
            {
                return this.filesToMonitor_lp;
            }
        }
        public Boolean IsRunning
        {
            get
            {
                return this.isRunning_lp;
            }
        }
        public Boolean AbortConditionTriggered
        {
            get
            {
                return this.abortConditionTriggered_lp;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// When includeExistingFiles is false, the files that match right now go on the ignore list
        /// and are never monitored; only files created later are watched. This listing is not
        /// wrapped in TryGetCurrentExistingFiles, so an error while listing the directory is thrown
        /// from the constructor. The ignore list is still empty while it is built, so every file
        /// found goes on it.
        /// </summary>
        public FileAbortConditionMonitorBase(
            String pathWithFileMask_p,
            DirectoryInfo directoryWithFilesToBeMonitored_p,
            String filemaskForFilesToBeMonitored_p,
            Boolean includeExistingFiles)
        {
            pathWithFileMask_lp = pathWithFileMask_p;
            directoryWithFilesToBeMonitored_lp = directoryWithFilesToBeMonitored_p;
            filemaskForFilesToBeMonitored_lp = filemaskForFilesToBeMonitored_p;

            if (includeExistingFiles == false)
            {
                filesToIgnore_lp = GetCurrentExistingFiles();

                foreach (var fileToIgnore in filesToIgnore_lp)
                {
                    log.Debug("ignoring previously existing file {0}", fileToIgnore);
                }
            }
        }

        protected abstract Boolean GetCurrentMonitorAbortConditionState();
        /// <summary>
        /// Body of the monitoring thread; it runs until a stop is requested or the condition
        /// triggers, and then clears IsRunning.
        /// </summary>
        private void StartMonitoring()
        {

            // If the first listing fails, the empty list passed in is used as the fallback.
            List<String> filesInPathWithFilemask_l = TryGetCurrentExistingFiles(new List<String>());

            // IsRunning is set before the started event is raised, so handlers already see it as
            // true.
            isRunning_lp = true;
            if (this.ProcessMonitoringStartedEvent != null)
                ProcessMonitoringStartedEvent(this, new ProcessMonitoringStartedEventArgs());

            while (StopMonitoringRequested == false)
            {
                // If a listing fails, the previous round's list is reused, so a brief read error
                // does not drop files from monitoring.
                filesInPathWithFilemask_l = TryGetCurrentExistingFiles(filesInPathWithFilemask_l);

                //entferne nicht mehr existente Files
                List<String> cloneFilesToMonitor = new List<String>(filesToMonitor_lp);
                // Iterates over a copy because removing from filesToMonitor_lp while enumerating
                // it would throw.
                foreach (String file in cloneFilesToMonitor)
                {
                    if (filesInPathWithFilemask_l.Contains(file) == false)
                    {
                        log.Info("Removing no longer existing file [{0}] from content check.", file);
                        filesToMonitor_lp.Remove(file);
                    }
                }

                //füge neu entstandene Files hinzu
                foreach (String file in filesInPathWithFilemask_l)
                {
                    if (filesToMonitor_lp.Contains(file) == false)
                    {
                        log.Info("Including file [{0}] to content check.", file);
                        filesToMonitor_lp.Add(file);
                    }
                }


                // The check runs after the list is brought up to date, so subclasses see files
                // created or deleted since the last round.
                if (GetCurrentMonitorAbortConditionState())
                {
                    if (this.AbortConditionMonitorTriggeredEvent != null)
                        AbortConditionMonitorTriggeredEvent(this, new AbortConditionMonitorTriggeredEventArgs(
                            true,
                            GetFriendlyName(),
                            GetParamsString()));

                    // After a trigger the loop ends and the thread finishes; the monitor does not
                    // resume checking by itself.
                    abortConditionTriggered_lp = true;
                    break;
                }
                else
                    for (int i = 1; i <= 100; i++)
                    {
                        // The roughly one-second pause is split into 100 sleeps of 10 ms so that
                        // StopMonitoring's Join does not wait a full second.
                        if (StopMonitoringRequested == true)
                            break;
                        Thread.Sleep(10);
                    }
            }
            // Reached both after a stop request and after a trigger, so IsRunning alone does not
            // tell them apart; AbortConditionTriggered does.
            isRunning_lp = false;
        }

        /// <summary>
        /// Lists the current files; if the directory cannot be read, the given list is returned.
        /// </summary>
        private List<String> TryGetCurrentExistingFiles(List<String> previousFiles)
        {
            // Any exception from listing is logged as a warning and swallowed, and the caller's
            // list is returned instead.
            try
            {
                return GetCurrentExistingFiles();
            }
            catch (Exception ex)
            {
                log.Warn("Cannot list files within [{0}]: {1}", pathWithFileMask_lp, ex.Message);
                return previousFiles;
            }
        }

        /// <summary>
        /// Returns the full paths of the matching files, leaving out any on the ignore list. For
        /// example, with mask *.log and a.log on the ignore list, a directory that holds a.log and
        /// b.log yields only the path of b.log.
        /// </summary>
        private List<String> GetCurrentExistingFiles()
        {
            List<String> filesInPathWithFilemask_l = new List<string>();

            SearchOption dirOption = FilePaths.ContainsSubdirPattern(pathWithFileMask_lp) ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            log.Trace($"Searching all files within [{pathWithFileMask_lp}] using Dir search opt:[{dirOption.ToString()}].");
            FileInfo[] dirContent = directoryWithFilesToBeMonitored_lp.GetFiles(filemaskForFilesToBeMonitored_lp, dirOption);

            foreach (var item in dirContent)
            {
                if (!filesToIgnore_lp.Contains(item.FullName))
                {
                    log.Trace($"Adding currently existing file [{item.FullName}] to monitoring files for filemask [{filemaskForFilesToBeMonitored_lp}].");
                    filesInPathWithFilemask_l.Add(item.FullName);
                }
                else
                {
                    log.Trace($"Skipping currently existing file [{item.FullName}] for filemask [{filemaskForFilesToBeMonitored_lp}] because it is contained within the ignore list.");
                }
            }

            return filesInPathWithFilemask_l;
        }

        /// <summary>
        /// Builds human-readable lines describing the mask, the search option and the monitored
        /// file names, without their directories; if no file is being monitored, a single "none"
        /// line is added.
        /// </summary>
        public virtual List<string> GetMonitorConditionsInfo()
        {
            var infoList = new List<string>();

            SearchOption dirOption = FilePaths.ContainsSubdirPattern(pathWithFileMask_lp) ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

            infoList.Add($"     dir and filemask: {pathWithFileMask_lp}");
            infoList.Add($"using dir search opt.: {dirOption.ToString()}");

            // Reads the list that the monitoring thread updates, so the names shown are those of
            // the latest round.
            var files = this.FilesToMonitorCollection;
            if (files.Count > 0)
                foreach (var file in files)
                {
                    infoList.Add($"      monitoring file: {System.IO.Path.GetFileName(file)}");
                }
            else
            {
                infoList.Add($"      monitoring file: none");
            }

            return infoList;
        }

        /// <summary>
        /// Only one thread per monitor: a second call logs a warning instead. After a trigger the
        /// thread reference is still set, so this also refuses until StopMonitoring has run.
        /// </summary>
        public void StartMonitoringAsync()
        {
            if (this.monitoringThread == null)
            {
                log.Debug("starting monitoring thread now");
                monitoringThread = new System.Threading.Thread(StartMonitoring);
                monitoringThread.Start();
            }
            else
                log.Warn("cannot start Monitoring, the thread exists");
        }

        /// <summary>
        /// Sets the stop flag, then Join blocks the caller until the loop has left, which takes at
        /// most one running condition check plus a 10 ms sleep. If the thread has already ended
        /// after a trigger, Join returns at once.
        /// </summary>
        public void StopMonitoring()
        {
            if (monitoringThread != null)
            {
                log.Debug("stopping monitoring thread...");

                StopMonitoringRequested = true;
                monitoringThread.Join();
                // Clears the thread reference once the thread has ended.
                monitoringThread = null;

                log.Info("monitoring thread stopped!");
            }
            else
                log.Warn("cannot stop monitoring, no thread exists");
        }

        /// <summary>
        /// Same as StopMonitoring, so disposing a monitor that was never started only logs a
        /// warning.
        /// </summary>
        public void Dispose()
        {
            this.StopMonitoring();
        }
        #endregion
    }

    /// <summary>
    /// Triggers when none of the monitored files has been written within maximumTimespan, with a
    /// grace period of the same length counted from construction.
    /// </summary>
    public class FileLastWriteTimeAbortConditionMonitor : FileAbortConditionMonitorBase
    {
        #region constructors

        public FileLastWriteTimeAbortConditionMonitor(
            String pathWithFileMask_p,
            DirectoryInfo directoryWithFilesToBeMonitored_p,
            String filemaskForFilesToBeMonitored_p,
            Boolean includeExistingFiles_p,
            TimeSpan maximumTimespan_p)
            : base(pathWithFileMask_p,
            directoryWithFilesToBeMonitored_p,
            filemaskForFilesToBeMonitored_p,
            includeExistingFiles_p)
        {
            maximumTimespan_lp = maximumTimespan_p;
            // Grace period: with a maximumTimespan of 30 s and construction at 10:00:00, the
            // condition cannot be true before 10:00:30.
            monitorSuspendUntilTimestamp = DateTime.Now.Add(maximumTimespan_p);
        }

        #endregion

        #region private variables

        TimeSpan maximumTimespan_lp;
        DateTime monitorSuspendUntilTimestamp;
        #endregion

        #region properties

        protected override String GetFriendlyName()
        {
            return "FileLastWriteTime";
        }

        protected override String GetParamsString()
        {
            return "no matching file modified";
        }

        #endregion

        #region methods

        /// <summary>
        /// Returns false when no file is monitored or the grace period is still running. Otherwise
        /// it returns false as soon as one file was written after now minus maximumTimespan, and
        /// true only if none was. Example: with 60 s and the time now 12:00:00, a file written at
        /// 11:59:30 keeps the monitor quiet. If every file was last written before 11:59:00, the
        /// condition holds.
        /// </summary>
        protected override Boolean GetCurrentMonitorAbortConditionState()
        {
            if (this.FilesToMonitorCollection.Count == 0)
            {
                log.Trace("No file to monitor found, ignoring trigger");
                return false;
            }

            if (DateTime.Compare(DateTime.Now, monitorSuspendUntilTimestamp) < 0)
            {
                log.Trace("the monitor will not start until {0}", monitorSuspendUntilTimestamp);
                return false;
            }

            foreach (String file_DPNE_l in FilesToMonitorCollection)
            {

                DateTime lastWriteTime = File.GetLastWriteTime(file_DPNE_l);

                // The comparison is strict, so a write exactly at the boundary counts as too old.
                if (DateTime.Compare(lastWriteTime, DateTime.Now.Subtract(maximumTimespan_lp)) > 0)
                {
                    log.Trace("file {0} has a lastWriteTime of {1} which is within the maxumumTimespan of {2} sec.", file_DPNE_l, lastWriteTime, maximumTimespan_lp);
                    return false;
                }

            }
            log.Debug("not one of the following monitored files was modified within the last {0} seconds!", maximumTimespan_lp);
            return true;
        }

        public override List<String> GetMonitorConditionsInfo()
        {
            var infoList = new List<string>();

            infoList.Add($" - File LastWriteTime: minimum one write within {maximumTimespan_lp.TotalSeconds} sec.");
            infoList.AddRange(base.GetMonitorConditionsInfo());

            return infoList;
        }

        /// <summary>
        /// Fixed text built from the configured timespan, available before any trigger as well.
        /// </summary>
        public override string AbortReason => $"none of the monitored files was written to within {maximumTimespan_lp.TotalSeconds} sec.";

        #endregion
    }

    /// <summary>
    /// Reads each monitored file incrementally and triggers when its accumulated text contains any
    /// of the configured search strings.
    /// </summary>
    public class FileContentAbortConditionMonitor : FileAbortConditionMonitorBase
    {
        IEnumerable<String> contentToSearchFor;
        /// <summary>
        /// Length of the longest search string, computed in the constructor and used to size the
        /// amount of text kept per file.
        /// </summary>
        int maxSearchStringLength = 0;
        /// <summary>
        /// Read state per full path; an entry is created when a file is first checked.
        /// </summary>
        Dictionary<string, FileContent> fileContentDictionary = new Dictionary<string, FileContent>();

        /// <summary>
        /// Per-file read state: the accumulated text, the byte offset where the next read starts,
        /// and the UTC write time and length seen at the last read, which let unchanged files be
        /// skipped.
        /// </summary>
        private class FileContent
        {
            public FileContent()
            {
                this.content = new StringBuilder();
                this.nextReadPosition = 0;
                lastFileWriteTime = DateTime.MinValue;
            }

            public StringBuilder content;
            public long nextReadPosition;
            public DateTime lastFileWriteTime;
            public long lastFileLength;
            public override string ToString()
            {
                return content.ToString();
            }
        }

        public FileContentAbortConditionMonitor(
            String pathWithFileMask_p,
            DirectoryInfo directoryWithFilesToBeMonitored_p,
            String filemaskForFilesToBeMonitored_p,
            Boolean includeExistingFiles_p,
            IEnumerable<String> contentToSearchFor_p)
            : base(pathWithFileMask_p,
            directoryWithFilesToBeMonitored_p,
            filemaskForFilesToBeMonitored_p,
            includeExistingFiles_p)
        {
            contentToSearchFor = contentToSearchFor_p;
            foreach (String item in contentToSearchFor_p)
            {
                if (item.Length > maxSearchStringLength)
                    maxSearchStringLength = item.Length;
            }
        }

        /// <summary>
        /// Stays at its default until a match sets it to the file and the string found.
        /// </summary>
        private String abortReason_lp = "no abort triggered";
        public override string AbortReason
        {
            get
            {
                return abortReason_lp;
            }
        }

        protected override String GetParamsString()
        {
            return "matching file contains abort rule string";
        }

        protected override String GetFriendlyName()
        {
            return "FileContent";
        }

        /// <summary>
        /// Files are checked in list order and the first file with a match wins. FileContains
        /// returns an empty string both when nothing matches and when it fails, so a read error
        /// never triggers the condition.
        /// </summary>
        protected override Boolean GetCurrentMonitorAbortConditionState()
        {
            if (this.FilesToMonitorCollection.Count == 0)
            {
                log.Trace("No file to monitor found, ignoring trigger");
                return false;
            }


            foreach (String file_DPNE_l in FilesToMonitorCollection)
            {
                String foundSearchString = FileContains(file_DPNE_l, contentToSearchFor);

                if (foundSearchString != String.Empty)
                {
                    abortReason_lp = string.Format(
                        "file {0} contains the string \"{1}\"",
                        file_DPNE_l,
                        foundSearchString);

                    log.Debug(abortReason_lp);
                    return true;
                }
            }
            log.Debug("no monitored file contains any of the abort rule strings");
            return false;
        }

        /// <summary>
        /// Counts consecutive failures across all files together, not per file; any successful read
        /// resets it to zero.
        /// </summary>
        int errCnt;
        /// <summary>
        /// Reads the text added since the last call, appends it to the file's buffer and returns
        /// the first search string found in the whole buffer, or an empty string when there is no
        /// match or an error occurs.
        /// </summary>
        private String FileContains(String file_DPNE_p, IEnumerable<String> contentToSearchFor_p)
        {
            try
            {
                if (!fileContentDictionary.ContainsKey(file_DPNE_p))
                {
                    fileContentDictionary.Add(file_DPNE_p, new FileContent());
                }
                var fileContent = fileContentDictionary[file_DPNE_p];

                FileInfo fileInfo = new FileInfo(file_DPNE_p);
                // Skips the read when both the UTC write time and the length equal those of the
                // last read. A new entry holds the minimum time and length 0, so the first call
                // always reads.
                if (DateTime.Compare(fileInfo.LastWriteTimeUtc, fileContent.lastFileWriteTime) == 0 & fileInfo.Length == fileContent.lastFileLength)
                {
                    return String.Empty;
                }

                // A file that got shorter is read again from its start, but the text already
                // buffered is kept, so old text can still match.
                if (fileInfo.Length < fileContent.lastFileLength)
                {
                    //vermutlich wurde die Datei neu erstellt
                    fileContent.nextReadPosition = 0;
                }

                // Buffer size limit, for example 1048576 + 20 * 10 = 1048776 characters when the
                // longest string has 20 characters. Once the buffer grows past twice that
                // (2097552), its oldest characters are cut so that only the newest 1048776 remain.
                var proactiveFileContentShrinkLimit = 1048576 + (maxSearchStringLength * 10);

                if (fileContent.content.Length > proactiveFileContentShrinkLimit * 2)
                {
                    var removeFromFirst = fileContent.content.Length - proactiveFileContentShrinkLimit;
                    log.Trace("Removing first {0} characters from fileContent {1} which has a length of {2}.", removeFromFirst, file_DPNE_p, fileContent.content.Length);
                    fileContent.content.Remove(0, removeFromFirst);
                }

                //lese Inhalt von der Stelle bis zum Ende
                using (FileStream fileReadStream = File.Open(file_DPNE_p, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The file is opened with FileShare.ReadWrite so that the process writing it
                    // can keep writing. A seekable stream resumes at the saved byte offset.
                    // Otherwise the buffer is cleared and the whole file is read again.
                    if (fileReadStream.CanSeek == true)
                    {
                        log.Trace("Seeking to position {0} of file [{1}] to read new content.", fileContent.nextReadPosition, file_DPNE_p);
                        fileReadStream.Seek(fileContent.nextReadPosition, SeekOrigin.Begin);
                    }
                    else
                    {
                        log.Warn("Cannot use Seek to read new content of file [{0}], this could impact performance because the file will be read completely for each check.", file_DPNE_p);
                        fileContent.content.Length = 0;
                    }

                    using (TextReader tr = new StreamReader(fileReadStream))
                    {
                        fileContent.content.Append(tr.ReadToEnd());
                        // After ReadToEnd the stream position is the end of the file, so the next
                        // call starts with the bytes written after this read.
                        fileContent.nextReadPosition = fileReadStream.Position;
                    }
                }

                // Length and write time come from the FileInfo snapshot taken before the read.
                // Writes made during the read therefore make the next call's values differ, and
                // that call reads again from the saved offset.
                fileContent.lastFileLength = fileInfo.Length;

                fileContent.lastFileWriteTime = fileInfo.LastWriteTimeUtc;

                // The whole buffer is searched, not just the new part, so a string split across
                // two reads is still found.
                string fileContentStr = fileContent.ToString();

                log.Info("File Content of {0}:", file_DPNE_p);
                // Logs the entire buffer at Info level on every changed check; CR and LF are
                // replaced so it fits on one log line.
                log.Info(fileContentStr.Replace("\r", "CR").Replace("\n", "LF"));

                foreach (String item in contentToSearchFor_p)
                {
                    if (fileContentStr.Contains(item))
                    {
                        errCnt = 0;
                        return item;
                    }
                }
                errCnt = 0;
            }
            catch (Exception ex)
            {
                // The first ten consecutive failures are logged at Debug level; from the eleventh
                // one in a row they are logged as warnings.
                errCnt++;
                if (errCnt > 10)
                {
                    log.WarnException(string.Format("{0}.FileContains: {1} (this is the {2}. occurence in row)", this.GetType().Name, ex.Message, errCnt), ex);
                }
                else
                {
                    log.DebugException(string.Format("{0}.FileContains: {1}", this.GetType().Name, ex.Message), ex);
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Lists each search string, followed by the base class's mask and file lines.
        /// </summary>
        public override List<String> GetMonitorConditionsInfo()
        {
            var infoList = new List<string>();

            infoList.Add($" - File Content      : no file has to contain any of the given strings");
            foreach (var abortString in contentToSearchFor)
            {
                infoList.Add($"               string: {abortString}");
            }

            infoList.AddRange(base.GetMonitorConditionsInfo());

            return infoList;
        }
    }
}
