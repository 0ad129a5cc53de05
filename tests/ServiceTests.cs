/*
 * Integration tests post a verification request to the running service over HTTP, decode its
 * reply, then check the MySQL ServiceLog table for the rows that call wrote. verify builds the
 * JSON body and unwraps the string reply, while assertLogged reads the newest two matching rows.
 * Each test calls verify first and passes its reply to assertLogged.
 */
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;
using MySqlConnector;
using Xunit;

namespace ABHA_Verification.Tests
{
    /// <summary>
    /// Runs against the service that ./start serves, with the gateway stand-in's records.
    /// </summary>
    public class ServiceTests
    {
        const string ServiceUri = "http://127.0.0.1:8080/Service1.svc/ABHA_Verification";
        const string GatewayUri = "http://127.0.0.1:8081/global/api/v3/identity/authentication";

        // The reply is the gateway's body, serialized again as a JSON string.
        static string verify(string abhaNumber, string name)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // Values are concatenated into the JSON without escaping, so abhaNumber and name
                // must hold no quote or backslash.
                string reply = client.UploadString(ServiceUri, "{\"scope\":\"abha-number\",\"parameters\":{\"abhaNumber\":\""
                    + abhaNumber + "\",\"name\":\"" + name + "\",\"gender\":\"M\",\"yearOfBirth\":1985}}");
                return new JavaScriptSerializer().Deserialize<string>(reply);
            }
        }

        // The call's two log rows, the last two with its number: one under the service's URI, one under the gateway's, each with the reply.
        static void assertLogged(string abhaNumber, string reply)
        {
            using (MySqlConnection con = new MySqlConnection("Server=127.0.0.1;Database=ABHA_Verification;User ID=abha;Password=abha"))
            {
                con.Open();
                MySqlCommand cmd = new MySqlCommand("SELECT RequestUri, RequestMessage, ResMessage FROM ServiceLog WHERE RequestMessage LIKE @number ORDER BY Id DESC LIMIT 2", con);
                // The pattern matches the number anywhere in RequestMessage; hyphens are literal
                // in LIKE, and only % acts as a wildcard here.
                cmd.Parameters.AddWithValue("@number", "%\"abhaNumber\":\"" + abhaNumber + "\"%");
                MySqlDataReader rows = cmd.ExecuteReader();
                // Rows come newest first, so the gateway row must be newer than the service row
                // for these checks to pass.
                foreach (string uri in new[] { GatewayUri, ServiceUri })
                {
                    Assert.True(rows.Read());
                    Assert.Equal(uri, rows.GetString(0));
                    Assert.Contains("\"abhaNumber\":\"" + abhaNumber + "\"", rows.GetString(1));
                    Assert.Equal(reply, rows.GetString(2));
                }
            }
        }

        [Fact]
        public void VerifiesAHeldRecordAndLogsTheReply()
        {
            string reply = verify("91-1234-5678-9012", "Ravi Kumar");
            Dictionary<string, object> res = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(reply);
            // JavaScriptSerializer turns the JSON true into a boxed bool, which is why it equals
            // true here.
            Assert.Equal(true, res["authenticated"]);
            Assert.Equal("ravi.kumar@sbx", res["abhaAddress"]);
            assertLogged("91-1234-5678-9012", reply);
        }

        [Fact]
        public void ReturnsAndLogsTheFailureForAnUnknownNumber()
        {
            string reply = verify("91-0000-0000-0000", "Nobody");
            // An unknown number yields the WebException message instead of gateway JSON, and both
            // log rows must hold that same text.
            Assert.Equal("The remote server returned an error: (404) Not Found.", reply);
            assertLogged("91-0000-0000-0000", reply);
        }
    }
}
