// Stand-in for SQL Server and its client System.Data.SqlClient: the server can't be had here, so the
// real client would have nothing to talk to. Only the members DeltaServer calls; the SQL work is
// handed on to SQLite through Microsoft.Data.Sqlite. The catalog named by Initial Catalog is the file
// <catalog>.db in the working folder, attached again as the schemas dbo and cdc.
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        private readonly string catalog;

        public SqlConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            catalog = (string)builder["Initial Catalog"];
            // A pooled connection keeps its attachments, so pooling is off.
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = catalog + ".db", Pooling = false }.ToString());
        }

        internal SqliteConnection Inner { get; }

        public void Open()
        {
            bool isNew = !File.Exists(Inner.DataSource);
            Inner.Open();
            if (isNew)
            {
                new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, catalog + ".sql")), Inner).ExecuteNonQuery();
            }
            SqliteCommand attach = new SqliteCommand("ATTACH DATABASE @file AS dbo; ATTACH DATABASE @file AS cdc;", Inner);
            attach.Parameters.AddWithValue("@file", Inner.DataSource);
            attach.ExecuteNonQuery();
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public class SqlCommand
    {
        public SqlCommand(string cmdText, SqlConnection connection)
        {
            Inner = new SqliteCommand(cmdText, connection.Inner);
        }

        internal SqliteCommand Inner { get; }

        public SqliteParameterCollection Parameters => Inner.Parameters;

        public SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(Inner.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return Inner.ExecuteNonQuery();
        }
    }

    public class SqlDataReader
    {
        private readonly SqliteDataReader reader;

        internal SqlDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public int FieldCount => reader.FieldCount;

        public bool Read()
        {
            return reader.Read();
        }

        public object GetValue(int i)
        {
            return reader.GetValue(i);
        }
    }

    public class SqlDataAdapter : Component
    {
        private readonly SqlCommand command;

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            command = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteDataReader reader = command.Inner.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // SQL Server's int is an Int32; SQLite alone would hand back an Int64.
                    dataTable.Columns.Add(reader.GetName(i), reader.GetDataTypeName(i) == "INT" ? typeof(int) : typeof(object));
                }
                int rows = 0;
                for (; reader.Read(); rows++)
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    dataTable.Rows.Add(values);
                }
                return rows;
            }
        }
    }
}
