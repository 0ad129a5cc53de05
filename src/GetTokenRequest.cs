using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace ABHA_Verification
{
    class GetTokenRequest
    {
     
        /// <summary>
        /// Returns true only after a response body is read; on any exception, including non-success
        /// HTTP statuses thrown by GetResponse, responseXML holds only the exception message and
        /// false is returned. An authHeader, when given, is sent as "Authorization: Bearer authHeader".
        /// </summary>
        public Boolean callApi1(string url, string requestXML,ref string responseXML, string authHeader = null)
        {
   
            try
            {
                HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);
                webrequest.Method = "POST";



                // UTC with milliseconds, e.g. 2024-01-05T09:30:00.123Z, and a fresh GUID per call,
                // sent with the sandbox CM id.
                string TIMESTAMP = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                string REQUESTID= Guid.NewGuid().ToString();
                webrequest.Headers.Add("TIMESTAMP", TIMESTAMP);
                webrequest.Headers.Add("REQUEST-ID", REQUESTID);
                webrequest.Headers.Add("X-CM-ID", "sbx");
                if (authHeader != null) webrequest.Headers.Add("Authorization", "Bearer " + authHeader);

                webrequest.ProtocolVersion = HttpVersion.Version11;
                webrequest.ContentType = "application/json";


                // Length is counted in UTF-8 bytes, not characters, to match the bytes written
                // below; a mismatch makes the write fail.
                webrequest.ContentLength = System.Text.Encoding.UTF8.GetByteCount(requestXML);
                // 180000 ms is three minutes for both the connection and the response.
                webrequest.Timeout = 180000;
                //Assign Proxy
                webrequest.Proxy = new WebProxy(ConfigurationManager.AppSettings["proxy"]);

                //Write our post data in the request just like the website form
                using (Stream requestStream = webrequest.GetRequestStream())
                {
                    if (requestStream == null) return false;
                    byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(requestXML);
                    //Write the bytes out
                    requestStream.Write(requestBytes, 0, requestBytes.Length);
                    requestStream.Close();
                }
                // Get the response
                HttpWebResponse webresponse = (HttpWebResponse)webrequest.GetResponse();
                int StatusCodes = (int)webresponse.StatusCode;
                StreamReader sr = new StreamReader(webresponse.GetResponseStream(), Encoding.UTF8);
                string serviceResponse = sr.ReadToEnd();
                webresponse.Close();
               
                // The caller strips the status prefix by text, e.g. "202_{...}" becomes "{...}",
                // so this status_body format must stay in step with it.
                responseXML = StatusCodes.ToString() + "_" + serviceResponse;
               
                
                return true;

            }

            catch (Exception ex)
            {
                responseXML = ex.Message;
                return false;

            }

        }
    }

}
