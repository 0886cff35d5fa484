/*
 * Names the XML elements and attributes of the region file format as shared string constants, so
 * readers and writers agree on spelling; RegionViewer.ParseRegionViewerData reads REGION_ID, NAME
 * and DISPLAY_NAME from here. Files are matched on these literal values, not on the field names.
 * Editing a value therefore changes the format, and files written with the old value no longer
 * match. The fields are static readonly rather than const, so they cannot serve as case labels in
 * a switch.
 */
using UnityEngine;

namespace MapEditor
{
    public class RegionXMLNodeName
    {
        /// <summary>
        /// Name of the root element.
        /// </summary>
        public static readonly string HEADER = "REGION";    //表头
        /// <summary>
        /// Vertices are listed once, each with x, y and z, and VERTICES_INDEX holds indices into
        /// this list.
        /// </summary>
        public static readonly string VERTICES = "vertices";    //顶点表
        public static readonly string VERTEX = "vertex";    //顶点
        public static readonly string X = "x";
        public static readonly string Y = "y";
        public static readonly string Z = "z";
        public static readonly string SHAPES = "shapes";    //图形表
        public static readonly string RECT = "rect";    //矩形
        public static readonly string CIRCLE = "circle";    //圆形
        public static readonly string POLYGON = "polygon";    //多边形
        public static readonly string SHAPE = "shape";    //形状
        public static readonly string VERTICES_INDEX = "vertices_index";    //顶点表索引
        /// <summary>
        /// Separates the indices inside one vertices_index value, as in "0,1,2".
        /// </summary>
        public static readonly string VERTEX_SPLITTER = ",";    //顶点索引表之间的分隔符
        public static readonly string LENGTH = "length";    //矩形长度
        public static readonly string WIDTH = "width";    //矩形宽度
        public static readonly string HEIGHT = "height";    //矩形高度
        /// <summary>
        /// A rect center stores only X and Z; no vertical center is written.
        /// </summary>
        public static readonly string CENTER_X = "center_x";    //矩形中心X坐标
        public static readonly string CENTER_Z = "center_z";    //矩形中心Z坐标
        public static readonly string RADIUS = "radius";    //圆形半径
        /// <summary>
        /// Group element for regions, with one element name for each region data kind that
        /// RegionViewer keeps.
        /// </summary>
        public static readonly string REGIONS = "regions";    //区域组
        public static readonly string PRECINCT = "precinct";    //辖区区域
        public static readonly string MUSIC_REGION = "music_region";    //音乐区域
        public static readonly string SANCTUARY = "sanctuary";    //领土
        public static readonly string AI_REGION = "ai_region";    //AI选取刷怪的区域
        public static readonly string BUFF_REGION = "buff_region";    //BUFF区域
        public static readonly string ENVIRONMENT_REGION = "environment_region";    //ENVIRONMENT区域
        public static readonly string CG_REGION = "cg_region";    //CG区域

        /// <summary>
        /// Attributes of each region element; ParseRegionViewerData reads the ID and both names.
        /// </summary>
        public static readonly string REGION = "region";    //区域
        public static readonly string REGION_ID = "region_id";     //区域编号
        public static readonly string NAME = "name";     //带区域标识符的名字
        public static readonly string DISPLAY_NAME = "display_name";     //无区域标识符的名字
        public static readonly string SHAPE_INDEX = "shape_index";    //形状索引

        public static readonly string PRIORITY = "priority";    //优先级

        /// <summary>
        /// The reborn point is stored with X and Z only.
        /// </summary>
        public static readonly string REBORN = "reborn";     //重生节点
        public static readonly string REBORN_X = "reborn_x";     //重生节点X坐标
        public static readonly string REBORN_Z = "reborn_z";     //重生节点Z坐标
        public static readonly string SCENE_TAG = "scene_tag";    //场景标签，用于处理地图上加载的不同场景的问题ID

        /// <summary>
        /// Background music and ambient sound each pair an ID with a loop flag.
        /// </summary>
        public static readonly string BGM_PATH_ID = "bgm_path_id";     //BGM路径
        public static readonly string IS_BGM_LOOP = "is_bgm_loop";     //是否是BGM循环播放
        public static readonly string AMBIENT_SOUND_ID = "ambient_sount_id";     //环境音
        public static readonly string IS_AMBIENT_SOUND_LOOP = "is_ambient_sound_loop";     //环境音是否循环播放

        public static readonly string IS_PLAYER_VALID = "is_player_valid";
        public static readonly string IS_DIED_REGION = "is_died_region";

        /// <summary>
        /// The enter skill and the leave skill each pair with their own level attribute.
        /// </summary>
        public static readonly string SKILL_ENTER = "skill_enter";         //进入区域施加的技能
        public static readonly string SKILL_LEVEL_ENTER = "skill_level_enter";         //进入区域施加的技能
        public static readonly string SKILL_LEAVE = "skill_leave";         //离开区域的技能
        public static readonly string SKILL_LEVEL_LEAVE = "skill_level_leave";         //离开区域的技能

        public static readonly string MAX_NUM = "max_num";
        public static readonly string IS_NO_REPEAT = "is_no_repeat";

        public static readonly string TASK_ENTER = "task_enter";
        public static readonly string TASK_LEAVE = "task_leave";

        public static readonly string FACTION_MASK = "faction_mask";

        public static readonly string BOARD_TYPE = "board_type";
        public static readonly string BOARD_ID = "board_id";

        /// <summary>
        /// The transfer target scene, with a flag and a target position on all three axes.
        /// </summary>
        public static readonly string TRANS_SCENE = "trans_scene";
        public static readonly string IS_TRANS_CHANGE_POS = "is_trans_change_pos";
        public static readonly string TRANS_POS_X = "trans_pos_x";
        public static readonly string TRANS_POS_Y = "trans_pos_y";
        public static readonly string TRANS_POS_Z = "trans_pos_z";

        public static readonly string PHASE_INDEX = "phase_index";
        public static readonly string PHASE_COND = "phase_cond";
        public static readonly string IS_ENTER_PHASE = "is_enter_phase";

        /// <summary>
        /// Two keys for the skybox fog setting: a path and an ID.
        /// </summary>
        public static readonly string SKYBOX_FOG_PATH = "skybox_fog_path";
        public static readonly string SKYBOX_FOG_PATH_ID = "skybox_fog_path_id";

        public static readonly string IS_LOOP = "is_loop";
        public static readonly string CG_PATH = "cg_path";

    }
}
