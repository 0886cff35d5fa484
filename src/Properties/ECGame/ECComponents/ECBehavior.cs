/*
 * Defines per-frame movement behaviors that a component advances by calling Tick until it returns
 * true, plus a global pool that recycles behaviors by type and the two move packets that the
 * host-player behaviors send to the game session. A behavior is obtained from its static Create,
 * bound to a component through ECObj, configured with SetData, and then ticked. The host behaviors
 * share the static timer ECHostComponentInfo.m_fSyncPushMoveTimer. Each TickInternal adds dt to
 * it, and a walk packet goes out once it passes 0.5 s. A walk packet subtracts the milliseconds it
 * reported, while a stop packet sets the timer to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/*************** ECBehavior +  ******************/
//每个逻辑行为，必须要制定一个类型
public enum BehaviorType
{
    //抛物线运动电荷
    Charge      = 0,
    //Host旋转移动
    HPArcMove,
    //Host自动寻路
    HPAutoMove,
    //Host摇杆模式移动
    HPJoystickMove,
    //Host普通移动（配合TouchMove，界面上点击移动）
    HPMove,
    CameraMotion,
    CameraLookAt,
    Move,
    Turn,
    //Invalid，用于处理Behavior的缓存机制
    Invalid
}
/// <summary>
/// Base of every behavior. Tick returns true once the behavior has reached its end, and each
/// subclass constructor must set m_Type, because the cache indexes its lists by that value.
/// </summary>
public abstract class ECBehavior
{
    protected ECObjectComponent m_ECObj	= null;
    protected OnBehaviorFinish m_onFinish= null;
    //逻辑更新
    public abstract bool Tick(float dt);

    /// <summary>
    /// Invalid is one past the last cacheable type, so a behavior left with this type would index
    /// past the cache arrays.
    /// </summary>
    protected BehaviorType	m_Type	= BehaviorType.Invalid;
    protected bool m_valid = true;
    public virtual ECObjectComponent ECObj
    {
        get { return m_ECObj; }
        set { m_ECObj = value; }
    }
    public BehaviorType Type
    {
        get { return m_Type; }
    }
    public OnBehaviorFinish OnFinish
    {
        get { return m_onFinish; }
    }

    /// <summary>
    /// CacheBehavior resets this to true, so a pooled instance always starts out valid.
    /// </summary>
    public bool IsValid
    {
        get { return m_valid; }
        set { m_valid = value; }
    }

    //被移除时的回调，有时候不能依赖于Finsh,因为这时候被移除可能不是正常的结束
    public virtual void OnRemoved(bool replace) { }

}

/************************  ECBehaviorCache  **************************/
//ECBehavior的缓存类，主要用于做 GC
//同时Instance设计成全局的，而设计成每个 ECModel 是有问题的，因为技能可以跨怪物释放技能
//比如在 uri 中释放一个抛物线特效，那么这个特效可能在 orc 死后才抛到另一个怪物，
//如果设计是每个怪物只缓存自己的 ECBehavior 的话，这 ECBehavior 将被释放到 orc 的缓存中
public class ECBehaviorCache
{
    /// <summary>
    /// Per-type pool limits in enum order: Charge keeps up to 100, HPArcMove and HPAutoMove keep 2
    /// each, and the remaining six types keep 0, so CacheBehavior never stores those. The
    /// constructor requires exactly one entry per type before Invalid.
    /// </summary>
    private static int[] MaxCacheNum ={ 100, 2, 2, 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// One list per type, used last-in first-out; Invalid has no slot.
    /// </summary>
    LinkedList<ECBehavior>[] m_cache = new LinkedList<ECBehavior>[(int)BehaviorType.Invalid];

    /// <summary>
    /// Instance is a static field initializer, so a length mismatch surfaces as an exception when
    /// the type is first used.
    /// </summary>
    private ECBehaviorCache()
    {
        if (MaxCacheNum.Length != (int)BehaviorType.Invalid)
            throw new Exception("MaxCacheNum");
        for (int i = 0; i < (int)BehaviorType.Invalid; i++)
        {
            m_cache[i] = new LinkedList<ECBehavior>();
        }
    }
    static public ECBehaviorCache Instance = new ECBehaviorCache();

    /// <summary>
    /// Returns the most recently cached instance of type tp, or null so that the caller constructs
    /// a new one. tp must be below Invalid. The returned object keeps the field values from its
    /// previous use until SetData overwrites them.
    /// </summary>
    public ECBehavior GetBehavior(BehaviorType tp)
    {
        LinkedList<ECBehavior> list = m_cache[(int)tp];
        if (list.Count == 0)
            return null;
        else
        {
            ECBehavior cmd = list.Last.Value;
            list.RemoveLast();
            return cmd;
        }
    }

    //缓存一个指令，此时会释放掉对ECEntity的引用
    public void CacheBehavior(ECBehavior beh)
    {
        // Unbinding and re-marking as valid happen even when the list is already full and the
        // behavior is dropped. For example, a third HPArcMove offered while two are stored is
        // unbound but not added.
        beh.ECObj = null;
        beh.IsValid = true;
        LinkedList<ECBehavior> list = m_cache[(int)beh.Type];
        if (list.Count < MaxCacheNum[(int)beh.Type])
            list.AddLast(beh);
    }

    /// <summary>
    /// Empties every per-type list; anything still holding a reference to a dropped behavior keeps
    /// it alive.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < (int)BehaviorType.Invalid; i++)
        {
            m_cache[i].Clear();
        }
    }
}



/************************  ECChargeBehavior  **************************/
/*
 * 抛物线运动
 **/
