/*
 * Holds the request body that the service binds from JSON and re-serializes for the outgoing call:
 * a scope string and a parameters object of identity fields.
 */
using System.Web;

namespace ABHA_Verification
{
    public class parameters
    { 
        public string abhaNumber { get; set; }
        public string abhaAddress { get; set; }
        public string name { get; set; }
        public string gender { get; set; }
        public int yearOfBirth { get; set; }
        
    }
    public class UploadReq
    {
        public string scope { get; set; }
        public parameters parameters { get; set; }

    }
}
