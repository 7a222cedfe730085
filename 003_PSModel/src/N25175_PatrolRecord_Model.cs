/*
 * Represents one patrol record row. It holds a Guid id and a second Guid, int columns, two
 * strings, six bool columns and three dates. Each column is stored with a private set flag and
 * null flag. The value setter marks the column set and not null, and the null setter marks it set
 * without touching the value. The bool columns therefore have three readable states: true, false,
 * or flagged null. Assigned and unassigned defaults look alike through the value getters, so the
 * flag getters carry the real meaning. Because the class is marked [Serializable], binary
 * serialization includes the flags along with the values.
 */
using System;

namespace PS_Model
{
    /// <summary>
    /// 表N25175_PatrolRecord(巡查报告)实体类：属性赋值后 IsAssignment_ 为真，DBNull_ 为真时写入 NULL
    /// </summary>
    [Serializable]
    public class N25175_PatrolRecord_Model
    {
        private Guid _pr_id;
        /// <summary>
        /// Both flags start false, so an untouched record reports every column as neither set nor
        /// null.
        /// </summary>
        private bool _IsAssignment_pr_id, _DBNull_pr_id;
        /// <summary>pr_id</summary>
        public Guid pr_id { get { return _pr_id; } set { _pr_id = value; _IsAssignment_pr_id = true; _DBNull_pr_id = false; } }
        public bool IsAssignment_pr_id { get { return _IsAssignment_pr_id; } }
        /// <summary>
        /// DBNull_pr_id = false on a new instance sets IsAssignment_pr_id to true while pr_id stays
        /// at the default Guid.
        /// </summary>
        public bool DBNull_pr_id { get { return _DBNull_pr_id; } set { _DBNull_pr_id = value; _IsAssignment_pr_id = true; } }

        private int _pr_index;
        private bool _IsAssignment_pr_index, _DBNull_pr_index;
        /// <summary>pr_index</summary>
        public int pr_index { get { return _pr_index; } set { _pr_index = value; _IsAssignment_pr_index = true; _DBNull_pr_index = false; } }
        public bool IsAssignment_pr_index { get { return _IsAssignment_pr_index; } }
        public bool DBNull_pr_index { get { return _DBNull_pr_index; } set { _DBNull_pr_index = value; _IsAssignment_pr_index = true; } }

        /// <summary>
        /// Any Guid assigned here, the default one included, marks pr_censor set and not null.
        /// </summary>
        private Guid _pr_censor;
        private bool _IsAssignment_pr_censor, _DBNull_pr_censor;
        /// <summary>pr_censor</summary>
        public Guid pr_censor { get { return _pr_censor; } set { _pr_censor = value; _IsAssignment_pr_censor = true; _DBNull_pr_censor = false; } }
        public bool IsAssignment_pr_censor { get { return _IsAssignment_pr_censor; } }
        public bool DBNull_pr_censor { get { return _DBNull_pr_censor; } set { _DBNull_pr_censor = value; _IsAssignment_pr_censor = true; } }

        /// <summary>
        /// pr_tState, pr_truancyCauses and pr_attendance each read 0 when never set, so only their
        /// IsAssignment_ flags distinguish an assigned 0.
        /// </summary>
        private int _pr_tState;
        private bool _IsAssignment_pr_tState, _DBNull_pr_tState;
        /// <summary>pr_tState</summary>
        public int pr_tState { get { return _pr_tState; } set { _pr_tState = value; _IsAssignment_pr_tState = true; _DBNull_pr_tState = false; } }
        public bool IsAssignment_pr_tState { get { return _IsAssignment_pr_tState; } }
        public bool DBNull_pr_tState { get { return _DBNull_pr_tState; } set { _DBNull_pr_tState = value; _IsAssignment_pr_tState = true; } }

        private int _pr_truancyCauses;
        private bool _IsAssignment_pr_truancyCauses, _DBNull_pr_truancyCauses;
        /// <summary>pr_truancyCauses</summary>
        public int pr_truancyCauses { get { return _pr_truancyCauses; } set { _pr_truancyCauses = value; _IsAssignment_pr_truancyCauses = true; _DBNull_pr_truancyCauses = false; } }
        public bool IsAssignment_pr_truancyCauses { get { return _IsAssignment_pr_truancyCauses; } }
        public bool DBNull_pr_truancyCauses { get { return _DBNull_pr_truancyCauses; } set { _DBNull_pr_truancyCauses = value; _IsAssignment_pr_truancyCauses = true; } }