public class ECChargeBehavior : ECBehavior
{
    private ECChargeBehavior()
    {
        m_Type = BehaviorType.Charge;
    }
    /// <summary>
    /// Takes a pooled Charge instance when one is available, otherwise builds a new one; the type
    /// is already set by the private constructor in both cases.
    /// </summary>
    static public ECChargeBehavior Create()
    {
        ECChargeBehavior beh = (ECChargeBehavior)ECBehaviorCache.Instance.GetBehavior(BehaviorType.Charge);
        if (beh == null)
            beh = new ECChargeBehavior();
        return beh;
    }

    private Vector3  _Destination = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 _Velocity = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Absolute Time.time at which Tick snaps to the destination and reports completion.
    /// </summary>
    private float _FinishedTime;

    //设定现在的目标位置, time 表示到达目标的时间
    public void SetData(Vector3 vDest, float time, OnBehaviorFinish onFinish)
    {
        // ECObj must be bound first, because the velocity is measured from its current position.
        // onFinish is stored before the time check, so a time of zero or less keeps the previous
        // destination, velocity and finish time.
        m_onFinish = onFinish;
        if (time <= 0.0f)
        {
            Debug.LogWarning("Move time can not be 0 !!!!");
            return;
        }
        // The support-plane height query is made from a point 50 units above the target, and its
        // result replaces y.
        vDest.y = vDest.y + 50;

        vDest.y = ECUtility.GetSupportPlaneHeight(vDest, 0.0f);
        _Destination = vDest;
        Vector3 VDistance = vDest - m_ECObj.transform.position;
        // Example: the object is at (0,0,0), the destination resolves to (10,0,0), and time is 2.
        // The velocity is then (5,0,0) per second, and the finish time is Time.time + 2. Any
        // height difference is spread over the flight as well.
        _Velocity = VDistance / time;
        _FinishedTime = Time.time + time;
    }
    //中途改变目标点
    public void ChangeTargetPos(Vector3 vDest)
    {
        vDest.y = vDest.y + 50;
        vDest.y = ECUtility.GetSupportPlaneHeight(vDest, 0.0f);
        _Destination = vDest;
        Vector3 VDistance = vDest - m_ECObj.transform.position;
        // Remaining flight time, which is used to re-aim so that arrival still happens at the
        // original finish time.
        float time = _FinishedTime - Time.time;
        // With less than 0.05 s left, the object jumps to the new point, and setting _FinishedTime
        // to 0 makes the next Tick finish at once instead of dividing by a tiny time.
        if (time < 0.05f)
        {
            m_ECObj.transform.position = _Destination;
            _FinishedTime = 0.0f;
        }
        else
            _Velocity = VDistance / time;
    }

    public override bool Tick(float dt)
    {
        // Completion is decided by the clock, not by distance; the final snap removes any error
        // left by summing velocity × dt.
        if (_FinishedTime <= Time.time)
        { 
            m_ECObj.transform.position = _Destination;
            return true;
        }
        m_ECObj.transform.position += (_Velocity * dt);
        return false;
    }
}


/************************  ECArcMoveBehavior  **************************/
/*
 * 旋转
 **/
public class ECHPArcMoveBehavior : ECBehavior
{
    private ECHPArcMoveBehavior()
    {
        m_Type = BehaviorType.HPArcMove;
    }
    /// <summary>
    /// Caches the transform on binding; Unity's object-to-bool test gives null when the component
    /// is null or destroyed.
    /// </summary>
    public override ECObjectComponent ECObj
    {
        set { 
            m_ECObj = value;
            m_Trans = m_ECObj ? m_ECObj.gameObject.transform : null;
        }
    }
    /// <summary>
    /// Always constructs a new instance and records the creation frame, so the first Tick is
    /// skipped.
    /// </summary>
    static public ECHPArcMoveBehavior Create()
    {
        ECHPArcMoveBehavior beh = new ECHPArcMoveBehavior();
        beh._createframecount = Time.frameCount;
        return beh;
    }

    //一个顺时针旋转圆的圆心和目标
    Vector3 m_vDest = Vector3.zero;
    /// <summary>
    /// Centre of the circle; m_vDest is the point on it where the motion stops.
    /// </summary>
    Vector3 m_vO = Vector3.zero;
    //角速度
    float m_fAngularVelocity = 0.0f;
    //线速度
    float m_fSpeed = 0.0f;
    /// <summary>
    /// Seconds of rotation left, computed from the arc length and counted down by dt.
    /// </summary>
    float m_ftime = 0.0f;
    Transform m_Trans = null;
    bool m_bSync = false;

    /// <summary>
    /// Frame number at Create; Tick does nothing during that frame.
    /// </summary>
    int _createframecount; 

    public void SetData(Vector3 vDest, Vector3 vO, float s, OnBehaviorFinish onFinish)
    {
        m_onFinish = onFinish;

        m_vDest = vDest;
        m_vO = vO;
        m_fSpeed = s;
        // Needs ECObj bound, because the start of the arc is the transform's current position.
        Vector3 v1 = m_Trans.position;
        Vector3 sub = v1 - m_vO;
        // The y sign of this cross product tells which way round the centre the destination lies.
        Vector3 cross = Vector3.Cross(sub, vDest - m_vO);

        v1.y = 0;
        vO.y = 0;
        vDest.y = 0;
        // Angle between the flattened offsets, in radians. Example: offsets 90° apart with radius
        // 4 and speed 2 give π/2 rad, an arc length of about 6.28, about 3.14 s of travel, and 0.5
        // rad/s.
        float x = Vector3.Angle(v1 - vO, vDest - vO) * Mathf.Deg2Rad;
        m_ftime = (x * (v1 - vO).magnitude) / s;
        // A positive cross.y gives a positive angle, which RotateAround about up turns toward the
        // destination offset in Unity's axes. The angular speed is the linear speed divided by the
        // horizontal radius.
        m_fAngularVelocity = (cross.y > 0 ? 1 : -1) * s / (v1 - vO).magnitude;

        // Announces the start of the walk immediately, then clears any pending forced sync.
        SyncPushMoveToServer(false);
        m_bSync = false;
    }

