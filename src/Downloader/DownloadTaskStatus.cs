/*
 * Download task states; Paused is 0, so it is the default.
 */
namespace Downloader
{
    public enum DownloadTaskStatus
    {
        Paused,
        Waiting,
        Downloading,
        Finished,
        Failed
    }
}
