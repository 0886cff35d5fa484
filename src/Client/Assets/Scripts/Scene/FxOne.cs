/*
 * Runs one pooled effect object through its play cycle. Play or Play2 marks it playing, schedules
 * LifeEnd through Invoke when a non-negative duration is given, and activates it with PlayDo.
 * Stop, or that timer, runs LifeEnd, which deactivates the object, resets id and notifies the
 * handlers. TurnEnable books an effect into per-LOD, per-cost-level counters in FxCacheMan on
 * enable and releases it on disable, so every enable must be paired with one disable. Handlers are
 * set through SetEndHandler and SetPlayOrStopHandler.
 */
using UnityEngine;

public class FxOne : MonoBehaviour {
    public string mName = null;		//fx资源的名称

    public int id = 0;				//unity中 cloneFx.GetInstanceID()，用于判断这个fx是否还活着的

    #region priority
    public int priority = 10;       //The lower the higher.
    #endregion

    /// <summary>
    /// 如果duration==-1，则播放到fx的时间一样长
    /// </summary>
    public float mDuration = -1.0f;


    ECGFXEventHandler m_OnLifeEnd;

    ECGFXPlayOrStopEventHandler m_OnPlayOrStop;

    bool m_playing = false;

    float mStartTime;    //fx开始播放时间
    public GameObject mFx = null;//对应的Model	
    public int mOldLayer = 0;   //model prev layer
    /// <summary>
    /// A value of -1 means no counter slot is booked; TurnEnable(true) sets it and the release path
    /// clears it, so a slot is released at most once.
    /// </summary>
    int mRealLodIndex = -1;  //不要修改播放的时候算的层级
    bool mStable;       //if stable , give back and fx priority won't effect this fx.
    public bool Stable {
        get { 
            return mStable; 
        }
        set { 
            mStable = value;
        }
    }

    bool mNeedHighLod = false;

    public float GetStartTime() {
        return mStartTime;
    }

    void Start() {
    }

    void Awake(){}

    /// <summary>
    /// Set on application quit so that OnDestroy skips cancelling the timer during shutdown.
    /// </summary>
    bool m_isQuiting = false;

    void OnApplicationQuit() {
        m_isQuiting = true;
    }

	/// <summary>
	/// Cancels a pending LifeEnd only while playing and not quitting, then calls the end handler
	/// with isDestroy true; LifeEnd itself is not run here.
	/// </summary>
	void OnDestroy(){
        if (m_playing && !m_isQuiting && IsInvoking())
        {
            CancelInvoke();
        }

		if(m_OnLifeEnd != null){
			m_OnLifeEnd(this,true);
		}
	}
	
	public bool IsPlaying()
	{
		return m_playing;
	}

	public void SetEndHandler(ECGFXEventHandler handler)
	{
		m_OnLifeEnd = handler;
	}
	
	public void SetPlayOrStopHandler(ECGFXPlayOrStopEventHandler handler)
	{
		m_OnPlayOrStop = handler;
	}

    /// <summary>
    /// Example: duration 2.5 schedules LifeEnd in 2.5 s; duration -1 leaves mDuration at -1, so no
    /// timer is set and the effect plays until Stop.
    /// </summary>
    public void Play2(float duration, bool needHighLod)
    {
        // A replay of a playing effect is ignored unless it is stable; a stable effect is stopped
        // and then restarted.
        if (m_playing)
        {
            if (!mStable)
            {
                return;
            }
            else
            {
                Stop();
            }
        }
        m_playing = true;
        // Drops any timer left over from SetInvoke or an earlier play, so that only the new
        // duration ends the effect.
        if (IsInvoking())
        {
            CancelInvoke();
        }
        mDuration = -1.0f;
        mStartTime = Time.time;
        if (duration >= 0)
        {
            mDuration = duration;
        }
        if (mDuration >= 0)
        {
            Invoke("LifeEnd", mDuration);
        }
        mNeedHighLod = needHighLod;
        PlayDo();
    }