    public void ChangeSpeed(float s)
    {
        // Recomputes the whole arc from the current position, so only the remaining angle is used,
        // and a new walk packet is sent.
        SetData(m_vDest, m_vO, s,m_onFinish);
    }

    public override bool Tick(float dt)
    {
        // Skipping the creation frame means the first movement step happens on the following
        // frame.
        if (_createframecount == Time.frameCount)
            return false;

        return TickInternal(dt);
    }

    private bool TickInternal(float dt)
    {

        // Shared with the other host behaviors; it measures time since the last packet, not time
        // spent in this behavior.
        ECHostComponentInfo.m_fSyncPushMoveTimer += dt;
        m_ftime -= dt;
        Vector3 vPos = m_Trans.position;
        // On expiry no final rotation step is taken. The height is settled at the current spot and
        // a stop packet is sent.
        if (m_ftime <= 0.0f)
        {
            vPos = m_Trans.position;
            vPos.y = vPos.y + 50;
            vPos.y = ECUtility.GetSupportPlaneHeight(vPos, 0.0f);
            m_Trans.position = vPos;
            SyncPushMoveToServer(true);
            return true;
        }

        // The step is converted to degrees for RotateAround. Example: dt 0.02 at 0.5 rad/s turns
        // about 0.57°.
        m_Trans.RotateAround(m_vO, Vector3.up, dt * m_fAngularVelocity * Mathf.Rad2Deg);
        // Taken before the height snap, so it is this frame's horizontal displacement, and the
        // object faces along its motion.
        Vector3 vDir = m_Trans.position - vPos;
        vDir.y = 0;
        vPos = m_Trans.position;
        vPos.y = vPos.y + 50;
        vPos.y = ECUtility.GetSupportPlaneHeight(vPos, 0.0f);
        m_Trans.position = vPos;
        // A zero displacement would be an invalid facing, so the facing is left unchanged then.
        if (vDir != Vector3.zero)
            m_Trans.forward = vDir;
        // Sends a walk update at most about every 0.5 s, or at once when m_bSync is set.
        if (ECHostComponentInfo.m_fSyncPushMoveTimer > 0.5f || m_bSync)
        {
            m_bSync = false;
            SyncPushMoveToServer(false);
        }
        return false;
    }

    public override void OnRemoved(bool replace)
    {
        // replace true means another behavior takes over movement, so no stop is announced.
        if (!replace)
        {
            SyncPushMoveToServer(true);
        }
    }


    private void SyncPushMoveToServer(bool bStop)
    {
        ECGameSession session = ECGameSession.Instance();

        GP_MOVE_FLAG iFlags = GP_MOVE_FLAG.GP_MOVE_NONE;
        if (bStop)
            iFlags |= GP_MOVE_FLAG.GP_MOVE_STOP;
        else
            iFlags |= GP_MOVE_FLAG.GP_MOVE_WALK;

        Vector3 v = m_Trans.forward;
        // Move and face directions are both taken from the transform's forward.
        ushort MoveDir = ECUtility.CompressDirH2(v.x, v.z);
        ushort FaceDir = MoveDir;
        ushort iFlag = (ushort)iFlags;
        // Elapsed milliseconds, rounded up. Example: a timer of 0.5203 gives 521. A walk packet
        // then leaves about -0.0007 s in the timer, so no time is reported twice.
        ushort usedTime = (ushort)Mathf.Ceil((ECHostComponentInfo.m_fSyncPushMoveTimer * 1000));

        LANRAREL.player_move info = new LANRAREL.player_move();
        info.pos = m_Trans.position;
        info.flags = iFlag;
        info.timestamp = ECGame.Instance.TimeMgr.GetServerTimeStampDelta();
        info.move_dir = MoveDir;
        info.face_dir = FaceDir;
        info.use_time = usedTime;
        info.speed = (ushort)ECUtility.FLOATTOFIX8(m_fSpeed);
        info.move_stamp = ECTimeManager.MoveStampSn;
        session.SendGameData(info);

        if (!bStop)
            ECHostComponentInfo.m_fSyncPushMoveTimer -= usedTime * 0.001f;
        else
            ECHostComponentInfo.m_fSyncPushMoveTimer = 0.0f;

    }
}


/************************  ECAutoMoveBehavior  **************************/
/*
 * 自动移动
 **/
//主角在场景中自动移动到某点的行为，A*寻路的路径通过一系列的ECAutoMoveBehavior实现
public class ECHPAutoMoveBehavior : ECBehavior
{
    private ECHPAutoMoveBehavior()
    {
        m_Type = BehaviorType.HPAutoMove;
    }
    public override ECObjectComponent ECObj
    {
        set
        {
            m_ECObj = value;
            m_Trans = m_ECObj ? m_ECObj.gameObject.transform : null;
        }
    }
    /// <summary>
    /// Always constructs a new instance, stamped with the current frame.
    /// </summary>
    static public ECHPAutoMoveBehavior Create()
    {
        ECHPAutoMoveBehavior beh = new ECHPAutoMoveBehavior();
        beh._createframecount = Time.frameCount;
        
        return beh;
    }

