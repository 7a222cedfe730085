/*
 * Holds one censor row as properties, one per column, and tracks for each column whether it was
 * set and whether it should be stored as NULL. Every column follows the same pattern: a backing
 * field, a value property whose setter marks the column assigned and clears its null flag, a
 * read-only IsAssignment_ flag, and a DBNull_ property whose setter also marks the column
 * assigned. Whichever of the two setters runs last decides the null flag, and nothing ever clears
 * an assigned flag, so a reused model still reports every column set earlier.
 */
using System;

namespace PS_Model
{
    /// <summary>
    /// 表N25175_Censor(巡查员)实体类：属性赋值后 IsAssignment_ 为真，DBNull_ 为真时写入 NULL
    /// </summary>
    [Serializable]
    public class N25175_Censor_Model
    {
        /// <summary>
        /// Example: on a new model both flags are false. Setting cr_id makes IsAssignment_cr_id
        /// true and DBNull_cr_id false; a later DBNull_cr_id = true keeps the value in _cr_id but
        /// leaves the null flag set.
        /// </summary>
        private Guid _cr_id;
        private bool _IsAssignment_cr_id, _DBNull_cr_id;
        /// <summary>cr_id</summary>
        public Guid cr_id { get { return _cr_id; } set { _cr_id = value; _IsAssignment_cr_id = true; _DBNull_cr_id = false; } }
        public bool IsAssignment_cr_id { get { return _IsAssignment_cr_id; } }
        /// <summary>
        /// Setting this to false still marks the column assigned, so a writer that checks the flags
        /// would send the field's current value, which is the type default if the value was never
        /// set.
        /// </summary>
        public bool DBNull_cr_id { get { return _DBNull_cr_id; } set { _DBNull_cr_id = value; _IsAssignment_cr_id = true; } }

        private int _cr_index;
        private bool _IsAssignment_cr_index, _DBNull_cr_index;
        /// <summary>cr_index</summary>
        public int cr_index { get { return _cr_index; } set { _cr_index = value; _IsAssignment_cr_index = true; _DBNull_cr_index = false; } }
        public bool IsAssignment_cr_index { get { return _IsAssignment_cr_index; } }
        public bool DBNull_cr_index { get { return _DBNull_cr_index; } set { _DBNull_cr_index = value; _IsAssignment_cr_index = true; } }

        private string _cr_name;
        private bool _IsAssignment_cr_name, _DBNull_cr_name;
        /// <summary>cr_name</summary>
        public string cr_name { get { return _cr_name; } set { _cr_name = value; _IsAssignment_cr_name = true; _DBNull_cr_name = false; } }
        public bool IsAssignment_cr_name { get { return _IsAssignment_cr_name; } }
        public bool DBNull_cr_name { get { return _DBNull_cr_name; } set { _DBNull_cr_name = value; _IsAssignment_cr_name = true; } }

        private string _cr_phone;
        private bool _IsAssignment_cr_phone, _DBNull_cr_phone;
        /// <summary>cr_phone</summary>
        public string cr_phone { get { return _cr_phone; } set { _cr_phone = value; _IsAssignment_cr_phone = true; _DBNull_cr_phone = false; } }
        public bool IsAssignment_cr_phone { get { return _IsAssignment_cr_phone; } }
        public bool DBNull_cr_phone { get { return _DBNull_cr_phone; } set { _DBNull_cr_phone = value; _IsAssignment_cr_phone = true; } }

        private string _cr_user;
        private bool _IsAssignment_cr_user, _DBNull_cr_user;
        /// <summary>cr_user</summary>
        public string cr_user { get { return _cr_user; } set { _cr_user = value; _IsAssignment_cr_user = true; _DBNull_cr_user = false; } }
        public bool IsAssignment_cr_user { get { return _IsAssignment_cr_user; } }
        public bool DBNull_cr_user { get { return _DBNull_cr_user; } set { _DBNull_cr_user = value; _IsAssignment_cr_user = true; } }

        private string _cr_pass;
        private bool _IsAssignment_cr_pass, _DBNull_cr_pass;
        /// <summary>cr_pass</summary>
        public string cr_pass { get { return _cr_pass; } set { _cr_pass = value; _IsAssignment_cr_pass = true; _DBNull_cr_pass = false; } }
        public bool IsAssignment_cr_pass { get { return _IsAssignment_cr_pass; } }
        public bool DBNull_cr_pass { get { return _DBNull_cr_pass; } set { _DBNull_cr_pass = value; _IsAssignment_cr_pass = true; } }

        private string _cr_note;
        private bool _IsAssignment_cr_note, _DBNull_cr_note;
        /// <summary>cr_note</summary>
        public string cr_note { get { return _cr_note; } set { _cr_note = value; _IsAssignment_cr_note = true; _DBNull_cr_note = false; } }
        public bool IsAssignment_cr_note { get { return _IsAssignment_cr_note; } }
        public bool DBNull_cr_note { get { return _DBNull_cr_note; } set { _DBNull_cr_note = value; _IsAssignment_cr_note = true; } }

        private bool _cr_cancel;
        private bool _IsAssignment_cr_cancel, _DBNull_cr_cancel;
        /// <summary>cr_cancel</summary>
        public bool cr_cancel { get { return _cr_cancel; } set { _cr_cancel = value; _IsAssignment_cr_cancel = true; _DBNull_cr_cancel = false; } }
        public bool IsAssignment_cr_cancel { get { return _IsAssignment_cr_cancel; } }
        public bool DBNull_cr_cancel { get { return _DBNull_cr_cancel; } set { _DBNull_cr_cancel = value; _IsAssignment_cr_cancel = true; } }

        private DateTime _cr_cdate;
        private bool _IsAssignment_cr_cdate, _DBNull_cr_cdate;
        /// <summary>cr_cdate</summary>
        public DateTime cr_cdate { get { return _cr_cdate; } set { _cr_cdate = value; _IsAssignment_cr_cdate = true; _DBNull_cr_cdate = false; } }
        public bool IsAssignment_cr_cdate { get { return _IsAssignment_cr_cdate; } }
        public bool DBNull_cr_cdate { get { return _DBNull_cr_cdate; } set { _DBNull_cr_cdate = value; _IsAssignment_cr_cdate = true; } }

        private DateTime _cr_udate;
        private bool _IsAssignment_cr_udate, _DBNull_cr_udate;
        /// <summary>cr_udate</summary>
        public DateTime cr_udate { get { return _cr_udate; } set { _cr_udate = value; _IsAssignment_cr_udate = true; _DBNull_cr_udate = false; } }
        public bool IsAssignment_cr_udate { get { return _IsAssignment_cr_udate; } }
        public bool DBNull_cr_udate { get { return _DBNull_cr_udate; } set { _DBNull_cr_udate = value; _IsAssignment_cr_udate = true; } }
    }
}
