/*
 * Holds one row of the teacher table as eight columns. Each column has a private backing field and
 * two flags. Assigning a value sets the assignment flag and clears the DBNull flag. Setting the
 * DBNull flag, to true or to false, also sets the assignment flag. So the last write decides the
 * state: DBNull_t_name = true followed by t_name = "x" leaves the column assigned and not null,
 * while the reverse order keeps "x" in the field but flags it as null. No member resets an
 * assignment flag once it is set.
 */
using System;

namespace PS_Model
{
    /// <summary>
    /// 表N25175_Teacher(教师)实体类：属性赋值后 IsAssignment_ 为真，DBNull_ 为真时写入 NULL
    /// </summary>
    [Serializable]
    public class N25175_Teacher_Model
    {
        /// <summary>
        /// Until assigned, _t_id is Guid.Empty and both flags are false, so a new instance reports
        /// no column as assigned.
        /// </summary>
        private Guid _t_id;
        private bool _IsAssignment_t_id, _DBNull_t_id;
        /// <summary>t_id</summary>
        public Guid t_id { get { return _t_id; } set { _t_id = value; _IsAssignment_t_id = true; _DBNull_t_id = false; } }
        /// <summary>
        /// Read-only: only the t_id and DBNull_t_id setters can make this true, and no member sets
        /// it back to false.
        /// </summary>
        public bool IsAssignment_t_id { get { return _IsAssignment_t_id; } }
        /// <summary>
        /// Setting this to false still marks the column as assigned, with whatever t_id currently
        /// holds, which is Guid.Empty if it was never set.
        /// </summary>
        public bool DBNull_t_id { get { return _DBNull_t_id; } set { _DBNull_t_id = value; _IsAssignment_t_id = true; } }

        private int _t_index;
        private bool _IsAssignment_t_index, _DBNull_t_index;
        /// <summary>t_index</summary>
        public int t_index { get { return _t_index; } set { _t_index = value; _IsAssignment_t_index = true; _DBNull_t_index = false; } }
        public bool IsAssignment_t_index { get { return _IsAssignment_t_index; } }
        public bool DBNull_t_index { get { return _DBNull_t_index; } set { _DBNull_t_index = value; _IsAssignment_t_index = true; } }

        /// <summary>
        /// A null assigned through t_name counts as an assigned value with the DBNull flag cleared,
        /// not as a null request; only DBNull_t_name sets that flag.
        /// </summary>
        private string _t_name;
        private bool _IsAssignment_t_name, _DBNull_t_name;
        /// <summary>t_name</summary>
        public string t_name { get { return _t_name; } set { _t_name = value; _IsAssignment_t_name = true; _DBNull_t_name = false; } }
        public bool IsAssignment_t_name { get { return _IsAssignment_t_name; } }
        public bool DBNull_t_name { get { return _DBNull_t_name; } set { _DBNull_t_name = value; _IsAssignment_t_name = true; } }

        private string _t_phone;
        private bool _IsAssignment_t_phone, _DBNull_t_phone;
        /// <summary>t_phone</summary>
        public string t_phone { get { return _t_phone; } set { _t_phone = value; _IsAssignment_t_phone = true; _DBNull_t_phone = false; } }
        public bool IsAssignment_t_phone { get { return _IsAssignment_t_phone; } }
        public bool DBNull_t_phone { get { return _DBNull_t_phone; } set { _DBNull_t_phone = value; _IsAssignment_t_phone = true; } }

        private string _t_idNumber;
        private bool _IsAssignment_t_idNumber, _DBNull_t_idNumber;
        /// <summary>t_idNumber</summary>
        public string t_idNumber { get { return _t_idNumber; } set { _t_idNumber = value; _IsAssignment_t_idNumber = true; _DBNull_t_idNumber = false; } }
        public bool IsAssignment_t_idNumber { get { return _IsAssignment_t_idNumber; } }
        public bool DBNull_t_idNumber { get { return _DBNull_t_idNumber; } set { _DBNull_t_idNumber = value; _IsAssignment_t_idNumber = true; } }

        private string _t_note;
        private bool _IsAssignment_t_note, _DBNull_t_note;
        /// <summary>t_note</summary>
        public string t_note { get { return _t_note; } set { _t_note = value; _IsAssignment_t_note = true; _DBNull_t_note = false; } }
        public bool IsAssignment_t_note { get { return _IsAssignment_t_note; } }
        public bool DBNull_t_note { get { return _DBNull_t_note; } set { _DBNull_t_note = value; _IsAssignment_t_note = true; } }

        /// <summary>
        /// Unassigned DateTime columns hold DateTime.MinValue, so read IsAssignment_t_cdate or
        /// DBNull_t_cdate rather than the value to tell an unset date.
        /// </summary>
        private DateTime _t_cdate;
        private bool _IsAssignment_t_cdate, _DBNull_t_cdate;
        /// <summary>t_cdate</summary>
        public DateTime t_cdate { get { return _t_cdate; } set { _t_cdate = value; _IsAssignment_t_cdate = true; _DBNull_t_cdate = false; } }
        public bool IsAssignment_t_cdate { get { return _IsAssignment_t_cdate; } }
        public bool DBNull_t_cdate { get { return _DBNull_t_cdate; } set { _DBNull_t_cdate = value; _IsAssignment_t_cdate = true; } }

        private DateTime _t_udate;
        private bool _IsAssignment_t_udate, _DBNull_t_udate;
        /// <summary>t_udate</summary>
        public DateTime t_udate { get { return _t_udate; } set { _t_udate = value; _IsAssignment_t_udate = true; _DBNull_t_udate = false; } }
        public bool IsAssignment_t_udate { get { return _IsAssignment_t_udate; } }
        public bool DBNull_t_udate { get { return _DBNull_t_udate; } set { _DBNull_t_udate = value; _IsAssignment_t_udate = true; } }
    }
}
