/*
 * Shapes for a success reply (authenticated flag, transactionId, abhaAddress, nested requestId)
 * and a failure reply (code, message); Service1 returns reply text without deserializing into
 * either.
 */
using System;
using System.Web;

namespace ABHA_Verification
{
    public class response
    {
        public string requestId { get; set; }
     
    }
    public class uploadRes
    {
        public Boolean authenticated { get; set; }
        public string transactionId { get; set; }
        public string abhaAddress { get; set; }
        public response response { get; set; }
    }

    public class uploadResFailure
    {
        public string code { get; set; }
        public string message { get; set; }
    }
}
