/*
 * Opens the local SQLite file Widgets.db. Each Execute or Query call opens a fresh connection,
 * binds named parameters, runs and then disposes everything. The constructor creates the data
 * folder and both tables and seeds one setting. Only then does it build the two query objects,
 * which call back into Execute and Query. GetQuery hands those objects out by interface type.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.IO;
using Unity;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    /// <summary>
    /// The app's local store: the SQLite file Widgets.db in the data path, its tables created when
    /// they are missing.
    /// </summary>
    public class WidgetRepository : IWidgetRepository
    {
        #region Private Data Members

        private readonly Dictionary<Type, object> queries;

        #endregion

        public WidgetRepository(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
            // SQLite can create the database file but not its folder, so the folder is made first;
            // this does nothing when the folder already exists.
            Directory.CreateDirectory(EnvironmentConstants.DataPath);
            ConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(EnvironmentConstants.DataPath, "Widgets.db") }.ToString();

            // Runs all three statements in one command. INSERT OR IGNORE writes "false" only when
            // the key is missing, so an existing value survives each start.
            Execute("CREATE TABLE IF NOT EXISTS KeyValueSetting (Key TEXT PRIMARY KEY, Value TEXT);" +
                "CREATE TABLE IF NOT EXISTS ExtensionInstance (Id TEXT PRIMARY KEY, WidgetCatalogId TEXT, SkinCatalogId TEXT, WidgetData TEXT, SkinData TEXT, Enabled INTEGER);" +
                "INSERT OR IGNORE INTO KeyValueSetting (Key, Value) VALUES ($key, $value)",
                ("$key", "RedeemedPromoCode"), ("$value", "false"));

            // Built after the tables exist, so the query objects can run their statements straight
            // away.
            queries = new Dictionary<Type, object>
            {
                { typeof(IKeyValueSettingQuery), new KeyValueSettingQuery(this) },
                { typeof(IExtensionInstanceQuery), new ExtensionInstanceQuery(UnityContainer, this) },
            };
        }

        private IUnityContainer UnityContainer { get; set; }

        private IEnvironmentConstants EnvironmentConstants => UnityContainer.Resolve<IEnvironmentConstants>();

        private string ConnectionString { get; set; }

        /// <summary>
        /// Only these two interface types are keyed, so any other type throws KeyNotFoundException.
        /// </summary>
        public TQuery GetQuery<TQuery>() => (TQuery)queries[typeof(TQuery)];

        /// <summary>
        /// Runs the SQL with its values as parameters.
        /// </summary>
        internal void Execute(string sql, params (string Name, object Value)[] parameters)
            => Run(sql, parameters, command => command.ExecuteNonQuery());

        /// <summary>
        /// Runs the SQL with its values as parameters and gives each row that it reads.
        /// </summary>
        internal List<T> Query<T>(string sql, Func<SqliteDataReader, T> readRow, params (string Name, object Value)[] parameters)
            => Run(sql, parameters, command =>
            {
                var rows = new List<T>();
                // The reader is disposed before the connection, so readRow must copy the values
                // that it needs out of the current row.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(readRow(reader));
                    }
                }
                return rows;
            });

        private T Run<T>(string sql, (string Name, object Value)[] parameters, Func<SqliteCommand, T> run)
        {
            // No connection is kept between calls; each statement gets its own connection, which
            // is disposed along with its command.
            using (var connection = new SqliteConnection(ConnectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                foreach (var parameter in parameters)
                {
                    // A null value is bound as DBNull.Value, so it is stored as SQL NULL.
                    command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value);
                }
                return run(command);
            }
        }
    }
}
