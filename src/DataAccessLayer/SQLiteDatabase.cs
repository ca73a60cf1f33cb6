using System;
using System.Data;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace DataAccessLayer
{
    /// <summary>
    /// The program's database: RENVABEX.db in the working folder, made from Schema.sql when missing.
    /// Each call opens its own connection; SQLite's errors reach the caller as they are.
    /// </summary>
    public class SQLiteDatabase
    {
        private const string FileName = "RENVABEX.db";

        private static SqliteConnection Open()
        {
            bool create = !File.Exists(FileName);
            SqliteConnection connection = new SqliteConnection("Data Source=" + FileName + ";Pooling=False");
            connection.Open();
            if (create)
            {
                using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("RENVABEX.DataAccessLayer.Schema.sql")))
                using (SqliteCommand command = new SqliteCommand(reader.ReadToEnd(), connection))
                {
                    command.ExecuteNonQuery();
                }
            }
            return connection;
        }

        public DataTable GetDataTable(string sql)
        {
            DataTable dt = new DataTable();
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    dt.Columns.Add(reader.GetName(i), typeof(object));
                }
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    dt.Rows.Add(values);
                }
            }
            return dt;
        }

        /// <summary>
        /// Binds the values to @p0, @p1 and so on, and returns the number of rows changed.
        /// </summary>
        public int ExecuteNonQuery(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, "" when there is none.
        /// </summary>
        public string ExecuteScalar(string sql)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                return Convert.ToString(command.ExecuteScalar());
            }
        }
    }
}
