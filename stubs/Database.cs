/*
 * Stand-in for WebMatrix.Data.Database, which is not served here. It holds only the members the
 * helpers call. Open takes a named connection string and its provider; OpenConnectionString opens
 * SQLite (Mono.Data.Sqlite) in place of the file database. Query and QuerySingle bind their values
 * to @0, @1, ... and return rows whose dynamic members are the columns. The first query opens the
 * connection, which stays open until the object is disposed.
 */
namespace WebMatrix.Data
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data.Common;
    using System.Dynamic;
    using System.Linq;

    public class Database : IDisposable
    {
        private readonly DbProviderFactory _factory;
        private readonly string _connectionString;
        private DbConnection _connection;

        private Database(DbProviderFactory factory, string connectionString)
        {
            _factory = factory;
            _connectionString = connectionString;
        }

        public static Database Open(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            return new Database(DbProviderFactories.GetFactory(settings.ProviderName), settings.ConnectionString);
        }

        public static Database OpenConnectionString(string connectionString)
        {
            return new Database(DbProviderFactories.GetFactory("Mono.Data.Sqlite"), connectionString);
        }

        public IEnumerable<dynamic> Query(string commandText, params object[] args)
        {
            List<dynamic> rows = new List<dynamic>();
            if (_connection == null)
            {
                _connection = _factory.CreateConnection();
                _connection.ConnectionString = _connectionString;
                _connection.Open();
            }

            using (DbCommand command = _connection.CreateCommand())
            {
                command.CommandText = commandText;
                for (int i = 0; i < args.Length; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@" + i;
                    parameter.Value = args[i] ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }

                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        IDictionary<string, object> row = new ExpandoObject();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        }

                        rows.Add(row);
                    }
                }
            }

            return rows;
        }

        public dynamic QuerySingle(string commandText, params object[] args)
        {
            return Query(commandText, args).FirstOrDefault();
        }

        public void Dispose()
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }
    }
}
