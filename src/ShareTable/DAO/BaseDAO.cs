/*
 * Base data access: each instance opens one PostgreSQL connection from the DefaultConnection
 * setting and keeps it until Dispose. Command binds values positionally as p0, p1 and so on,
 * Scalar and Query run that command, and ToModel maps a record by column names.
 */
using Npgsql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;

namespace ShareTable.DAO
{
    /// <summary>
    /// 共用資料存取：每個 DAO 一條連線，值一律以參數 @p0, @p1… 傳入
    /// </summary>
    public class BaseDAO : IDisposable
    {
        protected NpgsqlConnection Conn;

        public BaseDAO()
        {
            Conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString);
            // The connection is open from construction onward, so create instances in using
            // blocks.
            Conn.Open();
        }

        protected NpgsqlCommand Command(string sql, params object[] values)
        {
            var cmd = new NpgsqlCommand(sql, Conn);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        public object Scalar(string sql, params object[] values)
        {
            // Returns null when there is no row, and DBNull when the value is NULL.
            using (var cmd = Command(sql, values))
                return cmd.ExecuteScalar();
        }

        public List<T> Query<T>(string sql, Func<IDataRecord, T> map, params object[] values)
        {
            var list = new List<T>();
            using (var cmd = Command(sql, values))
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                    list.Add(map(reader));
            return list;
        }

        /// <summary>
        /// 依欄位名稱（不分大小寫）填入同名屬性
        /// </summary>
        public static T ToModel<T>(IDataRecord r) where T : new()
        {
            T model = new T();
            // The match is case-insensitive because PostgreSQL folds unquoted names to lower case,
            // so acmYear comes back as acmyear. Values are assigned as returned, so each column's
            // type must fit its property.
            foreach (var p in typeof(T).GetProperties())
                for (int i = 0; i < r.FieldCount; i++)
                    if (string.Equals(r.GetName(i), p.Name, StringComparison.OrdinalIgnoreCase) && !r.IsDBNull(i))
                        p.SetValue(model, r.GetValue(i));
            return model;
        }

        public void Dispose()
        {
            Conn.Dispose();
        }
    }
}
