/*
 * Loads skill, perform, skill gfx and sub-object skill definitions from XML config files into
 * dictionaries keyed by ID, then serves lookups from them. Init must run first; it calls the three
 * loaders in order and stops at the first one that returns false. Each loader clears its own maps
 * before filling them, so calling Init again rebuilds them. Lookups return null for unknown IDs
 * and log a warning, and several of them add the current Lua traceback so the script caller can be
 * found. Skill performs are shared objects: one ECPerform per ID can sit in many skills' lists.
 */
using UnityEngine;
using System;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

/// <summary>
/// A sub-object's skill: an ID with its performs in XML order, built by LoadSubObjectSkillData.
/// </summary>
public class ECSubObjSkill
{
	public int ID;
	public List<ECPerform> PerformList = new List<ECPerform>();
}

public class ECPerform
{
	/// <summary>
	/// Length of SkillGfxIDs and SkillSfxIDs. The loader fills slot n from attribute
	/// SkillGfxID{n+1}, so slot 0 comes from SkillGfxID1 and slot 3 from SkillGfxID4.
	/// </summary>
	public const int FxIDNum			= 4;

	public e_Perform_Type 	Type;
	public e_Perform_Type2	Type2;
	public int				ID;
	public float			TTL;
	public string			AnmName;
	public e_Ctrl_Type		CtrlType;
	public e_Ctrl_Arg		CtrlArg;
	public bool				Grab;
	public bool				Weak;

	public EXP_ATTACK_TYPE	AttackType;			// Use for BaseAni exp system
	public int				Att;				// Use for attack type
	public int[]			SkillGfxIDs			= new int[FxIDNum];
	public int[]			SkillSfxIDs			= new int[FxIDNum];
	public int				HitGfxID;
	public int				HitSfxID;
	public float			ShoutOdds;
}

public class ECSkillMoveJumpInfo
{
	public e_SkillMoveJumpInfo_Type	Type;
	public int						PerformIdx;
	public float					BeginTime;
	public float					EndTime;
	public float					UpTimeRatio;
	/// <summary>
	/// Filled from the UpAcceleration attribute.
	/// </summary>
	public float					UpDisplace;
}

public class ECCtrlInfo
{
	public e_Ctrl_Type			Type;
	public float				TTL;
	public float				Displace;
	public int					PostType;
	public int					JudgeMask;
}

public class ECSkillGfx
{
	public int					ID;
	public string				FilePath;
	public float				BornTime;
	public string				RefBone;
	public Vector3				Pos = new Vector3( 0, 0, 0);
	public Vector3				Rot = new Vector3( 0, 0, 0);
	public e_SkillGfxAutoPosRot	AutoPosRot;
	public bool					AsChild;
	public bool					SkillTargetPos;
	public bool					AnmScope;
	/// <summary>
	/// Set to -1 when the Priority attribute is absent.
	/// </summary>
	public int					Priority;
}

public class ECSkillManager
{
	// Datas
	public Dictionary<int, ECSkill>				SkillMap			= new Dictionary<int, ECSkill>();
	/// <summary>
	/// One entry per perform ID across both skill files; the same object is added to every skill
	/// that lists that ID.
	/// </summary>
	public Dictionary<int, ECPerform>			PerformMap			= new Dictionary<int, ECPerform>();
	public Dictionary<int, ECSkillGfx>			SkillGfxMap			= new Dictionary<int, ECSkillGfx>();
	public Dictionary<int, ECSubObjSkill>		SubObjectSkillMap	= new Dictionary<int, ECSubObjSkill>();
	/// <summary>
	/// Filled in XML order, so when an ID repeats, the last definition is the one stored here,
	/// while each sub-object skill still keeps its own object.
	/// </summary>
	public Dictionary<int, ECPerform>			SubObjectPerformMap	= new Dictionary<int, ECPerform>();

