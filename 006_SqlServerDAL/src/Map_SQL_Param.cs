/*
 * Holds SQL text together with its parameter list, so a statement and its SqlParameter values
 * travel as one object. The generic variant adds a comparable key and compares itself against a
 * key value of the same type.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SqlServerDAL
{
    /// <summary>
    /// 映射struct
    /// </summary>
    public class Map_SQL_Param
    {
         /// <summary>
        /// 关键值查询
        /// </summary>
        public  string sql = string.Empty;

        /// <summary>
        /// 保存所需的参数
        /// </summary>
        public List<SqlParameter> parameters = null;
        public Map_SQL_Param(string sql, IEnumerable<SqlParameter> parameters)
        {
            this.sql = sql;
            this.parameters = new List<SqlParameter>();
            // Copies the given parameters into a new list, and a null sequence makes AddRange
            // throw.
            this.parameters.AddRange(parameters);
        }
    }

    /// <summary>
    /// 映射struct
    /// </summary>
    public class Map_SQL_Params<T> : IComparable<T> where T : IComparable
    {
        /// <summary>
        /// 关键值
        /// </summary>
        public T Key = default(T);

        /// <summary>
        /// 关键值查询
        /// </summary>
        public string sql = string.Empty;

        /// <summary>
        /// 保存所需的参数
        /// </summary>
        public List<SqlParameter> parameters = null;

        public Map_SQL_Params(T key, string sql, IEnumerable<SqlParameter> parameters)
        {
            this.Key = key;
            this.sql = sql;

            this.parameters = new List<SqlParameter>();
            this.parameters.AddRange(parameters);
        }

		 public int CompareTo(T other)
        {
            // Uses the key's own comparison but turns equality into 1, so Key 5 against 5 gives 1,
            // while Key 3 against 5 keeps the negative result.
            int r = this.Key.CompareTo(other);
            if (r == 0)
            {
                return 1;
            }
            return r;
        }
   
    }
}