        /// <summary>
        /// A null string assigned to pr_tNote still counts as set and not null, because the value
        /// setter clears the null flag whatever it receives.
        /// </summary>
        private string _pr_tNote;
        private bool _IsAssignment_pr_tNote, _DBNull_pr_tNote;
        /// <summary>pr_tNote</summary>
        public string pr_tNote { get { return _pr_tNote; } set { _pr_tNote = value; _IsAssignment_pr_tNote = true; _DBNull_pr_tNote = false; } }
        public bool IsAssignment_pr_tNote { get { return _IsAssignment_pr_tNote; } }
        public bool DBNull_pr_tNote { get { return _DBNull_pr_tNote; } set { _DBNull_pr_tNote = value; _IsAssignment_pr_tNote = true; } }

        private int _pr_attendance;
        private bool _IsAssignment_pr_attendance, _DBNull_pr_attendance;
        /// <summary>pr_attendance</summary>
        public int pr_attendance { get { return _pr_attendance; } set { _pr_attendance = value; _IsAssignment_pr_attendance = true; _DBNull_pr_attendance = false; } }
        public bool IsAssignment_pr_attendance { get { return _IsAssignment_pr_attendance; } }
        public bool DBNull_pr_attendance { get { return _DBNull_pr_attendance; } set { _DBNull_pr_attendance = value; _IsAssignment_pr_attendance = true; } }

        /// <summary>
        /// pr_sState = false marks the column set, so to tell an unset column from an assigned
        /// false, compare IsAssignment_pr_sState rather than the value.
        /// </summary>
        private bool _pr_sState;
        private bool _IsAssignment_pr_sState, _DBNull_pr_sState;
        /// <summary>pr_sState</summary>
        public bool pr_sState { get { return _pr_sState; } set { _pr_sState = value; _IsAssignment_pr_sState = true; _DBNull_pr_sState = false; } }
        public bool IsAssignment_pr_sState { get { return _IsAssignment_pr_sState; } }
        public bool DBNull_pr_sState { get { return _DBNull_pr_sState; } set { _DBNull_pr_sState = value; _IsAssignment_pr_sState = true; } }

        /// <summary>
        /// DBNull_pr_cnsh = true after pr_cnsh = true leaves the stored true in place while the
        /// flag reports null.
        /// </summary>
        private bool _pr_cnsh;
        private bool _IsAssignment_pr_cnsh, _DBNull_pr_cnsh;
        /// <summary>pr_cnsh</summary>
        public bool pr_cnsh { get { return _pr_cnsh; } set { _pr_cnsh = value; _IsAssignment_pr_cnsh = true; _DBNull_pr_cnsh = false; } }
        public bool IsAssignment_pr_cnsh { get { return _IsAssignment_pr_cnsh; } }
        public bool DBNull_pr_cnsh { get { return _DBNull_pr_cnsh; } set { _DBNull_pr_cnsh = value; _IsAssignment_pr_cnsh = true; } }

        /// <summary>
        /// pr_qt and pr_qtnote are separate columns with separate flags; setting one does not
        /// change the other's value or flags.
        /// </summary>
        private bool _pr_qt;
        private bool _IsAssignment_pr_qt, _DBNull_pr_qt;
        /// <summary>pr_qt</summary>
        public bool pr_qt { get { return _pr_qt; } set { _pr_qt = value; _IsAssignment_pr_qt = true; _DBNull_pr_qt = false; } }
        public bool IsAssignment_pr_qt { get { return _IsAssignment_pr_qt; } }
        public bool DBNull_pr_qt { get { return _DBNull_pr_qt; } set { _DBNull_pr_qt = value; _IsAssignment_pr_qt = true; } }

        private string _pr_qtnote;
        private bool _IsAssignment_pr_qtnote, _DBNull_pr_qtnote;
        /// <summary>pr_qtnote</summary>
        public string pr_qtnote { get { return _pr_qtnote; } set { _pr_qtnote = value; _IsAssignment_pr_qtnote = true; _DBNull_pr_qtnote = false; } }
        public bool IsAssignment_pr_qtnote { get { return _IsAssignment_pr_qtnote; } }
        public bool DBNull_pr_qtnote { get { return _DBNull_pr_qtnote; } set { _DBNull_pr_qtnote = value; _IsAssignment_pr_qtnote = true; } }

