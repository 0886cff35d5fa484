/*
 * Drives a third-person camera rig (the parent transform of the controlled Camera) around a host
 * GameObject each frame through LateTick. LateTick picks one mode in order: a reset that swings
 * the rig behind the host, an auto mode that turns it behind the host while the host holds its
 * heading, or plain follow with terrain pull-in and easing. All modes share _targetOffset (rig
 * position minus the look target, which sits _CameraTargetHeightOffset above the host) and
 * _distance. ManualAdjustCamera and SetCameraParam rewrite these values, and later ticks follow
 * them. The static members forward to the instance held by ECGame.Instance.MainCamera.
 */
using UnityEngine;
using LuaInterface;

/// <summary>
/// 主摄像机；
/// </summary>
public class MainCamera
{
	private GameObject _hostPlayer = null;
    
    /// <summary>
    /// 3D 摄像机
    /// CamController会赋值为自己Gameobject上的摄像机。会有Unity做管理
    /// </summary>
    static public Camera s_controledCamera;
    public Camera CurCam { get { return s_controledCamera; } }

    //-------------------------------
    // 摄像机一般状态遵循规则：
    // 1、跟随注视运动角色；
    // 2、可使用 ”半球形移动“ 的方式改变相机离角色的位置；
    // 3、可使用 ”环绕角色“ 的方式改变相机离角色的位置；
    //-------------------------------
    static private float _maxcameradistance = 12.0f;
    static public float maxcameradistance { get { return _maxcameradistance; } set { _maxcameradistance = value; } }

    // 自动摄像机设定
    public bool _automovemode = false;
    static public bool automovemode { get { return ECGame.Instance.MainCamera.Automovemode; } set { ECGame.Instance.MainCamera.Automovemode = value; } }
    public bool _cgfollowmode = true;
    static public bool cgfollowmode { get { return ECGame.Instance.MainCamera._cgfollowmode; } set { ECGame.Instance.MainCamera._cgfollowmode = value; } }
    /// <summary>
    /// Whenever the value changes, the Lua callback receives the move, yaw and pitch flags gathered
    /// so far, and the flags are then cleared. ManualAdjustCamera sets the backing field directly,
    /// so it does not fire this callback.
    /// </summary>
    public bool inManualCameraControl { get { return _inManualCameraControl; } set { if (_inManualCameraControl != value) { this.OnEndManualOp(this._hasmanuallymove, this._hasmanuallyyaw, this._hasmanuallypitch); _hasmanuallymove = false; _hasmanuallyyaw = false; _hasmanuallypitch = false; } _inManualCameraControl = value; } }	// 手动摄像机控制
    public float _defaultXZdistance = 5.15f;
    static public float defaultXZdistance { get { return ECGame.Instance.MainCamera._defaultXZdistance; } set { ECGame.Instance.MainCamera._defaultXZdistance = value; } }
    public float _CameraTargetHeightOffset = 1.45f;
    static public float cameraTargetHeightOffset { get { return ECGame.Instance.MainCamera._CameraTargetHeightOffset; } set { ECGame.Instance.MainCamera._CameraTargetHeightOffset = value; } }
    public float _defaultYdistance = 1.0f;
    static public float defaultYdistance { get { return ECGame.Instance.MainCamera._defaultYdistance; } set { ECGame.Instance.MainCamera._defaultYdistance = value; } }

    public bool Automovemode {
        get { return _automovemode; }
        // Turning the mode on captures the rig's current offset from the look target as a height
        // (clamped to 0 if the rig is below it) and a horizontal distance, which auto mode then
        // keeps. For example, with the host at the origin, the rig at (0,5,-4) and a height offset
        // of 1.45, the values are 3.55 and 4. Turning it off stores the full offset in
        // _targetOffset so follow mode continues from the rig's current place.
        set {
            _automovemode = value;
            Transform cameraTransform = null;
            if (this.CurCam != null && this.CurCam.gameObject != null)
            {
                cameraTransform = this.CurCam.gameObject.transform.parent;
            }
            if (value == true)
            {
                if (this.Host != null && cameraTransform != null)
                {
                    Vector3 target_pos = this.Host.transform.position;
                    target_pos.y += this._CameraTargetHeightOffset;
                    Vector3 dist = cameraTransform.position - target_pos;
                    this._automoveheightoffset = dist.y;
                    if (this._automoveheightoffset < 0)
                    {
                        this._automoveheightoffset = 0;
                    }
                    dist.y = 0;
                    this._automovexzdistoffset = dist.magnitude;
                }
            }
            else
            {
                if (this.Host != null && cameraTransform != null)
                {
                    Vector3 target_pos = this.Host.transform.position;
                    target_pos.y += this._CameraTargetHeightOffset;
                    this._targetOffset = cameraTransform.position - target_pos;
                }
            }
        }
    }

