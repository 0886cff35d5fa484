using System;

using UnityEngine;

namespace HTMLEngine.Core
{
    /// <summary>
    /// 字体样式
    /// </summary>
    [Flags]
    enum FontStyle
    {
        /// <summary>
        /// 一般
        /// </summary>
        Normal   = 0x0000,

        /// <summary>
        /// 加粗
        /// </summary>
        Bold     = 0x0001,

        /// <summary>
        /// 斜体
        /// </summary>
        Italic   = 0x0002,

        /// <summary>
        /// 下划线
        /// </summary>
        Underline = 0x0004,

        /// <summary>
        /// 删除线
        /// </summary>
        Strike   = 0x0008
    }
}
