/*
 * Defines network messages as Protocol subclasses, each with its own fixed type code, that copy
 * their fields to and from an OctetsStream. In each class, marshal writes the fields in a fixed
 * order and unmarshal reads them back in that same order with the same types, so the two methods
 * must always change together. Clone builds a new instance and copies each field, calling
 * Octets.Clone for byte fields. CommonData is the exception: it wraps an already built stream,
 * appends that stream's bytes as they are, and keeps the incoming stream on unmarshal instead of
 * reading fields from it.
 */
using System;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
public class CommonData : Protocol
	{
		/// <summary>
		/// Set only by the two-argument constructor or by unmarshal; marshal needs it to be
		/// non-null, so an instance built with only a type must be unmarshalled before it is
		/// marshalled.
		/// </summary>
		private OctetsStream m_os;
		
		public CommonData(int iType)
			: base(iType,65536,1)
		{
		}

		public CommonData(int iType,OctetsStream os)
			: base(iType,65536,1)
		{
			m_os=os;
		}

		public OctetsStream GetData() { return m_os;}
		/// <summary>
		/// Always throws, so a CommonData must not go through any path that clones protocols.
		/// </summary>
		public override Object Clone()
		{
			throw new Exception("CommonData can't Clone");
		}
		/// <summary>
		/// Appends the first size() bytes of the held stream's buffer onto os, with no field
		/// structure of its own.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			os.push_bytes(m_os.buffer(),m_os.size());
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// The stream itself is kept, unparsed, for later reading through GetData. Because null
			// is returned instead of os, callers must not chain further reads on the result.
			m_os = os;	// Force
			return null;	// Use nothing.
		}
	}
/// <summary>
/// Wire order is the three Octets fields followed by the three uint fields.
/// </summary>
public class DirInfo : Protocol
	{
		public const int PROTOCOL_TYPE = 7101;
		public Octets serverList;/* 网关列表 */
		public Octets version;/* 版本号 */
		public Octets versionList;/* 支持的版本号列表 */

		/// <summary>
		/// Nothing in this class keeps these three values in step with the Octets sizes. They are
		/// sent and received exactly as assigned, so the sender has to fill them in.
		/// </summary>
		public uint serverListLength;/* 网关列表长度，实际确定于数组长度 */
		public uint versionLength;/* 版本号长度，实际确定于数组长度 */
		public uint versionListLength;/* 支持的版本号列表长度，实际确定于数组长度 */

		public DirInfo()
			: base (PROTOCOL_TYPE,32768,1)
		{
			serverList = new Octets();
			version = new Octets();
			versionList = new Octets();

			serverListLength = 0;
			versionLength = 0;
			versionListLength = 0;
		}

		public override Object Clone()
		{
			DirInfo o = new DirInfo();
			o.serverList = (Octets)serverList.Clone();
			o.version = (Octets)version.Clone();
			o.versionList = (Octets)versionList.Clone();
			o.serverListLength = serverListLength;
			o.versionLength = versionLength;
			o.versionListLength = versionListLength;
			return o;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(serverList);
			os.marshal(version);
			os.marshal(versionList);
			os.marshal(serverListLength);
			os.marshal(versionLength);
			os.marshal(versionListLength);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			serverList = os.unmarshal_Octets();
			version = os.unmarshal_Octets();
			versionList = os.unmarshal_Octets();
			serverListLength = os.unmarshal_uint();
			versionLength = os.unmarshal_uint();
			versionListLength = os.unmarshal_uint();
			return os;
		}
	}
public class GameDataSend : Protocol
	{
		public const int PROTOCOL_TYPE = 34;
		public Octets data;	// raw data from client/server
		/// <summary>
		/// Neither marshalled nor copied by Clone, so it exists only on the local instance.
		/// </summary>
		public Command rawCommand;

		public GameDataSend()
			: base (PROTOCOL_TYPE,65535,1)
		{
			data = new Octets();
		}
		
		public override Object Clone()
		{
			GameDataSend o = new GameDataSend();
			o.data = (Octets)data.Clone();
			return o;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(data);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			data = os.unmarshal_Octets();
			return os;
		}


	}
