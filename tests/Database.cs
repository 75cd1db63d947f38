/*
 * Builds the test database: Fresh deletes the database file, runs Schema.sql through the SQL
 * Server Compact connection and returns a repository on the result, while Reopen gives a new
 * repository on the same file so a check reads what was stored. Tests run one at a time because
 * they all share that file.
 */
using System;
using System.Configuration;
using System.Data.SqlServerCe;
using System.IO;
using ProjectDirector.Domain.Concretes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProjectDirector.Tests
{
    /// <summary>
    /// Each test starts on a new database built from the project's schema file.
    /// </summary>
    static class Database
    {
        /// <summary>
        /// Key of an employee present after Fresh, which the tests look up and update.
        /// </summary>
        public static readonly Guid Alan = new Guid("2c3b7a0e-0f5e-4d4a-9a51-5f0e1c3b7a01");
        public static readonly string Connection = ConfigurationManager.ConnectionStrings["ProjectDirector"].ConnectionString;

        public static ProjectDirectorRepository Fresh()
        {
            // Deleting a file that is not there is no error, so the first run needs no file.
            File.Delete("ProjectDirector.sdf");
            // The tests write App_Data/Error.log, so the folder must exist.
            Directory.CreateDirectory("App_Data");
            using (var connection = new SqlCeConnection { ConnectionString = Connection })
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = File.ReadAllText("Schema.sql");
                command.ExecuteNonQuery();
            }
            return new ProjectDirectorRepository(Connection);
        }

        public static ProjectDirectorRepository Reopen()
        {
            return new ProjectDirectorRepository(Connection);
        }
    }
}
