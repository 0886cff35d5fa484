using UnityEngine;

namespace HTMLEngine.Core
{
    /// <summary>
    /// 文本对齐方式
    /// </summary>
    enum TextAlign
    {
        /// <summary>
        /// 左对齐
        /// </summary> 
        Left,

        /// <summary>
        /// 右对齐
        /// </summary>
        Right,

        /// <summary>
        /// 中心对齐
        /// </summary>
        Center,

        /// <summary>
        /// 两端对齐
        /// </summary>
        Justify
    }
}
