/*
 * Defines shared enums and plain structs for the client: protocol handler return codes, timeout
 * and ping records, and skill, control and input type codes. None of it has behavior. Members
 * without an explicit value count up from the one before, so reordering them changes their
 * numbers.
 */
using System;
using UnityEngine;


public enum NETPRTC_PROC_RET
{
	/// <summary>
	/// Being zero, this is also the value of an uninitialised NETPRTC_PROC_RET.
	/// </summary>
	NETPROCRET_FAIL = 0,	// handler proc failed.
	NETPROCRET_SUCC = 1,	// handler proc success.
	NETPROCRET_POSTPONE_LOGIC = 2,		// handler need to put logic action delay.
	NETPROCRET_FINISH_NOTREMOVE = 3,	// like process phase change, do not need remove protocol in manager list and have done all jobs.
	NETPROCRET_DELAY_SYNCSERVER = 4,	// like process delay for net pkg. should process again
};

#region overtime

public enum e_OT
{
	OT_Invalid,
	OT_Challenge,		// 挑战，握手
	OT_RoleList,		// 角色列表
	OT_SelectRole,		// 选择角色
	OT_SelfDefInfo,
	OT_EnterGame,		// 进入游戏
	OT_Lag,				// 转菊花
	OT_LagOffLine,
	OT_SelfAllData,
	OT_GetClientData,
}

/// <summary>
/// A default OVERTIME has Check false, Type OT_Invalid (zero) and both times zero.
/// </summary>
public struct OVERTIME
{
	public bool Check;
	public e_OT Type;	// for process
	public float TTL;
	public float LifeTime;
};

#endregion

#region ping

public struct PINGTIME					// ping info.
{
	public uint idLink;
	public uint dwTime;					// time of ping
	public uint dwStatus;
	public uint dwLastPingTime;
};

#endregion

#region 技能
public enum e_Skill_Type
{
	/// <summary>
	/// No member is zero, so default(e_Skill_Type) has no name.
	/// </summary>
	Client = 1,
    Server = 3,
    Mix = 4,
}

public enum e_InputFilter_Type
{
	INPUTFILTER_TYPE_INVALID = 0,
	INPUTFILTER_TYPE_HP		 = 1,
}

public enum e_Perform_Type :int
{
	Cancelable = 1,
    Root = 2,
	Verbose = 3,
}

/// <summary>
/// Derived members append a digit to their parent, so integer division by 10 recovers the parent:
/// PerformCharge is 1*10+1 = 11, and StandHurtBreakCharge is 11*10+1 = 111, whose parent is 111/10
/// = 11.
/// </summary>
public enum e_Perform_Type2 :int
{
	Pray = 0,
	Perform,
    PerformCharge = Perform * 10 + 1,
    PerformChannel = Perform * 10 + 2,
	
	Interval = 2,

	Cycle = 3,
    CycleMash = Cycle * 10 + 1,

	MovableCycle = 4,
	MovableCharge = MovableCycle * 10 + 1,
	MovablePerform = MovableCycle * 10 + 2,

    StandHurtBreakCharge = PerformCharge * 10 + 1,
    StandDodgeBreakCharge = PerformCharge * 10 + 2,

    MoveHurtBreakCharge = MovableCharge * 10 + 1,
    MoveDodgeBreak = MovableCharge * 10 + 2,
}

public enum e_SkillMove_Type
{
	MOVE_NONE = 0,
	MOVE_TO_TARGET_REDIR,
	MOVE_TO_DIRECTION_REDIR,
	MOVE_TO_TARGET_HOLDFACE,
	MOVE_TO_DIRECTION_HOLDFACE,
	MOVE_TO_RC_SUBOBJ_REDIR,
	MOVE_TO_RC_SUBOBJ_HOLDFACE,
	MOVE_TO_CLIENTPOS_REDIR,
	MOVE_TO_CLIENTPOS_HOLDFACE,
};

public enum e_SkillMoveJumpInfo_Type : int
{
	Any = 0,
    Move,
    Jump,
}

public enum SKILL_RANGE_TYPE	//技能的范围指示器类型
{
	/// <summary>
	/// Values skip 6 to 9 and 11, so casting one of those integers gives an unnamed value.
	/// </summary>
	RANGE_INVALID = -1,
	RANGE_TARGET_POINT = 0,
	RANGE_TARGET_BALL = 1,
	RANGE_SELF_POINT = 2,
	RANGE_SELF_LINE = 3,
	RANGE_SELF_SECTOR = 4,
	RANGE_SELF_BALL = 5,
	RANGE_SELF_RECT = 10,
	RANGE_TARGET_GRAB = 12,
	RANGE_SELF_CUTLINE = 13,
	RANGE_SELF_LINE_SELFTOTARGET = 14,
};

[Flags]
public enum e_SkillGfxAutoPosRot
{
	None,
    AutoPos	=	0x1,
	AutoRot =	0x2,
}

[Flags]
public enum e_CastSkill
{
    CAST_PRIOR_ID = 0x0,
    CAST_PRIOR_POS = 0x1,
    /// <summary>
    /// CAST_PRIOR_MASK and CAST_SELF_POS are both 0x2, so a set 0x2 bit matches both names.
    /// </summary>
    CAST_PRIOR_MASK = 0x2,
    CAST_SELF_POS = 0x2,  // Cast skill on the specified position.
    CAST_CTRL_END = 0x4, //取得施法时摇杆方向
}

public enum e_ChangeSelfPos_Type
{
	None,
    TurnToTarget, //朝向targetID 
    TurnToDir,    //朝向castDir
    Target,       //移动到目标站位
    Dir,          //朝向castDir方向移动
}

#endregion

#region 控制

public enum e_Ctrl_Type : int
{
	None = 0,

	/// <summary>
	/// Later members count up from here: Crash is 2 and Bound is 12.
	/// </summary>
	Hurt = 1,
    Crash,

    Float,
    Float2,
    PostFall,

    Fall,
    Fall2,
    Fall3,
    PostStand,

    GrabToFloat,
    PostFloat,

    Bound
}

public enum e_Ctrl_Arg : int
{
    None = 0,

    Push1 = 1,
    Pull1,

    Push2,
    Pull2,
    Pull3,
}

#endregion

#region input

//以后添加鼠标类型，就不会有越界问题了
public enum e_MouseInputID_Type
{
	Left = 0,
	Right,
	Middle,
};


public struct Win8Touch
{   
	public int	 fingerId;
	public float position_x;
	public float position_y;
    public float deltaPosition_x;
    public float deltaPosition_y;
	public float deltaTime;
	public int	 tapCount;
	public int	 phase;
}
;

#endregion
