using System;
using System.Data.Common;
using System.Data.OleDb;

namespace Welvidex.Bim.Tools.Managed
{
    /// <summary>
    /// Reads the translation database (an Access .mdb file) through OLE DB. ExecuteReader reports a
    /// database that can't be opened or queried as false.
    /// </summary>
    public class DatabaseReaderCs : IDisposable
    {
        private readonly string connectionString;
        private string query;
        private OleDbConnection connection;
        private OleDbDataReader reader;

        public DatabaseReaderCs(string databasePath, string query, bool readOnly)
        {
            connectionString = $"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={databasePath}" + (readOnly ? ";Mode=Read" : string.Empty);
            this.query = query;
        }

        public void SetQuery(string query)
        {
            this.query = query;
        }

        public bool ExecuteReader()
        {
            Close();
            try
            {
                connection = new OleDbConnection(connectionString);
                connection.Open();
                using var command = new OleDbCommand(query, connection);
                reader = command.ExecuteReader();
                return true;
            }
            catch (Exception ex) when (ex is DbException || ex is InvalidOperationException || ex is PlatformNotSupportedException)
            {
                Close();
                return false;
            }
        }

        public bool Read()
        {
            return reader != null && reader.Read();
        }

        public void GetString(int columnIndex, ref string value)
        {
            value = reader.IsDBNull(columnIndex) ? null : reader.GetString(columnIndex);
        }

        public short GetInt16(int columnIndex)
        {
            return reader.GetInt16(columnIndex);
        }

        public void Dispose()
        {
            Close();
        }

        private void Close()
        {
            reader?.Dispose();
            reader = null;
            connection?.Dispose();
            connection = null;
        }
    }
}
