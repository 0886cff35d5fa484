using UnityEngine;

namespace HTMLEngine.Core
{
    /// <summary>
    /// 文本效果
    /// </summary>
    public enum DrawTextEffect
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// 阴影
        /// </summary>
        Shadow,

        /// <summary>
        /// 描边
        /// </summary>
        Outline
    }
}
