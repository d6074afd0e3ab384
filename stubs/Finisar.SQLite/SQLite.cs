// Stand-in for Finisar.SQLite, which no package registry serves. It holds only the members that the
// updater calls and hands the work on to Mono.Data.Sqlite (Debian's libmono-sqlite4.0-cil).
using System;
using Mono.Data.Sqlite;

namespace Finisar.SQLite
{
    public class SQLiteConnection
    {
        internal readonly SqliteConnection Connection;

        /// <summary>
        /// Takes "Data Source=...;Version=3;New=False;..." as the updater writes it. New=False opens an
        /// existing file only and never creates one; keys that Mono.Data.Sqlite lacks are left out.
        /// </summary>
        public SQLiteConnection(string connectionString)
        {
            var builder = new SqliteConnectionStringBuilder();
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split(new[] { '=' }, 2);
                if (pair.Length < 2) continue;
                string name = pair[0].Trim(), value = pair[1].Trim();
                if (name.Equals("Data Source", StringComparison.OrdinalIgnoreCase)) builder.DataSource = value;
                else if (name.Equals("Version", StringComparison.OrdinalIgnoreCase)) builder.Version = int.Parse(value);
                else if (name.Equals("New", StringComparison.OrdinalIgnoreCase)) builder.FailIfMissing = !bool.Parse(value);
            }
            Connection = new SqliteConnection(builder.ConnectionString);
        }

        public void Open() { Connection.Open(); }

        public void Close() { Connection.Close(); }

        public SQLiteCommand CreateCommand() { return new SQLiteCommand(null, this); }
    }

    public class SQLiteCommand
    {
        private readonly SqliteCommand command;

        public SQLiteCommand(string text, SQLiteConnection connection)
        {
            command = new SqliteCommand(text, connection.Connection);
        }

        public string CommandText
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        public SQLiteDataReader ExecuteReader() { return new SQLiteDataReader(command.ExecuteReader()); }

        public int ExecuteNonQuery() { return command.ExecuteNonQuery(); }
    }

    public class SQLiteDataReader : IDisposable
    {
        private readonly SqliteDataReader reader;

        internal SQLiteDataReader(SqliteDataReader reader) { this.reader = reader; }

        public bool Read() { return reader.Read(); }

        public object this[int index] { get { return reader[index]; } }

        public void Close() { reader.Close(); }

        public void Dispose() { reader.Dispose(); }
    }
}
