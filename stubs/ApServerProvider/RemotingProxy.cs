// Stand-in for the MES application server's remoting proxy: it runs the SQL itself on MariaDB.
using System;
using System.Collections;
using System.Data;
using MySqlConnector;

namespace ApServerProvider
{
    public class RemotingProxy
    {
        public enum RecordStatus { All, Enabled, Disabled }

        private readonly string _connectionString;

        public RemotingProxy(string connectionString)
        {
            _connectionString = connectionString;
        }

        public string GetStatusString(RecordStatus status)
        {
            return status == RecordStatus.Enabled ? "enabled='Y' "
                : status == RecordStatus.Disabled ? "enabled='N' "
                : "enabled in ('Y','N') ";
        }

        public DataTable GetDataTable(string sql)
        {
            return Run(sql, new Hashtable(), cmd =>
            {
                DataTable dt = new DataTable();
                new MySqlDataAdapter(cmd).Fill(dt);
                return dt;
            });
        }

        public object GetScalar(string sql, Hashtable parameters)
        {
            return Run(sql, parameters, cmd => cmd.ExecuteScalar());
        }

        public int ExecuteNonQuery(string sql, Hashtable parameters)
        {
            return Run(sql, parameters, cmd => cmd.ExecuteNonQuery());
        }

        private T Run<T>(string sql, Hashtable parameters, Func<MySqlCommand, T> run)
        {
            using (MySqlConnection conn = new MySqlConnection(_connectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                foreach (DictionaryEntry parameter in parameters)
                {
                    cmd.Parameters.AddWithValue((string)parameter.Key, parameter.Value);
                }
                conn.Open();
                return run(cmd);
            }
        }
    }
}
