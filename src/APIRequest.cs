using System;

namespace ABHA_Verification
{
    class APIRequest : GetTokenRequest
    {
        /// <summary>
        /// The same POST as callApi1, sent with the header "Authorization: Bearer authHeader".
        /// </summary>
        public Boolean callApi(string url, string requestXML, ref string responseXML, string authHeader)
        {
            return callApi1(url, requestXML, ref responseXML, authHeader);
        }
    }

}