    public void Play(float duration)
    {
        Play2(duration, false);
    }
    
	/// <summary>
	/// Schedules LifeEnd only when nothing is pending, and ignores t &lt;= 0.
	/// </summary>
	public void SetInvoke(float t) {
        if (IsInvoking())
        {
            return;
        }
		if (t > 0) {
			Invoke("LifeEnd",t);
		}
	}

	/// <summary>
	/// Releases the LOD slot before deactivating, then fires STOP before the end handler, which
	/// gets isDestroy false.
	/// </summary>
	protected void LifeEnd() {
        m_playing = false;
        TurnEnable(false);
        gameObject.SetActive(false);
        id = 0;
        if (m_OnPlayOrStop != null) {
            m_OnPlayOrStop(this, FXEVENT_ENUM.STOP);
        }
        if (m_OnLifeEnd != null)
        {
            m_OnLifeEnd(this, false);
        }
	}

    /// <summary>
    /// do play , when fx res have loaded.
    /// </summary>
    public void PlayDo() {
        if (m_OnPlayOrStop != null) {
            m_OnPlayOrStop(this, FXEVENT_ENUM.PLAY);
        }
        this.gameObject.SetActive(true);
        TurnEnable(true);
    }

    public void Stop() {
        // Cancels the timer so that LifeEnd does not run a second time later.
        if (IsInvoking())
        {
            CancelInvoke();
        }
        LifeEnd();
    }

    private void TurnEnable(bool enable)
    {
        if (mFx != null)
        {
            FxLOD fxlod = mFx.GetComponent<FxLOD>();
            if (fxlod != null)
            {
                // Cost levels 1 to 3 map to counter indices 0 to 2 (for example costLevel 2 gives
                // 1); any other value skips the counters.
                int costLevel = fxlod.costLevel - 1;
                if (costLevel >= 0 && costLevel <= 2)
                {
                    if (enable)
                    {
                        mRealLodIndex = FxCacheMan.LodIndex;
                        int lodScale = FxCacheMan.lodLevel;
                        if (mRealLodIndex >= 0)
                        {
                            int count = FxCacheMan.GetCurLodCostLevelCount(mRealLodIndex, costLevel);
                            if (!mNeedHighLod)
                            {
                                int maxCount = FxCacheMan.GetMaxLodCostLevelCount(mRealLodIndex, costLevel);
                                // If the budget is full, the effect is not counted and gets
                                // lodScale 0. Example: count 4 and max 4 set mRealLodIndex to -1.
                                if (count >= maxCount)
                                {
                                    mRealLodIndex = -1;
                                    lodScale = 0;
                                }
                            }

                            if (mRealLodIndex >= 0)
                            {
                                FxCacheMan.SetCurLodCostLevelCount(mRealLodIndex, costLevel, count + 1);
                            }
                        }
                        fxlod.TurnEnable(enable, lodScale);
                    }
                    else
                    {
                        // Decrements only if enable booked a slot, which keeps the counters from
                        // going below their booked totals.
                        if (mRealLodIndex >= 0)
                        {
                            int count = FxCacheMan.GetCurLodCostLevelCount(mRealLodIndex, costLevel);
                            FxCacheMan.SetCurLodCostLevelCount(mRealLodIndex, costLevel, count - 1);
                            mRealLodIndex = -1;
                        }
                        fxlod.TurnEnable(enable, FxCacheMan.lodLevel);
                    }
                }
                else
                {
                    fxlod.TurnEnable(enable, FxCacheMan.lodLevel);
                }
            }
        }
    }
}

/// <summary>
/// isDestroy is true when raised from OnDestroy and false when raised from LifeEnd.
/// </summary>
public delegate void ECGFXEventHandler(FxOne fx, bool isDestroy);
public delegate void ECGFXPlayOrStopEventHandler(FxOne fx, FXEVENT_ENUM fxevent);
