namespace Train_DBUtility
{
    /// <summary>
    /// 条件运算方式
    /// </summary>
    public enum OperType
    {
        /// <summary>
        /// 包含（文本），其它类型的值按相等比较
        /// </summary>
        Like,
        /// <summary>
        /// 相等
        /// </summary>
        Equal
    }
}
