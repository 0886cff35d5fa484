/*
 * Holds the editable state of one map region: its shape kind, function kind, ID and names, plus a
 * serialized instance of every shape and every region data kind. The shape and regionData
 * properties pick the current instance from m_ShapeType and m_RegionType. For that reason the kind
 * must be set before a value is assigned through them. ParseRegionViewerData fills the ID and
 * names from an XML node's attributes. UpdateGameObjectName writes type, ID and name into the
 * object's name, and RegionGroup also calls it after assigning IDs. Awake creates a shape for the
 * current kind when none exists.
 */
using UnityEngine;
using System;
using System.Xml;

namespace MapEditor
{
    [ExecuteInEditMode]
    //用于显示多边形区域属性
    public class RegionViewer : MonoBehaviour
    {
        /// <summary>
        /// Chooses which of m_Rect, m_Circle and m_Polygon the shape property reads and writes.
        /// </summary>
        public REGION_SHAPE_TYPE m_ShapeType;       //图形类型
        [SerializeField]
        private REGION_FUNCTION_TYPE m_RegionType;
        public int regionID;
        /// <summary>
        /// All three shapes stay serialized even when unused, so switching the kind back returns
        /// the data stored earlier for it.
        /// </summary>
        [SerializeField]
        private Rect m_Rect = new Rect(); //矩形图形数据
        [SerializeField]
        private Circle m_Circle = new Circle();    //圆形图形数据
        [SerializeField]
        private Polygon m_Polygon = new Polygon(); //多边形图形数据

        public string regionName = "New Region";
        public string regionDisplayName = string.Empty;

        // 下面是区域中的数据
        [SerializeField]
        private PrecinctRegionData m_PrecinctData = new PrecinctRegionData();
        /// <summary>
        /// As with the precinct data, one instance is kept per function kind, and only the one
        /// matching m_RegionType is reached through regionData.
        /// </summary>
        [SerializeField]
        private SanctuaryRegionData m_SanctuaryData = new SanctuaryRegionData();
        [SerializeField]
        private MusicRegionData m_MusicRegionData = new MusicRegionData();
        [SerializeField]
        private AIRegionData m_AIRegionData = new AIRegionData();
        [SerializeField]
        private BuffRegionData m_BuffRegionData = new BuffRegionData();
        [SerializeField]
        private EnvironmentData m_EnvironmentData = new EnvironmentData();
        [SerializeField]
        private CGRegionData m_CGRegionData = new CGRegionData();

        public REGION_SHAPE_TYPE shapeType
        {
            get
            {
                return m_ShapeType;
            }
            set
            {
                // The setter only stores the kind and has no other effect; afterwards, shape
                // returns whatever was last stored for the new kind.
                if(value != m_ShapeType)
                {
                    m_ShapeType = value;
                }
            }
        }

        public REGION_FUNCTION_TYPE regionType
        {
            get
            {
                return m_RegionType;
            }
            set
            {
                if (value != m_RegionType)
                {
                    m_RegionType = value;
                }
            }
        }

        public Shape shape
        {
            get
            {
                switch(m_ShapeType)
                {
                    case REGION_SHAPE_TYPE.Rect:
                        return m_Rect;
                    case REGION_SHAPE_TYPE.Circle:
                        return m_Circle;
                    case REGION_SHAPE_TYPE.Polygon:
                        return m_Polygon;
                }
                // Reached only for a shape kind outside the three cases.
                return null;
            }

            // The cast throws InvalidCastException when value is a different Shape subclass than
            // the current kind needs, for example a Circle while m_ShapeType is Rect; for a kind
            // outside the cases the value is ignored.
            set
            {
                switch(m_ShapeType)
                {
                    case REGION_SHAPE_TYPE.Rect:
                        m_Rect = (Rect)value;
                        break;
                    case REGION_SHAPE_TYPE.Circle:
                        m_Circle = (Circle)value;
                        break;
                    case REGION_SHAPE_TYPE.Polygon:
                        m_Polygon = (Polygon)value;
                        break;
                }
            }
        }

        public RegionData regionData
        {
            get
            {
                switch(m_RegionType)
                {
                    case REGION_FUNCTION_TYPE.Precinct:
                        return m_PrecinctData;
                    case REGION_FUNCTION_TYPE.Sanctuary:
                        return m_SanctuaryData;
                    case REGION_FUNCTION_TYPE.Music:
                        return m_MusicRegionData;
                    case REGION_FUNCTION_TYPE.AI:
                        return m_AIRegionData;
                    case REGION_FUNCTION_TYPE.Buff:
                        return m_BuffRegionData;
                    case REGION_FUNCTION_TYPE.Environment:
                        return m_EnvironmentData;
                    case REGION_FUNCTION_TYPE.CG:
                        return m_CGRegionData;
                }
                // Returns null for any function kind without a case.
                return null;
            }

            // The same rule as the shape setter applies: value must be the data class for the
            // current m_RegionType, or the cast throws.
            set
            {
                switch(m_RegionType)
                {
                    case REGION_FUNCTION_TYPE.Precinct:
                        m_PrecinctData = (PrecinctRegionData)value;
                        break;
                    case REGION_FUNCTION_TYPE.Sanctuary:
                        m_SanctuaryData = (SanctuaryRegionData)value;
                        break;
                    case REGION_FUNCTION_TYPE.Music:
                        m_MusicRegionData = (MusicRegionData)value;
                        break;
                    case REGION_FUNCTION_TYPE.AI:
                        m_AIRegionData = (AIRegionData)value;
                        break;
                    case REGION_FUNCTION_TYPE.Buff:
                        m_BuffRegionData = (BuffRegionData)value;
                        break;
                    case REGION_FUNCTION_TYPE.Environment:
                        m_EnvironmentData = (EnvironmentData)value;
                        break;
                    case REGION_FUNCTION_TYPE.CG:
                        m_CGRegionData = (CGRegionData)value;
                        break;
                }
            }
        }
        /// <summary>
        /// If an attribute is missing, GetNamedItem returns null and the Value access throws. A
        /// non-numeric region_id leaves regionID at 0, because TryParse writes 0 on failure.
        /// </summary>
        public void ParseRegionViewerData(XmlNode node)
        {
            int.TryParse(node.Attributes.GetNamedItem(RegionXMLNodeName.REGION_ID).Value, out regionID);
            regionName = node.Attributes.GetNamedItem(RegionXMLNodeName.NAME).Value;
            regionDisplayName = node.Attributes.GetNamedItem(RegionXMLNodeName.DISPLAY_NAME).Value;

            UpdateGameObjectName();
        }

        public void UpdateGameObjectName()
        {
            // The type name comes first, then the ID, then the name: Music, 3 and "Gate" give
            // "Music3: Gate".
            gameObject.name = string.Format("{1}{0}: {2}", regionID, regionType, regionName);
        }

        private void Awake()
        {
            // 导出数据的前提是曾经存在shape，从序列化数据恢复出来
            if (shape != null)
            {
                return;
            }
            // Reached when the field for the current kind is null; assigning through shape then
            // stores the new object in the field for m_ShapeType.
            switch (m_ShapeType)
            {
                case REGION_SHAPE_TYPE.Rect:
                    // Qualified to pick MapEditor.Rect rather than UnityEngine.Rect, which the
                    // using directive also brings in.
                    shape = new MapEditor.Rect();
                    break;
                case REGION_SHAPE_TYPE.Circle:
                    shape = new Circle();
                    break;
                case REGION_SHAPE_TYPE.Polygon:
                    shape = new Polygon();
                    break;
            }
        }

        private void Update()
        {
        }
    }

}
