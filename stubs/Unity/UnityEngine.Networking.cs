// Stand-in for Unity's web requests (UnityEngine.Networking): only the members that the scripts call. The request is real
// and made when it is sent; the environment variable WEB_REQUEST_HOST (such as http://127.0.0.1:8080), when set,
// replaces the scheme and host of the requested URL, so that a run reaches a server on this machine.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public Result result;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();
        private string url;

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            string host = Environment.GetEnvironmentVariable("WEB_REQUEST_HOST");
            Uri uri = string.IsNullOrEmpty(host) ? new Uri(url) : new Uri(new Uri(host), new Uri(url).PathAndQuery);
            try
            {
                using HttpClient client = new HttpClient();
                HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
                downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                error = response.IsSuccessStatusCode ? null : $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (HttpRequestException e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }
    }

    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequestAsyncOperation
    {
    }
}