	public ECSkill GetSkill(int iSkillID)
	{
		ECSkill skill;
		if (!SkillMap.TryGetValue(iSkillID, out skill))
		{
			Debug.LogWarning(string.Format("Failed to get skill, ID: {0}\n{1}", iSkillID,LuaInterface.LuaStatic.GetTraceBack(wLua.L.L, "Lua traceback:")));
			return null;
		}
		return skill;
	}

	public ECPerform GetPerform(int iPerformID)
	{
		ECPerform perform;
		if (!PerformMap.TryGetValue(iPerformID, out perform))
		{
			Debug.LogWarning(string.Format("Failed to get perform, ID: {0}\n{1}",iPerformID,LuaInterface.LuaStatic.GetTraceBack(wLua.L.L, "Lua traceback:")));
			return null;
		}
		return perform;
	}

	public bool HasSkillGfx(int iGfxID)
	{
		return SkillGfxMap.ContainsKey(iGfxID);
	}

	public ECSkillGfx GetSkillGfx(int iGfxID)
	{
		// ID 0 means no gfx, so it returns null without logging a warning.
		if(iGfxID == 0)
		{
			return null;	// Nil gfx id
		}

		ECSkillGfx skgfx;
		if (!SkillGfxMap.TryGetValue(iGfxID, out skgfx))
		{
			Debug.LogWarning("Failed to get skill gfx, ID: " + iGfxID);
			return null;
		}
		return skgfx;
	}

	public ECSubObjSkill GetSubObjectSkill(int id)
	{
		// As with gfx, ID 0 returns null quietly.
		if(id == 0)
		{
			return null;	// Nil
		}

		ECSubObjSkill mskill;
		if (!SubObjectSkillMap.TryGetValue(id, out mskill))
		{
			Debug.LogWarning("Failed to get subobject skill, ID: " + id);
			return null;
		}
		return mskill;
	}

	public ECPerform GetSubObjectPerform(int iPerformID)
	{
		ECPerform perform;
		if (!SubObjectPerformMap.TryGetValue(iPerformID, out perform))
		{
			Debug.LogWarning(string.Format("Failed to get subobject perform, ID: {0}\n{1}",  iPerformID,LuaInterface.LuaStatic.GetTraceBack(wLua.L.L, "Lua traceback:")));
			return null;
		}
		return perform;
	}

