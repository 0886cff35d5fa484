namespace HTMLEngine.Core
{
    /// <summary>
    /// 垂直对齐方式
    /// </summary>
    enum VertAlign
    {
        /// <summary>
        /// 顶部对齐
        /// </summary>
        Top,

        /// <summary>
        /// 中间对齐
        /// </summary>
        Middle,

        /// <summary>
        /// 底部对齐
        /// </summary>
        Bottom
    }
}
