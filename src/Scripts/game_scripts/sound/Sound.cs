/*
 * Pools sound playback objects and limits how many play at once, under one persistent manager.
 * RequestSound finds the category node, applies its concurrent-count limit by priority, and gets
 * or starts loading the SoundClip shared for the asset name. It then hands out a pooled SoundOne
 * once the clip accepts it through Touch. When a SoundOne's life ends, the clip's handler returns
 * it to the unused pool, and the manager's Update periodically destroys unused clips and trims
 * that pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundCacheMan : MonoBehaviour {
    private static SoundCacheMan s_instance = null;

    public static SoundCacheMan Instance {
        get {
            if (s_instance == null) {
                s_instance = FindObjectOfType(typeof(SoundCacheMan)) as SoundCacheMan;

                if( s_instance == null ) {
                    GameObject go = new GameObject("SoundMan");
                    s_instance = go.AddComponent<SoundCacheMan>();
                }
            }
            return s_instance;
        }
    }

    class REC
    {
        public GameObject go = null;
        public REC( GameObject go_ )
        {
            go = go_;
        }
    }


    Dictionary<string,SoundClip> m_SoundClips = new Dictionary<string,SoundClip>();
    Dictionary<string,SoundType> m_SoundTypes = new Dictionary<string,SoundType>();

    Transform m_unusedSoundOne;
    Transform m_clips;
	
	/// <summary>
	/// This is the upper bound on idle pooled SoundOne objects; the setter ignores zero and
	/// negative values.
	/// </summary>
	int m_maxUnusedSoundone = 10;
	public int maxUnusedSoundCount
	{
		get {return m_maxUnusedSoundone;}
		set{
			if(value > 0)
				m_maxUnusedSoundone = value ;
		}
	}

	public static GameObject goPrefab = null;

	
	void Awake()
	{
		GameObject go = new GameObject("unused SoundOne");
		m_unusedSoundOne = go.transform;
		m_unusedSoundOne.parent = transform ;
		
		go = new GameObject("clips");
		m_clips = go.transform;
		m_clips.parent = transform ;		
	}

	void Start () 
	{

	}

	void Update()
	{
		// Maintenance runs once every 60 frames. Because of the break, at most one clip is
		// destroyed per pass, and a clip qualifies only when it has no users and more than 10
		// seconds have passed since its last release.
		if( (Time.frameCount % 60) == 0 )
		{
			//清理长期无引用的音效资源			
			for(int i=0; i<m_clips.childCount; i++)
			{
				Transform t = m_clips.GetChild(i);
				SoundClip soundClip = t.GetComponent<SoundClip>();
				if( soundClip.m_usedCount == 0 && (Time.time - soundClip.lastReleaseTime) > 10.0f )
				{
					RemoveSound(soundClip.SoundName);
					Destroy(soundClip.gameObject);
					break;
				}
			}

			//清理unused SoundOne
			int toRemove = m_unusedSoundOne.childCount - m_maxUnusedSoundone ;
			// Excess idle objects are taken from the front of the pool, while reuse takes from the
			// back. Example: 13 idle objects with a limit of 10 destroys children 0 to 2.
			if( toRemove > 0 )
			{
				GameObject[] gos = new GameObject[toRemove] ;
				for(int i=0; i<toRemove; i++)
				{
					gos[i] = m_unusedSoundOne.GetChild(i).gameObject;
				}
				
				foreach(GameObject go in gos )
				{
					Destroy(go);
				}
			}
		}
	}

	public SoundOne RequestSound(string name, string soundType, int priority)
	{
		//获得分类
		SoundType st = GetSoundType(soundType);
	
		Transform t = st.transform ;

		//判定音效是否超过类别限制
		if( t.childCount >= st.m_maxCount )
		{
			int maxPriority = -1 ;
			SoundOne mpSone = null ;
			int playing = 0 ;
			for(int i=0;i<t.childCount;i++ )
			{
				Transform t2 = t.GetChild(i);
				SoundOne sone = t2.GetComponent<SoundOne>();

				if( sone.IsPlaying )
				{
					playing ++ ;
					if( sone.audio.priority > maxPriority )
					{
						maxPriority = sone.audio.priority;
						mpSone = sone ;
					}
				}				
			}
			
			if( playing >= st.m_maxCount ) //正在播放中的多于最大值
			{
				if(priority >= maxPriority ) //放弃该音效
				{
					return null ;
				}
				else //停止优先级最低的音效
				{
					mpSone.Stop(1);
				}					
			}			
		}		
		
		SoundClip clip = null;	
		// Every SoundOne with the same asset name shares one SoundClip. A new clip is parented
		// under clips, registered, starts its asynchronous load, and has its object deactivated.
		if (!m_SoundClips.TryGetValue(name, out clip))
		{
			clip = new GameObject(name).AddComponent<SoundClip>();
			clip.transform.parent = m_clips ;

			m_SoundClips[name] = clip;			
			
			clip.InitWithPrefab(name);

			clip.gameObject.SetActive(false) ;
		}

		SoundOne soundone = GetAudioSourceFromCache();
		
		soundone.mute = st.m_mute ;
		
		soundone.audio.priority = priority ;

		soundone.m_type = soundType ;

		soundone.transform.parent = st.transform ;
		
		// Touch can refuse a request (too soon after the last touch, too many instances, or a
		// failed load), and the object then goes straight back to the pool.
		if( !clip.Touch(soundone) )
		{
			GiveBack(soundone);
			return null ;
		}
		
		return soundone;
	}
	
	SoundOne GetAudioSourceFromCache()
	{		
		SoundOne soundone = null;

		if( m_unusedSoundOne.childCount == 0 )
		{
			GameObject go = null;
			if (goPrefab == null)
			{
				go = new GameObject ("sound");
			}
			else
			{
				go = Instantiate (goPrefab) as GameObject;
				go.name = "sound";
			}
			soundone = go.AddComponent<SoundOne>();
		}
		else
		{
			Transform o = m_unusedSoundOne.GetChild(m_unusedSoundOne.childCount-1);
			soundone = o.GetComponent<SoundOne>();
		}

		soundone.gameObject.SetActive(true);
		soundone.audio.enabled = true;

		return soundone ;
	}

	/// <summary>
	/// Reparenting under the unused node is what marks the object as free, and it stays inactive
	/// until GetAudioSourceFromCache takes it again.
	/// </summary>
	public void GiveBack(SoundOne soundone)
	{
		soundone.gameObject.name = "sound" ;
		soundone.transform.parent = m_unusedSoundOne ;
		soundone.gameObject.SetActive(false);
	}
		
	public void RemoveSound(string name)
	{
		m_SoundClips.Remove(name);
	}

	public bool GetMute(string soundType)
	{
		SoundType st = GetSoundType(soundType);

		return st.m_mute ;
	}

	/// <summary>
	/// With instant false, only the category flag changes, which affects sounds requested later;
	/// with true, the flag is also applied to every current child.
	/// </summary>
	public void SetMute(string soundType, bool bMute, bool instant )
	{
		SoundType st = GetSoundType(soundType);
		
		st.m_mute = bMute;
		
		if (instant)
		{
			Transform t = st.transform ;
			int count = t.childCount;		
			for(int i=0; i<count; i++)
			{
				Transform child = t.GetChild(i);
				SoundOne soundone = child.GetComponent<SoundOne>();
				AudioSource audioSource = soundone.GetComponent<AudioSource>();
				soundone.mute = bMute ;
			}
		}
	}
		
	public void SetVolumeMaxCount(string soundType, int maxCount )
	{
		SoundType st = GetSoundType(soundType);
		
		st.m_maxCount = maxCount;	
	}

	/// <summary>
	/// A category is created on first use with mute off and a limit of one concurrent sound.
	/// </summary>
	SoundType GetSoundType(string soundType)
	{
		SoundType t;
		if( !m_SoundTypes.TryGetValue(soundType,out t) )
		{
			GameObject go = new GameObject(soundType);
			t = go.AddComponent<SoundType>();
			go.transform.parent = transform ;
			t.m_mute = false ;
			t.m_maxCount = 1 ;

			m_SoundTypes[soundType] = t ;
		}
		return t;
	}

}

/// <summary>
/// Holds shared state for one asset name: the loaded AudioClip, how many SoundOne objects use it,
/// and which ones are waiting for the asynchronous load.
/// </summary>
public class SoundClip : MonoBehaviour {
	public string m_name ;
	public AudioClip m_clip=null;
	bool m_destroy = false;
	[System.NonSerialized]
	public int m_usedCount = 0;

	bool m_loading = true;	
	float m_lastTouchTime = -1;
	List<SoundOne> m_deferGetSounds = new List<SoundOne>();

	public float m_touchGap = 0.2f;
	[System.NonSerialized]
	public int m_maxInstanceCount = 5 ;

	[System.NonSerialized]
	public float lastReleaseTime = 0 ;

	public string SoundName
	{
		get{ return m_name ; }
		set{ m_name = value ; }
	}
	
	// Use this for initialization
	void Start () 
	{		
	}

	void OnDestroy()
	{
		m_destroy = true ;		
	}

	public void InitWithPrefab(string name)
	{
		m_name = name ;
		// This runs when the load completes. On failure, every waiting sound is stopped; if this
		// object was destroyed meanwhile, the waiters are only dropped. Otherwise each waiter gets
		// the clip, and any already marked playing starts now, because its earlier PlayDo found no
		// clip.
		System.Action<UnityEngine.Object> opcomp = (UnityEngine.Object asset) =>
		{
			m_loading = false;
			if (asset == null || m_destroy)
			{
				if (asset == null)
				{
					// ToArray is used because Stop can reach OnSoundLifeEnd, which removes entries
					// from m_deferGetSounds.
					foreach(SoundOne one in m_deferGetSounds.ToArray())
					{
						one.Stop(0);
					}
				}
				m_deferGetSounds.Clear();
				return;
			}

			m_clip = asset as AudioClip;

			foreach(SoundOne one in m_deferGetSounds)
			{
				one.audio.clip = m_clip;

				if( one.IsPlaying )
				{
					one.PlayDo();		
				}
			}

			m_deferGetSounds.Clear();	
		};
		
		AssetUtility.ResourceManager.AsyncLoadResourceAndCleanUp(name, false, false, opcomp);
	}

	/// <summary>
	/// The handler and clip are cleared first so that a refused object carries nothing stale. The
	/// checks then run in order: the gap since the last accepted touch (0.2 seconds by default),
	/// the cap of 5 instances, and a finished load that produced no clip.
	/// </summary>
	public bool Touch(SoundOne soundone)
	{
		soundone.GetComponent<AudioSource>().clip = null ;
		soundone.SetEndHandler(null);

		//限制重播时间间隔
		if( (Time.time - m_lastTouchTime ) < m_touchGap )
		{
			return false;
		}

		//资源使用引用数限制
		if( m_usedCount >= m_maxInstanceCount )
		{
			return false;
		}

		//磁盘加载失败
		if( !m_loading && m_clip == null )
		{
			return false;
		}
		
		//异步加载未完成
		if( m_loading )
		{
			m_deferGetSounds.Add(soundone);
		}
		else
		{
			soundone.audio.clip = m_clip;
		}

		soundone.gameObject.name = SoundName; 
		
		
		soundone.SetEndHandler(OnSoundLifeEnd);
		
		m_usedCount ++ ;

		Transform trans = soundone.transform;
		trans.localPosition = Vector3.zero ;
		trans.localRotation = Quaternion.identity ;
		trans.localScale = Vector3.one ;

		m_lastTouchTime = Time.time ;

		return true ;
	}

	/// <summary>
	/// isDestroy is true when the SoundOne is being destroyed, and in that case it is not returned
	/// to the pool.
	/// </summary>
	void OnSoundLifeEnd(SoundOne soundone, bool isDestroy)
	{
		m_usedCount -- ;
		m_deferGetSounds.Remove(soundone);
		lastReleaseTime = Time.time ;
		soundone.GetComponent<AudioSource>().clip = null ;
		soundone.SetEndHandler(null);

		if( !isDestroy )
		{
			SoundCacheMan.Instance.GiveBack(soundone);
		}
	}
}




//单个的声音单位
public class SoundOne : MonoBehaviour
{
    SoundEventHandler m_OnLifeEnd = null;
	UnityEngine.AudioSource m_audio = null;

	public bool m_playing = false;
	float m_duration = 0;

	bool m_loop = false ;
	float m_volume = 1;
	float m_currentVolume = 1;
	float m_fadeDestVolume = 1 ;
	float m_volumeSpeed = 1;   //音量变化速度

	float m_minDistance = 1;
	float m_maxDistance = 25;

	LuaInterface.LUACALLBACKFUNC m_cbref = null ;

	bool m_mute = false;

	public string m_type ;

	public bool IsPlaying
	{
		get{
			return m_playing;
		}
		set{
			m_playing = value;
		}
	}

    void Awake()
    {
		if( audio == null )
		{
			m_audio = gameObject.AddComponent<AudioSource>() ;
		}
		else
		{
			m_audio = audio ;
		}
	}

	/// <summary>
	/// Each frame this fade step moves currentVolume toward the target by speed times delta time,
	/// and snaps to the target when the step would overshoot. Example: with speed 2 and delta 0.1,
	/// going from 0 toward 1 adds 0.2 per frame.
	/// </summary>
	void Update()
	{
		if( m_volumeSpeed > 0.0f && m_currentVolume != m_fadeDestVolume )
		{
			float sign = (m_fadeDestVolume - m_currentVolume) > 0 ? 1 : -1 ; 
			float offset = sign * m_volumeSpeed * Time.deltaTime ; 
			if( Mathf.Abs(offset) < Mathf.Abs(m_fadeDestVolume - m_currentVolume) ) 
			{
				currentVolume = currentVolume + offset ;
			}
			else
			{
				currentVolume = m_fadeDestVolume ;
			}
		}


		// A fade-out started by Stop finishes here, once the sound is not playing and the volume
		// has reached a zero target.
		if( !IsPlaying)//自动播放结束
		{
			if( m_fadeDestVolume == 0)
			{
				if( currentVolume == 0 )
				{
					if(IsInvoking())
					{
						CancelInvoke();
					}
					LifeEnd(false);
				}
			}
		}
	}
	
	public float volume{
		get{
			return m_volume;
		}
		set{
			m_volume = value ;
		}
	}

	public float currentVolume{
		get{
			return m_currentVolume;
		}
		set{
			m_currentVolume = value ;
			UpdateAudioSourceVolume();

		}
	}

	public bool mute{
		get{
			return m_mute ;
		}
		set{			
			m_mute = value;
			UpdateAudioSourceVolume();
		}
	}

	public float minDistance{
		get{
			return m_minDistance ;
		}
		set{
			m_minDistance = value ;
		} 
	}
	
	public float maxDistance{
		get{
			return m_maxDistance ;
		}
		set
		{
			m_maxDistance = value ;
		} 
	}

    public void SetEndHandler(SoundEventHandler handler)
    {
        m_OnLifeEnd = handler;
    }

	/// <summary>
	/// Any callback left over from the previous play is released from the Lua registry first. With
	/// fadeTime above zero, the volume starts at 0 and rises at volume/fadeTime per second; for
	/// example, volume 1 and fadeTime 0.5 give a speed of 2.
	/// </summary>
	public void Play(float fadeTime, bool loop, LuaInterface.LUACALLBACKFUNC cbref = null)
	{				
		if(m_cbref != null)
		{
			LuaInterface.LuaDLL.luaL_unref(wLua.L.L, LuaInterface.LuaIndexes.LUA_REGISTRYINDEX, m_cbref.funcRef);
			m_cbref = null ;
		}
		
		m_playing = true ;
		
		m_loop = loop ;	
		m_audio.loop = m_loop;

		m_audio.maxDistance = maxDistance ;
		m_audio.minDistance = minDistance ;

		if (fadeTime > 0)
		{
			currentVolume = 0 ;
			m_volumeSpeed = volume / fadeTime;
			m_fadeDestVolume = volume ;
		}
		else
		{
			currentVolume = volume ;
			m_volumeSpeed = 0 ;		
			m_fadeDestVolume = volume ;
		}
		    
		// PlayDo schedules no end for looping sounds, so a callback is refused here and its
		// reference released.
		if (m_loop && cbref != null)
		{
			Debug.LogError("Loop sound should not be set over callback!");
			LuaInterface.LuaDLL.luaL_unref(wLua.L.L, LuaInterface.LuaIndexes.LUA_REGISTRYINDEX, cbref.funcRef);
			cbref = null ;
		}		
		m_cbref = cbref ;

		PlayDo();
	}

	/// <summary>
	/// For non-looping sounds this schedules LifeEndNormal after the clip length, replacing any
	/// earlier Invoke. It does nothing while the clip is still unset during loading.
	/// </summary>
	public void PlayDo()
	{
		//播放时长获得 和 自动销毁
		if(m_audio.clip != null)
		{
			m_audio.Play();

			if(IsInvoking())
			{
				CancelInvoke();
			}
			m_duration = m_audio.clip.length ;
			if(!m_loop)
			{
				Invoke("LifeEndNormal", m_duration); //作为默认行为，判定播放完成，并且不会被强制结束
			}
		}
	}
	
	//形如调用本函数后， 只要设置 IsPlaying = false 就可以有相应的效果发生
	public void Stop( float fadeTime )//结束播放
	{	
		if(!IsPlaying)
		{
			return;
		}
		IsPlaying = false ;

		// A fadeTime of zero or less ends the sound at once. Otherwise the volume falls from its
		// current level to 0 over fadeTime, and Update calls LifeEnd when it gets there.
		if (fadeTime <= 0)
		{
			if(IsInvoking())
			{
				CancelInvoke();
			}

			LifeEnd(false);
		}
		else//淡出
		{
			m_volumeSpeed = currentVolume / fadeTime ;
			m_fadeDestVolume = 0 ;
		}
	}

	
	/// <summary>
	/// Runs the end handler set by SoundClip.Touch, then stops the AudioSource. It then fetches the
	/// Lua callback before releasing its reference and calls it with isOver as its one argument.
	/// </summary>
	protected void LifeEnd(bool isOver)//控制声音正常结束
	{
		IsPlaying = false ;

        if (m_OnLifeEnd != null)
        {
			m_OnLifeEnd(this, false);
        }

		m_audio.Stop();
	
		if(m_cbref != null && wLua.L != null)
		{
			LuaInterface.LuaDLL.lua_rawgeti(wLua.L.L, LuaInterface.LuaIndexes.LUA_REGISTRYINDEX, m_cbref.funcRef);
			LuaInterface.LuaDLL.luaL_unref(wLua.L.L, LuaInterface.LuaIndexes.LUA_REGISTRYINDEX, m_cbref.funcRef);
			LuaInterface.LuaDLL.lua_pushboolean(wLua.L.L, isOver);
			wLua.L.Call(1);
			m_cbref = null ;
		}
	}

	/// <summary>
	/// IsPlaying is still true here unless Stop already ran, so a play that reached its natural end
	/// passes true to the callback.
	/// </summary>
	protected void LifeEndNormal()
	{
		LifeEnd(IsPlaying);
	}

	

	
	void OnApplicationPause(bool pauseStatus)
	{
		Debug.Log("------OnApplicationPause  " + pauseStatus);
	
		// On resume, while a fade speed is set, the volume restarts at 0.1 and the fade continues
		// from there.
		if(!pauseStatus && m_volumeSpeed > 0.0f)
			currentVolume =0.1f;
	}
	
	//当播放的音乐进入到销毁流程时
	void OnDestroy()
	{
		// Only a sound that is still playing reports to its handler here, with isDestroy true so
		// that it is not pooled.
		if(!IsPlaying)
		{
			return ;
		}

		IsPlaying = false ;

		if(IsInvoking())
		{
			CancelInvoke();
		} 

        if (m_OnLifeEnd != null)
			m_OnLifeEnd(this, true);
	}

	void UpdateAudioSourceVolume()
	{
		if( audio != null) 
		{
			// Mute forces the AudioSource volume to 0 while currentVolume keeps its value, so
			// unmuting restores that volume.
			audio.volume = m_mute ? 0 : m_currentVolume ;
		}
	}
}


public class SoundType : MonoBehaviour
{
	public bool m_mute = false;
	public int m_maxCount = 0 ;
}