    Vector3 m_vDest = Vector3.zero;
    float m_fSpeed = 0.0f;
    Vector3 m_vDir = Vector3.zero;
    /// <summary>
    /// Remaining horizontal distance to m_vDest. It is -1 when SetData found the object already
    /// within 0.2 units.
    /// </summary>
    float m_fDist = 0.0f;
    Transform m_Trans = null;
    bool m_bSync = false;

    /// <summary>
    /// Last position this behavior wrote, used to notice when something else has moved the
    /// transform.
    /// </summary>
    Vector3 m_vLastPos;

    int _createframecount;

    public void SetData(Vector3 vDest, float s, OnBehaviorFinish onFinish)
    {
        m_onFinish = onFinish;

        m_vDest = vDest;
        m_fSpeed = s;

        // If the destination equals the current position, the forward vector is used so the
        // normalised direction is not zero.
        Vector3 vDir = m_Trans.forward;
        if (vDest != m_Trans.position)
        {
            vDir = vDest - m_Trans.position;
        }
        vDir.y = 0;
        m_vDir = Vector3.Normalize(vDir);
        // This check uses the full 3D distance. The -1 makes the first tick's non-negative step
        // count as arrival.
        if ((vDest - m_Trans.position).magnitude < 0.2)
        {
            m_fDist = -1;
        }
        else
        {
            m_fDist = vDir.magnitude;
        }

        // Marks the starting point so the movement check in TickInternal does not trigger on the
        // first step.
        m_vLastPos = m_Trans.position;

        SyncPushMoveToServer(false);
        m_bSync = false;
    }

    public override bool Tick(float dt)
    {
        if (_createframecount == Time.frameCount)
            return false;
        return TickInternal(dt);
    }

    private bool TickInternal(float dt)
    {
        ECHostComponentInfo.m_fSyncPushMoveTimer += dt;

        float fDist = dt * m_fSpeed;
        Vector3 vPos = Vector3.zero;
        // Arrival happens when this frame's step covers what is left. The object lands on the
        // destination itself, with its height queried from 200 units above.
        if (fDist >= m_fDist)
        {
            vPos = m_vDest;
            vPos.y = vPos.y + 200;
            vPos.y = ECUtility.GetSupportPlaneHeight(vPos, 0.0f);
            m_Trans.position = vPos;
            SyncPushMoveToServer(true);
            return true;
        }
        // A jump of more than 0.1 since the last position this behavior set means the transform
        // was moved elsewhere. SetData re-aims from there, sends a walk packet, and skips movement
        // this frame.
        if ((m_Trans.position - m_vLastPos).magnitude > 0.1)
        {
            SetData(m_vDest, m_fSpeed,m_onFinish );
            return false;
        }
        vPos = m_Trans.position + fDist * m_vDir;
        vPos.y = vPos.y + 50;
        vPos.y = ECUtility.GetSupportPlaneHeight(vPos, 0.0f);
        m_Trans.position = vPos;
        m_vLastPos = vPos;
        if (ECHostComponentInfo.m_fSyncPushMoveTimer > 0.5f || m_bSync)
        {
            m_bSync = false;
            SyncPushMoveToServer(false);

        }
        // Counts down the straight-line distance; the direction is not re-aimed between re-plans.
        m_fDist -= fDist;
        return false;
    }

    public override void OnRemoved(bool replace)
    {
        if (!replace)
        {
            SyncPushMoveToServer(true);
        }
    }

    private void SyncPushMoveToServer(bool bStop)
    {
        ECGameSession session = ECGameSession.Instance();

        GP_MOVE_FLAG iFlags = GP_MOVE_FLAG.GP_MOVE_NONE;
        if (bStop)
            iFlags |= GP_MOVE_FLAG.GP_MOVE_STOP;
        else
            iFlags |= GP_MOVE_FLAG.GP_MOVE_WALK;


        // The direction comes from the planned m_vDir, not from the transform's facing.
        ushort MoveDir = ECUtility.CompressDirH2(m_vDir.x, m_vDir.z);
        ushort FaceDir = MoveDir;
        ushort iFlag = (ushort)iFlags;
        ushort usedTime = (ushort)Mathf.Ceil((ECHostComponentInfo.m_fSyncPushMoveTimer * 1000));

        LANRAREL.player_move info = new LANRAREL.player_move();
        info.pos = m_Trans.position;
        info.flags = iFlag;
        info.timestamp = ECGame.Instance.TimeMgr.GetServerTimeStampDelta();
        info.move_dir = MoveDir;
        info.face_dir = FaceDir;
        info.use_time = usedTime;
        info.speed = (ushort)ECUtility.FLOATTOFIX8(m_fSpeed);
        info.move_stamp = ECTimeManager.MoveStampSn;

        session.SendGameData(info);

        if (!bStop)
            ECHostComponentInfo.m_fSyncPushMoveTimer -= usedTime * 0.001f;
        else
            ECHostComponentInfo.m_fSyncPushMoveTimer = 0.0f;
    }

}


/************************  ECHPJoystickMoveBehavior  **************************/
/*
 * Joystick移动行为
 **/