    private bool _createcharacter = false;
    static public bool createcharacter { get { return ECGame.Instance.MainCamera._createcharacter; } set { ECGame.Instance.MainCamera._createcharacter = value; } }
    private bool _freedom_cam = false;
    public bool freedom_cam
    {
        get
        {
            return this._freedom_cam;
        }

        // The assignment is ignored when there is no camera or no host. While the value is true,
        // LateTick leaves the rig untouched.
        set
        {
			if(this.CurCam == null)
			{
				return;
			}
			if(this.Host == null)
			{
				return;
			}
			this._freedom_cam = value;	
        }
    }

	public GameObject Host
	{
		// Looks up the object named "HostPlayer" whenever the cached reference is null, so the
		// lookup repeats until such an object exists.
		get
		{
			if(_hostPlayer == null)
			{
				_hostPlayer = GameObject.Find("HostPlayer");
			}
			return _hostPlayer;
		}
		set
		{
			_hostPlayer = value;
		}
	}
	static public GameObject host
	{
		get
		{
			return ECGame.Instance.MainCamera.Host;
		}
		set
		{
			ECGame.Instance.MainCamera.Host = value;
		}
	}
	
	/// <summary>
	/// Always returns true. It exits before moving the rig during character creation, when the
	/// camera, host or rig parent is missing, or in free camera mode.
	/// </summary>
	public bool LateTick(float dt)
	{
        if (this._createcharacter)
        {
            return true;
        }

        if (this.CurCam == null)
		{
			return true;
		}
		Transform cameraTransform = this.CurCam.gameObject.transform.parent;
		if(this.Host == null || cameraTransform == null)
		{
			return true;
		}
		if(this._freedom_cam)
		{
            return true;
		}

		Vector3 vLookTarget = this.Host.transform.position;
		vLookTarget.y += this._CameraTargetHeightOffset;
		// The reset target sits behind the host's facing, at the default horizontal distance and
		// height. Once the rig is within 0.1 of it, the rig snaps there and reset mode ends.
		if(_resetmode)
		{
			Vector3 dest = -this.Host.transform.forward;
			dest.y = 0;
			dest = dest.normalized;
			dest *= _defaultXZdistance;
			dest.y += _defaultYdistance;

			Vector3 diff = dest - _targetOffset;			
			if(diff.magnitude < 0.1)
			{				
				cameraTransform.position  = vLookTarget + dest;
				_resetmode = false;
			}
			else
			{
                //旋转时水平和竖直分开联动，分别为直线和斜线运动；
				Vector3 newpos = dest;				
				newpos.y = 0;
				Vector3 oldpos = _targetOffset;
				oldpos.y = 0;
				// The horizontal offset is slerped and the height lerped separately at factor
				// dt*10. At dt 0.02, each frame covers a fifth of the remaining gap.
				Vector3 dpos = Vector3.Slerp(oldpos, newpos, dt*10);

				cameraTransform.LookAt(vLookTarget);	
				dpos.y = _targetOffset.y;
				cameraTransform.position = dpos + vLookTarget; 

				Vector3 old_y_pos = new Vector3(0, _targetOffset.y, 0);
				Vector3 new_y_pos = new Vector3(0, dest.y, 0);
				Vector3 newypos = Vector3.Lerp(old_y_pos, new_y_pos, dt*10);
				Vector3 temppos = cameraTransform.position;
				temppos.y = vLookTarget.y + newypos.y;
				cameraTransform.position = temppos;
			}

			cameraTransform.LookAt(vLookTarget);			
			_targetOffset = cameraTransform.position - vLookTarget;
			
			// _distance is floored at 1 because the follow branch uses it as the occlusion ray
			// length and the restore distance.
			_distance = _targetOffset.magnitude;
			if(_distance < 1)
				_distance = 1;
			_hostlastdir = Host.transform.forward;
			return true;
		}

		// Auto mode runs only while there is no manual control and while the host's forward has
		// turned less than 1 degree since the last tick. This makes the rig wait until the host
		// stops turning.
		if(_automovemode && !_inManualCameraControl && Vector3.Angle(Host.transform.forward, _hostlastdir)< 1)
		{
			Vector3 dest = -this.Host.transform.forward;
			dest.y = 0;
			dest = dest.normalized;
			dest *= _automovexzdistoffset;
			dest.y += _automoveheightoffset;
			
			Vector3 diff = dest - _targetOffset;			
			if(diff.magnitude < 0.1)
			{
                cameraTransform.position = vLookTarget + dest;
			}
			else
			{
                //旋转时水平和竖直分开联动，分别为直线和斜线运动；
				Vector3 newpos = dest;
				newpos.y = 0;
				Vector3 oldpos = _targetOffset;
				oldpos.y = 0;

				float angle = Vector3.Angle(oldpos, newpos);
				
				// Each tick's yaw step is sin(angle)*dt*50 degrees, with its sign taken from the
				// vertical part of the cross product. Steps smaller than 0.2 in magnitude become
				// 0.3 or -0.2, and no step may exceed the remaining angle. For example, angle 90
				// at dt 0.02 gives 1 degree, while angle 10 gives about 0.17, which is raised to
				// 0.3.
				float rotateFactor = Mathf.Sin(Mathf.Deg2Rad * angle);
				Vector3 cross = Vector3.Cross(_targetOffset, dest);
				cameraTransform.position = vLookTarget + _targetOffset;
                cameraTransform.LookAt(vLookTarget);
				
				float deltarotate = rotateFactor*dt* (cross.y>0?50:-50);
				if(Mathf.Abs(deltarotate) < 0.2f)
				{
					deltarotate = deltarotate>0?0.3f:-0.2f;
				}
				if(angle<Mathf.Abs(deltarotate))
				{
					deltarotate = deltarotate>0?angle:-angle;
				}
                cameraTransform.RotateAround(vLookTarget, Vector3.up, deltarotate);
				
				Vector3 old_y_pos = new Vector3(0, _targetOffset.y, 0);
				Vector3 new_y_pos = new Vector3(0, dest.y, 0);
				// Height converges far more slowly here than in reset, at factor dt*0.5.
				Vector3 newypos = Vector3.Lerp(old_y_pos, new_y_pos, dt*0.5f);
				Vector3 temppos = cameraTransform.position;
				temppos.y = vLookTarget.y + newypos.y;
				cameraTransform.position = temppos;
			}
			cameraTransform.LookAt(vLookTarget);			
			_targetOffset = cameraTransform.position - vLookTarget;
		}
		else
		{		
			bool force_follow = false;
			
            // Target跟随
			Vector3 dest = vLookTarget+_targetOffset;
			float dist = (cameraTransform.position - dest).magnitude;
			if (dist > 4)
			{
				cameraTransform.position = dest;
                cameraTransform.LookAt(vLookTarget);
				force_follow = true;
			}
			
			// 遮挡时自动摄像机移动
			RaycastHit hitInfo;
			Vector3 rayPos = vLookTarget;
			rayPos.y -= 0.2f;
            // The ray starts 0.2 below the look target and runs back along the view for _distance
            // against the Terrain layer. A hit pulls the destination to the hit point, raised by
            // 0.2.
            bool bHit = Physics.Raycast(rayPos, -cameraTransform.forward, out hitInfo, _distance, LayerMask.GetMask(new string[] { "Terrain" }));
			if (bHit)
			{
				dest = hitInfo.point;
				dest.y += 0.2f;
				force_follow = true;
            }
			else if( Mathf.Abs(_distance-_targetOffset.magnitude)>0.5)
			{
				// 避免与固定视角时的冲突
				dest = vLookTarget - cameraTransform.forward*_distance;
				// When no terrain blocks the view but _distance and the offset length differ by
				// more than 0.5, the destination moves onto the view line at _distance. This
				// restores the distance after an obstruction clears.
				force_follow = true;
			}
			 			
			dist = (dest - cameraTransform.position).magnitude;
			float dy = Mathf.Abs(dest.y - cameraTransform.position.y);
			
			// The rig snaps and _targetOffset is rewritten when a move is forced, when
			// cgfollowmode is on, or when an easing follow has settled within 0.02 overall and 0.2
			// vertically. Settling also ends the easing.
			if ((dist < 0.02 && _delayfollow && dy < 0.2) || force_follow || _cgfollowmode)
			{
				// 直接跟随防止漂移
				cameraTransform.position = dest;
                cameraTransform.LookAt(vLookTarget);
				_targetOffset = dest - vLookTarget;
				_delayfollow = false;
				_hostlastdir = Host.transform.forward;
				return true;
			}
			
			// Otherwise the rig eases toward dest at factor 5*dt and sets _delayfollow, which
			// keeps easing on later ticks until the settle test above clears it. _targetOffset is
			// not changed here.
			if (dist > 0.5 && dist < 4 || _delayfollow || dy > 0.2)
			{
                // Lerp跟随
				cameraTransform.position = Vector3.Lerp (cameraTransform.position, dest ,5*dt);
                if (!_delayfollow)
                {
                    _delayfollow = true;
                }
				_hostlastdir = Host.transform.forward;
				return true;
			}
			
            // 直接跟随
			cameraTransform.position = dest;
			cameraTransform.LookAt(vLookTarget);
		}
		
		_hostlastdir = Host.transform.forward;
		return true;
	}

