namespace DownLoadLibrary
{
    /// <summary>What a FileDownloader event reports.</summary>
    public enum DownloadStatus
    {
        PROGRESS,
        COMPLETED,
        FAILED,
        CANCELLED
    }
}
