namespace VALSALOR.Tools.ProcessMonitoring
{
	using Microsoft.VisualBasic;
	using Microsoft.VisualBasic.CompilerServices;
	using NLog;
	using System;
	using System.IO;
	using System.Threading;

	/// <summary>
	/// Tails one file, reporting only bytes appended after LastReadPosition; if the file does not
	/// exist yet it waits for a matching file to be created, then starts tailing from its
	/// beginning.
	/// </summary>
	public class FileMonitor : IFileMonitor
	{
		protected static readonly Logger log = LogManager.GetCurrentClassLogger();

		// The file to monitor, including the full path.
		private string _FileSearchMask_DPNE;
		private string FileSearchMask_DPNE
		{
			get {
				return _FileSearchMask_DPNE;
			}
			set {
				_FileSearchMask_DPNE = value;
			}
		}
		// Set to the length of the file after each read. Helps us figure out how much of the file we haven't read yet.
		private long LastReadPosition;

		// Notifies us whenever the file we're watching is modified.
		private FileSystemWatcher FileWatcher;

		//wathches if the monitored file is created (or deleted)
		private FileSystemWatcher FileWaitWatcher = null;

		//If the file is accessed by another application, modifications to the file may not be detected.
		//Checks for changes periodically.
		private System.Timers.Timer ForceTailTimer;

		// Serializes reading the file tail.
		private readonly object tailSyncObject = new object();

		public event IFileMonitor.FileMonitoringEventEventHandler FileMonitoringEvent;

		public FileMonitor(string FileSearchMask_DPNE_p)
		{
			this.FileSearchMask_DPNE = FileSearchMask_DPNE_p;
		}

		public void StartMonitoring(bool tailFromBeginning = false, int tailForceSeconds = 5)
		{
			FileMonitoringEventArgs monArgs;

			//Start monitoring now
			if (String.IsNullOrEmpty(this.FileSearchMask_DPNE)) {
				monArgs = new FileMonitoringEventArgs(this.FileSearchMask_DPNE, "Cannot monitor file, FilePath property is null or empty.");
				// raise the event
				FileMonitoringEvent?.Invoke(this, monArgs);
				return ;
			}

			//FilePath is a wildcard path that matches a single file, lets get the first matching file
			if (ContainsWildcards(FileSearchMask_DPNE) && WildcardFileExists(FileSearchMask_DPNE)) {
				FileSearchMask_DPNE = GetFirstMatchingFile(FileSearchMask_DPNE);
			}

			if (!File.Exists(FileSearchMask_DPNE)) {
				//monitor a new file to appear instead
				FileWaitWatcherAddHandel();
			} else {
				FileInfo fi = new FileInfo(FileSearchMask_DPNE);
				// Seek to the end of the file
				if(tailFromBeginning){
					TailFileChanges();
				}else{
					// Starting at the current length reports only lines written from now on.
					LastReadPosition = fi.Length;
				}

				// Watch the file
				FileWatcher = new FileSystemWatcher(fi.DirectoryName, fi.Name);
				FileWatcher.Changed += FileChangedHandler;
				FileWatcher.Deleted += FileDeletedHandler;
				FileWatcher.Renamed += FileRenamedHandler;
				FileWatcher.Error += FileErrorHandler;
				FileWatcher.EnableRaisingEvents = true;

				// A value of 0 or less disables the periodic poll, leaving change detection to
				// FileSystemWatcher alone.
				if (tailForceSeconds > 0) {
					// Check for modifications periodically, because those don't happen in all cases
					ForceTailTimer = new System.Timers.Timer(tailForceSeconds * 1000);
					ForceTailTimer.Elapsed += ForceTailTimerElapsedHandler;
					ForceTailTimer.AutoReset = true;
					ForceTailTimer.Start();
				}
				// raise the event
				monArgs = new FileMonitoringEventArgs(FileSearchMask_DPNE, FileMonitoringEventKind.MonitoringStarted);
				FileMonitoringEvent?.Invoke(this, monArgs);

			}
		}

		private void FileWaitWatcherAddHandel()
		{
			//Watch for creation of a new file
			string monitorFolder = Path.GetDirectoryName(FileSearchMask_DPNE);
			FileWaitWatcher = new FileSystemWatcher(monitorFolder);
			FileWaitWatcher.IncludeSubdirectories = FilePaths.ContainsSubdirPattern(FileSearchMask_DPNE);
			FileWaitWatcher.Created += FileCreatedHandler;
			FileWaitWatcher.Error += FileErrorHandler;
			FileWaitWatcher.EnableRaisingEvents = true;
			// raise the event
			var monArgs = new FileMonitoringEventArgs(FileSearchMask_DPNE, FileMonitoringEventKind.WaitingForFile);
			FileMonitoringEvent?.Invoke(this, monArgs);
		}

