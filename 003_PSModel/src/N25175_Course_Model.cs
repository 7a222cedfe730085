/*
 * Carries one course row as typed fields, each paired with a private set flag and null flag. The
 * value setter sets the first flag and clears the second. The null setter stores what it is given
 * in the second and sets the first, leaving the value unchanged. Nothing clears a set flag, so
 * starting over needs a new instance.
 */
using System;

namespace PS_Model
{
    /// <summary>
    /// 表N25175_Course(课程)实体类：属性赋值后 IsAssignment_ 为真，DBNull_ 为真时写入 NULL
    /// </summary>
    [Serializable]
    public class N25175_Course_Model
    {
        private Guid _ce_id;
        private bool _IsAssignment_ce_id, _DBNull_ce_id;
        /// <summary>ce_id</summary>
        public Guid ce_id { get { return _ce_id; } set { _ce_id = value; _IsAssignment_ce_id = true; _DBNull_ce_id = false; } }
        /// <summary>
        /// This property is read-only, so it becomes true only through the ce_id or DBNull_ce_id
        /// setter.
        /// </summary>
        public bool IsAssignment_ce_id { get { return _IsAssignment_ce_id; } }
        public bool DBNull_ce_id { get { return _DBNull_ce_id; } set { _DBNull_ce_id = value; _IsAssignment_ce_id = true; } }

        /// <summary>
        /// ce_index reads 0 both when 0 was assigned and when it was never set, so
        /// IsAssignment_ce_index is what tells the two apart.
        /// </summary>
        private int _ce_index;
        private bool _IsAssignment_ce_index, _DBNull_ce_index;
        /// <summary>ce_index</summary>
        public int ce_index { get { return _ce_index; } set { _ce_index = value; _IsAssignment_ce_index = true; _DBNull_ce_index = false; } }
        public bool IsAssignment_ce_index { get { return _IsAssignment_ce_index; } }
        public bool DBNull_ce_index { get { return _DBNull_ce_index; } set { _DBNull_ce_index = value; _IsAssignment_ce_index = true; } }

        private string _ce_name;
        private bool _IsAssignment_ce_name, _DBNull_ce_name;
        /// <summary>ce_name</summary>
        public string ce_name { get { return _ce_name; } set { _ce_name = value; _IsAssignment_ce_name = true; _DBNull_ce_name = false; } }
        public bool IsAssignment_ce_name { get { return _IsAssignment_ce_name; } }
        public bool DBNull_ce_name { get { return _DBNull_ce_name; } set { _DBNull_ce_name = value; _IsAssignment_ce_name = true; } }

        private DateTime _ce_cdate;
        private bool _IsAssignment_ce_cdate, _DBNull_ce_cdate;
        /// <summary>ce_cdate</summary>
        public DateTime ce_cdate { get { return _ce_cdate; } set { _ce_cdate = value; _IsAssignment_ce_cdate = true; _DBNull_ce_cdate = false; } }
        public bool IsAssignment_ce_cdate { get { return _IsAssignment_ce_cdate; } }
        public bool DBNull_ce_cdate { get { return _DBNull_ce_cdate; } set { _DBNull_ce_cdate = value; _IsAssignment_ce_cdate = true; } }

        private DateTime _ce_udate;
        private bool _IsAssignment_ce_udate, _DBNull_ce_udate;
        /// <summary>ce_udate</summary>
        public DateTime ce_udate { get { return _ce_udate; } set { _ce_udate = value; _IsAssignment_ce_udate = true; _DBNull_ce_udate = false; } }
        public bool IsAssignment_ce_udate { get { return _IsAssignment_ce_udate; } }
        /// <summary>
        /// After DBNull_ce_udate = true then ce_udate = x, the column reads as set, DBNull_ce_udate
        /// reads false and ce_udate returns x.
        /// </summary>
        public bool DBNull_ce_udate { get { return _DBNull_ce_udate; } set { _DBNull_ce_udate = value; _IsAssignment_ce_udate = true; } }
    }
}
