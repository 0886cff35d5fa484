/*
 * Holds one skill's settings as filled in by ECSkillManager's loader. These include its ordered
 * list of performs, whose TTLs add up to the skill's lifetime, and its list of move/jump windows,
 * which are queried by perform index or by elapsed time. The skill Type decides which phases the
 * client drives.
 */
using UnityEngine;
using System;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

public class ECSkill
{
	public e_Skill_Type						Type;
	public int								ID;
	public string							Name;
	public int								Rank;
	public int								CtrlRank;
	public bool								CastInCtrl;
	public bool								CanPushMove;
	public List<ECPerform>					PerformList = new List<ECPerform>();	// 技能包含的所有Perform
	public int								PerformCount;
	public bool								ChangeSelfPos;		// 技能释放过程中是否会改变自身位置
	public int								ChangeSelfPosPerformIdx;	// 以哪一帧的移动来计算目标的位置
	public e_ChangeSelfPos_Type				ChangeSelfPosType;
	public float							DistToDestRatio;	// Perform时长内移动的距离跟剩余距离的比值
	public float							MinDisplace;
	public float							MaxDisplace;
	public List<ECSkillMoveJumpInfo>		SkillMoveJumpInfoList = new List<ECSkillMoveJumpInfo>();
	public List<string>						ForceParams = new List<string>();
	public float 							TTL;
	public bool								Passable; 			// 是否可穿过(跨过)阻挡

	public int 								CooldownID;		// 冷却ID
	public float 							CooldownTime;	// 冷却时间

	public bool								ServerMove;
	public bool								MultiMove;

	/// <summary>
	/// Mix skills are started by the client, but only Client skills are also updated and stopped by
	/// it.
	/// </summary>
	public bool StartByClient	{  get { return Type == e_Skill_Type.Client || Type == e_Skill_Type.Mix; }		}
	public bool UpdateByClient	{  get { return Type == e_Skill_Type.Client;									}	}
	public bool StopByClient	{  get { return Type == e_Skill_Type.Client;									}  }


	// Public interface

	public float GetLifeTime()
	{
		// Sums the perform TTLs; for example, performs of 0.5 and 1.2 give 1.7. The loader builds
		// the TTL field the same way.
		float ftime		= 0.0f;
		for(int i=0; i<PerformList.Count; i++)
		{
			ftime 		+= PerformList[i].TTL;
		}
		return ftime;
	}

	public ECPerform GetPerform(int iPerformIdx)
	{
		// An out-of-range index logs the skill ID and returns null instead of throwing.
		if(iPerformIdx < 0 || iPerformIdx >= PerformList.Count)
		{
			Debug.Log(string.Format("Failed to get perform, skill ID: {0}, perform index: {1}", ID, iPerformIdx));
			return null;
		}
		return PerformList[iPerformIdx];
	}

	public bool HasMoveJumpInfo(int iPerformIdx = -1, e_SkillMoveJumpInfo_Type eType =  e_SkillMoveJumpInfo_Type.Any)
	{
		for(int i=0; i<SkillMoveJumpInfoList.Count;i++)
		{
			// A negative index matches every perform and Any matches every type, so calling with
			// the defaults tells whether the list has any entry.
			if(iPerformIdx < 0 || iPerformIdx == SkillMoveJumpInfoList[i].PerformIdx)
			{
				if(eType == e_SkillMoveJumpInfo_Type.Any ||eType == SkillMoveJumpInfoList[i].Type)
				{
					return true;
				}
			}
		}
		return false;
	}

	public ECSkillMoveJumpInfo GetMoveJumpInfo(float fTime, bool bStarted)
	{
		// Returns the first match in list order, which is XML order, not the match nearest in
		// time.
		for(int i=0; i<SkillMoveJumpInfoList.Count; i++)
		{
			if(bStarted)
			{
				if(SkillMoveJumpInfoList[i].BeginTime <= fTime)
				{
					// An EndTime of 0 marks a window with no end, so it matches every time from
					// BeginTime on.
					if(SkillMoveJumpInfoList[i].EndTime == 0.0f || SkillMoveJumpInfoList[i].EndTime > fTime)
					{
						return SkillMoveJumpInfoList[i];
					}
				}
			}
			else
			{
				// Before the skill starts, the first entry whose BeginTime is after fTime is
				// returned; an entry starting exactly at fTime is skipped.
				if(SkillMoveJumpInfoList[i].BeginTime > fTime)
				{
					return SkillMoveJumpInfoList[i];
				}
			}
		}
		return null;
	}
}
