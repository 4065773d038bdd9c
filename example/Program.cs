/*
 * Creates a fresh SQLite database file, opens one connection to it and runs every step of the demo
 * over that connection: it creates a table, inserts two rows through one reused parameterised
 * command, reads them back with a data reader, loads them into a DataTable through an adapter, and
 * runs a misspelt statement to show the exception. The steps must run in this order, because each
 * later query reads the Person table that the earlier steps create and fill.
 */
using System;
using System.IO;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.SQLite;

// Stores two people in a new database file, reads them back and shows one error.
// Usage: dotnet run --project example [folder]
class Program
{
    static void Main(string[] args)
    {
        // Without an argument, a new folder under the temp path, named with a GUID in "N" form (32
        // hex digits, no dashes), gives each run an empty place to write.
        string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "backend-example-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "people.db");
        SQLiteConnection.CreateFile(file);
        Console.WriteLine("Created " + file);

        // The using block disposes the connection after the last step, including when the caught
        // error has been handled.
        using (var conn = new SQLiteConnection("Data Source=" + file + ";Version=3"))
        {
            conn.Open();
            new SQLiteCommand("CREATE TABLE Person (Id INTEGER PRIMARY KEY, Name TEXT, Age INTEGER)", conn).ExecuteNonQuery();

            // The command and its two parameters are built once; the loop below only swaps the
            // values before each run, so both rows go through the same statement text.
            var insert = new SQLiteCommand("INSERT INTO Person (Name, Age) VALUES (@name, @age)", conn);
            SQLiteParameter name = insert.CreateParameter();
            name.ParameterName = "@name";
            SQLiteParameter age = insert.CreateParameter();
            age.ParameterName = "@age";
            // Only age gets an explicit DbType; name is left at whatever the parameter defaults
            // to.
            age.DbType = DbType.Int32;
            insert.Parameters.Add(name);
            insert.Parameters.Add(age);
            foreach (var person in new[] { ("Ada", 36), ("Alan", 41) })
            {
                name.Value = person.Item1;
                age.Value = person.Item2;
                // ExecuteNonQuery runs inside the format arguments, so each insert happens before
                // its line is written, and its affected-row count is printed first.
                Console.WriteLine("Inserted {0} row: {1}, {2}", insert.ExecuteNonQuery(), person.Item1, person.Item2);
            }

            Console.WriteLine("Read with a reader:");
            using (SQLiteDataReader reader = new SQLiteCommand("SELECT Id, Name, Age FROM Person ORDER BY Id", conn).ExecuteReader())
            {
                while (reader.Read())
                    Console.WriteLine("  {0}: {1}, {2}", reader.GetInt64(0), reader["Name"], reader.GetInt32(2));
            }

            var table = new DataTable();
            // Fill returns the number of rows it loaded, two here, ordered by Name so Ada comes
            // before Alan.
            int filled = new SQLiteDataAdapter("SELECT Name, Age FROM Person ORDER BY Name", conn).Fill(table);
            Console.WriteLine("Filled a DataTable with {0} rows:", filled);
            foreach (DataRow row in table.Rows)
                Console.WriteLine("  {0}, {1}", row["Name"], row["Age"]);

            try
            {
                // "SELEC" is not valid SQL, so the engine refuses it; only SQLiteException is
                // caught, and any other exception type would end the program.
                new SQLiteCommand("SELEC * FROM Person", conn).ExecuteNonQuery();
            }
            catch (SQLiteException ex)
            {
                // Newlines in the message are replaced with spaces so that the error prints as one
                // line.
                Console.WriteLine("Bad statement refused: SQLiteException, error code {0}: {1}", ex.ErrorCode, ex.Message.Replace(Environment.NewLine, " "));
            }
        }
    }
}
