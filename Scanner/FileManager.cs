/*
 * Downloads a URL with an HTTP GET and writes the response body to a local file. It returns
 * whether the whole transfer succeeded and removes the destination file on failure.
 */
using System;
using System.Net;
using System.IO;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public class FileManager
    {
        #region "File Download"

        /// <summary>
        /// The request times out after 100000 ms (100 s), and the body is copied in 10240-byte
        /// chunks until Read returns 0. Any exception makes the result false, and the streams are
        /// closed in finally. On false, the destination is deleted if it exists, even a file that
        /// was there before the call. That delete sits outside the try, so its own exception
        /// propagates.
        /// </summary>
        public static bool DownloadFile(string url, string destination)
        {
            bool success = false;
            HttpWebRequest httpWebRequest = null;
            WebResponse webResponse = null;
            Stream webStream = null;
            FileStream localStream = null;

            try
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = "GET";
                httpWebRequest.Timeout = 100000;
                webResponse = httpWebRequest.GetResponse();

                webStream = webResponse.GetResponseStream();

                localStream = File.Open(destination, FileMode.Create, FileAccess.Write, FileShare.None);
                int bufferSize = 10240;
                byte[] buffer = new byte[bufferSize];
                int bytesRead = 0;
                int position = 0;
                while ((bytesRead = webStream.Read(buffer, 0, bufferSize)) > 0)
                {
                    position = position + bytesRead;
                    localStream.Write(buffer, 0, bytesRead);
                }
                success = true;
            }
            catch (System.Exception)
            {
                success = false;
            }
            finally
            {
                if (webStream != null) webStream.Close();
                if (webResponse != null) webResponse.Close();
                if (localStream != null) localStream.Close();
            }

            if (!success)
            {
                if(File.Exists(destination)) File.Delete(destination);
            }

            return success;
        }

        #endregion
    }
}
