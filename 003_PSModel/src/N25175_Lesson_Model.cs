/*
 * Models one lesson row as a Guid id, an index, four further Guid columns, two string columns, a
 * section number and three dates. Each column has a backing field plus two private flags.
 * Assigning a value marks the column set and not null; assigning the null flag marks it set and
 * leaves the value as it was. Callers read the IsAssignment_ and DBNull_ getters to learn which
 * columns were touched and which are flagged null, since the values alone cannot show either.
 */
using System;

namespace PS_Model
{
    /// <summary>
    /// 表N25175_Lesson(课节)实体类：属性赋值后 IsAssignment_ 为真，DBNull_ 为真时写入 NULL
    /// </summary>
    [Serializable]
    public class N25175_Lesson_Model
    {
        private Guid _l_id;
        /// <summary>
        /// Both flags start false on a new instance, and no member here sets them back to false
        /// once a setter has run.
        /// </summary>
        private bool _IsAssignment_l_id, _DBNull_l_id;
        /// <summary>l_id</summary>
        public Guid l_id { get { return _l_id; } set { _l_id = value; _IsAssignment_l_id = true; _DBNull_l_id = false; } }
        public bool IsAssignment_l_id { get { return _IsAssignment_l_id; } }
        public bool DBNull_l_id { get { return _DBNull_l_id; } set { _DBNull_l_id = value; _IsAssignment_l_id = true; } }

        private int _l_index;
        private bool _IsAssignment_l_index, _DBNull_l_index;
        /// <summary>l_index</summary>
        public int l_index { get { return _l_index; } set { _l_index = value; _IsAssignment_l_index = true; _DBNull_l_index = false; } }
        public bool IsAssignment_l_index { get { return _IsAssignment_l_index; } }
        public bool DBNull_l_index { get { return _DBNull_l_index; } set { _DBNull_l_index = value; _IsAssignment_l_index = true; } }

        /// <summary>
        /// Any Guid marks l_term set, the default one included. A Guid cannot itself be null, so
        /// DBNull_l_term is the only null signal for this column.
        /// </summary>
        private Guid _l_term;
        private bool _IsAssignment_l_term, _DBNull_l_term;
        /// <summary>l_term</summary>
        public Guid l_term { get { return _l_term; } set { _l_term = value; _IsAssignment_l_term = true; _DBNull_l_term = false; } }
        public bool IsAssignment_l_term { get { return _IsAssignment_l_term; } }
        public bool DBNull_l_term { get { return _DBNull_l_term; } set { _DBNull_l_term = value; _IsAssignment_l_term = true; } }

        private Guid _l_class;
        private bool _IsAssignment_l_class, _DBNull_l_class;
        /// <summary>l_class</summary>
        public Guid l_class { get { return _l_class; } set { _l_class = value; _IsAssignment_l_class = true; _DBNull_l_class = false; } }
        public bool IsAssignment_l_class { get { return _IsAssignment_l_class; } }
        /// <summary>
        /// Setting DBNull_l_class = true keeps whatever l_class held, so reading l_class afterwards
        /// still returns that earlier Guid even though the flag says null.
        /// </summary>
        public bool DBNull_l_class { get { return _DBNull_l_class; } set { _DBNull_l_class = value; _IsAssignment_l_class = true; } }

        private Guid _l_teacher;
        private bool _IsAssignment_l_teacher, _DBNull_l_teacher;
        /// <summary>l_teacher</summary>
        public Guid l_teacher { get { return _l_teacher; } set { _l_teacher = value; _IsAssignment_l_teacher = true; _DBNull_l_teacher = false; } }
        public bool IsAssignment_l_teacher { get { return _IsAssignment_l_teacher; } }
        public bool DBNull_l_teacher { get { return _DBNull_l_teacher; } set { _DBNull_l_teacher = value; _IsAssignment_l_teacher = true; } }

        /// <summary>
        /// l_timeSlot = null goes through the normal setter, so the column counts as set and not
        /// null while the stored string is null.
        /// </summary>
        private string _l_timeSlot;
        private bool _IsAssignment_l_timeSlot, _DBNull_l_timeSlot;
        /// <summary>l_timeSlot</summary>
        public string l_timeSlot { get { return _l_timeSlot; } set { _l_timeSlot = value; _IsAssignment_l_timeSlot = true; _DBNull_l_timeSlot = false; } }
        public bool IsAssignment_l_timeSlot { get { return _IsAssignment_l_timeSlot; } }
        public bool DBNull_l_timeSlot { get { return _DBNull_l_timeSlot; } set { _DBNull_l_timeSlot = value; _IsAssignment_l_timeSlot = true; } }

