/*
 * Declares the single web operation: a JSON POST to /ABHA_Verification whose body binds to
 * UploadReq and whose string result goes back as JSON.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ABHA_Verification
{
    [ServiceContract]
    public interface IService1
    {
       
        [OperationContract]
        [WebInvoke(
           UriTemplate = "/ABHA_Verification",
           RequestFormat = WebMessageFormat.Json,
           ResponseFormat = WebMessageFormat.Json,
           Method = "POST")]
        string ABHA_VerficationReq(UploadReq Req1);

    }


}
