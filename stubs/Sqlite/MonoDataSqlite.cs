// Stand-in for Mono.Data.Sqlite (Mono's SQLite provider): SqliteConnection, SqliteCommand, SqliteDataReader, SqliteParameter(Collection), SqliteException; hands on to Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data.Common;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    /// <summary>Thrown for errors reported by SQLite (e.g. a missing table), as Mono's provider does.</summary>
    public class SqliteException : DbException
    {
        public SqliteException(string message, int errorCode, Exception inner) : base(message, inner)
        {
            HResult = errorCode;
            ErrorCode = errorCode;
        }

        public new int ErrorCode { get; private set; }

        internal static Exception From(Ms.SqliteException e)
        {
            return new SqliteException(e.Message, e.SqliteErrorCode, e);
        }
    }

    /// <summary>
    /// Not a DbConnection and not IDisposable in this stub, unlike Mono's provider, so code that
    /// wraps the connection in a using statement does not compile against it; Close is the only
    /// release.
    /// </summary>
    public class SqliteConnection
    {
        private Ms.SqliteConnection inner;
        private string connectionString;

        public SqliteConnection() { }

        public SqliteConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                if (inner != null && inner.State != System.Data.ConnectionState.Closed)
                    throw new InvalidOperationException("The connection string can't be changed while the connection is open.");
                connectionString = value;
                inner = null;
            }
        }

        internal Ms.SqliteConnection Inner { get { return inner; } }

        internal bool IsOpen { get { return inner != null && inner.State == System.Data.ConnectionState.Open; } }

        /// <summary>Mono's keys: "URI=file:PATH" (also "file://PATH" or a bare absolute path) or "Data Source=PATH".</summary>
        private static string FileNameOf(string connectionString)
        {
            string fileName = null;
            foreach (string part in (connectionString ?? string.Empty).Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Trim().ToLowerInvariant();
                string value = part.Substring(eq + 1).Trim();
                if (key == "uri")
                {
                    if (value.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) fileName = value.Substring(7);
                    else if (value.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) fileName = value.Substring(5);
                    else if (value.StartsWith("/")) fileName = value;
                    else throw new InvalidOperationException("Invalid connection string: invalid URI");
                }
                else if (key == "data source" || key == "datasource")
                {
                    fileName = value;
                }
            }
            if (fileName == null)
                throw new ArgumentException("Data Source cannot be empty.  Use :memory: to open an in-memory database");
            return fileName;
        }

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("The connection is already open.");
            var builder = new Ms.SqliteConnectionStringBuilder
            {
                DataSource = FileNameOf(connectionString),
                Mode = Ms.SqliteOpenMode.ReadWriteCreate,
                Pooling = false,
            };
            inner = new Ms.SqliteConnection(builder.ToString());
            try
            {
                inner.Open();
            }
            catch (Ms.SqliteException e)
            {
                inner.Dispose();
                inner = null;
                throw SqliteException.From(e);
            }
        }

        public void Close()
        {
            if (inner != null)
            {
                inner.Close();
                inner.Dispose();
                inner = null;
            }
        }

        public SqliteCommand CreateCommand()
        {
            return new SqliteCommand(null, this);
        }
    }

    public class SqliteParameter
    {
        public SqliteParameter() { }

        public SqliteParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class SqliteParameterCollection
    {
        /// <summary>
        /// Only Add and AddWithValue exist here; Mono's collection, a DbParameterCollection, also
        /// has Clear, Remove and indexers.
        /// </summary>
        private readonly List<SqliteParameter> items = new List<SqliteParameter>();

        public int Count { get { return items.Count; } }

        public int Add(SqliteParameter parameter)
        {
            items.Add(parameter);
            return items.Count - 1;
        }

        public SqliteParameter AddWithValue(string parameterName, object value)
        {
            var p = new SqliteParameter(parameterName, value);
            items.Add(p);
            return p;
        }

        internal void CopyTo(Ms.SqliteCommand command)
        {
            foreach (var p in items)
                command.Parameters.AddWithValue(p.ParameterName, p.Value ?? DBNull.Value);
        }
    }

    /// <summary>
    /// This stub has no ExecuteScalar, Prepare or Dispose, unlike Mono's SqliteCommand; it offers
    /// only reader and non-query execution.
    /// </summary>
    public class SqliteCommand
    {
        private readonly SqliteParameterCollection parameters = new SqliteParameterCollection();

        public SqliteCommand() { }

        public SqliteCommand(string commandText) { CommandText = commandText; }

        public SqliteCommand(string commandText, SqliteConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public SqliteConnection Connection { get; set; }
        public SqliteParameterCollection Parameters { get { return parameters; } }

        /// <summary>A fresh command of the served provider for each execution, so earlier readers never block it.</summary>
        private Ms.SqliteCommand MakeInner()
        {
            if (Connection == null)
                throw new InvalidOperationException("No connection associated with this command");
            if (!Connection.IsOpen)
                throw new InvalidOperationException("Database is not open");
            var cmd = Connection.Inner.CreateCommand();
            cmd.CommandText = CommandText;
            parameters.CopyTo(cmd);
            return cmd;
        }

        public SqliteDataReader ExecuteReader()
        {
            var cmd = MakeInner();
            try
            {
                return new SqliteDataReader(cmd, cmd.ExecuteReader());
            }
            catch (Ms.SqliteException e)
            {
                cmd.Dispose();
                throw SqliteException.From(e);
            }
        }

        public int ExecuteNonQuery()
        {
            using (var cmd = MakeInner())
            {
                try { return cmd.ExecuteNonQuery(); }
                catch (Ms.SqliteException e) { throw SqliteException.From(e); }
            }
        }
    }

    /// <summary>
    /// Typed getters check the storage class of the current value as Mono's provider does:
    /// GetInt32 needs INTEGER; GetFloat takes INTEGER or REAL; GetString takes TEXT (or BLOB);
    /// anything else (NULL included) is an InvalidCastException.
    /// </summary>
    public class SqliteDataReader
    {
        /// <summary>
        /// Only FieldCount, Read, Close and three typed getters exist in this stub; Mono's reader
        /// also offers IsDBNull, GetName, GetInt64, GetDouble and indexers, among others.
        /// </summary>
        private Ms.SqliteCommand command;
        private Ms.SqliteDataReader inner;

        internal SqliteDataReader(Ms.SqliteCommand command, Ms.SqliteDataReader inner)
        {
            this.command = command;
            this.inner = inner;
        }

        private Ms.SqliteDataReader Inner
        {
            get
            {
                if (inner == null) throw new InvalidOperationException("DataReader has been closed");
                return inner;
            }
        }

        public int FieldCount { get { return Inner.FieldCount; } }

        public bool Read()
        {
            try { return Inner.Read(); }
            catch (Ms.SqliteException e) { throw SqliteException.From(e); }
        }

        public void Close()
        {
            if (inner != null)
            {
                try { inner.Dispose(); } catch (ObjectDisposedException) { }
                inner = null;
            }
            if (command != null)
            {
                try { command.Dispose(); } catch (ObjectDisposedException) { }
                command = null;
            }
        }

        private void Verify(int i, bool integer, bool real, bool text)
        {
            var r = Inner;
            if (r.IsDBNull(i)) throw new InvalidCastException();
            Type t = r.GetFieldType(i);
            if (t == typeof(long) && integer) return;
            if (t == typeof(double) && real) return;
            if ((t == typeof(string) || t == typeof(byte[])) && text) return;
            throw new InvalidCastException();
        }

        public int GetInt32(int i)
        {
            Verify(i, true, false, false);
            return Inner.GetInt32(i);
        }

        public float GetFloat(int i)
        {
            Verify(i, true, true, false);
            return (float)Inner.GetDouble(i);
        }

        public string GetString(int i)
        {
            Verify(i, false, false, true);
            return Inner.GetString(i);
        }
    }
}
