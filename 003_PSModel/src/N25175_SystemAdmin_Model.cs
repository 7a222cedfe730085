/*
 * Holds one system administrator row as a Guid id, an index, seven string columns and two dates.
 * Each column has a backing field and two private flags. A value assignment marks the column set
 * and not null, while a null assignment marks it set and keeps the stored value. [Serializable]
 * makes every private field part of binary-serialized state, the flags included.
 */
using System;

namespace PS_Model
{
    /// <summary>
    /// 表N25175_SystemAdmin(系统管理员)实体类：属性赋值后 IsAssignment_ 为真，DBNull_ 为真时写入 NULL
    /// </summary>
    [Serializable]
    public class N25175_SystemAdmin_Model
    {
        private Guid _sa_id;
        /// <summary>
        /// Both flags start false, and no member resets them, so a reused instance keeps earlier
        /// columns marked as set.
        /// </summary>
        private bool _IsAssignment_sa_id, _DBNull_sa_id;
        /// <summary>sa_id</summary>
        public Guid sa_id { get { return _sa_id; } set { _sa_id = value; _IsAssignment_sa_id = true; _DBNull_sa_id = false; } }
        public bool IsAssignment_sa_id { get { return _IsAssignment_sa_id; } }
        /// <summary>
        /// DBNull_sa_id = false still marks the column set, leaving sa_id at its default Guid.
        /// </summary>
        public bool DBNull_sa_id { get { return _DBNull_sa_id; } set { _DBNull_sa_id = value; _IsAssignment_sa_id = true; } }

        /// <summary>
        /// sa_index reads 0 when never set, the same as an assigned 0; only IsAssignment_sa_index
        /// tells them apart.
        /// </summary>
        private int _sa_index;
        private bool _IsAssignment_sa_index, _DBNull_sa_index;
        /// <summary>sa_index</summary>
        public int sa_index { get { return _sa_index; } set { _sa_index = value; _IsAssignment_sa_index = true; _DBNull_sa_index = false; } }
        public bool IsAssignment_sa_index { get { return _IsAssignment_sa_index; } }
        public bool DBNull_sa_index { get { return _DBNull_sa_index; } set { _DBNull_sa_index = value; _IsAssignment_sa_index = true; } }

        /// <summary>
        /// Each string column stores exactly the reference it receives, with no trimming, length
        /// check or other change in the setter.
        /// </summary>
        private string _sa_user;
        private bool _IsAssignment_sa_user, _DBNull_sa_user;
        /// <summary>sa_user</summary>
        public string sa_user { get { return _sa_user; } set { _sa_user = value; _IsAssignment_sa_user = true; _DBNull_sa_user = false; } }
        public bool IsAssignment_sa_user { get { return _IsAssignment_sa_user; } }
        public bool DBNull_sa_user { get { return _DBNull_sa_user; } set { _DBNull_sa_user = value; _IsAssignment_sa_user = true; } }

        /// <summary>
        /// sa_pass = null marks the column set and not null, because the value setter always clears
        /// the null flag.
        /// </summary>
        private string _sa_pass;
        private bool _IsAssignment_sa_pass, _DBNull_sa_pass;
        /// <summary>sa_pass</summary>
        public string sa_pass { get { return _sa_pass; } set { _sa_pass = value; _IsAssignment_sa_pass = true; _DBNull_sa_pass = false; } }
        public bool IsAssignment_sa_pass { get { return _IsAssignment_sa_pass; } }
        public bool DBNull_sa_pass { get { return _DBNull_sa_pass; } set { _DBNull_sa_pass = value; _IsAssignment_sa_pass = true; } }

        private string _sa_name;
        private bool _IsAssignment_sa_name, _DBNull_sa_name;
        /// <summary>sa_name</summary>
        public string sa_name { get { return _sa_name; } set { _sa_name = value; _IsAssignment_sa_name = true; _DBNull_sa_name = false; } }
        public bool IsAssignment_sa_name { get { return _IsAssignment_sa_name; } }
        public bool DBNull_sa_name { get { return _DBNull_sa_name; } set { _DBNull_sa_name = value; _IsAssignment_sa_name = true; } }

