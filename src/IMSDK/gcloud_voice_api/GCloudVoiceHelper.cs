using UnityEngine; 
namespace gcloud_voice
{
	public enum GCloudVoiceErr
	{
		//通用错误
		GCLOUD_VOICE_SUCC = 0,                //操作成功
		GCLOUD_VOICE_PARAM_NULL = 4097,       //传入的参数为空指针(0x1001)
		GCLOUD_VOICE_NEED_SETAPPINFO= 4098,   //没有设置setAppInfo(0x1002)
		GCLOUD_VOICE_INIT_ERR = 4099,         //引擎初始化错误, 系统相关(0x1003)
		GCLOUD_VOICE_RECORDING_ERR = 4100,    //录音设备打开失败, 系统相关(0x1004)
		GCLOUD_VOICE_POLL_BUFF_ERR = 4101,    //无法申请内存, 系统相关(0x1005)
		GCLOUD_VOICE_MODE_STATE_ERR = 4102,   //方法不能在当前状态调用(比如模式不对)(0x1006)
		GCLOUD_VOICE_PARAM_INVALID = 4103,    //传入的参数非空, 但参数数据不正确(0x1007)
		GCLOUD_VOICE_OPENFILE_ERR = 4104,     //创建语音文件, 失败无法录音(0x1008)
		GCLOUD_VOICE_NEED_INIT = 4105,		  //未初始化
		GCLOUD_VOICE_ENGINE_ERR = 4106,		  //引擎错误(0x100A)
		GCLOUD_VOICE_POLL_MSG_PARSE_ERR = 4107,//从系统消息队列中解析消息失败
		GCLOUD_VOICE_POLL_MSG_NO = 4108,		  //系统消息队列没有异步消息
	
		//实时模式相关
		GCLOUD_VOICE_REALTIME_STATE_ERR	= 8193, //实时模式相关, 状态错误(0x2001)
		GCLOUD_VOICE_JOIN_ERR = 8194,           //进入多人聊天房间失败(0x2002)
		GCLOUD_VOICE_QUIT_ROOMNAME_ERR = 8195,  //错误的房间名(0x2003)
		GCLOUD_VOICE_OPENMIC_NOTANCHOR_ERR = 8196,//这个还没有接入, 增加了新的错误码(0x2004)
		
		//鉴权错误相关
		GCLOUD_VOICE_AUTHKEY_ERR = 12289,		//密钥错误
		GCLOUD_VOICE_PATH_ACCESS_ERR = 12290,	//文件路径不可写
		GCLOUD_VOICE_PERMISSION_MIC_ERR = 12291,//没有开启麦克风权限
		GCLOUD_VOICE_NEED_AUTHKEY = 12292,			//没有设置密钥
		//HTTP错误
		GCLOUD_VOICE_UPLOAD_ERR = 12293,	//上传录音文件失败
		GCLOUD_VOICE_HTTP_BUSY = 12294,		//HTTP相关错误
		GCLOUD_VOICE_DOWNLOAD_ERR = 12295,	//录音下载错误
		//文件、播放器接口错误
		GCLOUD_VOICE_SPEAKER_ERR = 12296,	//OpenSpeaker函数调用失败
		//音效错误
		GCLOUD_VOICE_TVE_PLAYSOUND_ERR = 12297,	//播放音效出错
		//正在鉴权中
		GCLOUD_VOICE_AUTHING = 12298,			//已经在鉴权，防止多次调用authkey
		//内部错误
		GCLOUD_VOICE_INTERNAL_TVE_ERR = 20481,	//TVE引擎相关, TVE未初始化
		GCLOUD_VOICE_INTERNAL_VISIT_ERR = 20482,	//内部错误，访问有异常
		//新增	
		GCLOUD_VOICE_INTERNAL_USED = 20483,	//内部错误，即开即用调用实时功能时出错  
		//服务器错误相关
		GCLOUD_VOICE_BADSERVER = 24577,		//服务器错误
		//状态错误
		GCLOUD_VOICE_STTING = 28673,			//已经在调用中，防止多次调用
	};
	
	public enum GCloudVoiceRole
	{
		ANCHOR = 1,
		AUDIENCE = 2
	};
	
	public enum GCloudVoiceMode
	{
		RealTime = 0,
		Messages = 1,
		Translation = 2
	};
 
 
}
