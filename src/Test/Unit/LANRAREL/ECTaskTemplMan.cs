using System.Runtime.InteropServices;

//任务模板管理在原生任务库 (AzureMobile, 与 TaskInterface 同一个库) 里, 这里是它导出的入口
public static class ECTaskTemplMan
{
    const string DLL_NAME = "AzureMobile";

    [DllImport(DLL_NAME)]
    public static extern void task_InitInterface(byte[] activeList, int activeSize, byte[] finishedList, int finishedSize, byte[] finishedTimeList, int finishedTimeSize, int timestamp);

    [DllImport(DLL_NAME)]
    public static extern void task_OnServerNotify(byte[] data, int size);
}
