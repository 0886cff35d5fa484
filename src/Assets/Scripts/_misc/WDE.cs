using System.Collections.Generic;
using UnityEngine;

namespace WDE
{
    //一段剧情: 子节点上的 WEvent 全部结束时剧情结束
    public class WDrama : MonoBehaviour
    {
        public string identity;
        protected bool isFinished = false;

        void Update()
        {
            OnUpdate();
        }

        protected virtual void OnUpdate()
        {
        }

        public bool IsFinish()
        {
            foreach (WEvent e in GetComponentsInChildren<WEvent>(true))
            {
                if (!e.IsFinish())
                    return false;
            }
            return true;
        }

        //剧情用完, 销毁剧情对象
        public void ReleaseResource()
        {
            isFinished = true;
            Destroy(gameObject);
        }
    }

    //剧情里的一个事件: 启用后开始, Finish 后结束
    public class WEvent : MonoBehaviour
    {
        protected bool mFinished = false;
        protected float mElapse = 0.0f;

        void Start()
        {
            OnEventStart();
        }

        void Update()
        {
            if (mFinished)
                return;
            mElapse += Time.deltaTime;
            OnEventUpdate(Time.deltaTime);
        }

        protected virtual void OnEventStart()
        {
        }

        protected virtual void OnEventUpdate(float dt)
        {
        }

        public virtual void Finish()
        {
            mFinished = true;
        }

        public bool IsFinish()
        {
            return mFinished;
        }

        public WDrama Drama
        {
            get { return GetComponentInParent<WDrama>(); }
        }
    }

    //路径: 子节点的位置依次为路径点
    public class WPath : MonoBehaviour
    {
        public List<Vector3> points = new List<Vector3>();

        public void InitPathPoints()
        {
            points.Clear();
            for (int i = 0; i < transform.childCount; ++i)
                points.Add(transform.GetChild(i).position);
            if (points.Count == 0)
                points.Add(transform.position);
        }
    }

    //沿路径移动: mDriver (或按 mDriverType 取的主摄像机/自身) 以 mSpeed 走过 mPath 的路径点,
    //朝向按 mDirType 取下一个路径点或 mTarget
    public class WEventMove : WEvent
    {
        public enum DRIVERTYPE
        {
            SELF = 0,
            MAINCAMERA,
            DRIVER,
        }

        public enum DIRECTIONTYPE
        {
            NONE = 0,
            POINT,
            TARGET,
        }

        public DRIVERTYPE mDriverType = DRIVERTYPE.DRIVER;
        public DIRECTIONTYPE mDirType = DIRECTIONTYPE.POINT;
        public Transform mPath;
        public Transform mTarget;
        public Transform mDriver;
        public float mSpeed = 5.0f;

        List<Vector3> mPoints = new List<Vector3>();
        int mNext = 0;

        public void Reset()
        {
            mFinished = false;
            mElapse = 0.0f;
            mNext = 0;
            mPoints.Clear();
            if (mPath != null)
            {
                WPath path = mPath.GetComponent<WPath>();
                if (path != null)
                {
                    if (path.points.Count == 0)
                        path.InitPathPoints();
                    mPoints.AddRange(path.points);
                }
                else
                {
                    mPoints.Add(mPath.position);
                }
            }
            Transform driver = Driver;
            if (driver != null && mPoints.Count > 0)
            {
                driver.position = mPoints[0];
                mNext = 1;
            }
        }

        public Transform Driver
        {
            get
            {
                if (mDriverType == DRIVERTYPE.MAINCAMERA)
                    return Camera.main != null ? Camera.main.transform : null;
                if (mDriverType == DRIVERTYPE.SELF)
                    return transform;
                return mDriver;
            }
        }

        protected override void OnEventUpdate(float dt)
        {
            Transform driver = Driver;
            if (driver == null)
                return;
            if (mNext >= mPoints.Count)
            {
                Finish();
                return;
            }
            Vector3 dest = mPoints[mNext];
            driver.position = Vector3.MoveTowards(driver.position, dest, mSpeed * dt);
            if (mDirType == DIRECTIONTYPE.POINT && dest != driver.position)
                driver.rotation = Quaternion.LookRotation(dest - driver.position);
            else if (mDirType == DIRECTIONTYPE.TARGET && mTarget != null)
                driver.LookAt(mTarget);
            if (driver.position == dest)
                ++mNext;
        }
    }
}
