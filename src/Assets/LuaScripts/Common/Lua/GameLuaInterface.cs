/*
 * Exposes game services to Lua as static functions, each with the LuaCSFunction callback
 * signature, returning how many values it left on the Lua stack. The central function decodes one
 * server packet. It reads a ushort type from the packet's byte blob, optionally counts calls and
 * time per type, and then either hands the live BinaryReader to the Lua global ProcessGameDataSend
 * or unpacks a fixed field layout and calls a type-specific Lua global. The other functions are
 * thin wrappers over time, HUD text, effects, sound, raycast-mask and vector helpers. They
 * validate their Lua arguments first and raise a Lua error when a check fails.
 */
using System;
using UnityEngine;
using LuaInterface;

public partial class GameLuaInterface
{
    /// <summary>
    /// Argument 1 must be userdata that maps to a CommonData object. The reader consumes the blob
    /// strictly in order, so each branch must read its fields in exactly the order and width the
    /// sender wrote them; reading one field too few or too many shifts every later field.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int OnPrtc_GameDataSend(System.IntPtr L)
    {
        System.IntPtr data = LuaDLL.lua_touserdata(L, 1);

        LANRAREL.CommonData cd = null;
        object o = null;
        if (LuaStatic.GetObj(data, out o))
        {
            cd = (LANRAREL.CommonData)o;
        }
        else
        {
            // If the userdata maps to no object, this raises a Lua error with a traceback, and
            // nothing is decoded or released.
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }

        LANRAREL.Common.OctetsStream os = cd.GetData();
        LANRAREL.Common.Octets blob = os.unmarshal_Octets();

        // Bounding the stream by blob.size() keeps the reader from running into unused capacity
        // past the payload in the buffer.
        System.IO.MemoryStream ms = new System.IO.MemoryStream(blob.buffer(), 0, blob.size());
        System.IO.BinaryReader r = new System.IO.BinaryReader(ms);

        ushort type = r.ReadUInt16();

        // extra is never changed in this method, so every Lua handler below receives 0 as its
        // leading argument.
        double extra = 0;

        // Counting and timing happen only while statistics are enabled. proto_times is seeded with
        // 0 here so that the addition at the end can index it without a missing-key check.
        if (m_bProtoStatisticEnable)
        {
            if (!protocols.ContainsKey(type))
            {
                protocols[type] = 1;
            }
            else
            {
                protocols[type] += 1;
            }

            if (!proto_times.ContainsKey(type))
            {
                proto_times[type] = 0;
            }
        }

        // Elapsed time is wall-clock time measured from here to the end of dispatch, so it
        // includes the time spent in the Lua handlers.
        DateTime startTime = DateTime.Now;

        // The filter list is checked before every fixed-layout case. A type listed here goes to
        // the generic Lua decoder even if a dedicated branch below exists for it.
        if (ECGameSession.GameDataSendFilterList.ContainsKey(type))
        {
            // The Lua function receives the type, the reader positioned just after the type field,
            // and extra. Lua then reads the rest of the packet itself.
            LuaDLL.lua_getglobal(L, "ProcessGameDataSend");
            LuaDLL.lua_pushnumber(L, type);
            LuaStatic.addGameObject2Lua(L, r, "BinaryReader");
            LuaDLL.lua_pushnumber(L, extra);
            // Three arguments: the type, the reader and extra.
            wLua.L.Call(3);

        }
        else if (type == (ushort)ProtocolTypes.PTC_OBJECTMOVE)
        {
            int who = r.ReadInt32();
            float angsvel = r.ReadSingle();
            float cylinderPos = r.ReadSingle();
            float speed = r.ReadSingle();
            ushort move_mode = r.ReadUInt16();
            ushort dir = r.ReadUInt16();
            ushort move_stamp = r.ReadUInt16();

            // Speed is present on the wire only when the mode flag says so, so it defaults to 0
            // otherwise.
            ushort cur_speed = 0;
            if ((move_mode & (ushort)MoveFlag.MOVE_INCLUDE_SPEED) != 0)
            {
                // cur_speed is read after move_stamp on the wire but is pushed before it below, so
                // the Lua argument order differs from the wire order.
                cur_speed = r.ReadUInt16();
            }

            LuaDLL.lua_getglobal(L, "OnObjectMove");
            LuaDLL.lua_pushnumber(L, extra);
            LuaDLL.lua_pushnumber(L, who);
            LuaDLL.lua_pushnumber(L, angsvel);
            LuaDLL.lua_pushnumber(L, cylinderPos);
            LuaDLL.lua_pushnumber(L, speed);
            LuaDLL.lua_pushnumber(L, move_mode);
            LuaDLL.lua_pushnumber(L, dir);
            LuaDLL.lua_pushnumber(L, cur_speed);
            LuaDLL.lua_pushnumber(L, move_stamp);

            // Nine arguments: extra, who, angsvel, cylinderPos, speed, move_mode, dir, cur_speed
            // and move_stamp.
            wLua.L.Call(9);

        }
        else if (type == (ushort)ProtocolTypes.PTC_OBJECTTURN)
        {
            int who = r.ReadInt32();
            ushort move_mode = r.ReadUInt16();
            ushort dir = r.ReadUInt16();

            LuaDLL.lua_getglobal(L, "OnObjectTurn");
            LuaDLL.lua_pushnumber(L, extra);
            LuaDLL.lua_pushnumber(L, who);
            LuaDLL.lua_pushnumber(L, move_mode);
            LuaDLL.lua_pushnumber(L, dir);
            // Four arguments: extra, who, move_mode and dir.
            wLua.L.Call(4);

        }
        else if (type == (ushort)ProtocolTypes.PTC_OBJECTNOTIFYPROPDELTA)
        {
            int who = r.ReadInt32();
            // count is a signed byte, so a negative value makes the loop below read no pairs.
            sbyte count = r.ReadSByte();
            LuaDLL.lua_getglobal(L, "OnObjectNotifyPropDelta");
            LuaDLL.lua_pushnumber(L, extra);
            LuaDLL.lua_pushinteger(L, who);
            // The length passed is count * 2 because the table stores flattened pairs. For
            // example, count = 3 gives 6 and a table {pos1, val1, pos2, val2, pos3, val3}.
            LuaDLL.lua_pushinteger(L, count * 2);

            // After CreateCacheTable the code treats the stack top as the table. Each value is
            // pushed above it, which puts the table at -2 for rawseti.
            CreateCacheTable(L, "ct36");

            int index = 1;
            for (int i = 1; i <= count; i++)
            {
                sbyte pos = r.ReadSByte();
                LuaDLL.lua_pushnumber(L, pos);
                LuaDLL.lua_rawseti(L, -2, index++);
                sbyte val = r.ReadSByte();
                LuaDLL.lua_pushnumber(L, val);
                LuaDLL.lua_rawseti(L, -2, index++);

            }
            // Four arguments: extra, who, the length, and the pairs table.
            wLua.L.Call(4);
        }
        else if (type == (ushort)ProtocolTypes.PTC_OBJECTPERFORMSKILL)
        {
            LuaDLL.lua_getglobal(L, "OnObjectPerformSkill");
            LuaDLL.lua_pushnumber(L, extra);

            CreateCacheTable(L, "ct86");
            // An absolute index is kept because a second table is pushed above this one later, and
            // from then on -2 no longer refers to it.
            int ct_ind = LuaDLL.lua_gettop(L);

            LuaDLL.lua_pushnumber(L, r.ReadInt32());
            LuaDLL.lua_setfield(L, -2, "who");

            LuaDLL.lua_pushnumber(L, r.ReadUInt16());
            LuaDLL.lua_setfield(L, -2, "skill");

            LuaDLL.lua_pushnumber(L, r.ReadByte());
            LuaDLL.lua_setfield(L, -2, "stage");

            byte extra_flag = r.ReadByte();
            LuaDLL.lua_pushnumber(L, extra_flag);
            LuaDLL.lua_setfield(L, -2, "extra_flag");

            // The target table stays on the stack while it is filled. It is stored into the outer
            // table under target_ids only after the flag branches, which also pops it.
            CreateCacheTable(L, "ct86_target_ids");
            int target_ind = LuaDLL.lua_gettop(L);
            // Optional sections follow the mandatory fields in a fixed order: targets, own
            // position, own direction, then first-perform data. Each section appears only if its
            // bit in extra_flag is set.
            if ((extra_flag & (byte)ProtocolTypes.SkillFlags.SKILL_EXTERN_TARGET) != 0)
            {  // holds targets
                byte target_num = r.ReadByte();


                LuaDLL.lua_pushnumber(L, target_num);
                // The count is written to the outer table through ct_ind because the target table
                // now occupies the stack top.
                LuaDLL.lua_setfield(L, ct_ind, "target_count");


                for (int i = 1; i <= target_num; i++)
                {

                    LuaDLL.lua_pushnumber(L, r.ReadInt32());

                    LuaDLL.lua_rawseti(L, target_ind, i);
                }
            }
            else
            {
                // Without the target flag, target_count is 0 and target_ids is stored as the table
                // as it comes from CreateCacheTable.
                LuaDLL.lua_pushnumber(L, 0);
                LuaDLL.lua_setfield(L, ct_ind, "target_count");
            }

            LuaDLL.lua_setfield(L, ct_ind, "target_ids");

            bool selfpos_change = false;
            float self_pos_x = 0, self_pos_y = 0, self_pos_z = 0;
            if ((extra_flag & (byte)ProtocolTypes.SkillFlags.SKILL_EXTERN_POS) != 0)
            {
                selfpos_change = true;
                self_pos_x = r.ReadSingle();
                self_pos_y = r.ReadSingle();
                self_pos_z = r.ReadSingle();

            }

            LuaDLL.lua_pushboolean(L, selfpos_change);
            LuaDLL.lua_setfield(L, ct_ind, "selfpos_change");

            // The position fields are written only when the flag was set. Lua must check
            // selfpos_change before reading self_pos_x, self_pos_y and self_pos_z.
            if (selfpos_change)
            {
                LuaDLL.lua_pushnumber(L, self_pos_x);
                LuaDLL.lua_setfield(L, ct_ind, "self_pos_x");
                LuaDLL.lua_pushnumber(L, self_pos_y);
                LuaDLL.lua_setfield(L, ct_ind, "self_pos_y");
                LuaDLL.lua_pushnumber(L, self_pos_z);
                LuaDLL.lua_setfield(L, ct_ind, "self_pos_z");
            }

            bool selfdir_change = false;
            ushort self_dir = 0;
            if ((extra_flag & (byte)ProtocolTypes.SkillFlags.SKILL_EXTERN_DIR) != 0)
            {
                selfdir_change = true;
                self_dir = r.ReadUInt16();

            }

            // skillmove_dir is always written, and it is 0 when the direction flag is absent.
            LuaDLL.lua_pushboolean(L, selfdir_change);
            LuaDLL.lua_setfield(L, ct_ind, "selfdir_change");
            LuaDLL.lua_pushnumber(L, self_dir);
            LuaDLL.lua_setfield(L, ct_ind, "skillmove_dir");

            bool persist_move = false;
            // persist_move consumes no bytes; it comes from the flag bit alone.
            if ((extra_flag & (byte)ProtocolTypes.SkillFlags.SKILL_PERSIST_MOVE) != 0)
            {
                persist_move = true;
            }
            LuaDLL.lua_pushboolean(L, persist_move);
            LuaDLL.lua_setfield(L, ct_ind, "persist_move");


            bool has_firstperformpos = false;
            int perform_target_id = 0;
            // The self_pos variables are reused here to hold the first-perform position. Any value
            // they held from the earlier position section has already been written out, so
            // overwriting them does not change those fields.
            if ((extra_flag & (byte)ProtocolTypes.SkillFlags.SKILL_EXTERN_FIRSTPOS) != 0)
            {  // extra firstperformpos info
                has_firstperformpos = true;
                self_pos_x = r.ReadSingle();
                self_pos_y = r.ReadSingle();
                self_pos_z = r.ReadSingle();
                perform_target_id = r.ReadInt32();
            }
            else
            {
                self_pos_x = 0;
                self_pos_y = 0;
                self_pos_z = 0;
            }

            LuaDLL.lua_pushboolean(L, has_firstperformpos);
            LuaDLL.lua_setfield(L, ct_ind, "has_firstperformpos");
            // perform_target_id is always written and is 0 when the flag is absent. The
            // perform_pos fields exist only when has_firstperformpos is true.
            LuaDLL.lua_pushnumber(L, perform_target_id);
            LuaDLL.lua_setfield(L, ct_ind, "perform_target_id");

            if (has_firstperformpos)
            {
                LuaDLL.lua_pushnumber(L, self_pos_x);
                LuaDLL.lua_setfield(L, ct_ind, "perform_pos_x");
                LuaDLL.lua_pushnumber(L, self_pos_y);
                LuaDLL.lua_setfield(L, ct_ind, "perform_pos_y");
                LuaDLL.lua_pushnumber(L, self_pos_z);
                LuaDLL.lua_setfield(L, ct_ind, "perform_pos_z");
            }

            // Two arguments, extra and the filled table. All skill fields travel inside the table.
            wLua.L.Call(2);
        }
        else if (type == (ushort)ProtocolTypes.PTC_OBJECTBEATTACKED)
        {
            LuaDLL.lua_getglobal(L, "OnObjectBeAttacked");
            LuaDLL.lua_pushnumber(L, extra);

            CreateCacheTable(L, "ct117");
            // The table's absolute index is captured. Fields are set at -2 and ct interchangeably
            // because nothing is pushed above the table between calls.
            int ct = LuaDLL.lua_gettop(L);

            LuaDLL.lua_pushnumber(L, r.ReadInt32());
            LuaDLL.lua_setfield(L, -2, "attacker_id");

            LuaDLL.lua_pushnumber(L, r.ReadInt32());
            LuaDLL.lua_setfield(L, -2, "target_id");

            LuaDLL.lua_pushnumber(L, r.ReadSingle());
            LuaDLL.lua_setfield(L, -2, "damage");

            uint flags = r.ReadUInt32();
            LuaDLL.lua_pushnumber(L, flags);
            LuaDLL.lua_setfield(L, -2, "flags");

            // be_moved and be_turned come only from flag bits and consume no bytes. They do decide
            // which of the optional sections below are present.
            bool be_moved = false;
            if ((flags & (uint)ProtocolTypes.BE_ATTACK_FLAGS.ATT_BE_MOVED) != 0)
            {
                be_moved = true;
            }

            LuaDLL.lua_pushboolean(L, be_moved);
            LuaDLL.lua_setfield(L, -2, "be_moved");

            bool be_turned = false;
            if ((flags & (uint)ProtocolTypes.BE_ATTACK_FLAGS.ATT_BE_TURNED) != 0)
            {
                be_turned = true;
            }

            LuaDLL.lua_pushboolean(L, be_turned);
            LuaDLL.lua_setfield(L, -2, "be_turned");

            bool has_pos = false;
            // A position (three floats) is read when the target was moved or the position-change
            // bit is set. For example, flags containing only the moved bit read 12 bytes of
            // position here and then 2 bytes of direction below.
            if (be_moved || (flags & (uint)ProtocolTypes.BE_ATTACK_FLAGS.ATT_POS_CHANGE) != 0)
            {
                has_pos = true;
                float x = r.ReadSingle();
                float y = r.ReadSingle();
                float z = r.ReadSingle();
                LuaDLL.lua_pushnumber(L, x);
                LuaDLL.lua_setfield(L, ct, "pos_x");
                LuaDLL.lua_pushnumber(L, y);
                LuaDLL.lua_setfield(L, ct, "pos_y");
                LuaDLL.lua_pushnumber(L, z);
                LuaDLL.lua_setfield(L, ct, "pos_z");
            }
            LuaDLL.lua_pushboolean(L, has_pos);
            LuaDLL.lua_setfield(L, ct, "has_pos");

            bool has_dir = false;
            // A direction ushort is read whenever the target was moved or turned.
            if (be_moved || be_turned || (flags & (uint)ProtocolTypes.BE_ATTACK_FLAGS.ATT_BE_TURNED) != 0)
            {
                has_dir = true;
                ushort dir = r.ReadUInt16();
                LuaDLL.lua_pushnumber(L, dir);
                LuaDLL.lua_setfield(L, ct, "dir");
            }
            LuaDLL.lua_pushboolean(L, has_dir);
            LuaDLL.lua_setfield(L, ct, "has_dir");

            bool be_controled = false;
            byte pre_ctrl_type = 0;
            byte ctrl_type = 0;
            ushort ctrl_time = 0;
            byte move_stamp = 0;
            // The control block is 5 bytes: previous type, type, a ushort time and a stamp byte.
            // Its fields are written as 0 when the block is absent, so Lua should check
            // be_controled first.
            if ((flags & (uint)ProtocolTypes.BE_ATTACK_FLAGS.ATT_CTRL_STATUS) != 0)
            {
                be_controled = true;
                pre_ctrl_type = r.ReadByte();
                ctrl_type = r.ReadByte();
                ctrl_time = r.ReadUInt16();
                move_stamp = r.ReadByte();
            }
            LuaDLL.lua_pushboolean(L, be_controled);
            LuaDLL.lua_setfield(L, ct, "be_controled");
            LuaDLL.lua_pushnumber(L, pre_ctrl_type);
            LuaDLL.lua_setfield(L, ct, "pre_ctrl_type");
            LuaDLL.lua_pushnumber(L, ctrl_type);
            LuaDLL.lua_setfield(L, ct, "ctrl_type");
            LuaDLL.lua_pushnumber(L, ctrl_time);
            LuaDLL.lua_setfield(L, ct, "ctrl_time");
            LuaDLL.lua_pushnumber(L, move_stamp);
            LuaDLL.lua_setfield(L, ct, "move_stamp");

            // The remaining outcome booleans come from flag bits only and read no further bytes.
            bool be_pofang = false;
            if ((flags & (uint)ProtocolTypes.BE_ATTACK_FLAGS.ATT_BE_POFANG) != 0)
            {
                be_pofang = true;
            }
            LuaDLL.lua_pushboolean(L, be_pofang);
            LuaDLL.lua_setfield(L, ct, "be_pofang");

            bool be_crit = false;
            if ((flags & (uint)ProtocolTypes.BE_ATTACK_FLAGS.ATT_BE_CRIT) != 0)
            {
                be_crit = true;
            }
            LuaDLL.lua_pushboolean(L, be_crit);
            LuaDLL.lua_setfield(L, ct, "be_crit");

            bool be_parry = false;
            if ((flags & (uint)ProtocolTypes.BE_ATTACK_FLAGS.ATT_BE_PARRY) != 0)
            {
                be_parry = true;
            }
            LuaDLL.lua_pushboolean(L, be_parry);
            LuaDLL.lua_setfield(L, ct, "be_parry");

            bool be_broken_parry = false;
            if ((flags & (uint)ProtocolTypes.BE_ATTACK_FLAGS.ATT_BE_BROKEN_PARRY) != 0)
            {
                be_broken_parry = true;
            }
            LuaDLL.lua_pushboolean(L, be_broken_parry);
            LuaDLL.lua_setfield(L, ct, "be_broken_parry");

            // Two arguments, extra and the attack table.
            wLua.L.Call(2);

        }
        else if (type == (ushort)ProtocolTypes.PTC_OBJECTSTOPSESSION)
        {
            int who = r.ReadInt32();
            ushort session_id = r.ReadUInt16();
            ushort move_stamp = r.ReadUInt16();
            ushort dir = r.ReadUInt16();

            LuaDLL.lua_getglobal(L, "OnObjectStopSession");
            LuaDLL.lua_pushnumber(L, extra);
            LuaDLL.lua_pushnumber(L, who);
            LuaDLL.lua_pushnumber(L, session_id);
            LuaDLL.lua_pushnumber(L, move_stamp);
            LuaDLL.lua_pushnumber(L, dir);
            // Five arguments: extra, who, session_id, move_stamp and dir.
            wLua.L.Call(5);

        }
        else if (type == (ushort)ProtocolTypes.PTC_INFORMSERVERTIME)
        {
            // This type is handled entirely in C# and no Lua function is called. The receive
            // timestamp from the packet's sync info is passed along with the two decoded ints.
            int recvtime = r.ReadInt32();
            int httptime = r.ReadInt32();
            ECGame.Instance.TimeMgr.OnCmd_ServerTimeStamp(cd.Syncinfo.RecvTime, recvtime, httptime);
        }
        else
        {
            // Every type without its own branch falls back to the same generic Lua decoder used
            // for filtered types.
            LuaDLL.lua_getglobal(L, "ProcessGameDataSend");
            LuaDLL.lua_pushnumber(L, type);
            LuaStatic.addGameObject2Lua(L, r, "BinaryReader");
            LuaDLL.lua_pushnumber(L, extra);
            wLua.L.Call(3);

        }
        // The packet object's mapping is released only after dispatch has finished. The early
        // error path returns before reaching this point.
        LuaStatic.RemoveGameObject(data);

        if (m_bProtoStatisticEnable)
        {
            // The elapsed milliseconds for this packet are added to the running total for its
            // type.
            proto_times[type] = proto_times[type] + (DateTime.Now - startTime).TotalMilliseconds;
        }

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetServerGMTTime(System.IntPtr L)
    {
        // Pushes the time manager's server time value as an integer.
        LuaDLL.lua_pushinteger(L, ECGame.Instance.TimeMgr.GetServerGMTTime());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetMillisecondsFromEpoch(System.IntPtr L)
    {
        // Returned as a Lua number, which keeps millisecond precision for values of this size.
        LuaDLL.lua_pushnumber(L, ECTimeManager.GetMillisecondsFromEpoch());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetTickCount(System.IntPtr L)
    {
        // Environment.TickCount is a signed int of milliseconds since system start, and it wraps
        // around after about 24.9 days of uptime.
        LuaDLL.lua_pushnumber(L, Environment.TickCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetMoveStampSn(System.IntPtr L)
    {
        // The value is truncated to a byte, so only the low 8 bits are kept. For example, 300 is
        // stored as 44.
        ECTimeManager.MoveStampSn = (byte)(LuaDLL.lua_tointeger(L, 1));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int RestHostComponentInfo(System.IntPtr L)
    {
        // Takes no arguments and returns nothing to Lua.
        ECHostComponentInfo.ResetHostComponentInfo();
        return 0;
    }

    // PreloadHUDFont( font_name, font_path );
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int PreloadHUDFont(System.IntPtr L)
    {
        // Both arguments are type-checked before either is read, so a bad call raises an error
        // without creating any font.
        if (!LuaDLL.lua_isstring(L, 1))
        {
            LuaDLL.lua_pushstring(L, "PreloadHUDFont: param 1 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isstring(L, 2))
        {
            LuaDLL.lua_pushstring(L, "PreloadHUDFont: param 2 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }
        string font_name = LuaDLL.lua_tostring(L, 1);
        string font_path = LuaDLL.lua_tostring(L, 2);
        HUDText2.CreateNGUIFont(font_name, font_path);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetHudText(System.IntPtr L)
    {
        // All eight argument types are checked up front. The order is object, text, font name,
        // colour number, height number, offset Vector3 table, zoom and gravity booleans.
        if (!LuaDLL.lua_isuserdata(L, 1))
        {
            LuaDLL.lua_pushstring(L, "SetHudText: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isstring(L, 2))
        {
            LuaDLL.lua_pushstring(L, "SetHudText: param 2 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isstring(L, 3))
        {
            LuaDLL.lua_pushstring(L, "SetHudText: param 3 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isnumber(L, 4))
        {
            LuaDLL.lua_pushstring(L, "SetHudText: param 4 must be int");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isnumber(L, 5))
        {
            LuaDLL.lua_pushstring(L, "SetHudText: param 5 must be float");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_istable(L, 6))
        {
            LuaDLL.lua_pushstring(L, "SetHudText: param 6 must be Vector3");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isboolean(L, 7))
        {
            LuaDLL.lua_pushstring(L, "SetHudText: param 7 must be bool");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isboolean(L, 8))
        {
            LuaDLL.lua_pushstring(L, "SetHudText: param 8 must be bool");
            LuaDLL.lua_error(L);
            return 1;
        }

        object ot = null;
        IntPtr data = default(IntPtr);
        data = LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        ot = null;
        if (LuaStatic.GetObj(data, out ot))
        {
            go = (GameObject)ot;
        }
        else
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }

        // The GameObject must carry an ECObjectComponent. Otherwise the call raises a Lua error
        // and no text is set.
        ECObjectComponent eco = go.GetComponent<ECObjectComponent>();
        if (eco == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }

        string text = LuaDLL.lua_tostring(L, 2);
        string fontName = LuaDLL.lua_tostring(L, 3);
        // The colour number is truncated by the int cast, so 3.9 becomes 3.
        int color = (int)LuaDLL.lua_tonumber(L, 4);
        float height = (float)LuaDLL.lua_tonumber(L, 5);
        Vector3 offset = LuaStatic.ReadVector3FromLua(L, 6);
        bool zoom = LuaDLL.lua_toboolean(L, 7);
        bool gravity = LuaDLL.lua_toboolean(L, 8);

        eco.SetHudTextString(text, fontName, color, height, offset, zoom, gravity);

        return 0;
    }

    /// <summary>
    /// Pins the Lua function at nCallBackIndex in the registry so it survives after this call
    /// returns, and returns a C# delegate that invokes it. The reference is freed on the first
    /// invocation, so the delegate supports a single call. If the Lua state is gone, the delegate
    /// does nothing and the reference is left as it is.
    /// </summary>
    static OnEntryDisappear SetEntryDisappearCallback(System.IntPtr L, int nCallBackIndex)
    {
        LuaDLL.lua_pushvalue(L, nCallBackIndex);
        int callbackRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

        return new OnEntryDisappear((pos) =>
        {
            if (wLua.L == null)
            {
                return;
            }
            // The function is fetched before the reference is freed. It stays on the stack, so the
            // call below still works.
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
            LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
            LuaStatic.WriteVector3ToLua(L, pos);
            // The position vector is the only argument.
            wLua.L.Call(1);
        });
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int AddSkyBoxBehavior(System.IntPtr L)
    {
        // Argument 1 must map to a GameObject. Each successful call adds one more SkyBoxBehavior
        // component to it.
        IntPtr data = LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object ot = null;
        if (LuaStatic.GetObj(data, out ot))
        {
            go = (GameObject)ot;
        }
        else
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }

        go.AddComponent<SkyBoxBehavior>();

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetSupportPlaneRaycastMask(System.IntPtr L)
    {
        // The integer replaces the shared mask used by ECUtility, so the change affects every
        // later caller of that mask.
        ECUtility.supportplaneraycastmask = LuaDLL.lua_tointeger(L, 1);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetSupportPlaneRaycastMask(System.IntPtr L)
    {
        LuaDLL.lua_pushnumber(L, ECUtility.supportplaneraycastmask);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int RequestFx(IntPtr L)
    {
        // The stack depth is taken first so that an omitted second argument can be told apart.
        // With a single argument the queue defaults to 0.
        int nTop = LuaDLL.lua_gettop(L);

        if (!LuaDLL.lua_isstring(L, 1))
        {
            LuaDLL.lua_pushstring(L, "RequestFx: param 1 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }
        string fx_path = LuaDLL.lua_tostring(L, 1);
        int queue = 0;
        if (nTop > 1)
        {
            queue = LuaDLL.lua_tointeger(L, 2);
        }
        FxOne fx = FxCacheMan.Instance.RequestFx(fx_path, queue);
        // If the effect request returns null, a null GameObject is pushed, so Lua callers must
        // handle an empty result.
        LuaStatic.addGameObject2Lua(L, (fx == null) ? null : fx.gameObject, "GameObject");

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int RequestSound(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
        {
            LuaDLL.lua_pushstring(L, "RequestSound: param 1 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isstring(L, 2))
        {
            LuaDLL.lua_pushstring(L, "RequestSound: param 2 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }

        // Argument 3 is converted with lua_tointeger and passed on as given.
        if (!LuaDLL.lua_isnumber(L, 3))
        {
            LuaDLL.lua_pushstring(L, "RequestSound: param 3 must be number [0-255]");
            LuaDLL.lua_error(L);
            return 1;
        }

        string group = LuaDLL.lua_tostring(L, 1);
        string sound_path = LuaDLL.lua_tostring(L, 2);
        int priority = LuaDLL.lua_tointeger(L, 3);

        SoundOne so = SoundCacheMan.Instance.RequestSound(group, sound_path, priority);
        // The SoundOne result is pushed as-is, whether or not the request returned an object.
        LuaStatic.addGameObject2Lua(L, so, "SoundOne");

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetSoundMute(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
        {
            LuaDLL.lua_pushstring(L, "GetSoundMute: param 1 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }

        string group = LuaDLL.lua_tostring(L, 1);
        // Returns the mute state for the named group as a boolean.
        LuaDLL.lua_pushboolean(L, SoundCacheMan.Instance.GetMute(group));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetSoundMute(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
        {
            LuaDLL.lua_pushstring(L, "SetSoundMute: param 1 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isboolean(L, 2))
        {
            LuaDLL.lua_pushstring(L, "SetSoundMute: param 2 must be boolean");
            LuaDLL.lua_error(L);
            return 1;
        }

        string group = LuaDLL.lua_tostring(L, 1);
        bool mute = LuaDLL.lua_toboolean(L, 2);
        bool mask = true;

        // The third argument is optional, and mask defaults to true when it is omitted. An
        // explicit nil in that position reads as false. For example, SetSoundMute("ui", true)
        // mutes with mask true.
        int nTop = LuaDLL.lua_gettop(L);
        if (nTop >= 3)
        {
            mask = LuaDLL.lua_toboolean(L, 3);
        }

        SoundCacheMan.Instance.SetMute(group, mute, mask);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetSoundMaxCount(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
        {
            LuaDLL.lua_pushstring(L, "SetSoundMaxCount: param 1 must be string");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isnumber(L, 2))
        {
            LuaDLL.lua_pushstring(L, "SetSoundMaxCount: param 2 must be number");
            LuaDLL.lua_error(L);
            return 1;
        }

        string group = LuaDLL.lua_tostring(L, 1);
        // The count is converted with lua_tointeger before it is handed to the sound manager.
        int volume_max_count = LuaDLL.lua_tointeger(L, 2);
        SoundCacheMan.Instance.SetVolumeMaxCount(group, volume_max_count);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int Distance(IntPtr L)
    {
        Vector3 va = default(Vector3);
        Vector3 vb = default(Vector3);
        va = LuaStatic.ReadVector3FromLua(L, 1);
        vb = LuaStatic.ReadVector3FromLua(L, 2);
        LuaDLL.lua_pushnumber(L, Vector3.Distance(va, vb));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int DistanceH(IntPtr L)
    {
        Vector3 va = default(Vector3);
        Vector3 vb = default(Vector3);
        va = LuaStatic.ReadVector3FromLua(L, 1);
        // Zeroing y on both points gives the distance on the horizontal plane. For example,
        // (0,5,0) and (3,-2,4) give 5, because the height difference is ignored.
        va.y = 0.0f;
        vb = LuaStatic.ReadVector3FromLua(L, 2);
        vb.y = 0.0f;
        LuaDLL.lua_pushnumber(L, Vector3.Distance(va, vb));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int Lerp(IntPtr L)
    {
        Vector3 va = default(Vector3);
        Vector3 vb = default(Vector3);
        double t = 0.0f;
        va = LuaStatic.ReadVector3FromLua(L, 1);
        vb = LuaStatic.ReadVector3FromLua(L, 2);
        t = LuaDLL.lua_tonumber(L, 3);
        // Vector3.Lerp clamps the factor to [0,1]. For example, from (0,0,0) to (4,8,0) a factor
        // of 0.25 gives (1,2,0), and a factor of 1.5 gives (4,8,0).
        float factor = (float)t;
        Vector3 c = default(Vector3);
        c = Vector3.Lerp(va, vb, factor);
        // The result is returned to Lua as a single Vector3 value.
        LuaStatic.WriteVector3ToLua(L, c);
        return 1;
    }
}
