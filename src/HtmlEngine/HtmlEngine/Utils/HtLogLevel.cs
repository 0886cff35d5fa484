namespace HTMLEngine
{
    /// <summary>
    /// 日志等级.
    /// </summary>
    public enum HtLogLevel
    {
        /// <summary>
        /// 调试.
        /// </summary>
        Debug,

        /// <summary>
        /// 信息.
        /// </summary>
        Info,

        /// <summary>
        /// 警告.
        /// </summary>
        Warning,

        /// <summary>
        /// 错误.
        /// </summary>
        Error
    }
}
