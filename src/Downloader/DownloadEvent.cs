/*
 * Callback signature for download progress, passing the sender and DownloadEventArgs.
 */
namespace Downloader
{
    public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);
 
}
