// Stand-in for SQL Server: SQLite error messages turned into SQL Server's errors.
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class ErrorMap
    {
        public static TsqlException Map(Session s, SqliteFailure ex)
        {
            string m = ex.Message;
            Match mt;
            if ((mt = Regex.Match(m, @"^no such table: (?:[^.]+\.)?(.+)$")).Success)
                return new TsqlException(208, "Invalid object name '" + Name(mt.Groups[1].Value) + "'.");
            if ((mt = Regex.Match(m, @"^no such column: (?:.+\.)?(.+)$")).Success)
                return new TsqlException(207, "Invalid column name '" + mt.Groups[1].Value + "'.");
            if ((mt = Regex.Match(m, @"^ambiguous column name: (?:.+\.)?(.+)$")).Success)
                return new TsqlException(209, "Ambiguous column name '" + mt.Groups[1].Value + "'.");
            if ((mt = Regex.Match(m, @"^UNIQUE constraint failed: ([^.]+)\.")).Success)
                return new TsqlException(2627, 14, 1, "Violation of PRIMARY KEY constraint 'PK_" + mt.Groups[1].Value + "'. Cannot insert duplicate key in object 'dbo." + mt.Groups[1].Value + "'.");
            if ((mt = Regex.Match(m, @"^NOT NULL constraint failed: ([^.]+)\.(.+)$")).Success)
                return new TsqlException(515, "Cannot insert the value NULL into column '" + mt.Groups[2].Value + "', table '" + s.Database + ".dbo." + mt.Groups[1].Value + "'; column does not allow nulls. INSERT fails.");
            if ((mt = Regex.Match(m, @"^(?:table|view|index|trigger) (?:[^ ]+\.)?(\S+) already exists$")).Success)
                return new TsqlException(2714, "There is already an object named '" + Name(mt.Groups[1].Value) + "' in the database.");
            if (m.StartsWith("FOREIGN KEY constraint failed"))
                return new TsqlException(547, "The statement conflicted with a FOREIGN KEY constraint.");
            if (m.StartsWith("CHECK constraint failed"))
                return new TsqlException(547, "The statement conflicted with the CHECK constraint. " + m);
            if (m.Contains("database is locked") || m.Contains("database table is locked"))
                return new TsqlException(1222, "Lock request time out period exceeded.");
            if (m.StartsWith("no such function: "))
                return new TsqlException(195, "'" + m.Substring(18) + "' is not a recognized built-in function name.");
            if (m.StartsWith("integer overflow"))
                return new TsqlException(8115, "Arithmetic overflow error converting expression to data type int.");
            return new TsqlException(50000, m);
        }

        private static string Name(string n)
        {
            return n.Trim('"', '`', '[', ']');
        }
    }
}
