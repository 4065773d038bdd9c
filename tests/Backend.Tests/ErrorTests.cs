/*
 * Checks that failures reach callers as the library's own exception types. Engine errors arrive as
 * its SQLiteException carrying SQLite's result code, and data-table errors arrive as its
 * DuplicateNameException and SyntaxErrorException. One test also checks that the extra-logging
 * flag echoes an exception's message to standard error. The file defines the Serial collection,
 * whose tests run one at a time because they change state shared by the whole process.
 */
using System;
using System.IO;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Tests of process-wide state (the logging flag, standard error, the static Changed event,
    /// the engine's shutdown) run alone, not beside other tests.
    /// </summary>
    [CollectionDefinition("Serial", DisableParallelization = true)]
    public class SerialCollection { }

    /// <summary>
    /// This class is Serial because one of its tests swaps Console.Error and sets a static flag
    /// that other tests would otherwise see.
    /// </summary>
    [Collection("Serial")]
    public class ErrorTests
    {
        [Fact]
        public void BadStatementReachesTheCallerAsTheLibrarysSQLiteException()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                // The misspelled keyword makes the statement fail to parse. SQLite reports this as
                // its generic error code 1.
                var ex = Assert.Throws<Crestron.SimplSharp.SQLite.SQLiteException>(() => new SQLiteCommand("SELEC * FROM T", conn).ExecuteNonQuery());
                Assert.Equal(1, ex.ErrorCode);
                Assert.Contains("syntax error", ex.Message);
                // The exception must also derive from DbException, so callers that catch only the
                // common base still catch it.
                Assert.IsAssignableFrom<DbException>(ex);
            }
        }

        [Fact]
        public void EngineErrorCodeIsKeptForOtherFailures()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                // Id 1 already exists, so this primary-key clash gives SQLite's constraint code
                // 19.
                var ex = Assert.Throws<Crestron.SimplSharp.SQLite.SQLiteException>(() => new SQLiteCommand("INSERT INTO T (Id) VALUES (1)", conn).ExecuteNonQuery());
                Assert.Equal(19, ex.ErrorCode);
            }
        }

        [Fact]
        public void SystemDataErrorsArriveAsTheLibrarysExceptions()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            Assert.Throws<DuplicateNameException>(() => table.Columns.Add("Name"));
            Assert.Throws<SyntaxErrorException>(() => table.Columns.Add("Bad", typeof(int), "Name +"));
        }

        [Fact]
        public void ExtraLoggingWritesTheMessageToTheErrorLog()
        {
            // The real error writer is kept so the finally block can restore it; otherwise later
            // tests would keep writing into the StringWriter.
            TextWriter stderr = Console.Error;
            var captured = new StringWriter();
            Console.SetError(captured);
            InitialParametersClass.IsShowExtraEnabled = true;
            try
            {
                var table = new DataTable();
                table.Columns.Add("Name");
                Assert.Throws<DuplicateNameException>(() => table.Columns.Add("Name"));
            }
            finally
            {
                InitialParametersClass.IsShowExtraEnabled = false;
                Console.SetError(stderr);
            }
            // The check runs after the restore, so a failed assertion cannot leave standard error
            // captured.
            Assert.Contains("Unable to add the DataColumn with the specified name", captured.ToString());
        }
    }
}
