/*
 * Holds one class row as typed fields, and gives each field two private flags: one says the column
 * was set and one says it is marked null. Assigning a value marks the column set and clears its
 * null mark. Assigning the null mark marks the column set but keeps the stored value. The set
 * flags have no setter, so on a given instance they can only go from false to true.
 */
using System;

namespace PS_Model
{
    /// <summary>
    /// 表N25175_Class(班级)实体类：属性赋值后 IsAssignment_ 为真，DBNull_ 为真时写入 NULL
    /// </summary>
    [Serializable]
    public class N25175_Class_Model
    {
        private Guid _c_id;
        /// <summary>
        /// Both flags start false, so a new instance reports no column as set or null until one of
        /// its setters runs.
        /// </summary>
        private bool _IsAssignment_c_id, _DBNull_c_id;
        /// <summary>c_id</summary>
        public Guid c_id { get { return _c_id; } set { _c_id = value; _IsAssignment_c_id = true; _DBNull_c_id = false; } }
        public bool IsAssignment_c_id { get { return _IsAssignment_c_id; } }
        /// <summary>
        /// Writing false here still marks the column set: DBNull_c_id = false on a new instance
        /// makes IsAssignment_c_id true while c_id keeps its default Guid.
        /// </summary>
        public bool DBNull_c_id { get { return _DBNull_c_id; } set { _DBNull_c_id = value; _IsAssignment_c_id = true; } }

        private int _c_index;
        private bool _IsAssignment_c_index, _DBNull_c_index;
        /// <summary>c_index</summary>
        public int c_index { get { return _c_index; } set { _c_index = value; _IsAssignment_c_index = true; _DBNull_c_index = false; } }
        public bool IsAssignment_c_index { get { return _IsAssignment_c_index; } }
        public bool DBNull_c_index { get { return _DBNull_c_index; } set { _DBNull_c_index = value; _IsAssignment_c_index = true; } }

        private int _c_year;
        private bool _IsAssignment_c_year, _DBNull_c_year;
        /// <summary>c_year</summary>
        public int c_year { get { return _c_year; } set { _c_year = value; _IsAssignment_c_year = true; _DBNull_c_year = false; } }
        public bool IsAssignment_c_year { get { return _IsAssignment_c_year; } }
        public bool DBNull_c_year { get { return _DBNull_c_year; } set { _DBNull_c_year = value; _IsAssignment_c_year = true; } }

        /// <summary>
        /// A null string goes through the value setter like any other value, so c_name = null
        /// leaves IsAssignment_c_name true and DBNull_c_name false.
        /// </summary>
        private string _c_name;
        private bool _IsAssignment_c_name, _DBNull_c_name;
        /// <summary>c_name</summary>
        public string c_name { get { return _c_name; } set { _c_name = value; _IsAssignment_c_name = true; _DBNull_c_name = false; } }
        public bool IsAssignment_c_name { get { return _IsAssignment_c_name; } }
        public bool DBNull_c_name { get { return _DBNull_c_name; } set { _DBNull_c_name = value; _IsAssignment_c_name = true; } }

        private DateTime _c_cdate;
        private bool _IsAssignment_c_cdate, _DBNull_c_cdate;
        /// <summary>c_cdate</summary>
        public DateTime c_cdate { get { return _c_cdate; } set { _c_cdate = value; _IsAssignment_c_cdate = true; _DBNull_c_cdate = false; } }
        public bool IsAssignment_c_cdate { get { return _IsAssignment_c_cdate; } }
        /// <summary>
        /// Order decides the final state. c_cdate = d then DBNull_c_cdate = true ends flagged null
        /// with d still stored; the reverse order ends not null.
        /// </summary>
        public bool DBNull_c_cdate { get { return _DBNull_c_cdate; } set { _DBNull_c_cdate = value; _IsAssignment_c_cdate = true; } }

        private DateTime _c_udate;
        private bool _IsAssignment_c_udate, _DBNull_c_udate;
        /// <summary>c_udate</summary>
        public DateTime c_udate { get { return _c_udate; } set { _c_udate = value; _IsAssignment_c_udate = true; _DBNull_c_udate = false; } }
        public bool IsAssignment_c_udate { get { return _IsAssignment_c_udate; } }
        public bool DBNull_c_udate { get { return _DBNull_c_udate; } set { _DBNull_c_udate = value; _IsAssignment_c_udate = true; } }
    }
}
