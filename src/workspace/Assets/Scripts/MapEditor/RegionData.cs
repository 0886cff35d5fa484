/*
 * Serializable data classes for each kind of map region, all deriving from an abstract base that
 * only holds a shared constant; they carry their settings as plain fields and have no behaviour of
 * their own, so Unity's serializer stores them as they stand.
 */
using System;
using UnityEngine;

namespace MapEditor
{
    [Serializable]
    public abstract class RegionData
    {
        //刷新点大小
        protected const float handleSize = 0.04f;

    }

    [Serializable]
    public class PrecinctRegionData : RegionData
    {
        [Serializable]
        public class RebornData
        {
            public Vector3 rebornPosition;
            public int sceneTag;
            public int factionMask;
        }

        /// <summary>
        /// Starts as an empty array, so a new instance has zero entries rather than null.
        /// </summary>
        public RebornData[] m_RebornDatas = new RebornData[0];   //重生点数组

        //区域优先级
        public int m_Priority;
    }

    [Serializable]
    public class SanctuaryRegionData : RegionData
    {
    }

    [Serializable]
    public class MusicRegionData : RegionData
    {
        public int m_BGMPathID;
        /// <summary>
        /// Both loop flags default to true, so a new music region loops unless they are cleared.
        /// </summary>
        public bool m_IsBGMLoop = true;
        public int m_AmbientSoundID;
        public bool m_IsAmbientSoundLoop = true;
    }

    [Serializable]
    public class AIRegionData : RegionData
    {
    }

    [Serializable]
    public class BuffRegionData : RegionData
    {
        /// <summary>
        /// Opaque white: all four channels are 1.
        /// </summary>
        private static readonly Color rebornPointColor = new Color(1f, 1f, 1f, 1f);

        public bool m_IsDiedRegion;

        public int m_SkillEnter;
        public int m_SkillLevelEnter;
        public int m_SkillLeave;
        public int m_SkillLevelLeave;

        public int m_MaxNum;
        public bool m_IsNoRepeat;

        public int m_TaskEnter;
        public int m_TaskLeave;

        public int m_FactionMask;

        public int m_BoardType;
        public int m_BoardID;

        public int m_TransScene;
        public bool m_IsTransChangePos;
        public Vector3 m_TransPos;
        /// <summary>
        /// Private and without SerializeField, so Unity does not save it and it reads false again
        /// after each load.
        /// </summary>
        private bool m_bTransPosInit = false;

        public int m_PhaseIndex;
        public bool m_IsEnterPhase;
        [Serializable]
        public enum PhaseCondition
        {
            True,
            False,
        }
        [SerializeField]
        public PhaseCondition m_PhaseCond;

    }

    [Serializable]
    public class EnvironmentData : RegionData
    {
        //区域优先级
        public int m_Priority;
    }

    [Serializable]
    public class CGRegionData : RegionData
    {
        public bool m_isLoop;
        public CGLuaDrama m_CGDrama;
    }


}
