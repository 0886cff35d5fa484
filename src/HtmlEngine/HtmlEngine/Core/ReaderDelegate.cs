namespace HTMLEngine.Core
{
    /// <summary>
    /// 读取回调
    /// </summary>
    internal delegate bool ReaderDelegate(Reader reader);
}