        /// <summary>
        /// An unset l_section reads 0, the same as an assigned 0; IsAssignment_l_section separates
        /// the two cases.
        /// </summary>
        private int _l_section;
        private bool _IsAssignment_l_section, _DBNull_l_section;
        /// <summary>l_section</summary>
        public int l_section { get { return _l_section; } set { _l_section = value; _IsAssignment_l_section = true; _DBNull_l_section = false; } }
        public bool IsAssignment_l_section { get { return _IsAssignment_l_section; } }
        public bool DBNull_l_section { get { return _DBNull_l_section; } set { _DBNull_l_section = value; _IsAssignment_l_section = true; } }

        private Guid _l_course;
        private bool _IsAssignment_l_course, _DBNull_l_course;
        /// <summary>l_course</summary>
        public Guid l_course { get { return _l_course; } set { _l_course = value; _IsAssignment_l_course = true; _DBNull_l_course = false; } }
        public bool IsAssignment_l_course { get { return _IsAssignment_l_course; } }
        /// <summary>
        /// Example sequence: l_course = g makes set true and null false, DBNull_l_course = true
        /// keeps g with null true, and l_course = h ends with h, set true and null false.
        /// </summary>
        public bool DBNull_l_course { get { return _DBNull_l_course; } set { _DBNull_l_course = value; _IsAssignment_l_course = true; } }

        private string _l_classroom;
        private bool _IsAssignment_l_classroom, _DBNull_l_classroom;
        /// <summary>l_classroom</summary>
        public string l_classroom { get { return _l_classroom; } set { _l_classroom = value; _IsAssignment_l_classroom = true; _DBNull_l_classroom = false; } }
        public bool IsAssignment_l_classroom { get { return _IsAssignment_l_classroom; } }
        public bool DBNull_l_classroom { get { return _DBNull_l_classroom; } set { _DBNull_l_classroom = value; _IsAssignment_l_classroom = true; } }

        /// <summary>
        /// An unset l_sectionDate reads the default DateTime, so check IsAssignment_l_sectionDate
        /// before treating the value as a real date.
        /// </summary>
        private DateTime _l_sectionDate;
        private bool _IsAssignment_l_sectionDate, _DBNull_l_sectionDate;
        /// <summary>l_sectionDate</summary>
        public DateTime l_sectionDate { get { return _l_sectionDate; } set { _l_sectionDate = value; _IsAssignment_l_sectionDate = true; _DBNull_l_sectionDate = false; } }
        public bool IsAssignment_l_sectionDate { get { return _IsAssignment_l_sectionDate; } }
        public bool DBNull_l_sectionDate { get { return _DBNull_l_sectionDate; } set { _DBNull_l_sectionDate = value; _IsAssignment_l_sectionDate = true; } }

        private DateTime _l_cdate;
        private bool _IsAssignment_l_cdate, _DBNull_l_cdate;
        /// <summary>l_cdate</summary>
        public DateTime l_cdate { get { return _l_cdate; } set { _l_cdate = value; _IsAssignment_l_cdate = true; _DBNull_l_cdate = false; } }
        public bool IsAssignment_l_cdate { get { return _IsAssignment_l_cdate; } }
        public bool DBNull_l_cdate { get { return _DBNull_l_cdate; } set { _DBNull_l_cdate = value; _IsAssignment_l_cdate = true; } }

        private DateTime _l_udate;
        private bool _IsAssignment_l_udate, _DBNull_l_udate;
        /// <summary>l_udate</summary>
        public DateTime l_udate { get { return _l_udate; } set { _l_udate = value; _IsAssignment_l_udate = true; _DBNull_l_udate = false; } }
        public bool IsAssignment_l_udate { get { return _IsAssignment_l_udate; } }
        /// <summary>
        /// Writing DBNull_l_udate = false on an untouched instance still flips IsAssignment_l_udate
        /// to true, with l_udate left at its default.
        /// </summary>
        public bool DBNull_l_udate { get { return _DBNull_l_udate; } set { _DBNull_l_udate = value; _IsAssignment_l_udate = true; } }
    }
}