public class ECHPJoystickMoveBehavior : ECBehavior
{
    private ECHPJoystickMoveBehavior()
    {
        m_Type = BehaviorType.HPJoystickMove;
    }
    public override ECObjectComponent ECObj
    {
        set
        {
            m_ECObj = value;
            m_Trans = m_ECObj ? m_ECObj.gameObject.transform : null;
        }
    }
    /// <summary>
    /// Takes a pooled instance if the pool has one, otherwise builds a new one, and stamps the
    /// current frame in both cases.
    /// </summary>
    static public ECHPJoystickMoveBehavior Create()
    {
        ECHPJoystickMoveBehavior beh = (ECHPJoystickMoveBehavior)ECBehaviorCache.Instance.GetBehavior(BehaviorType.HPJoystickMove);
        if (beh == null)
            beh = new ECHPJoystickMoveBehavior();
        beh._createframecount = Time.frameCount;

        return beh;
    }
    
    #region ECHPJoystickMoveBehavior数据
    /// <summary>
    /// Shared by all instances. It is searched for again by name whenever it compares as null,
    /// which includes after Unity destroys it.
    /// </summary>
    static GameObject goPanelJoystick;
    UIJoystick joystick
    {
        get
        {
            if(goPanelJoystick == null)
            {
                goPanelJoystick = GameObject.Find("panel_joystick") ;
                return goPanelJoystick ? goPanelJoystick.GetComponent<UIJoystick>() : null ;
            }
            else
            {
                return goPanelJoystick.GetComponent<UIJoystick>() ;
            }
        }
    }

    Camera camera
    {
        get
        {
            return ECGame.Instance.MainCamera.CurCam;
        }
    }

    float m_fSpeed = 0.0f;
    Vector3 m_vLastNotifyPos;
    Transform m_Trans = null;
    bool m_bSync = false;
    /// <summary>
    /// Chooses between the player_move and player_skill_move packets in SyncPushMoveToServer.
    /// </summary>
    bool m_bIsSkillMove = false;
    int _createframecount;
    #endregion

    #region Operations
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="s">移动的速度</param>
    /// <param name="onFinish">行为完成后的回调</param>
    /// <param name="isSkillMove">是否是技能移动类型</param>
    public void SetData(float s, OnBehaviorFinish onFinish, bool isSkillMove = false)
    {
        // Without a bound ECObj this returns before any field is set, so the previous speed and
        // callback remain.
        if (m_Trans == null)
            return ;
        m_onFinish = onFinish;

        m_fSpeed = s;

        // Origin from which SyncPushMoveToServer derives the reported move direction.
        m_vLastNotifyPos = m_Trans.position;
        m_bIsSkillMove = isSkillMove;

        SyncPushMoveToServer(false);
        m_bSync = false;
    }

    /// <summary>
    /// 更新行为数据
    /// </summary>
    /// <param name="dt">delta time</param>
    public override bool Tick(float dt)
    {
        if (_createframecount == Time.frameCount)  
            return false;
        return TickInternal(dt);
    }

    /// <summary>
    /// 当此行为被移除时的操作
    /// </summary>
    /// <param name="replace">是否为替换（注：无用）</param>
    public override void OnRemoved(bool replace)
    {
        if (!replace)
        {
            SyncPushMoveToServer(true);
        }
    }

    /// <summary>
    /// 行为更新
    /// </summary>
    /// <param name="dt">每一帧时间</param>
    /// <returns></returns>
    private bool TickInternal(float dt)
    {
        /** 
         *  更新行为数据
         *  每帧判断移动到点状态（无移动 或 阻挡）
         */

        if (m_Trans == null)
            return false;

        // 更新移动经过时间
        ECHostComponentInfo.m_fSyncPushMoveTimer += dt;

        // 设定偏移量
        float fDist = dt * m_fSpeed;
        // Length of the obstacle probe ahead of the player.
        float fCheckDis = 1.5f;

        // 从摇杆获取Hostplayer面向位置
        Vector3 vPos = m_Trans.position;
        // The probe starts 0.6 units above the transform position, so it is cast from above the
        // ground.
        vPos.y = vPos.y + 0.6f;
        // Without the joystick panel nothing moves, although the shared timer has already
        // advanced.
        if (joystick == null)
            return false;
        RaycastHit hit;
        Vector3 vJoyDir = joystick.JoyStickValue;
        // 摄像机朝向模型处理
        Vector3 vCameraForwardXZ = camera.transform.forward;
        vCameraForwardXZ.y = 0;
        vCameraForwardXZ = Vector3.Normalize(vCameraForwardXZ);

        Vector3 vCameraRightXZ = camera.transform.right;
        vCameraRightXZ.y = 0;
        vCameraRightXZ = Vector3.Normalize(vCameraRightXZ);

        // Maps the stick onto the ground plane relative to the camera. Example: with the camera
        // facing +z and a stick value of (0.6, 0.8), vDir is (0.6, 0, 0.8). vDir is not
        // normalised, so its length equals the stick deflection and scales the step.
        Vector3 vDir = vCameraForwardXZ * vJoyDir.y + vCameraRightXZ * vJoyDir.x;

        // 模型旋转
        Vector3 vCurForward = m_Trans.forward;
        vCurForward.y = 0;
        // Within 10° the model snaps to the stick direction; otherwise it turns part of the way.
        // Example: at dt 0.02 it turns about 20% of the way this frame.
        if (Vector3.Angle(vDir, vCurForward) < 10f)
        {
            m_Trans.forward = vDir;
        }
        else
        {
            m_Trans.forward = Vector3.Slerp(vCurForward, vDir, dt * 10);
        }
        
        //移动预判检测
        bool bStop = Physics.Raycast(vPos, vDir, out hit, fCheckDis, LayerMask.GetMask("Building"));
        if (bStop)
        {
            if (ECHostComponentInfo.m_fSyncPushMoveTimer > 0.5f || m_bSync)
            {
                m_bSync = false;
                SyncPushMoveToServer(false);
            }
            return false;
        }

        // 偏移量预处理
        vPos = m_Trans.position + fDist * vDir;
        // The walkability test is made on the intended end point; a failed test holds the player
        // in place.
        if (!AutoMove.exp_GetPixel(vPos.x, vPos.z))
        {
            if (ECHostComponentInfo.m_fSyncPushMoveTimer > 0.5f || m_bSync)
            {
                m_bSync = false;
                SyncPushMoveToServer(false);
            }
            return false;
        }

        // 更新物体位置
        vPos = m_Trans.position + fDist * vDir;
        vPos.y = vPos.y + 50;
        vPos.y = ECUtility.GetSupportPlaneHeight(vPos, 0.0f);

        m_Trans.position = vPos;


        // 判断当前时间
        if (ECHostComponentInfo.m_fSyncPushMoveTimer > 0.5f || m_bSync)
        {
            m_bSync = false;
            SyncPushMoveToServer(false);
        }

        // Never reports completion; the joystick move ends only when it is removed, and
        // OnRemoved(false) then sends the stop.
        return false;
    }