	public bool Init()
	{
		// If a later loader fails, the maps filled by earlier loaders stay filled.
		if (!LoadSkillData())
		{
			Debug.LogWarning("Failed to load skill data");
			return false;
		}
		if (!LoadSkillGfxData())
		{
			Debug.LogWarning("Failed to load skill gfx data");
			return false;
		}
		if (!LoadSubObjectSkillData())
		{
			Debug.LogWarning("Failed to load subobject skill data");
			return false;
		}
		return true;
	}
	#region external file load
	private bool LoadSkillData()
	{
		// Both maps are cleared together because perform objects are shared by the skills in
		// SkillMap.
		SkillMap.Clear();
		PerformMap.Clear();

		string attrName = null;

		//Load from xml file
		string[] iList = {"Configs/SkillData_1.xml","Configs/SkillData_2.xml"};
		// The two files share one ID space: a skill ID in the second file that already appeared in
		// the first aborts loading.
		foreach(string i in iList)
		{
			SecurityParser sp = new SecurityParser();
            sp.LoadXml(AFileWrapper.af_ReadAllText(i));
            SecurityElement el = sp.ToXml();
            foreach (SecurityElement cel in el.Children)
            {

                if (cel == null)
                {
                    continue;
                }
            	// Attribute returns null for a missing attribute, and Convert.ToInt32(null) is 0,
            	// so missing numeric attributes read as 0 throughout these loaders.
            	int iKey = Convert.ToInt32(cel.Attribute("ID"));
				if (SkillMap.ContainsKey(iKey))
				{
					Debug.LogWarning("Failed to add skill, ID: " + iKey);
					// Returns at once, leaving the skills loaded so far in the maps. This loader
					// has no try block, so a malformed number throws out of Init instead of
					// returning false.
					return false;
				}

				ECSkill skill		= new ECSkill();
				skill.Type			= (e_Skill_Type)Convert.ToInt32(cel.Attribute("Type"));
				skill.ID			= iKey;
				skill.Name			= cel.Attribute("Name");
				skill.Rank			= Convert.ToInt32(cel.Attribute("Rank"));
				skill.CtrlRank		= Convert.ToInt32(cel.Attribute("CtrlRank"));

				// Optional properties

				attrName = "Move";
				// A missing attribute gives null, which passes this check and converts to 0, so
				// the flag ends up false.
				if(cel.Attribute(attrName) != string.Empty)
				{
					skill.CanPushMove = Convert.ToInt32(cel.Attribute(attrName)) != 0;
				}
				attrName = "CastInCtrl";
				if(cel.Attribute(attrName) != string.Empty)
				{
					skill.CastInCtrl = Convert.ToInt32(cel.Attribute(attrName)) != 0;
				}
				// ChangeSelfPosInfo, if present, overwrites both values with its own MinDisplace
				// and MaxDisplace.
				skill.MinDisplace	= Convert.ToSingle(cel.Attribute("MinDistance"));
				skill.MaxDisplace	= Convert.ToSingle(cel.Attribute("MaxDistance"));

				// Stored before its children are read; because the map holds the same object, the
				// performs and infos added below still show up through SkillMap.
				SkillMap[skill.ID] = skill;

				// Perform list
                foreach (SecurityElement sel in cel.Children)
				{
                    if (sel == null)
                    {
                        continue;
                    }

                    if (sel.Tag == "Perform")
					{
						int iPerformID = Convert.ToInt32(sel.Attribute("ID"));
						ECPerform pform;
						// The first skill to list a perform ID defines it. Later skills reuse that
						// object and ignore their own copy of its attributes, except Force and the
						// TTL added to the skill.
						if(!PerformMap.TryGetValue(iPerformID, out pform))
						{
							pform				= new ECPerform();
							pform.Type			= (e_Perform_Type)Convert.ToInt32(sel.Attribute("Type"));
							pform.Type2			= (e_Perform_Type2)Convert.ToInt32(sel.Attribute("PerformType"));
							pform.ID			= iPerformID;
							pform.TTL			= Convert.ToSingle(sel.Attribute("Time"));
							pform.AnmName		= sel.Attribute("AnmName");
							pform.CtrlType		= (e_Ctrl_Type)Convert.ToInt32(sel.Attribute("CtrlType1"));
							pform.CtrlArg		= (e_Ctrl_Arg)Convert.ToInt32(sel.Attribute("CtrlType2"));
							pform.Grab			= Convert.ToInt32(sel.Attribute("IsGrab")) != 0;
							pform.Weak			= Convert.ToInt32(sel.Attribute("IsWeak")) != 0;
							pform.AttackType	= (EXP_ATTACK_TYPE)Convert.ToInt32(sel.Attribute("AttackType"));
							pform.Att			= Convert.ToInt32(sel.Attribute("Att"));
							pform.HitGfxID		= Convert.ToInt32(sel.Attribute("HitGfx"));
							pform.HitSfxID		= Convert.ToInt32(sel.Attribute("HitSfx"));
							pform.ShoutOdds		= Convert.ToSingle(sel.Attribute("ShoutOdds"));

							for(int i1=0; i1<ECPerform.FxIDNum; i1++)
							{
								pform.SkillGfxIDs[i1]= Convert.ToInt32(sel.Attribute(string.Format("SkillGfxID{0}", i1+1)));
							}
							for(int i1=0; i1<ECPerform.FxIDNum; i1++)
							{
								pform.SkillSfxIDs[i1]= Convert.ToInt32(sel.Attribute(string.Format("SkillSfxID{0}", i1+1)));
							}
							PerformMap[iPerformID] = pform;
						}
						skill.PerformList.Add(pform);
						skill.PerformCount				= skill.PerformList.Count;

						// Force is read per skill occurrence, not per shared perform. Values of
						// one character or fewer are dropped.
						string szForce			= sel.Attribute("Force");
						if(szForce.Length > 1)
						{
							skill.ForceParams.Add(szForce);
						}

						// Adds up to the same total as GetLifeTime; for example, performs of 0.3
						// and 0.7 give TTL 1.0.
						skill.TTL				+= pform.TTL;

					}
					else if(sel.Tag == "ChangeSelfPosInfo")
					{
						// If a skill has several ChangeSelfPosInfo elements, the last one's values
						// win.
						skill.ChangeSelfPos			= true;
						skill.ChangeSelfPosPerformIdx= Convert.ToInt32(sel.Attribute("PerformIdx"));
						skill.ChangeSelfPosType		= (e_ChangeSelfPos_Type)Convert.ToInt32(sel.Attribute("Type"));
						skill.DistToDestRatio		= Convert.ToSingle(sel.Attribute("DistToDestRatio"));
						skill.MinDisplace			= Convert.ToSingle(sel.Attribute("MinDisplace"));
						skill.MaxDisplace			= Convert.ToSingle(sel.Attribute("MaxDisplace"));
						skill.Passable				= Convert.ToInt32(sel.Attribute("Pass"))==1;
						skill.ServerMove			= Convert.ToInt32(sel.Attribute("ServerMove")) == 1;
						skill.MultiMove				= Convert.ToInt32(sel.Attribute("MultiMove")) == 1;
					}
					else if(sel.Tag == "MoveJumpInfo")
					{
						ECSkillMoveJumpInfo moveJumpInfo	= new ECSkillMoveJumpInfo();
						moveJumpInfo.Type			= (e_SkillMoveJumpInfo_Type)Convert.ToInt32(sel.Attribute("Type"));
						moveJumpInfo.PerformIdx		= Convert.ToInt32(sel.Attribute("PerformIdx"));
						moveJumpInfo.BeginTime		= Convert.ToSingle(sel.Attribute("BeginTime"));
						moveJumpInfo.EndTime		= Convert.ToSingle(sel.Attribute("EndTime"));
						moveJumpInfo.UpTimeRatio	= Convert.ToSingle(sel.Attribute("UpTimeRatio"));
						moveJumpInfo.UpDisplace		= Convert.ToSingle(sel.Attribute("UpAcceleration"));
						// Kept in XML order, which GetMoveJumpInfo depends on because it returns
						// the first match.
						skill.SkillMoveJumpInfoList.Add(moveJumpInfo);
					}
				}
				
			}
		}

		return true;
	}

