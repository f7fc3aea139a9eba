/*
 * Runs SQL text against SQLite for every data class. The static connection string is shared
 * process-wide and must be set before any call; each call opens its own connection, binds the
 * parameters, runs one delegate and disposes command and connection. The public methods differ
 * only in that delegate.
 */
using System;
using System.Data;
using Microsoft.Data.Sqlite;

namespace HighriseHRDataAccessLayer
{
    public static class SqlHelper
    {
        public static string strConnectionString;

        public static DataSet ExecuteDataset(string CommandText, params SqliteParameter[] Parameters)
        {
            return Execute(CommandText, Parameters, Fill);
        }

        public static DataTable ExecuteDataTable(string CommandText, params SqliteParameter[] Parameters)
        {
            // Only Tables[0], the first result set the reader reports, reaches the caller.
            return ExecuteDataset(CommandText, Parameters).Tables[0];
        }

        public static int ExecuteNonQuery(string CommandText, params SqliteParameter[] Parameters)
        {
            return Execute(CommandText, Parameters, cmd => cmd.ExecuteNonQuery());
        }

        public static object ExecuteScalar(string CommandText, params SqliteParameter[] Parameters)
        {
            return Execute(CommandText, Parameters, cmd => cmd.ExecuteScalar());
        }

        private static T Execute<T>(string CommandText, SqliteParameter[] Parameters, Func<SqliteCommand, T> Run)
        {
            using (SqliteConnection con = new SqliteConnection(strConnectionString))
            using (SqliteCommand cmd = new SqliteCommand(CommandText, con))
            {
                con.Open();
                foreach (SqliteParameter param in Parameters)
                {
                    // A null Value is replaced with DBNull.Value so it binds as SQL NULL; the
                    // caller's parameter objects are changed in place.
                    param.Value = param.Value ?? DBNull.Value;
                    cmd.Parameters.Add(param);
                }
                return Run(cmd);
            }
        }

        // One table per result set, columns typed object: SQLite may hold other types in one column.
        private static DataSet Fill(SqliteCommand cmd)
        {
            DataSet ds = new DataSet();
            using (SqliteDataReader dr = cmd.ExecuteReader())
            {
                // The do-while adds a table before asking for more, so even a command with no rows
                // adds one table; each SQL NULL arrives as DBNull from GetValues.
                do
                {
                    DataTable dt = new DataTable();
                    for (int i = 0; i < dr.FieldCount; i++)
                    {
                        dt.Columns.Add(dr.GetName(i), typeof(object));
                    }
                    while (dr.Read())
                    {
                        object[] values = new object[dr.FieldCount];
                        dr.GetValues(values);
                        dt.Rows.Add(values);
                    }
                    ds.Tables.Add(dt);
                }
                while (dr.NextResult());
            }
            return ds;
        }
    }
}
