// Stand-in for the small SQLite helper classes (SQLiteHelper, SQLiteTable, SQLiteColumn, ColType)
// that myDB.cs uses on top of System.Data.SQLite. Written from myDB.cs and its callers.
using System.Collections.Generic;
using System.Text;

namespace System.Data.SQLite
{
    public enum ColType { Text, Integer, DateTime }

    public class SQLiteColumn
    {
        public string Name { get; private set; }
        public ColType Type { get; private set; }
        public bool PrimaryKey { get; private set; }
        public bool AutoIncrement { get; private set; }
        public bool NotNull { get; private set; }
        public string DefaultValue { get; private set; }

        public SQLiteColumn(string name, ColType type) : this(name, type, false, false, false, "") { }

        public SQLiteColumn(string name, ColType type, bool primaryKey, bool autoIncrement, bool notNull, string defaultValue)
        {
            Name = name;
            Type = type;
            PrimaryKey = primaryKey;
            AutoIncrement = autoIncrement;
            NotNull = notNull;
            DefaultValue = defaultValue;
        }
    }

    public class SQLiteTable
    {
        public string TableName { get; private set; }
        public List<SQLiteColumn> Columns { get; private set; }

        public SQLiteTable(string name)
        {
            TableName = name;
            Columns = new List<SQLiteColumn>();
        }
    }

    /// <summary>
    /// Builds and runs statements on the caller's command, whose connection is open. Values are
    /// always bound as parameters; a key may be written with or without its leading "@".
    /// DateTime values are stored as "yyyy-MM-dd HH:mm:ss" text, which sorts in time order and
    /// reads back as a DateTime from a DATETIME column.
    /// </summary>
    public class SQLiteHelper
    {
        private readonly SQLiteCommand cmd;

        public SQLiteHelper(SQLiteCommand cmd)
        {
            this.cmd = cmd;
        }

        public void CreateTable(SQLiteTable table)
        {
            StringBuilder sb = new StringBuilder("CREATE TABLE IF NOT EXISTS " + table.TableName + " (");
            for (int i = 0; i < table.Columns.Count; i++)
            {
                SQLiteColumn c = table.Columns[i];
                if (i > 0) sb.Append(", ");
                sb.Append(c.Name).Append(c.Type == ColType.Integer ? " INTEGER" : c.Type == ColType.DateTime ? " DATETIME" : " TEXT");
                if (c.PrimaryKey) sb.Append(" PRIMARY KEY");
                if (c.PrimaryKey && c.AutoIncrement) sb.Append(" AUTOINCREMENT");
                if (c.NotNull) sb.Append(" NOT NULL");
                // DDL cannot take parameters: the default is written as a quoted literal.
                if (!string.IsNullOrEmpty(c.DefaultValue)) sb.Append(" DEFAULT '" + c.DefaultValue.Replace("'", "''") + "'");
            }
            Execute(sb.Append(");").ToString(), null);
        }

        public int Insert(string table, Dictionary<string, object> data)
        {
            List<string> cols = new List<string>();
            List<string> names = new List<string>();
            foreach (string key in data.Keys)
            {
                cols.Add(key.TrimStart('@'));
                names.Add("@v" + names.Count);
            }
            string sql = "INSERT INTO " + table + " (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", names) + ");";
            return Execute(sql, new List<object>(data.Values));
        }

        public int Update(string table, Dictionary<string, object> data, string colName, object value)
        {
            Dictionary<string, object> condition = new Dictionary<string, object>();
            condition[colName] = value;
            return Update(table, data, condition);
        }

        /// <summary>An empty condition updates every row.</summary>
        public int Update(string table, Dictionary<string, object> data, Dictionary<string, object> condition)
        {
            List<object> values = new List<object>();
            List<string> sets = new List<string>();
            foreach (KeyValuePair<string, object> kv in data)
            {
                sets.Add(kv.Key.TrimStart('@') + " = @v" + values.Count);
                values.Add(kv.Value);
            }
            List<string> wheres = new List<string>();
            foreach (KeyValuePair<string, object> kv in condition)
            {
                wheres.Add(kv.Key.TrimStart('@') + " = @v" + values.Count);
                values.Add(kv.Value);
            }
            string sql = "UPDATE " + table + " SET " + string.Join(", ", sets);
            if (wheres.Count > 0) sql += " WHERE " + string.Join(" AND ", wheres);
            return Execute(sql + ";", values);
        }

        public DataTable Select(string sql)
        {
            return Select(sql, new Dictionary<string, object>());
        }

        /// <summary>Keys name the SQL's parameters, with or without "@"; unused keys are ignored.</summary>
        public DataTable Select(string sql, Dictionary<string, object> parameters)
        {
            cmd.Parameters.Clear();
            cmd.CommandText = sql;
            foreach (KeyValuePair<string, object> kv in parameters)
            {
                string name = kv.Key.StartsWith("@") ? kv.Key : "@" + kv.Key;
                if (cmd.Parameters.Contains(name)) cmd.Parameters[name].Value = ToDb(kv.Value);
                else cmd.Parameters.AddWithValue(name, ToDb(kv.Value));
            }
            DataTable dt = new DataTable();
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                dt.Load(reader);
            }
            return dt;
        }

        private int Execute(string sql, List<object> values)
        {
            cmd.Parameters.Clear();
            cmd.CommandText = sql;
            if (values != null)
                for (int i = 0; i < values.Count; i++)
                    cmd.Parameters.AddWithValue("@v" + i, ToDb(values[i]));
            return cmd.ExecuteNonQuery();
        }

        private static object ToDb(object value)
        {
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", Globalization.CultureInfo.InvariantCulture);
            return value ?? DBNull.Value;
        }
    }
}
