/*
 * Wraps one SqlConnection. Open must come before ExecuteReader, and the caller should dispose the
 * returned reader before calling Close.
 */
using System.Data.SqlClient;

namespace COMLIBRARY
{
    /// <summary>
    /// SQL Server への接続
    /// </summary>
    public class DataConnection
    {
        private readonly SqlConnection _Connection;

        public DataConnection(string connectionString)
        {
            _Connection = new SqlConnection(connectionString);
        }

        public void Open()
        {
            _Connection.Open();
        }

        /// <summary>
        /// SQL を実行し、結果を読む SqlDataReader を返す
        /// </summary>
        public SqlDataReader ExecuteReader(string sql, params SqlParameter[] parameters)
        {
            // Disposing the command here does not close the returned reader, which stays readable
            // while the connection is open.
            using (SqlCommand cmd = new SqlCommand(sql, _Connection))
            {
                cmd.Parameters.AddRange(parameters);
                // With the default behavior, closing the reader leaves the connection open, so
                // Close is still needed.
                return cmd.ExecuteReader();
            }
        }

        public void Close()
        {
            _Connection.Close();
        }
    }
}
