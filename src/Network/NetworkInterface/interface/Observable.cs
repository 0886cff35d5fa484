namespace LANRAREL.Common
{
    /// <summary>
    /// 被观察者：Observer.update 的第一个参数；游戏中没有登记观察者的代码，所以只有类型本身
    /// </summary>
    public class Observable
    {
    }
}