	private bool LoadSkillGfxData()
	{
		SkillGfxMap.Clear();

		//Load from xml file
		string[] iList = {"Configs/SkillGfxData.xml"};
		foreach(string i in iList)
		{
			SecurityParser sp = new SecurityParser();
            sp.LoadXml(AFileWrapper.af_ReadAllText(i));
            SecurityElement el = sp.ToXml();
            foreach (SecurityElement cel in el.Children)
			{
				if (cel == null)
				{
					continue;
				}
				// Any conversion error for this element is caught below, logged with the element
				// text, and ends the load with false.
				try
				{
					int iKey = Convert.ToInt32(cel.Attribute("ID"));
					if (SkillGfxMap.ContainsKey(iKey))
					{
						Debug.LogWarning(string.Format("Failed to add existed skill gfx"));
						return false;
					}
					
					ECSkillGfx skgfx	= new ECSkillGfx();
					// Parsed again from the same attribute, so it always equals iKey.
					skgfx.ID			= Convert.ToInt32(cel.Attribute("ID"));
					skgfx.FilePath		= cel.Attribute("FilePath");
					skgfx.BornTime		= Convert.ToSingle(cel.Attribute("Time"));
					skgfx.RefBone		= cel.Attribute("RefBone");
					skgfx.Pos.x			= Convert.ToSingle(cel.Attribute("Pos_x"));
					skgfx.Pos.y			= Convert.ToSingle(cel.Attribute("Pos_y"));
					skgfx.Pos.z			= Convert.ToSingle(cel.Attribute("Pos_z"));
					skgfx.Rot.x			= Convert.ToSingle(cel.Attribute("Rot_x"));
					skgfx.Rot.y			= Convert.ToSingle(cel.Attribute("Rot_y"));
					skgfx.Rot.z			= Convert.ToSingle(cel.Attribute("Rot_z"));
					// Convert.ToBoolean accepts "True" or "false" in any case and gives false for
					// a missing attribute, but a value such as "1" throws FormatException and ends
					// the load through the catch.
					skgfx.AsChild		= Convert.ToBoolean(cel.Attribute("AsChild"));
					skgfx.SkillTargetPos= Convert.ToBoolean(cel.Attribute("SkillTargetPos"));
					skgfx.AnmScope		= Convert.ToBoolean(cel.Attribute("AnmScope"));
					skgfx.AutoPosRot	= (e_SkillGfxAutoPosRot)Convert.ToInt32(cel.Attribute("AutoPosRot"));
					string szPriority	= cel.Attribute("Priority");
					if(szPriority != null)
					{
						skgfx.Priority	= Convert.ToInt32(szPriority);
					}
					else
					{
						skgfx.Priority	= -1;
					}
					SkillGfxMap[iKey] = skgfx;
				}
				catch(Exception error)
				{
					Debug.LogError("Convert Error:" + cel.ToString());
					Debug.LogException(error);
					return false;
				}
			}
		}
		return true;
	}