		private void FileCreatedHandler(System.Object sender, System.IO.FileSystemEventArgs e)
		{
			// match the created file against the file name mask
			string waitForFile = Path.GetFileName(FileSearchMask_DPNE);
			bool fileMatches = false;
			if (ContainsWildcards(waitForFile)) {
				// VB Like matching with Binary comparison is case-sensitive, unlike the plain
				// equality branch which is also case-sensitive; both compare only the file name,
				// not the folder.
				fileMatches = LikeOperator.LikeString(Path.GetFileName(e.Name), waitForFile, CompareMethod.Binary);
			} else {
				fileMatches = (Path.GetFileName(e.Name) == waitForFile);
			}

			if (fileMatches) {
				FileSearchMask_DPNE = e.FullPath;
				FileWaitWatcher.EnableRaisingEvents = false;
				FileWaitWatcher.Error -= FileErrorHandler;
				FileWaitWatcher.Created -= FileCreatedHandler;
				FileWaitWatcher.Dispose();
				FileWaitWatcher = null;

				//now start the real file monitoring
				StartMonitoring(true);
			}
		}


		public void StopMonitoring()
		{
			if (FileWaitWatcher != null) {
				//Stop monitoring, EnableRaisingEvents turns off the .net events
				FileWaitWatcher.EnableRaisingEvents = false;
				FileWaitWatcher.Created -= FileCreatedHandler;
				FileWaitWatcher.Dispose();
				FileWaitWatcher = null;
				// raise the event
				var monArgs = new FileMonitoringEventArgs(FileSearchMask_DPNE, FileMonitoringEventKind.WaitingForFileCanceled);
				FileMonitoringEvent?.Invoke(this, monArgs);
			}

			if (FileWatcher != null) {
				//Stop monitoring, EnableRaisingEvents turns off the .net events
				FileWatcher.EnableRaisingEvents = false;
				FileWatcher.Changed -= FileChangedHandler;
				FileWatcher.Deleted -= FileDeletedHandler;
				FileWatcher.Renamed -= FileRenamedHandler;
				FileWatcher.Error -= FileErrorHandler;
				FileWatcher.Dispose();
				FileWatcher = null;
				// raise the event
				var monArgs = new FileMonitoringEventArgs(FileSearchMask_DPNE, FileMonitoringEventKind.MonitoringStopped);
				FileMonitoringEvent?.Invoke(this, monArgs);
			}

			if (ForceTailTimer != null) {
				ForceTailTimer.Enabled = false;
				ForceTailTimer.Elapsed -= ForceTailTimerElapsedHandler;
				ForceTailTimer.Dispose();
				ForceTailTimer = null;
			}
		}


		private bool ContainsWildcards(string path)
		{
			return path.Contains("*") | path.Contains("?");
		}

