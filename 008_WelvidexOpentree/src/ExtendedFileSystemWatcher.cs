using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Extended File System Event Monitoring. This class overcomes the double call on file creation issue.
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    /// <remarks>
    /// Windows sends multiple events as files are created and updated.
    /// Allow the consumer of the event to specify the tolerance for receiving
    /// multiple events on the same file within a period.
    /// </remarks>
    public class ExtendedFileSystemWatcher : IDisposable
    {
        #region fields

        private FileSystemWatcher _watcher;
        private FileSystemEventHandler _fileCreated;
        private FileSystemEventHandler _fileDeleted;
        private FileSystemEventHandler _fileChanged;
        private RenamedEventHandler _fileRenamed;
        /// <summary>
        /// Entries are keyed by lowercased file name only, not by full path. This is sufficient
        /// only because subdirectories are not watched.
        /// </summary>
        private IDictionary<string, FileSystemEventLog> _fileSystemEventLogCache;

        private enum FileSystemEvents
        {
            Created,
            Changed,
            Deleted,
            Renamed
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the path of the folder to watch
        /// </summary>
        /// <value>The folder path.</value>
        public string FolderPath { get; private set; }

        /// <summary>
        /// Gets the filter applied to the folder.
        /// </summary>
        /// <value>The filter.</value>
        public string Filter { get; private set; }

        public bool IsWatching
        {
            get
            {
                if (_watcher == null)
                {
                    return false;
                }

                return _watcher.EnableRaisingEvents;
            }
        }

        /// <summary>
        /// Performed when a new file is created in the watched folder.
        /// The Opentree <see cref="FileSystemEventHandler"/> is used here to filter out double events.
        /// </summary>
        /// <value>The file created.</value>
        public FileSystemEventHandler FileCreated { get; set; }

        /// <summary>
        /// Performed when a file is changed in the watched folder.
        /// The Opentree <see cref="FileSystemEventHandler"/> is used here to filter out double events.
        /// </summary>
        /// <value>The file changed.</value>
        public FileSystemEventHandler FileChanged { get; set; }

        /// <summary>
        /// Performed when a file is deleted from the watched folder.
        /// The Opentree <see cref="FileSystemEventHandler"/> is used here to filter out double events.
        /// </summary>
        /// <value>The file deleted.</value>
        public FileSystemEventHandler FileDeleted { get; set; }

        /// <summary>
        /// Performed when a file is renamed in the watched folder.
        /// The Opentree <see cref="FileSystemEventHandler"/> is used here to filter out double events.
        /// </summary>
        /// <value>The file renamed.</value>
        public RenamedEventHandler FileRenamed { get; set; }

        private class FileSystemEventLog
        {
            public DateTime CreatedTimeUtc { get; set; }

            public DateTime ChangedTimeUtc { get; set; }

            public DateTime DeletedTimeUtc { get; set; }

            public DateTime RenamedTimeUtc { get; set; }

            public FileSystemEventLog()
            {
                // A day is added to MinValue so that subtracting from now cannot underflow. An
                // event type never seen before therefore always counts as unique.
                CreatedTimeUtc = DateTime.MinValue.AddDays(1);
                ChangedTimeUtc = DateTime.MinValue.AddDays(1);
                DeletedTimeUtc = DateTime.MinValue.AddDays(1);
                RenamedTimeUtc = DateTime.MinValue.AddDays(1);
            }
        }

        /// <summary>
        /// Events of the same kind for the same name within 5 seconds are dropped. Entries
        /// untouched for a day are purged.
        /// </summary>
        private TimeSpan _fileSystemEventTolerance = TimeSpan.FromSeconds(5);
        private TimeSpan _fileSystemEventLifetime = TimeSpan.FromDays(1);

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedFileSystemWatcher"/> class.
        /// </summary>
        public ExtendedFileSystemWatcher()
        {
            _fileCreated = new FileSystemEventHandler(FileCreatedEventFilter);
            _fileDeleted = new FileSystemEventHandler(FileDeletedEventFilter);
            _fileChanged = new FileSystemEventHandler(FileChangedEventFilter);
            _fileRenamed = new RenamedEventHandler(FileRenamedEventFilter);
            _fileSystemEventLogCache = new Dictionary<string, FileSystemEventLog>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedFileSystemWatcher"/> class.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="filter">The filter.</param>
        public ExtendedFileSystemWatcher(string folderPath, string filter) : this()
        {
            this.FolderPath = folderPath;
            this.Filter = filter;
        }

        /// <summary>
        /// Start monitoring the provided path using the provided filter
        /// </summary>
        /// <param name="path"></param>
        /// <param name="filter"></param>
        public void Start(string path, string filter)
        {
            FolderPath = path;
            Filter = filter;
            Start();
        }

        /// <summary>
        /// Start monitoring the provided path using no filter
        /// </summary>
        /// <param name="path"></param>
        public void Start(string path)
        {
            FolderPath = path;
            Start();
        }

        /// <summary>
        /// Start monitoring the provided path using filter if provided.
        /// </summary>
        public void Start()
        {
            // A missing folder is created, so Start never fails just because the folder does not
            // exist. A null FolderPath throws.
            if (!Directory.Exists(FolderPath))
            {
                Directory.CreateDirectory(FolderPath);
            }

            // A watcher that is already running is left alone. A second Start call with a new path
            // does not retarget it until Stop is called.
            if (_watcher == null || !_watcher.EnableRaisingEvents)
            {
                Directory.CreateDirectory(FolderPath);

                // A null Filter would throw in FileSystemWatcher, so when no filter was set all
                // files are watched.
                _watcher = new FileSystemWatcher(FolderPath, Filter ?? "*.*");
                _watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
                _watcher.IncludeSubdirectories = false;
                _watcher.Created += _fileCreated;
                _watcher.Deleted += _fileDeleted;
                _watcher.Changed += _fileChanged;
                _watcher.Renamed += _fileRenamed;

                _watcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Stop monitoring the watched directory.
        /// </summary>
        public void Stop()
        {
            if (_watcher != null)
            {
                // Raising is disabled before the handlers are detached, so no event arrives on a
                // half-torn-down watcher.
                _watcher.EnableRaisingEvents = false;
                _watcher.Created -= _fileCreated;
                _watcher.Deleted -= _fileDeleted;
                _watcher.Changed -= _fileChanged;
                _watcher.Renamed -= _fileRenamed;

                _watcher.Dispose();
                _watcher = null;
            }
        }

        /// <summary>
        /// Perform a check on the event and see if it is unique within the default tolerance.
        /// </summary>
        private void FileChangedEventFilter(object sender, FileSystemEventArgs e)
        {
            //With a time filter check to ensure no multiple entries are fired
            //within the defined time tolerance.
            if (!EventIsUnique(e.FullPath, FileSystemEvents.Changed))
            {
                // Handlers run on FileSystemWatcher's thread-pool threads, so the cache dictionary is
                // only read and written under a lock on it.
                return;
            }

            //Wait for file to be released
            WaitForFileRelease(e.FullPath).Wait();

            // The file is only reported after it can be opened exclusively or is gone. This call
            // blocks the watcher thread, and if the file never frees up it blocks forever.
            FileChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Perform a check on the event and see if it is unique within the provided tolerance.
        /// </summary>
        private void FileCreatedEventFilter(object sender, FileSystemEventArgs e)
        {
            //With a time filter check to ensure no multiple entries are fired
            //within the defined time tolerance.
            if (!EventIsUnique(e.FullPath, FileSystemEvents.Created))
            {
                return;
            }

            //Wait for file to be released
            WaitForFileRelease(e.FullPath).Wait();

            FileCreated?.Invoke(this, e);
        }

        /// <summary>
        /// Perform a check on the event and see if it is unique within the provided tolerance.
        /// </summary>
        private void FileDeletedEventFilter(object sender, FileSystemEventArgs e)
        {
            //With a time filter check to ensure no multiple entries are fired
            //within the defined time tolerance.
            if (!EventIsUnique(e.FullPath, FileSystemEvents.Deleted))
            {
                return;
            }

            // No wait for release is done here, because a deleted file cannot be opened.
            FileDeleted?.Invoke(this, e);
        }

        /// <summary>
        /// Performed specific logic for a renamed event. This consists of checking if a new entry is required
        /// in the cache with the new file name or if the current entry requires renaming.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The event <see cref="RenamedEventArgs"/> </param>
        private void FileRenamedEventFilter(object sender, RenamedEventArgs e)
        {
            // The cache entry moves with the file before the uniqueness check, so Created and
            // Changed timestamps follow the renamed file.
            RenameFileSystemEventLog(e.OldName, e.Name);

            //With a time filter check to ensure no multiple entries are fired
            //within the defined time tolerance.
            if (!EventIsUnique(e.FullPath, FileSystemEvents.Renamed))
            {
                return;
            }

            WaitForFileRelease(e.FullPath).Wait();
            FileRenamed?.Invoke(this, e);
        }

        private void RenameFileSystemEventLog(string oldName, string newName)
        {
            newName = newName.ToLowerInvariant();

            lock (_fileSystemEventLogCache)
            {
                // If the new name already has an entry, the old entry is left behind and is later
                // removed by the purge.
                if (_fileSystemEventLogCache.Keys.Contains(newName))
                {
                    //If the event has already been added to the cache do nothing.
                    return;
                }

                oldName = oldName.ToLowerInvariant();
                if (_fileSystemEventLogCache.Keys.Contains(oldName))
                {
                    //If the event is found under the old file name, 
                    //Rename it to the new name.
                    var fileSystemEventLog = _fileSystemEventLogCache[oldName];
                    _fileSystemEventLogCache.Remove(oldName);
                    _fileSystemEventLogCache.Add(newName, fileSystemEventLog);
                }
            }
        }

        /// <summary>
        /// Provide a method of determining if the file system event is uniqely occurring within the defined tolerance.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileSystemEvent"></param>
        /// <returns></returns>
        private bool EventIsUnique(string path, FileSystemEvents fileSystemEvent)
        {
            var filename = Path.GetFileName(path).ToLowerInvariant();
            var utcNow = DateTime.UtcNow;
            FileSystemEventLog fileSystemEventLog;

            lock (_fileSystemEventLogCache)
            {
                if (!_fileSystemEventLogCache.Keys.Contains(filename))
                {
                    fileSystemEventLog = new FileSystemEventLog();
                    _fileSystemEventLogCache.Add(filename, fileSystemEventLog);
                }
                else
                {
                    fileSystemEventLog = _fileSystemEventLogCache[filename];
                }

                bool isUnique = false;
                switch (fileSystemEvent)
                {
                    case FileSystemEvents.Created:
                        isUnique = utcNow.Subtract(fileSystemEventLog.CreatedTimeUtc) >= _fileSystemEventTolerance;
                        // The timestamp is refreshed even for suppressed events, so a steady stream of
                        // events spaced under 5 seconds apart is reported only once.
                        fileSystemEventLog.CreatedTimeUtc = utcNow;
                        break;

                    case FileSystemEvents.Changed:
                        // A change within the tolerance after a create or delete is also suppressed,
                        // which hides the change burst that follows file creation.
                        isUnique = utcNow.Subtract(fileSystemEventLog.ChangedTimeUtc) >= _fileSystemEventTolerance
                            && utcNow.Subtract(fileSystemEventLog.CreatedTimeUtc) >= _fileSystemEventTolerance
                            && utcNow.Subtract(fileSystemEventLog.DeletedTimeUtc) >= _fileSystemEventTolerance;
                        fileSystemEventLog.ChangedTimeUtc = utcNow;
                        break;

                    case FileSystemEvents.Deleted:
                        isUnique = utcNow.Subtract(fileSystemEventLog.DeletedTimeUtc) >= _fileSystemEventTolerance;
                        fileSystemEventLog.DeletedTimeUtc = utcNow;
                        break;

                    case FileSystemEvents.Renamed:
                        isUnique = utcNow.Subtract(fileSystemEventLog.RenamedTimeUtc) >= _fileSystemEventTolerance;
                        fileSystemEventLog.RenamedTimeUtc = utcNow;
                        break;
                }

                PurgeFileSystemEventLogCache();
                return isUnique;
            }
        }

        private async Task WaitForFileRelease(string filePath)
        {
            while (true)
            {
                try
                {
                    // An exclusive ReadWrite open succeeds only once no other handle is held. A
                    // missing file is never released, so the wait ends there too.
                    using (new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                        break;
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    break;
                }
                catch (FileNotFoundException)
                {
                    break;
                }
                catch (IOException)
                {
                    await Task.Delay(100);
                }
            }
        }

        private void PurgeFileSystemEventLogCache()
        {
            var utcNow = DateTime.UtcNow;
            // RenamedTimeUtc is not considered, so an entry can be purged within a day of a
            // rename.
            var logsForPurge = _fileSystemEventLogCache.Where(currentLog =>
                    utcNow.Subtract(currentLog.Value.CreatedTimeUtc) >= _fileSystemEventLifetime
                    && utcNow.Subtract(currentLog.Value.ChangedTimeUtc) >= _fileSystemEventLifetime
                    && utcNow.Subtract(currentLog.Value.DeletedTimeUtc) >= _fileSystemEventLifetime).ToList();

            foreach (var logToPurge in logsForPurge)
            {
                _fileSystemEventLogCache.Remove(logToPurge.Key);
            }
        }

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// There is no finalizer. Stop releases the managed watcher only on explicit disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
            }
        }

        #endregion
    }
}
