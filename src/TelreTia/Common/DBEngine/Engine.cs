using System;
using System.Data.SqlClient;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;

namespace TelreTia.Common.DBEngine
{
    /// <summary>The database engine: the connection in use and plain SQL execution.</summary>
    public static class Engine
    {
        private static readonly EngineInfo s_EngineInformation = new EngineInfo();
        private static readonly Encryptor s_Encryptor = new Encryptor();

        public static EngineInfo EngineInformation
        {
            get { return s_EngineInformation; }
        }

        /// <summary>The encryptor of stored secrets.</summary>
        public static Encryptor Encryptor
        {
            get { return s_Encryptor; }
        }

        /// <summary>
        /// True when the database is a replication subscriber: it then holds the subscription
        /// table MSreplication_subscriptions.
        /// </summary>
        public static bool IsReplicationSubscriber
        {
            get { return ExtecuteSQLReturnResult("SELECT COUNT(*) FROM sysobjects WHERE name = 'MSreplication_subscriptions'") != "0"; }
        }

        /// <summary>Runs the SQL and returns the first column of the first row as text (empty when none).</summary>
        public static string ExtecuteSQLReturnResult(string sql)
        {
            using (SqlConnection connection = DBAccess.OpenConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                object result = command.ExecuteScalar();
                return result == null || result == DBNull.Value ? string.Empty : Convert.ToString(result);
            }
        }
    }

    /// <summary>Which connection and web service the engine uses.</summary>
    public class EngineInfo
    {
        public string ConnectionName { get; set; }

        public string WebServiceAddress { get; set; }
    }
}