	/// <summary>
	/// vLookTarget comes from the rig position minus _targetOffset, not from the host, so
	/// adjustments pivot about the last tracked point. During character creation, every type only
	/// yaws the rig about its own position by -delta.
	/// </summary>
	public void ManualAdjustCamera(string type, float delta)
	{
		if(this.CurCam == null)
		{
			return;
		}
		Transform cameraTransform = this.CurCam.gameObject.transform.parent;
		if(this.Host == null || cameraTransform == null)
		{
			return;
		}
		
		if(_createcharacter)
		{
			Vector3 tmp_pos = cameraTransform.position;
			cameraTransform.RotateAround(tmp_pos, Vector3.up, -delta);		
			return;
		}

		
		Vector3 vLookTarget = cameraTransform.position - this._targetOffset;

		if(type == "move")
		{
			_hasmanuallymove = true;
			cameraTransform.LookAt(vLookTarget);
			// Zoom moves along the offset by delta. A step is dropped if zooming out would reach
			// maxcameradistance or zooming in would go below 1.5; for example, length 5 with delta
			// 1 becomes 6.
			Vector3 offset = _targetOffset+_targetOffset.normalized*delta;
			float distance = offset.magnitude;
			if((delta>0 && distance>=maxcameradistance) || (delta<0&&distance<1.5f))
			{
				return;
			}
			_targetOffset = offset;
			cameraTransform.position = vLookTarget + _targetOffset;
			_distance = distance;
			if(_distance < 1)
				_distance = 1;
		}
		else if(type == "xmove")
		{
			_hasmanuallyxmove =true;
			// Pans in the rig's local space without updating _targetOffset.
			cameraTransform.Translate(Vector3.left * delta);
		}
		else if(type == "ymove")
		{
			cameraTransform.Translate(Vector3.forward*delta);	
			// After the local forward move, the height is set back to the look target's offset
			// height, so only the horizontal part of the move remains.
			cameraTransform.position = new Vector3(cameraTransform.position.x, (vLookTarget+_targetOffset).y, cameraTransform.position.z);
		}
		else if(type == "yaw")
		{
			_hasmanuallyyaw = true;
			cameraTransform.LookAt(vLookTarget);
			cameraTransform.RotateAround(vLookTarget, Vector3.up, -delta);
			_targetOffset = cameraTransform.position - vLookTarget;
			cameraTransform.LookAt(vLookTarget);
		}
		else if(type == "pitch")
		{
			_hasmanuallypitch = true;
			cameraTransform.LookAt(vLookTarget);
			cameraTransform.RotateAround(vLookTarget, cameraTransform.right, -delta);
			Vector3 dir = cameraTransform.forward;
			// After pitching, the angle between the view and straight down is pulled back into the
			// 30 to 120 degree range by rotating the excess back. For example, an angle of 25
			// gives a -5 degree correction.
			float angle = Vector3.Angle(dir, -Vector3.up);//向下为0度angle范围为0-180
			//使摄像机不能绕过30度-120度范围转动
			if(angle < 30)
			{
				cameraTransform.RotateAround(vLookTarget, cameraTransform.right, angle-30);
			}
			else if(angle > 120)
			{
				cameraTransform.RotateAround(vLookTarget, cameraTransform.right, angle-120);
			}		
			
			_targetOffset = cameraTransform.position - vLookTarget;
			cameraTransform.LookAt(vLookTarget);
		}
		// Running the setter again re-captures auto mode's height and distance from the adjusted
		// position, so later ticks keep the manual change.
		if(Automovemode)
		{
			this.Automovemode = true;
		}
        _inManualCameraControl = true;
	}