public class KeepAlive : Protocol
	{
		public const int PROTOCOL_TYPE=90;
		
		public sbyte code;
		
		public KeepAlive() : base (PROTOCOL_TYPE,16,0) {}

		/// <summary>
		/// Static, so one pair of timestamps is shared by every KeepAlive instance. Marshal and
		/// Clone ignore them.
		/// </summary>
		static public float Lastsend = 0;
		static public float LastReceive = 0;

		public override Object Clone()
		{
			KeepAlive o = new KeepAlive();
			o.code = code;
			return o;
		}
		
		/// <summary>
		/// The body is a single signed byte.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(code);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			code = os.unmarshal_sbyte();
			return os;
		}
	}
public class ProtocolDefault : Protocol
	{
		public const int PROTOCOL_TYPE = 0;
		
		/// <summary>
		/// Not written by marshal or copied by Clone, so a clone starts with 0.
		/// </summary>
		public int errorType;
		
		public ProtocolDefault()
			: base (PROTOCOL_TYPE,16,0)
		{
		}
		/// <summary>
		/// The argument sets errorType only; the protocol type stays 0.
		/// </summary>
		public ProtocolDefault(int type)
			: base (PROTOCOL_TYPE,16,0)
		{
			errorType = type;
		}

		public override Object Clone()
		{
			ProtocolDefault o = new ProtocolDefault();
			return o;
		}

		/// <summary>
		/// Writes nothing and reads nothing, so the message body is empty in both directions.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			return os;
		}
	}
public class KeyExchange : Protocol
	{
		public const int PROTOCOL_TYPE = 2;
		/// <summary>
		/// The only field on the wire. Clone gives the copy the result of nonce.Clone().
		/// </summary>
		public Octets nonce = new Octets();

		public KeyExchange()
			: base (PROTOCOL_TYPE,32,101)
		{
		}

		public override Object Clone()
		{
			KeyExchange o = new KeyExchange();
			o.nonce = (Octets)nonce.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(nonce);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			nonce = os.unmarshal_Octets();
			return os;
		}
	}
public class MarshalData : Protocol
	{
		public const int PROTOCOL_TYPE = 56;
		
		public Octets data;    // 客户端需要映射的数据
		public uint localsid;	// 客户端SID
		
		public MarshalData() : base (PROTOCOL_TYPE,65536,1)
		{
			data = new Octets();
			localsid = 0;
		}
		
		public override Object Clone()
		{
			MarshalData o = new MarshalData();
			o.data = (Octets)data.Clone();
			o.localsid = localsid;
			return o;
		}
		
		/// <summary>
		/// Wire order is data, then localsid.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(data);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			data = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
public class Response : Protocol
	{
		public const int PROTOCOL_TYPE = 3;
		public Octets	identity;
		public int		userid;
		public sbyte	algo;
		public Octets	response;
		public Octets	device_info;
		public Octets	channel;
		public Octets	platform;	// strings seperated with comma, same as 6305.
		public Octets	ext;		// reserved
		public Octets	subpanel;		// sub panel info for login

		public Response()
			: base (PROTOCOL_TYPE,1024,101)
		{
			identity = new Octets();
		    userid = 0;
		    algo = 0;
		    response = new Octets();
		    device_info = new Octets();
		    channel = new Octets();
		    platform = new Octets();
		    ext = new Octets();
		    subpanel = new Octets();
		}
		public override Object Clone()
		{
			Response o = new Response();
		    o.identity = (Octets)identity.Clone();
		    o.userid = userid;
		    o.algo = algo;
		    o.response = (Octets)response.Clone();
		    o.device_info = (Octets)device_info.Clone();
		    o.channel = (Octets)channel.Clone();
		    o.platform = (Octets)platform.Clone();
		    o.ext = (Octets)ext.Clone();
			o.subpanel = (Octets)subpanel.Clone();
		    return o;
		}
		/// <summary>
		/// Nine fields go out in this order. Unmarshal reads them in the same order with matching
		/// types (int userid, sbyte algo), so adding or moving a field means editing both methods.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(identity);
		    os.marshal(userid);
		    os.marshal(algo);
		    os.marshal(response);
		    os.marshal(device_info);
		    os.marshal(channel);
		    os.marshal(platform);
		    os.marshal(ext);
		    os.marshal(subpanel);
		    return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			identity = os.unmarshal_Octets();
			userid = os.unmarshal_int();
			algo = os.unmarshal_sbyte();
			response = os.unmarshal_Octets();
			device_info = os.unmarshal_Octets();
			channel = os.unmarshal_Octets();
			platform = os.unmarshal_Octets();
			ext = os.unmarshal_Octets();
			subpanel = os.unmarshal_Octets();
			return os;
		}
	}

}
