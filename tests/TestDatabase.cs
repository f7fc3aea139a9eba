/*
 * Gives each test its own SQLite file, builds it from Schema.sql, seeds it with employee, leave,
 * location and version rows, and deletes it afterwards. Exec is the single path for raw SQL, and
 * it points the shared SqlHelper at this test's file before each command.
 */
using System;
using System.IO;
using HighriseHRDataAccessLayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HighriseHRBusinessLayer.Tests
{
    // A fresh SQLite file from src/Schema.sql for each test: manager 1 with employees 2 and 3.
    public abstract class TestDatabase : IDisposable
    {
        /// <summary>
        /// Dates are compared as yyyy-MM-dd strings, the same form the seeded SQL uses.
        /// </summary>
        protected static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");
        protected static readonly string Year = DateTime.Today.ToString("yyyy");
        protected readonly string ConString;
        /// <summary>
        /// A new GUID for each instance keeps the database files of different tests apart.
        /// </summary>
        private readonly string strPath = Path.Combine(Path.GetTempPath(), "hr-test-" + Guid.NewGuid() + ".db");

        protected TestDatabase()
        {
            ConString = "Data Source=" + strPath;
            // Schema.sql must be copied to the output directory, because it is read from
            // AppContext.BaseDirectory.
            Exec(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")));
            Exec("INSERT INTO Employee VALUES (1, 'Maya', 'maya', 'm-pass', 'ORG', NULL, 'dev-1', 'push-1'), " +
                "(2, 'Eli Employee', 'eli', 'e-pass', 'ORG', 1, NULL, NULL), (3, 'Ann', 'ann', 'a-pass', 'ORG', 1, 'dev-3', 'push-3')");
            Exec("INSERT INTO Reason VALUES (1, 'Forgot to sign in'); INSERT INTO LeaveType VALUES (1, 'Casual'), (2, 'Sick'); " +
                "INSERT INTO LeaveBalance VALUES (2, 1, 10), (2, 2, 5), (3, 1, 8); INSERT INTO Location VALUES (7, 'Office', 19.07, 72.87); " +
                "INSERT INTO AppVersion VALUES (1, '2.4.0')");
        }

        protected void Exec(string CommandText)
        {
            // The connection string is a static field, so it is reset on every call, and tests
            // must not run in parallel; the assembly attribute turns parallel runs off.
            SqlHelper.strConnectionString = ConString;
            SqlHelper.ExecuteNonQuery(CommandText);
        }

        public void Dispose()
        {
            // xUnit calls this after each test, and it removes that test's temporary database
            // file.
            File.Delete(strPath);
        }
    }
}
