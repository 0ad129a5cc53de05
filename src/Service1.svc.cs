/*
 * Handles a verification call in three steps. First it posts client credentials to the configured
 * getTokenUrl through GetTokenRequest.callApi1, strips the status prefix and reads accessToken
 * from the JSON reply. Then it serializes the incoming UploadReq and passes it, with that token,
 * to APIRequest.callApi for the configured url. Finally it logs the request and reply twice
 * through DAL, once under the incoming URI and once under the outgoing url, and returns the reply
 * text.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Script.Serialization;

namespace ABHA_Verification
{
    public class Service1 : IService1
    {
        public string ABHA_VerficationReq(UploadReq Req1)
        { 
            string response = string.Empty;
            string getTokenRequestJson = string.Empty;
            string Request = string.Empty;
            string Response = string.Empty;
            Hashtable hs = new Hashtable();
            DAL dL = new DAL();
            string getTokenUrl = ConfigurationManager.AppSettings["getTokenUrl"];
            string url = ConfigurationManager.AppSettings["url"];
            APIRequest apiRequest = new APIRequest();
            GetTokenRequest tokenRequest = new GetTokenRequest();
            string authHeader = string.Empty;
            try
            {

                getTokenReq getTokenRequest = new getTokenReq();
                getTokenRequest.clientId = "YOUR_CLIENT_ID";
                getTokenRequest.clientSecret = "YOUR_CLIENT_SECRET";
                getTokenRequest.grantType = "client_credentials";
                getTokenRequestJson = new JavaScriptSerializer().Serialize(getTokenRequest);

                // A failed call throws its own message.
                if (!tokenRequest.callApi1(getTokenUrl, getTokenRequestJson, ref response)) throw new Exception(response);
                // Only the status prefix, e.g. "202_", is removed, up to its first "_".
                response = response.Substring(response.IndexOf('_') + 1);
                getTokenRes tokenResJson = new JavaScriptSerializer().Deserialize<ABHA_Verification.getTokenRes>(response);
                authHeader = tokenResJson.accessToken;
                 Request = new JavaScriptSerializer().Serialize(Req1);
                apiRequest.callApi(url, Request, ref Response, authHeader);
                // Only a leading "200_" is stripped, so any other status keeps its prefix in the
                // returned and logged text.
                if (Response.StartsWith("200_")) Response = Response.Substring(4);
                #region INSERT tokenise LOG DETAILS
                // The same table is reused for every stored procedure call, so it must be cleared
                // before each new parameter set, since Hashtable.Add throws on a duplicate key
                // such as @RequestUri.
                hs.Clear();
                hs.Add("@RequestUri", WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.ToString());
                hs.Add("@RequestMessage", Request);
                // The int each insert returns is kept and passed back as @Id to SP_UpdateLogs
                // below, together with the response text.
                int srNo = dL.execute_sprc_with_return("sp_TPA_InsertServiceLog", hs);
                hs.Clear();
                hs.Add("@RequestUri", url.ToString());
                hs.Add("@RequestMessage", Request);
                int srNo1 = dL.execute_sprc_with_return("sp_TPA_InsertServiceLog", hs);
                hs.Clear();
                hs.Add("@Id", srNo);
                hs.Add("@ResMessage", Response.ToString());
                dL.execute_sprc("SP_UpdateLogs", hs);
                hs.Clear();
                hs.Add("@Id", srNo1);
                hs.Add("@ResMessage", Response.ToString());
                dL.execute_sprc("SP_UpdateLogs", hs);
                #endregion
            }
            catch (Exception ex)
            {
                // throw; rethrows the original exception with its stack trace, so a token, call or
                // logging failure reaches the WCF caller and no later step runs.
                throw;
            }
            return Response;
        }


    }
}
