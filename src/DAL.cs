/*
 * Runs stored procedures against the database named by the "ServiceLog" connection string, opening
 * a new connection for each call that the using block closes when the call returns. Both public
 * methods build their command through command(), which binds the Hashtable's entries as
 * parameters.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace ABHA_Verification
{
    /// <summary>
    /// Runs the log database's stored procedures; each Hashtable entry is a parameter under its
    /// own name, e.g. "@RequestUri".
    /// </summary>
    public class DAL
    {
        private MySqlCommand command(MySqlConnection con, string procedure, Hashtable parameters)
        {
            MySqlCommand cmd = new MySqlCommand(procedure, con);
            cmd.CommandType = CommandType.StoredProcedure;
            // Each key becomes a parameter name, so it must match the procedure's own parameter
            // name.
            foreach (DictionaryEntry parameter in parameters)
                cmd.Parameters.AddWithValue(parameter.Key.ToString(), parameter.Value);
            return cmd;
        }

        private MySqlConnection open()
        {
            // A missing "ServiceLog" entry makes the indexer return null, so this line throws.
            MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["ServiceLog"].ConnectionString);
            con.Open();
            return con;
        }

        /// <summary>
        /// Returns the id that the procedure selects.
        /// </summary>
        public int execute_sprc_with_return(string procedure, Hashtable parameters)
        {
            using (MySqlConnection con = open())
            {
                // When the procedure selects no rows, ExecuteScalar returns null, which
                // Convert.ToInt32 turns into 0.
                return Convert.ToInt32(command(con, procedure, parameters).ExecuteScalar());
            }
        }

        public void execute_sprc(string procedure, Hashtable parameters)
        {
            using (MySqlConnection con = open())
            {
                command(con, procedure, parameters).ExecuteNonQuery();
            }
        }
    }
}