    /// <summary>
    /// 移动行为完成后向服务器通知
    /// </summary>
    /// <param name="bStop">是否是停止移动状态（默认值：false）</param>
    private void SyncPushMoveToServer(bool bStop)
    {
        ECGameSession session = ECGameSession.Instance();

        GP_MOVE_FLAG iFlags = GP_MOVE_FLAG.GP_MOVE_NONE;
        if (bStop)
            iFlags |= GP_MOVE_FLAG.GP_MOVE_STOP;
        else
            iFlags |= GP_MOVE_FLAG.GP_MOVE_WALK;

        // The direction runs from the position recorded in SetData to the current position. If the
        // player has not moved, forward is used; the vector is flattened and normalised before
        // compression.
        Vector3 v = m_Trans.position - m_vLastNotifyPos;
        if (v == Vector3.zero)
            v = m_Trans.forward;
        v.y = 0;
        v = Vector3.Normalize(v);
        ushort MoveDir = ECUtility.CompressDirH2(v.x, v.z);
        ushort FaceDir = MoveDir;
        ushort iFlag = (ushort)iFlags;
        ushort usedTime = (ushort)Mathf.Ceil((ECHostComponentInfo.m_fSyncPushMoveTimer * 1000));

        // Skill moves use the separate packet, whose face direction is always 0.
        if (!m_bIsSkillMove)
        {
            LANRAREL.player_move info = new LANRAREL.player_move();
            info.pos = m_Trans.position;
            // Only logs a warning; the packet is still sent from a point that fails the
            // walkability test.
            if (!AutoMove.exp_GetPixel(info.pos.x, info.pos.z))
                Debug.LogWarning(string.Format("发送 x = {0}, z = {1}", info.pos.x, info.pos.z));
            info.flags = iFlag;
            info.timestamp = ECGame.Instance.TimeMgr.GetServerTimeStampDelta();
            info.move_dir = MoveDir;
            info.face_dir = FaceDir;
            info.use_time = usedTime;
            info.speed = (ushort)ECUtility.FLOATTOFIX8(m_fSpeed);
            info.move_stamp = ECTimeManager.MoveStampSn;

            session.SendGameData(info);
        }
        else
        {
            LANRAREL.player_skill_move info = new LANRAREL.player_skill_move();
            info.pos = m_Trans.position;
            info.timestamp = ECGame.Instance.TimeMgr.GetServerTimeStampDelta();
            info.flags = iFlag;
            info.move_dir = MoveDir;
            info.use_time = usedTime;
            info.speed = (ushort)ECUtility.FLOATTOFIX8(m_fSpeed);
            info.move_stamp = ECTimeManager.MoveStampSn;
            info.face_dir = 0;
            session.SendGameData(info);
            
        }

        if (!bStop)
            ECHostComponentInfo.m_fSyncPushMoveTimer -= usedTime * 0.001f;
        else
            ECHostComponentInfo.m_fSyncPushMoveTimer = 0.0f;

    }
    #endregion
}

#region 移动协议
namespace LANRAREL
{
    /*++++
    // 人物移动协议
    用户名词:SendGameData(info)
    发送指令:PLAYER_MOVE_T
    用途:人物移动
    说明:info.flags中可设置人物的状态，走路/跑/跳/游泳/坐骑等状态
    ----*/
    public class player_move : LANRAREL.Command
    {
        /// <summary>
        /// Passed to the Command base constructor to identify the packet.
        /// </summary>
        public const int COMMAND_TYPE = 1;
        public Vector3 pos;
        public Int32 timestamp;
        public UInt16 flags;
        public UInt16 move_dir;
        public UInt16 use_time;
        public UInt16 speed;
        public byte move_stamp;
        public UInt16 face_dir;

        public player_move()
            : base(COMMAND_TYPE)
        {
        }

        /// <summary>
        /// Fixed field order: three floats (12 bytes), timestamp (4), four UInt16 (8) and
        /// move_stamp (1), 25 bytes in all. The 2-byte face_dir follows only when GP_MOVE_DIR_DIFF
        /// is set in flags.
        /// </summary>
        override public void marshal(System.IO.BinaryWriter bw)
        {
            bw.Write(pos.x);
            bw.Write(pos.y);
            bw.Write(pos.z);
            bw.Write(timestamp);
            bw.Write(flags);
            bw.Write(move_dir);
            bw.Write(use_time);
            bw.Write(speed);
            bw.Write(move_stamp);
            if ((flags & ((UInt16)GP_MOVE_FLAG.GP_MOVE_DIR_DIFF)) != 0)
                bw.Write(face_dir);
        }
    }