        /// <summary>
        /// Setting DBNull_sa_note = true keeps the earlier sa_note string in the backing field, so
        /// the getter still returns it while the flag says null.
        /// </summary>
        private string _sa_note;
        private bool _IsAssignment_sa_note, _DBNull_sa_note;
        /// <summary>sa_note</summary>
        public string sa_note { get { return _sa_note; } set { _sa_note = value; _IsAssignment_sa_note = true; _DBNull_sa_note = false; } }
        public bool IsAssignment_sa_note { get { return _IsAssignment_sa_note; } }
        public bool DBNull_sa_note { get { return _DBNull_sa_note; } set { _DBNull_sa_note = value; _IsAssignment_sa_note = true; } }

        /// <summary>
        /// sa_question and sa_answer carry independent flags; assigning one leaves the other's
        /// value and flags unchanged.
        /// </summary>
        private string _sa_question;
        private bool _IsAssignment_sa_question, _DBNull_sa_question;
        /// <summary>sa_question</summary>
        public string sa_question { get { return _sa_question; } set { _sa_question = value; _IsAssignment_sa_question = true; _DBNull_sa_question = false; } }
        public bool IsAssignment_sa_question { get { return _IsAssignment_sa_question; } }
        public bool DBNull_sa_question { get { return _DBNull_sa_question; } set { _DBNull_sa_question = value; _IsAssignment_sa_question = true; } }

        private string _sa_answer;
        private bool _IsAssignment_sa_answer, _DBNull_sa_answer;
        /// <summary>sa_answer</summary>
        public string sa_answer { get { return _sa_answer; } set { _sa_answer = value; _IsAssignment_sa_answer = true; _DBNull_sa_answer = false; } }
        public bool IsAssignment_sa_answer { get { return _IsAssignment_sa_answer; } }
        public bool DBNull_sa_answer { get { return _DBNull_sa_answer; } set { _DBNull_sa_answer = value; _IsAssignment_sa_answer = true; } }

        /// <summary>
        /// Example: sa_phone = "x" then DBNull_sa_phone = true then DBNull_sa_phone = false ends
        /// with "x" stored, set true and null false.
        /// </summary>
        private string _sa_phone;
        private bool _IsAssignment_sa_phone, _DBNull_sa_phone;
        /// <summary>sa_phone</summary>
        public string sa_phone { get { return _sa_phone; } set { _sa_phone = value; _IsAssignment_sa_phone = true; _DBNull_sa_phone = false; } }
        public bool IsAssignment_sa_phone { get { return _IsAssignment_sa_phone; } }
        public bool DBNull_sa_phone { get { return _DBNull_sa_phone; } set { _DBNull_sa_phone = value; _IsAssignment_sa_phone = true; } }

        /// <summary>
        /// An unset sa_cdate reads the default DateTime, so check IsAssignment_sa_cdate before
        /// treating it as a real date.
        /// </summary>
        private DateTime _sa_cdate;
        private bool _IsAssignment_sa_cdate, _DBNull_sa_cdate;
        /// <summary>sa_cdate</summary>
        public DateTime sa_cdate { get { return _sa_cdate; } set { _sa_cdate = value; _IsAssignment_sa_cdate = true; _DBNull_sa_cdate = false; } }
        public bool IsAssignment_sa_cdate { get { return _IsAssignment_sa_cdate; } }
        public bool DBNull_sa_cdate { get { return _DBNull_sa_cdate; } set { _DBNull_sa_cdate = value; _IsAssignment_sa_cdate = true; } }

        private DateTime _sa_udate;
        private bool _IsAssignment_sa_udate, _DBNull_sa_udate;
        /// <summary>sa_udate</summary>
        public DateTime sa_udate { get { return _sa_udate; } set { _sa_udate = value; _IsAssignment_sa_udate = true; _DBNull_sa_udate = false; } }
        public bool IsAssignment_sa_udate { get { return _IsAssignment_sa_udate; } }
        /// <summary>
        /// The null setter writes whatever it is given, so assigning false after true clears the
        /// null mark while sa_udate keeps its value.
        /// </summary>
        public bool DBNull_sa_udate { get { return _DBNull_sa_udate; } set { _DBNull_sa_udate = value; _IsAssignment_sa_udate = true; } }
    }
}
