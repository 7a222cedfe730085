/*
 * Holds one row of the term table as six columns, each with a backing field, an assignment flag
 * and a DBNull flag. A value assignment sets the assignment flag and clears the DBNull flag. A
 * DBNull assignment of either value sets the assignment flag. The last write to a column decides
 * whether it is flagged as a value or as null. tr_year is stored as a Guid, not a number.
 */
using System;

namespace PS_Model
{
    /// <summary>
    /// 表N25175_Term(学期)实体类：属性赋值后 IsAssignment_ 为真，DBNull_ 为真时写入 NULL
    /// </summary>
    [Serializable]
    public class N25175_Term_Model
    {
        private Guid _tr_id;
        private bool _IsAssignment_tr_id, _DBNull_tr_id;
        /// <summary>tr_id</summary>
        public Guid tr_id { get { return _tr_id; } set { _tr_id = value; _IsAssignment_tr_id = true; _DBNull_tr_id = false; } }
        public bool IsAssignment_tr_id { get { return _IsAssignment_tr_id; } }
        /// <summary>
        /// Setting DBNull_tr_id = true after tr_id keeps the Guid in the field but flags the column
        /// as null; assigning tr_id again clears the flag.
        /// </summary>
        public bool DBNull_tr_id { get { return _DBNull_tr_id; } set { _DBNull_tr_id = value; _IsAssignment_tr_id = true; } }

        private int _tr_index;
        private bool _IsAssignment_tr_index, _DBNull_tr_index;
        /// <summary>tr_index</summary>
        public int tr_index { get { return _tr_index; } set { _tr_index = value; _IsAssignment_tr_index = true; _DBNull_tr_index = false; } }
        public bool IsAssignment_tr_index { get { return _IsAssignment_tr_index; } }
        public bool DBNull_tr_index { get { return _DBNull_tr_index; } set { _DBNull_tr_index = value; _IsAssignment_tr_index = true; } }

        /// <summary>
        /// Until assigned, _tr_year is Guid.Empty and both of its flags are false.
        /// </summary>
        private Guid _tr_year;
        private bool _IsAssignment_tr_year, _DBNull_tr_year;
        /// <summary>tr_year</summary>
        public Guid tr_year { get { return _tr_year; } set { _tr_year = value; _IsAssignment_tr_year = true; _DBNull_tr_year = false; } }
        public bool IsAssignment_tr_year { get { return _IsAssignment_tr_year; } }
        public bool DBNull_tr_year { get { return _DBNull_tr_year; } set { _DBNull_tr_year = value; _IsAssignment_tr_year = true; } }

        /// <summary>
        /// Assigning null through tr_name clears the DBNull flag; only DBNull_tr_name marks the
        /// column as null.
        /// </summary>
        private string _tr_name;
        private bool _IsAssignment_tr_name, _DBNull_tr_name;
        /// <summary>tr_name</summary>
        public string tr_name { get { return _tr_name; } set { _tr_name = value; _IsAssignment_tr_name = true; _DBNull_tr_name = false; } }
        public bool IsAssignment_tr_name { get { return _IsAssignment_tr_name; } }
        public bool DBNull_tr_name { get { return _DBNull_tr_name; } set { _DBNull_tr_name = value; _IsAssignment_tr_name = true; } }

        /// <summary>
        /// tr_cdate and tr_udate read DateTime.MinValue until assigned, so check the flags, not the
        /// value, to tell an unset date.
        /// </summary>
        private DateTime _tr_cdate;
        private bool _IsAssignment_tr_cdate, _DBNull_tr_cdate;
        /// <summary>tr_cdate</summary>
        public DateTime tr_cdate { get { return _tr_cdate; } set { _tr_cdate = value; _IsAssignment_tr_cdate = true; _DBNull_tr_cdate = false; } }
        public bool IsAssignment_tr_cdate { get { return _IsAssignment_tr_cdate; } }
        public bool DBNull_tr_cdate { get { return _DBNull_tr_cdate; } set { _DBNull_tr_cdate = value; _IsAssignment_tr_cdate = true; } }

        private DateTime _tr_udate;
        private bool _IsAssignment_tr_udate, _DBNull_tr_udate;
        /// <summary>tr_udate</summary>
        public DateTime tr_udate { get { return _tr_udate; } set { _tr_udate = value; _IsAssignment_tr_udate = true; _DBNull_tr_udate = false; } }
        public bool IsAssignment_tr_udate { get { return _IsAssignment_tr_udate; } }
        public bool DBNull_tr_udate { get { return _DBNull_tr_udate; } set { _DBNull_tr_udate = value; _IsAssignment_tr_udate = true; } }
    }
}
