/*
 * Bridges a native task library and the game session. Init registers three managed callbacks with
 * the native side: the server GMT time, the time zone bias, and outgoing notifications, which are
 * wrapped as command 22 and sent to the server. Incoming task packets are decoded into byte
 * buffers and handed to ECTaskTemplMan. Init must run before native code calls back.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AOT;

public class cmd_task_data
{
	public uint			active_list_size;
	public byte[]		active_list;
	public uint			finished_list_size;
	public byte[]		finished_list;
	public uint			finished_time_list_size;
	public byte[]		finished_time_list;
	public int			timestamp;
	public cmd_task_data()
	{
	}
	/// <summary>
	/// Reads three length-prefixed byte lists in a fixed order (active, finished, finished time),
	/// each with a uint32 count, then an int32 timestamp. This order must match the sender's
	/// layout.
	/// </summary>
	public void unmarshal(BinaryReader br)
	{
		active_list_size = br.ReadUInt32();
		active_list = ReadList(br, active_list_size);
		finished_list_size = br.ReadUInt32();
		finished_list = ReadList(br, finished_list_size);
		finished_time_list_size = br.ReadUInt32();
		finished_time_list = ReadList(br, finished_time_list_size);
		timestamp = br.ReadInt32();
	}
	private static byte[] ReadList(BinaryReader br, uint size)
	{
		// A zero count gives null, not an empty array, so callers must map null to length 0.
		if (size == 0)
			return null;
		Stream s = br.BaseStream;
		// Throws before reading if the count cannot fit an int or, on a seekable stream, exceeds
		// the bytes left. For example, a size of 100 with 40 bytes remaining throws.
		if (size > int.MaxValue || (s.CanSeek && size > s.Length - s.Position))
			throw new EndOfStreamException();
		return br.ReadBytes((int)size);
	}
}

public class cmd_task_var_data
{
	public byte[]		data;
	public cmd_task_var_data()
	{
	}
	public void unmarshal(BinaryReader br)
	{
		// The uint16 prefix caps the payload at 65535 bytes; a zero length gives null.
		ushort len = br.ReadUInt16();
		data = len <= 0 ? null : br.ReadBytes((int)len);
	}
}
namespace LANRAREL
{
	public class cmd_task_notify : Command
	{
		public const int COMMAND_TYPE = 22;
		public uint		size;
		public byte[]	placeholder;
		public cmd_task_notify() : base(COMMAND_TYPE)
		{
		}
		/// <summary>
		/// BinaryWriter.Write(byte[]) writes no length prefix of its own, so the size field written
		/// first is the only length the receiver sees.
		/// </summary>
		public override void marshal(BinaryWriter bw)
		{
			bw.Write(size);
			bw.Write(placeholder);
		}
	}
}

public class TaskInterface
{
    const string DLL_NAME = "AzureMobile";

    [DllImport(DLL_NAME)]
    static extern void TaskSetCallBack_GetCurTime(GetCurTime_memberCallback func);

    [DllImport(DLL_NAME)]
    static extern void TaskSetCallBack_GetTimeZoneBias(GetTimeZoneBias_memberCallback func);

    [DllImport(DLL_NAME)]
    static extern void TaskSetCallBack_NotifyServer(NotifyServerCallback func);

	public TaskInterface()
    {
    }

    public delegate uint GetCurTime_memberCallback();
    public delegate int GetTimeZoneBias_memberCallback();
    public delegate void NotifyServerCallback(IntPtr pBuf, uint sz);

    /// <summary>
    /// Keeps every registered delegate reachable for the process lifetime, so the garbage collector
    /// cannot reclaim a delegate while native code still holds its function pointer.
    /// </summary>
    static List<System.Object> m_Delegates = new List<System.Object>();
    static T AddDelegate<T>(T func)
    {
        m_Delegates.Add(func);
        return func;
    }

    public static void SetupCallbacks()
    {
        TaskSetCallBack_GetCurTime(AddDelegate(new GetCurTime_memberCallback(GetCurTime_member)));
        TaskSetCallBack_GetTimeZoneBias(AddDelegate(new GetTimeZoneBias_memberCallback(GetTimeZoneBias_member)));
        TaskSetCallBack_NotifyServer(AddDelegate(new NotifyServerCallback(NotifyServer)));
    }

	[MonoPInvokeCallback(typeof(GetCurTime_memberCallback))]
	public static uint GetCurTime_member()
	{
		return (uint)ECGame.Instance.TimeMgr.GetServerGMTTime();
	}

	
	[MonoPInvokeCallback(typeof(GetTimeZoneBias_memberCallback))]
	public static int GetTimeZoneBias_member()
	{
		return ECGame.Instance.TimeMgr.GetTimeZoneBias();
	}

	[MonoPInvokeCallback(typeof(NotifyServerCallback))]
	public static void NotifyServer(IntPtr pBuf, uint sz)
	{
		// Copies sz bytes out of native memory into a managed array before the command is built
		// and sent.
		byte[] p= new byte[sz];
		Marshal.Copy(pBuf,p,0,p.Length);

		LANRAREL.cmd_task_notify task_notify = new LANRAREL.cmd_task_notify();
		task_notify.size = (uint)p.Length;
		task_notify.placeholder = p;
		ECGameSession.Instance().SendGameData(task_notify);
	}

	public static void Init()
	{
		SetupCallbacks();
	}

	public static void OnCmd_TaskData(BinaryReader br)
	{
		cmd_task_data task_data = new cmd_task_data();
		task_data.unmarshal(br);
		// Each list's length comes from the array itself, with null lists passed as 0.
		ECTaskTemplMan.task_InitInterface(
				task_data.active_list,task_data.active_list == null ? 0 : task_data.active_list.Length,
				task_data.finished_list,task_data.finished_list == null ? 0 : task_data.finished_list.Length,
				task_data.finished_time_list,task_data.finished_time_list == null ? 0 : task_data.finished_time_list.Length,
				task_data.timestamp);
	}

	public static void OnCmd_HostTaskData(BinaryReader br)
	{
		cmd_task_var_data host_task_data = new cmd_task_var_data();
		host_task_data.unmarshal(br);

		ECTaskTemplMan.task_OnServerNotify(host_task_data.data,host_task_data.data == null ? 0 : host_task_data.data.Length);
	}
}
