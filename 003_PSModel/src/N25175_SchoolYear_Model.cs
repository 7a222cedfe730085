/*
 * Carries one school-year row as a Guid id, an index, a name and two dates. Each column has a
 * private set flag and null flag. The value setter marks the column set and clears its null flag,
 * and the null setter marks the column set while leaving the value untouched.
 */
using System;

namespace PS_Model
{
    /// <summary>
    /// 表N25175_SchoolYear(学年)实体类：属性赋值后 IsAssignment_ 为真，DBNull_ 为真时写入 NULL
    /// </summary>
    [Serializable]
    public class N25175_SchoolYear_Model
    {
        private Guid _y_id;
        /// <summary>
        /// Both flags start false; once either setter runs, IsAssignment_y_id stays true for the
        /// life of the instance.
        /// </summary>
        private bool _IsAssignment_y_id, _DBNull_y_id;
        /// <summary>y_id</summary>
        public Guid y_id { get { return _y_id; } set { _y_id = value; _IsAssignment_y_id = true; _DBNull_y_id = false; } }
        public bool IsAssignment_y_id { get { return _IsAssignment_y_id; } }
        public bool DBNull_y_id { get { return _DBNull_y_id; } set { _DBNull_y_id = value; _IsAssignment_y_id = true; } }

        /// <summary>
        /// y_index reads 0 whether 0 was assigned or nothing was, so IsAssignment_y_index is what
        /// separates the two.
        /// </summary>
        private int _y_index;
        private bool _IsAssignment_y_index, _DBNull_y_index;
        /// <summary>y_index</summary>
        public int y_index { get { return _y_index; } set { _y_index = value; _IsAssignment_y_index = true; _DBNull_y_index = false; } }
        public bool IsAssignment_y_index { get { return _IsAssignment_y_index; } }
        public bool DBNull_y_index { get { return _DBNull_y_index; } set { _DBNull_y_index = value; _IsAssignment_y_index = true; } }

        /// <summary>
        /// y_name = null counts as set and not null, because the value setter clears DBNull_y_name
        /// regardless of the value.
        /// </summary>
        private string _y_name;
        private bool _IsAssignment_y_name, _DBNull_y_name;
        /// <summary>y_name</summary>
        public string y_name { get { return _y_name; } set { _y_name = value; _IsAssignment_y_name = true; _DBNull_y_name = false; } }
        public bool IsAssignment_y_name { get { return _IsAssignment_y_name; } }
        public bool DBNull_y_name { get { return _DBNull_y_name; } set { _DBNull_y_name = value; _IsAssignment_y_name = true; } }

        private DateTime _y_cdate;
        private bool _IsAssignment_y_cdate, _DBNull_y_cdate;
        /// <summary>y_cdate</summary>
        public DateTime y_cdate { get { return _y_cdate; } set { _y_cdate = value; _IsAssignment_y_cdate = true; _DBNull_y_cdate = false; } }
        public bool IsAssignment_y_cdate { get { return _IsAssignment_y_cdate; } }
        public bool DBNull_y_cdate { get { return _DBNull_y_cdate; } set { _DBNull_y_cdate = value; _IsAssignment_y_cdate = true; } }

        private DateTime _y_udate;
        private bool _IsAssignment_y_udate, _DBNull_y_udate;
        /// <summary>y_udate</summary>
        public DateTime y_udate { get { return _y_udate; } set { _y_udate = value; _IsAssignment_y_udate = true; _DBNull_y_udate = false; } }
        public bool IsAssignment_y_udate { get { return _IsAssignment_y_udate; } }
        /// <summary>
        /// DBNull_y_udate = true followed by y_udate = d ends with d stored, set true and null
        /// false.
        /// </summary>
        public bool DBNull_y_udate { get { return _DBNull_y_udate; } set { _DBNull_y_udate = value; _IsAssignment_y_udate = true; } }
    }
}