        /// <summary>
        /// Example: pr_wsj = true then pr_wsj = false ends with the value false, set true and null
        /// false; the earlier true leaves no trace.
        /// </summary>
        private bool _pr_wsj;
        private bool _IsAssignment_pr_wsj, _DBNull_pr_wsj;
        /// <summary>pr_wsj</summary>
        public bool pr_wsj { get { return _pr_wsj; } set { _pr_wsj = value; _IsAssignment_pr_wsj = true; _DBNull_pr_wsj = false; } }
        public bool IsAssignment_pr_wsj { get { return _IsAssignment_pr_wsj; } }
        public bool DBNull_pr_wsj { get { return _DBNull_pr_wsj; } set { _DBNull_pr_wsj = value; _IsAssignment_pr_wsj = true; } }

        private bool _pr_sj;
        private bool _IsAssignment_pr_sj, _DBNull_pr_sj;
        /// <summary>pr_sj</summary>
        public bool pr_sj { get { return _pr_sj; } set { _pr_sj = value; _IsAssignment_pr_sj = true; _DBNull_pr_sj = false; } }
        public bool IsAssignment_pr_sj { get { return _IsAssignment_pr_sj; } }
        public bool DBNull_pr_sj { get { return _DBNull_pr_sj; } set { _DBNull_pr_sj = value; _IsAssignment_pr_sj = true; } }

        /// <summary>
        /// Assigning the same value twice repeats the same flag writes, so the result matches a
        /// single assignment.
        /// </summary>
        private bool _pr_cdx;
        private bool _IsAssignment_pr_cdx, _DBNull_pr_cdx;
        /// <summary>pr_cdx</summary>
        public bool pr_cdx { get { return _pr_cdx; } set { _pr_cdx = value; _IsAssignment_pr_cdx = true; _DBNull_pr_cdx = false; } }
        public bool IsAssignment_pr_cdx { get { return _IsAssignment_pr_cdx; } }
        public bool DBNull_pr_cdx { get { return _DBNull_pr_cdx; } set { _DBNull_pr_cdx = value; _IsAssignment_pr_cdx = true; } }

        /// <summary>
        /// An unset pr_prDate reads the default DateTime; check IsAssignment_pr_prDate before
        /// treating it as a real date.
        /// </summary>
        private DateTime _pr_prDate;
        private bool _IsAssignment_pr_prDate, _DBNull_pr_prDate;
        /// <summary>pr_prDate</summary>
        public DateTime pr_prDate { get { return _pr_prDate; } set { _pr_prDate = value; _IsAssignment_pr_prDate = true; _DBNull_pr_prDate = false; } }
        public bool IsAssignment_pr_prDate { get { return _IsAssignment_pr_prDate; } }
        public bool DBNull_pr_prDate { get { return _DBNull_pr_prDate; } set { _DBNull_pr_prDate = value; _IsAssignment_pr_prDate = true; } }

        private DateTime _pr_cdate;
        private bool _IsAssignment_pr_cdate, _DBNull_pr_cdate;
        /// <summary>pr_cdate</summary>
        public DateTime pr_cdate { get { return _pr_cdate; } set { _pr_cdate = value; _IsAssignment_pr_cdate = true; _DBNull_pr_cdate = false; } }
        public bool IsAssignment_pr_cdate { get { return _IsAssignment_pr_cdate; } }
        public bool DBNull_pr_cdate { get { return _DBNull_pr_cdate; } set { _DBNull_pr_cdate = value; _IsAssignment_pr_cdate = true; } }

        private DateTime _pr_udate;
        private bool _IsAssignment_pr_udate, _DBNull_pr_udate;
        /// <summary>pr_udate</summary>
        public DateTime pr_udate { get { return _pr_udate; } set { _pr_udate = value; _IsAssignment_pr_udate = true; _DBNull_pr_udate = false; } }
        public bool IsAssignment_pr_udate { get { return _IsAssignment_pr_udate; } }
        /// <summary>
        /// The null setter writes whatever bool it is given into the null flag, so DBNull_pr_udate
        /// = false after true clears the null mark without changing pr_udate.
        /// </summary>
        public bool DBNull_pr_udate { get { return _DBNull_pr_udate; } set { _DBNull_pr_udate = value; _IsAssignment_pr_udate = true; } }
    }
}
