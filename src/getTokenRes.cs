/*
 * Receives the token endpoint's JSON reply; Service1 reads only accessToken, and all five fields
 * are strings.
 */
using System.Web;

namespace ABHA_Verification
{
        public class getTokenRes
        {
            public string accessToken { get; set; }
            public string expiresIn { get; set; }
            public string refreshExpiresIn { get; set; }
            public string refreshToken { get; set; }
            public string tokenType { get; set; }
        }
    
}
