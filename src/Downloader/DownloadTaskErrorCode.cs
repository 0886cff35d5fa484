/*
 * Download task result codes; Success is 0, so it is the default.
 */
namespace Downloader
{
    public enum DownloadTaskErrorCode
    {
        Success,
        NetworkError,
        IOError,
        Md5Dismatch
    }
}