    /// <summary>
    /// Angles are in radians. The rig is placed opposite the direction (cos yaw cos pitch, sin
    /// pitch, sin yaw cos pitch) scaled by distance. For example, distance 5, yaw 0 and pitch 0 put
    /// it 5 units along -x from the look target.
    /// </summary>
    static public void SetCameraParam(float distance,float yaw,float pitch)
    {
		MainCamera mc = ECGame.Instance.MainCamera;
		if(mc.CurCam == null)
		{
			return;
		}
		Transform cameraTransform = mc.CurCam.gameObject.transform.parent;
		if(mc.Host == null || cameraTransform == null)
		{
			return;
		}

        Vector3 vLookTarget = cameraTransform.position - mc._targetOffset;

        float x = (float)(distance * System.Math.Cos(yaw) * System.Math.Cos(pitch));
        float z = (float)(distance * System.Math.Sin(yaw) * System.Math.Cos(pitch));
		float y = (float)(distance * System.Math.Sin(pitch));

		Vector3 dest = new Vector3(x, y, z);
        
        mc._distance = distance;
        mc._targetOffset = -dest;
		
        cameraTransform.position = vLookTarget + mc._targetOffset;
        cameraTransform.LookAt(vLookTarget);

    }
    /// <summary>
    /// Inverts SetCameraParam from the stored offset: yaw is atan2(z, x) and pitch is asin(y /
    /// distance).
    /// </summary>
    static public void GetCameraParam( out float distance,out float yaw, out float pitch)
    {
         MainCamera mc = ECGame.Instance.MainCamera;

         Vector3 dir = -mc._targetOffset;
         distance = dir.magnitude;
         yaw = (float)System.Math.Atan2(dir.z,dir.x);
         pitch = (float)System.Math.Asin(dir.y / distance);

    }

