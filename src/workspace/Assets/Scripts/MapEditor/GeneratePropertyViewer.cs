/*
 * A component for a spawn point of either an NPC or a gatherable object; every Update copies the
 * GameObject's world position and local Euler angles into both property objects, and
 * ExecuteInEditMode makes this also run in the editor.
 */
using UnityEngine;

namespace MapEditor
{
    [ExecuteInEditMode]
    [SelectionBase]
    //用来显示NPC怪、采集物怪刷新点的属性
    public class GeneratePropertyViewer : MonoBehaviour
    {
        public enum GENERATE_TYPE
        {
            NPC,
            MINE
        }

        /// <summary>
        /// Update refreshes both property objects whatever this value is.
        /// </summary>
        public GENERATE_TYPE m_Type;
        public int m_LastTemplateID;

        public NPCGenProperty m_NPCProperty = new NPCGenProperty();            //NPC属性模板
        public MineGenProperty m_MineProperty = new MineGenProperty();        //采集物怪属性模板

        private void Update()
        {
            // 由于需要计算区域范围，需要实时更新坐标
            m_NPCProperty.m_Position = gameObject.transform.position;
            m_NPCProperty.m_LocalEuler = gameObject.transform.localEulerAngles;

            m_MineProperty.m_Position = gameObject.transform.position;
            m_MineProperty.m_LocalEuler = gameObject.transform.localEulerAngles;
        }
    }

}
