namespace PS_Model
{
    /// <summary>
    /// 学生出勤情况（pr_attendance）
    /// </summary>
    public enum Attendance
    {
        /// <summary>正常</summary>
        Normal = 0,
        /// <summary>迟到</summary>
        Late = 1,
        /// <summary>早退</summary>
        Skip = 2,
        /// <summary>迟到又早退</summary>
        LateSkip = 3
    }
}
