using System.Web;

namespace ABHA_Verification
{
        /// <summary>
        /// The gateway's session request; property names must match its JSON fields.
        /// </summary>
        public class getTokenReq
        {
            public string clientId { get; set; }
            public string clientSecret { get; set; }
            public string grantType { get; set; }
        }
    
}
