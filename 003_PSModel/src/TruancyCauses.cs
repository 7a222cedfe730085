namespace PS_Model
{
    /// <summary>
    /// 教师不在岗原因（pr_truancyCauses）
    /// </summary>
    public enum TruancyCauses
    {
        /// <summary>未知</summary>
        UnKnow = 0,
        /// <summary>开会</summary>
        Meeting = 1,
        /// <summary>请假</summary>
        Leave = 2,
        /// <summary>旷课</summary>
        Absout = 3,
        /// <summary>早退</summary>
        Skip = 4,
        /// <summary>迟到</summary>
        Late = 5,
        /// <summary>出差</summary>
        BusinessTrip = 6,
        /// <summary>公务</summary>
        Duty = 7,
        /// <summary>其他</summary>
        Other = 8
    }
}