		private string GetFirstMatchingFile(string File_DPNE_p)
		{
			string fDir;
			string fName;

			fDir = Path.GetDirectoryName(File_DPNE_p);
			fName = Path.GetFileName(File_DPNE_p);
			try {
				if (Directory.Exists(fDir)) {
					// The "\.\" marker in the mask switches the search to all subdirectories.
					var fileList = Directory.GetFiles(fDir, fName, FilePaths.ContainsSubdirPattern(FileSearchMask_DPNE) ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
					if (fileList.Length > 0) {
						return fileList[0];
					}
				}
			} catch (Exception) {
			}
			return null;
		}

		private bool WildcardFileExists(string path)
		{
			return !String.IsNullOrEmpty(GetFirstMatchingFile(path));
		}

		private void TailFileChanges()
		{
			// The timer thread and the watcher thread can both call in; the lock keeps
			// LastReadPosition and the emitted lines from overlapping.
			lock (tailSyncObject)
			{
				TailFileChangesImplementation();
			}
		}

		private void TailFileChangesImplementation()
		{
			// Grab any text since the last position
			System.Text.StringBuilder txt = new System.Text.StringBuilder();
			try{
				using(FileStream fs = File.Open(FileSearchMask_DPNE, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
					// A file that shrank below LastReadPosition yields no lines; reading resumes
					// only once it grows past the old length.
					if (fs.Length > LastReadPosition) {
						// Reads the first 4 bytes before the Seek below, so the BOM check does not
						// disturb where reading resumes.
						System.Text.Encoding encoding = DetectFileEncoding(fs);
						byte[] buffer = new byte[10240];
						fs.Seek(LastReadPosition, SeekOrigin.Begin);
						int bytesRead;
						do {
							bytesRead = fs.Read(buffer, 0, 10240);
							LastReadPosition += bytesRead;
							txt.Append(encoding.GetString(buffer, 0, bytesRead));
						} while (!(bytesRead != 10240));
					}
				}


				// Split lines
				txt.Replace("\r\n", "\n");
				// After CRLF becomes LF, any lone CR is also a line break, so mixed line endings
				// give one line each.
				txt.Replace('\r', '\n');
				if (txt.Length > 0) {
					// Drops a single trailing newline so the split does not yield a final empty
					// line; a partial last line is still reported as a line.
					if (txt[txt.Length - 1] == '\n') {
						txt.Length = txt.Length - 1;
					}
					string[] lines = txt.ToString().Split('\n');

					// raise the event
					FileMonitoringEvent?.Invoke(this, new FileMonitoringEventArgs(FileSearchMask_DPNE, lines));
				}
			} catch (IOException ex) {
				// raise the event
				FileMonitoringEvent?.Invoke(this, new FileMonitoringEventArgs(FileSearchMask_DPNE, "An IO Exception occoured: " + ex.Message));
			} catch (Exception ex) {
				// raise the event
				FileMonitoringEvent?.Invoke(this, new FileMonitoringEventArgs(FileSearchMask_DPNE, "An error occoured: " + ex.Message));
			}
		}

		private System.Text.Encoding DetectFileEncoding(System.IO.FileStream fs)
		{
			var bom = new byte[4];
			fs.Read(bom, 0, 4);

			// Analyze the BOM
			if ((bom[0] == 0x2b) && (bom[1] == 0x2f) && (bom[2] == 0x76))
				return System.Text.Encoding.UTF7;
			if ((bom[0] == 0xef) && (bom[1] == 0xbb) && (bom[2] == 0xbf))
				return System.Text.Encoding.UTF8;
			// Checked before UTF-32 so an FF FE prefix is taken as UTF-16LE.
			if ((bom[0] == 0xff) && (bom[1] == 0xfe))
				return System.Text.Encoding.Unicode; //UTF-16LE;

			if ((bom[0] == 0xfe) && (bom[1] == 0xff))
				return System.Text.Encoding.BigEndianUnicode; //UTF-16BE;

			if ((bom[0] == 0) && (bom[1] == 0) && (bom[2] == 0xfe) && (bom[3] == 0xff))
				return System.Text.Encoding.UTF32;

			// failback
			return System.Text.Encoding.UTF8;
		}

		private void ForceTailTimerElapsedHandler(System.Object sender, System.Timers.ElapsedEventArgs e)
		{
			TailFileChanges();
		}

		private void FileChangedHandler(System.Object sender, FileSystemEventArgs e)
		{
			//restart if the tail timer ticks and the handler takes long

			if (ForceTailTimer != null) {
				// Pauses the periodic poll while the change is read so the timer does not queue
				// another read behind the lock.
				ForceTailTimer.Stop();
			}

			TailFileChanges();

			if (ForceTailTimer != null) {
				ForceTailTimer.Start();
			}
		}

		private void FileDeletedHandler(System.Object sender, FileSystemEventArgs e)
		{
			// raise the event
			FileMonitoringEvent?.Invoke(this, new FileMonitoringEventArgs(FileSearchMask_DPNE,"The file was deleted."));

			// Deletion and renaming end monitoring; a new file with the same name is not picked up
			// again.
			StopMonitoring();
		}

		private void FileRenamedHandler(System.Object sender,RenamedEventArgs e)
		{
			// raise the event
			FileMonitoringEvent?.Invoke(this, new FileMonitoringEventArgs(FileSearchMask_DPNE,"The file was renamed."));

			StopMonitoring();
		}

		private void FileErrorHandler(System.Object sender, System.IO.ErrorEventArgs e)
		{
			System.Exception ex = e.GetException();
			// handling InternalBufferOverflowException is not necessary
			if (ex != null && ex.GetType() == typeof(System.IO.InternalBufferOverflowException)) {

				log.Warn("Skipping InternalBufferOverflowException ({0}) because this is irrelevant for the file monitoring functionality.", ex.Message);
				return ;
			} else {
				string message;
				if (ex != null) {
					message = ex.Message;
				} else {
					message = "No exception object available.";
				}
				FileMonitoringEvent?.Invoke(this, new FileMonitoringEventArgs(FileSearchMask_DPNE, "An error occoured: " + message));
				StopMonitoring();
			}
		}


		#region "IDisposable Support"
		// To detect redundant calls
		private bool disposedValue;

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue) {
				if (disposing) {
					StopMonitoring();
				}
			}
			// Set even when disposing is false, so a later Dispose(true) will not call
			// StopMonitoring.
			disposedValue = true;
		}

		public void Dispose()
		{
			// Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion



	}
}
