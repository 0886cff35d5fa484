using System;

using UnityEngine;

namespace HTMLEngine.Core
{
    /// <summary>
    /// 文字装饰
    /// </summary>
    [Flags]
    enum DrawTextDeco
    {
        /// <summary>
        /// 无装饰
        /// </summary>
        None = 0,

        /// <summary>
        /// 下划线
        /// </summary>
        Underline,

        /// <summary>
        /// 删除线
        /// </summary>
        Strike
    }
}