    /*++++
    // 人物使用技能的移动的协议(用于技能的向前闪动)
    用户名词:SendGameData(info)
    发送指令:PLAYER_SKILL_MOVE
    用途:
    说明:专用于技能的瞬移动,如角色向前闪现;
    ----*/
    public class player_skill_move : LANRAREL.Command
    {
        /// <summary>
        /// Command identifier for the skill variant, which has the same layout as player_move.
        /// </summary>
        public const int COMMAND_TYPE = 116;
        public Vector3 pos;
        public Int32 timestamp;
        public UInt16 flags;
        public UInt16 move_dir;
        public UInt16 use_time;
        public UInt16 speed;
        public byte move_stamp;
        public UInt16 face_dir;
        public player_skill_move()
            : base(COMMAND_TYPE)
        {
        }

        /// <summary>
        /// Same byte layout as player_move, so the receiver tells the two apart only by command
        /// type.
        /// </summary>
        override public void marshal(System.IO.BinaryWriter bw)
        {
            bw.Write(pos.x);
            bw.Write(pos.y);
            bw.Write(pos.z);
            bw.Write(timestamp);
            bw.Write(flags);
            bw.Write(move_dir);
            bw.Write(use_time);
            bw.Write(speed);
            bw.Write(move_stamp);
            if ((flags & ((UInt16)GP_MOVE_FLAG.GP_MOVE_DIR_DIFF)) != 0)
                bw.Write(face_dir);
        }

    }
}

#endregion


/************************  ECHPMoveBehavior  **************************/
/*
 * 自动移动
 **/
//主角在场景中移动到某点的行为
public class ECHPMoveBehavior : ECBehavior
{
    private ECHPMoveBehavior()
    {
        m_Type = BehaviorType.HPMove;
    }
    public override ECObjectComponent ECObj
    {
        set
        {
            m_ECObj = value;
            m_Trans = m_ECObj ? m_ECObj.gameObject.transform : null;
        }
    }
    /// <summary>
    /// Takes a pooled instance if the pool has one, otherwise builds a new one, and stamps the
    /// current frame.
    /// </summary>
    static public ECHPMoveBehavior Create()
    {
        ECHPMoveBehavior beh = (ECHPMoveBehavior)ECBehaviorCache.Instance.GetBehavior(BehaviorType.HPMove);
        if (beh == null)
            beh = new ECHPMoveBehavior();
        beh._createframecount = Time.frameCount;

        return beh;
    }

    Vector3 m_vDest = Vector3.zero;
    float m_fSpeed = 0.0f;
    Vector3 m_vDir = Vector3.zero;
    float m_fDist = 0.0f;
    Transform m_Trans = null;
    bool m_bSync = false;
    /// <summary>
    /// Direction for sliding along a wall. It is zero while unobstructed, computed once when a
    /// block begins, and reused until a normal step clears it.
    /// </summary>
    Vector3 m_vAdjustDir = Vector3.zero;
    bool m_bIsSkillMove = false;
    int _createframecount;
    /// <summary>
    /// Has no effect without a bound ECObj. The distance is horizontal and has no near-threshold,
    /// so a destination equal to the current position gives m_fDist 0, and the first tick finishes.
    /// </summary>
    public void SetData(Vector3 vDest, float s, OnBehaviorFinish onFinish, bool bSkillMove = false)
    {
        if (m_Trans == null)
            return;
        m_onFinish = onFinish;

        m_vDest = vDest;
        m_fSpeed = s;
        m_bIsSkillMove = bSkillMove;
        Vector3 vDir = m_Trans.forward;
        if (vDest != m_Trans.position)
        {
            vDir = vDest - m_Trans.position;
        }
        vDir.y = 0;
        m_vDir = Vector3.Normalize(vDir);
        m_fDist = vDir.magnitude;
        m_vAdjustDir = Vector3.zero;
        SyncPushMoveToServer(false);
        m_bSync = false;
    }

    /// <summary>
    /// After a slide step, re-aims straight at the destination from the new position and recomputes
    /// the remaining distance.
    /// </summary>
    void AdjustData()
    {
        Vector3 vDir = m_vDest - m_Trans.position;
        vDir.y = 0;
        m_vDir = Vector3.Normalize(vDir);
        m_fDist = vDir.magnitude;
        if (ECHostComponentInfo.m_fSyncPushMoveTimer > 0.5f || m_bSync)
        {
            m_bSync = false;
            SyncPushMoveToServer(false);
        }
    }

    public override bool Tick(float dt)
    {
        if (_createframecount == Time.frameCount)
            return false;
        return TickInternal(dt);
    }

