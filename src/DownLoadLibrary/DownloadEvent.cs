namespace DownLoadLibrary
{
    /// <summary>
    /// The state of one FileDownloader transfer, handed to its onProgress and onComplete
    /// handlers. FileDownloader reuses one object, so a handler copies what it keeps.
    /// </summary>
    public class DownloadEvent
    {
        public string fileURL;
        public string savePath;
        public DownloadStatus status;
        /// <summary>Null unless the transfer failed or was cancelled.</summary>
        public string error;
        /// <summary>Percent done, 0..100.</summary>
        public int progress;
        public long downloadedBytes;
        /// <summary>Size announced by the server; -1 or 0 when unknown.</summary>
        public long totalBytes;
    }
}