	private bool LoadSubObjectSkillData()
	{
		// Both maps are rebuilt together. Unlike skill performs, sub-object performs are never
		// shared between skills.
		SubObjectSkillMap.Clear();
		SubObjectPerformMap.Clear();

		//Load from xml file
		string[] iList = {"Configs/SubObjectSkillData_1.xml"};
		foreach(string i in iList)
		{
			SecurityParser sp = new SecurityParser();
            sp.LoadXml(AFileWrapper.af_ReadAllText(i));
            SecurityElement el = sp.ToXml();
            foreach (SecurityElement cel in el.Children)
            {
                if (cel == null)
                {
                    continue;
                }

            	int iKey = Convert.ToInt32(cel.Attribute("ID"));
				if (SubObjectSkillMap.ContainsKey(iKey))
				{
					Debug.LogWarning("Failed to add subobject skill, ID: " + iKey);
					return false;
				}

				ECSubObjSkill mskill	= new ECSubObjSkill();
				mskill.ID	= iKey;

				foreach (SecurityElement sel in cel.Children)
				{
                    if (sel == null)
                    {
                        continue;
                    }
                    if (sel.Tag == "Perform")
					{
						ECPerform pform;

						pform				= new ECPerform();
						pform.Type			= (e_Perform_Type)Convert.ToInt32(sel.Attribute("Type"));
						pform.ID			= Convert.ToInt32(sel.Attribute("ID"));
						// This file gives only one gfx ID per perform, stored in slot 0. The other
						// three slots, the sound IDs, TTL and the animation fields keep their
						// defaults.
						pform.SkillGfxIDs[0]= Convert.ToInt32(sel.Attribute("GfxID"));
						pform.HitGfxID		= Convert.ToInt32(sel.Attribute("HitGfx"));
						pform.HitSfxID		= Convert.ToInt32(sel.Attribute("HitSfx"));

						mskill.PerformList.Add(pform);
						// Overwrites any earlier perform with the same ID, so this map holds the
						// last one defined.
						SubObjectPerformMap[pform.ID] = pform;
					}
				}

				SubObjectSkillMap[mskill.ID]	= mskill;
			}
		}

		return true;
	}
	#endregion
}