    private bool TickInternal(float dt)
    {
        if (m_Trans == null)
            return false;
        ECHostComponentInfo.m_fSyncPushMoveTimer += dt;

        float fDist = dt * m_fSpeed;
        float fCheckDis = 1.5f;

        Vector3 vPos;
        // Arrival keeps the current horizontal position rather than jumping to m_vDest; only the
        // height is settled.
        if (fDist >= m_fDist)
        {
            // 到达目的地
            vPos = m_Trans.position;
            vPos.y = vPos.y + 50;
            vPos.y = ECUtility.GetSupportPlaneHeight(vPos, 0.0f);
            m_Trans.position = vPos;
            SyncPushMoveToServer(true);
            return true;
        }

        vPos = m_Trans.position;
        vPos.y = vPos.y + 0.6f;
        // The ray is cast from 0.6 units above the position, 1.5 units along the planned
        // direction, against the Building layer.
        RaycastHit hit;

        // 射线方向
        bool bStop = Physics.Raycast(vPos, m_vDir, out hit, fCheckDis, LayerMask.GetMask("Building"));
        float angle = 0.0f;

        if (bStop)
        {
            // 设定修正方向
            if (m_vAdjustDir == Vector3.zero)
            {
                // Removes from the move direction its component along the hit normal. Example: a
                // normal of (-1,0,0) and a direction of (0.707,0,0.707) give (0,0,0.707), which
                // normalises to (0,0,1).
                Vector3 vNormal = hit.normal;
                // 求和修正方向垂直的方向
                Vector3 v = Vector3.Cross(vNormal, m_vDir);
                // 求出修正方向
                m_vAdjustDir = Vector3.Cross(v, vNormal);
                // The y component is dropped because the hit surface may be sloped, and the slide
                // must stay horizontal.
                m_vAdjustDir.y = 0;  //射下去的线可能是有坡度的
                m_vAdjustDir.Normalize();
            }

            // 算出两条射线之间的夹角
            angle = Vector3.Angle(m_Trans.forward, m_vAdjustDir);
            // Vector3.Angle returns 0 to 180 degrees. A slide more than 90° away from the current
            // facing ends the move with a stop.
            if (angle > 90 || angle < -90)
            {
                SyncPushMoveToServer(true);
                return true;
            }
            vPos = m_Trans.position;
            vPos.y = vPos.y + 0.6f;
            // A second probe along the slide direction; if that is blocked as well, the move ends.
            if (Physics.Raycast(vPos, m_vAdjustDir, out hit, fCheckDis, LayerMask.GetMask("Building")))
            {
                SyncPushMoveToServer(true);
                return true;
            }
            //按照修正方向走
            vPos = m_Trans.position + fDist * m_vAdjustDir;
            if (!AutoMove.exp_GetPixel(vPos.x, vPos.z))
            {
                SyncPushMoveToServer(true);
                return true;
            }
            vPos = m_Trans.position + fDist * m_vAdjustDir;
            vPos.y = vPos.y + 50;
            vPos.y = ECUtility.GetSupportPlaneHeight(vPos, 0.0f);
            m_Trans.position = vPos;
            // Re-aims after the slide step and may send a periodic walk update.
            AdjustData();
            return false;
        }
        // Unobstructed walkability is tested 1.5 units ahead rather than at the step's end, so the
        // move stops before reaching an unwalkable area.
        vPos = m_Trans.position + fCheckDis * m_vDir;
        if (!AutoMove.exp_GetPixel(vPos.x, vPos.z))
        {
            SyncPushMoveToServer(true);
            return true;
        }
        vPos = m_Trans.position + fDist * m_vDir;
        vPos.y = vPos.y + 50;
        vPos.y = ECUtility.GetSupportPlaneHeight(vPos, 0.0f);
        m_Trans.position = vPos;
        if (ECHostComponentInfo.m_fSyncPushMoveTimer > 0.5f || m_bSync)
        {
            m_bSync = false;
            SyncPushMoveToServer(false);

        }
        m_fDist -= fDist;
        // Clearing this means the next block computes a fresh slide direction from its own hit
        // normal.
        m_vAdjustDir = Vector3.zero;
        return false;
    }

    public override void OnRemoved(bool replace)
    {
        if (!replace)
        {
            SyncPushMoveToServer(true);
        }
    }

    private void SyncPushMoveToServer(bool bStop)
    {
        ECGameSession session = ECGameSession.Instance();

        GP_MOVE_FLAG iFlags = GP_MOVE_FLAG.GP_MOVE_NONE;
        if (bStop)
            iFlags |= GP_MOVE_FLAG.GP_MOVE_STOP;
        else
            iFlags |= GP_MOVE_FLAG.GP_MOVE_WALK;


        // Reports the planned direction m_vDir, which AdjustData updates after slides.
        ushort MoveDir = ECUtility.CompressDirH2(m_vDir.x, m_vDir.z);
        ushort FaceDir = MoveDir;
        ushort iFlag = (ushort)iFlags;
        ushort usedTime = (ushort)Mathf.Ceil((ECHostComponentInfo.m_fSyncPushMoveTimer * 1000));
        if (!m_bIsSkillMove)
        {
            LANRAREL.player_move info = new LANRAREL.player_move();
            info.pos = m_Trans.position;
            info.flags = iFlag;
            info.timestamp = ECGame.Instance.TimeMgr.GetServerTimeStampDelta();
            info.move_dir = MoveDir;
            info.face_dir = FaceDir;
            info.use_time = usedTime;
            info.speed = (ushort)ECUtility.FLOATTOFIX8(m_fSpeed);
            info.move_stamp = ECTimeManager.MoveStampSn;

            session.SendGameData(info);
        }
        else
        {
            LANRAREL.player_skill_move info = new LANRAREL.player_skill_move();
            info.pos = m_Trans.position;
            info.timestamp = ECGame.Instance.TimeMgr.GetServerTimeStampDelta();
            info.flags = iFlag;
            info.move_dir = MoveDir;
            info.use_time = usedTime;
            info.speed = (ushort)ECUtility.FLOATTOFIX8(m_fSpeed);
            info.move_stamp = ECTimeManager.MoveStampSn;
            info.face_dir = 0;
            session.SendGameData(info);
            
        }

        if (!bStop)
            ECHostComponentInfo.m_fSyncPushMoveTimer -= usedTime * 0.001f;
        else
            ECHostComponentInfo.m_fSyncPushMoveTimer = 0.0f;
    }
}