	public void ResetCamera(bool reset)
	{
		_resetmode = reset;
	}


	bool _hasmanuallymove = false;
	bool _hasmanuallyxmove = false;
	bool _hasmanuallyyaw = false;
	bool _hasmanuallypitch = false;
	bool _inManualCameraControl = false;
	/// <summary>
	/// Calls the Lua global OnMainCameraEndOp with three booleans when a Lua state exists; the
	/// xmove flag is not passed.
	/// </summary>
	private void OnEndManualOp(bool bMove, bool bYaw, bool bPitch)
    {
        if (wLua.L != null)
        {
            LuaDLL.lua_getglobal(wLua.L.L, "OnMainCameraEndOp");
            LuaDLL.lua_pushboolean(wLua.L.L, bMove);
            LuaDLL.lua_pushboolean(wLua.L.L, bYaw);
            LuaDLL.lua_pushboolean(wLua.L.L, bPitch);
            wLua.L.PCall(3, 0);
        }
	}

	static public void resetcamera(bool reset)
	{
		ECGame.Instance.MainCamera.ResetCamera(reset);
	}
	
	// 显示测试位置
	private Vector3 _targetOffset = new Vector3(5.15f, 0.0f, 1.0f);
	private float _distance = 5.7f;	// Host.position到摄像机的线段长度
	/// <summary>
	/// Marks an easing follow in progress between ticks.
	/// </summary>
	private bool _delayfollow = false; 
	
	//Reset
	bool _resetmode = false; 
	/// <summary>
	/// Holds the host forward from the previous tick, which auto mode compares against to detect
	/// turning.
	/// </summary>
	Vector3 _hostlastdir = Vector3.zero;

	/// <summary>
	/// Filled by the Automovemode setter and read by the auto mode branch of LateTick.
	/// </summary>
	public float _automoveheightoffset = 0.0f;
	public float _automovexzdistoffset = 0.0f;
}
