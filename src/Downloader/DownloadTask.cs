using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Downloader
{
    public class DownloadEventArgs : EventArgs
    {
        public readonly long receivedSize;
        public readonly long totalSize;

        public DownloadEventArgs(long receivedSize, long totalSize)
        {
            this.receivedSize = receivedSize;
            this.totalSize = totalSize;
        }
    }

    // HTTP fetches of the update: run on a worker thread, they block it until done or timed out
    public static class DownloadTask
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        // the whole body; throws HttpRequestException or TaskCanceledException (timeout) when the server fails
        public static byte[] Fetch(string url)
        {
            return s_client.GetByteArrayAsync(url).GetAwaiter().GetResult();
        }

        // the body written to file while its md5 is counted; a file whose md5 (hex) is not md5 is deleted
        public static DownloadTaskErrorCode Download(string url, string file, string md5, DownloadProgressHandler progress)
        {
            try
            {
                using (HttpResponseMessage response = s_client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult())
                {
                    response.EnsureSuccessStatusCode();
                    long total = response.Content.Headers.ContentLength ?? -1;
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    using (IncrementalHash hash = IncrementalHash.CreateHash(HashAlgorithmName.MD5))
                    {
                        using (Stream input = response.Content.ReadAsStream())
                        using (FileStream output = File.Create(file))
                        {
                            byte[] buffer = new byte[81920];
                            long received = 0;
                            int n;
                            while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                output.Write(buffer, 0, n);
                                hash.AppendData(buffer, 0, n);
                                received += n;
                                if (progress != null)
                                {
                                    progress(null, new DownloadEventArgs(received, total));
                                }
                            }
                        }
                        if (!string.Equals(Convert.ToHexString(hash.GetHashAndReset()), md5, StringComparison.OrdinalIgnoreCase))
                        {
                            File.Delete(file);
                            return DownloadTaskErrorCode.Md5Dismatch;
                        }
                    }
                }
                return DownloadTaskErrorCode.Success;
            }
            catch (HttpRequestException)
            {
                return DownloadTaskErrorCode.NetworkError;
            }
            catch (TaskCanceledException)
            {
                return DownloadTaskErrorCode.NetworkError;
            }
            catch (HttpIOException)
            {
                return DownloadTaskErrorCode.NetworkError;
            }
            catch (IOException)
            {
                return DownloadTaskErrorCode.IOError;
            }
            catch (UnauthorizedAccessException)
            {
                return DownloadTaskErrorCode.IOError;
            }
        }
    }
}
