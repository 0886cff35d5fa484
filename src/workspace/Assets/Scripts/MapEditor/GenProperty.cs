using System;
using UnityEngine;

namespace MapEditor
{
    //NPC 怪刷新点的属性
    [Serializable]
    public class NPCGenProperty
    {
        public Vector3 m_Position;
        public Vector3 m_LocalEuler;
    }

    //采集物怪刷新点的属性
    [Serializable]
    public class MineGenProperty
    {
        public Vector3 m_Position;
        public Vector3 m_LocalEuler;
    }
}
