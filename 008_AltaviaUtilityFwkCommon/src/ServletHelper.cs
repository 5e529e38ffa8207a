/*
 * Sends an HTTP request and returns the response body as text. The shorter overloads fill in
 * defaults and chain to the full one, which builds the request through CreateWebRequest, writes
 * the UTF-8 encoded parameters as the body, then checks the status before reading. The shortest
 * form posts form-encoded data, expects 200 OK and adds no headers.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Altavia.Utility.Fwk.Common
{
    public static class ServletHelper
    {
        private const string REQUEST_METHOD_GET = "GET";
        private const string REQUEST_METHOD_POST = "POST";
        private const string REQUEST_CONTENTTYPE_GET = "text/xml";
        private const string REQUEST_CONTENTTYPE_POST = "application/x-www-form-urlencoded;charset=utf-8";

        public static string SendRequest(string endPoint, string parameters)
        {
            return SendRequest(endPoint, parameters, REQUEST_METHOD_POST,
                               REQUEST_CONTENTTYPE_POST, "", new string[] {});
        }

        public static string SendRequest(string endPoint, string parameters, string method,
                                         string contentType, string accept, string[] header)
        {
            return SendRequest(endPoint, parameters, method, contentType, accept, header, HttpStatusCode.OK);
        }

        public static string SendRequest(string endPoint, string parameters, string method,
                                         string contentType, string accept, string[] header, HttpStatusCode statusresponse)
        {
            string toreturn;

            // Parameters must not be null: GetBytes throws on null before the empty check below.
            var data = Encoding.UTF8.GetBytes(parameters);

            var request = CreateWebRequest(endPoint, method, data.Length, contentType, accept, header);

            // With empty parameters no body stream is opened, while ContentLength has already been
            // set to 0.
            if (!String.IsNullOrEmpty(parameters))
            {
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }

            using (var httpResponse = (HttpWebResponse)request.GetResponse())
            {
                // Any status other than the expected one, even another success code, becomes an
                // ApplicationException; GetResponse itself throws WebException for error statuses
                // before this check.
                if (httpResponse.StatusCode != statusresponse)
                {
                    toreturn = string.Format("POST error. Se recibió {0}", httpResponse.StatusCode);
                    throw new ApplicationException(toreturn);
                }

                using (var responseStream = httpResponse.GetResponseStream())
                {
                    // StreamReader picks the encoding from a byte order mark if present, otherwise
                    // UTF-8.
                    using (var reader = new StreamReader(responseStream))
                        toreturn = reader.ReadToEnd();
                }
            }

            return toreturn;
        }

        private static HttpWebRequest CreateWebRequest(string endPoint, string method, int contentLength,
                                                       string contentType, string accept, string[] header)
        {
            var request = (HttpWebRequest)WebRequest.Create(endPoint);

            request.Method = method;
            request.ContentLength = contentLength;
            request.ContentType = contentType;
            request.Accept = accept;

            foreach (var item in header)
            {
                // Each entry must be in "Name:Value" form, as WebHeaderCollection.Add(string)
                // expects.
                request.Headers.Add(item);
            }

            return request;
        }
    }
}
