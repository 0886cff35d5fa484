/*
 * Value-type record holding a double time and two unsigned 16-bit counters.
 */
namespace LANRAREL.IO
{
	/// <summary>
	/// 用于记录对象同步相关信息
	/// </summary>
    public struct SyncInfo
    {
        public double RecvTime;
        public ushort Times;
        public ushort UserData;
    }
}
