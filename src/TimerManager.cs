/*
 * Runs countdown timers from static state: Regist takes a TimerInfo from a recycle pool or creates
 * one, stores it under a new increasing id, and Update, called once per frame, counts each timer
 * down and calls its callback with the id when it reaches zero. Timers repeat circleTimes times,
 * resetting to their original time after each firing, and are returned to the pool after the last
 * one or on UnRegist. Update walks a snapshot of the map, so callbacks may register or unregister
 * timers during the loop. UpdateTime keeps a separate unscaled frame delta, and the CalcTime
 * methods record simple stopwatch intervals per enum value.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using LuaInterface;

public class TimerManager : Singleton<TimerManager>
{
    class TimerInfo
    {
        /// <summary>
        /// Remaining firings; decremented before each callback and the timer is removed once it
        /// reaches zero or below.
        /// </summary>
        public int _circleTimes;
        /// <summary>
        /// Duration restored after each repeat firing.
        /// </summary>
        public float _originTime;
        public float _time;
        public bool _ignoreTimeScale;
        public Action<int> _callback;
    }

    /// <summary>
    /// Written by UpdateTime only; Update uses Unity's own deltas instead.
    /// </summary>
    static float _unscaleDeltaTime = 0;
    static float _lastUnscaleTime = 0;

    static  Dictionary<int, TimerInfo> _timerMap = new Dictionary<int, TimerInfo>();
    static int _id = 1;
    /// <summary>
    /// Shared pool of finished TimerInfo objects, reused from its end by Regist.
    /// </summary>
    static List<TimerInfo> _recyclePool = new List<TimerInfo>();
    /// <summary>
    /// Per-frame snapshot so callbacks can change _timerMap without breaking the iteration.
    /// </summary>
    Dictionary<int, TimerInfo> _tmpTimerMap = new Dictionary<int, TimerInfo>();
	List<int> _removeableIdList = new List<int>();

    /// <summary>
    /// Counts down scaled time; every 60 seconds the pool is emptied.
    /// </summary>
    float _clearRecyclePoolTime = CLEAR_RECYCLE_POOL_TIME;
    const float CLEAR_RECYCLE_POOL_TIME = 60;

    public static float UnscaleDeltaTime { get { return _unscaleDeltaTime; } }

    public static void UpdateTime()
    {
        _unscaleDeltaTime = Time.unscaledTime - _lastUnscaleTime;
        // A negative difference is clamped to zero; the first call measures from zero, giving the
        // whole Time.unscaledTime.
        _unscaleDeltaTime = _unscaleDeltaTime > 0 ? _unscaleDeltaTime : 0;

        _lastUnscaleTime = Time.unscaledTime;
    }
    /// <summary>
    /// Ids start at 1 and grow by one per call. E.g. time 2, circleTimes 3 fires about 2, 4 and 6
    /// seconds later; circleTimes 0 or less still fires once.
    /// </summary>
    public static int Regist(float time, Action<int> callback, bool ignoreTimeScale, int circleTimes = 1)
    {
        int id = _id++;
        TimerInfo timerInfo = null;
        if (_recyclePool.Count != 0)
        {
            int pos = _recyclePool.Count - 1;
            timerInfo = _recyclePool[pos];
            _recyclePool.RemoveAt(pos);
        }

        if (timerInfo == null)
        {
            timerInfo = new TimerInfo();
        }

        timerInfo._circleTimes = circleTimes;
        timerInfo._originTime = time;
        timerInfo._time = time;
        timerInfo._callback = callback;
        timerInfo._ignoreTimeScale = ignoreTimeScale;

        _timerMap.Add(id, timerInfo);
        return id;
    }

    /// <summary>
    /// 判断是否存在计时器
    /// </summary>
    /// <param name="timerkey"></param>
    /// <returns></returns>
    public static bool  HasTimer(int timerkey) {
        return _timerMap.ContainsKey(timerkey);
    }

	public static int Regist(float time, Action<int> callback, int circleTimes = 1)
    {
        return Regist(time, callback, false, circleTimes);
    }

    public static void UnRegist(int id)
    {
        if (_timerMap.ContainsKey(id))
        {
            Recycle(_timerMap[id]);
            _timerMap.Remove(id);
        }
    }

    static void Recycle(TimerInfo timerInfo)
    {
        _recyclePool.Add(timerInfo);
        // Caps the pool: when it passes 1000 the oldest 800 are dropped, e.g. 1001 entries become
        // 201.
        if (_recyclePool.Count > 1000)
        {
            _recyclePool.RemoveRange(0, 800);
        }
    }

    /// <summary>
    /// 获取计时器时间
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static float GetLeftTime(int id)
    {
        // Unknown or finished ids report 0.
        if(false == _timerMap.ContainsKey(id)) {
            return 0;
        }

        return _timerMap[id]._time;
    }

    public void Update()
    {
        _clearRecyclePoolTime -= Time.deltaTime;
        if (_clearRecyclePoolTime < 0)
        {
            _clearRecyclePoolTime = CLEAR_RECYCLE_POOL_TIME;
            _recyclePool.Clear();
        }

        // Returns before the snapshot when no timers exist, but after the pool timer has been
        // advanced.
        if (_timerMap.Count == 0) return;
        
        _tmpTimerMap.Clear();
        foreach (var kvpair in _timerMap)
        {
            _tmpTimerMap.Add(kvpair.Key, kvpair.Value);
        }
        foreach (var kvpair in _tmpTimerMap)
        {
            // A timer unregistered by an earlier callback in this frame is skipped.
            if (!_timerMap.ContainsKey(kvpair.Key)) continue;
            TimerInfo timerInfo = kvpair.Value;
            if (!timerInfo._ignoreTimeScale)
            {
                timerInfo._time -= Time.deltaTime;
            }
            else
            {
                // Unscaled timers keep running when timeScale is 0.
                timerInfo._time -= Time.unscaledDeltaTime;
            }

            if (timerInfo._time <= 0)
            {
                timerInfo._circleTimes -= 1;
                int timerId = kvpair.Key;
                if (timerInfo._callback != null)
                {
                    timerInfo._callback(timerId);
                }
                //回调后，可能这个TimerInfo被Unregist了
                if(timerInfo._circleTimes <= 0){
					_removeableIdList.Add(kvpair.Key);
				} else{
					// The reset discards overshoot: with time 1 and 0.3 s frames it fires at 1.2
					// s, then 2.4 s.
					timerInfo._time = timerInfo._originTime;				
				}
				
            }
        }
		if (_removeableIdList.Count != 0)
        {
            for (int i = 0; i < _removeableIdList.Count; i++ )
            {
                int id = _removeableIdList[i];
                // The check skips ids already unregistered by a callback in this frame.
                if (_timerMap.ContainsKey(id))
                {
                    Recycle(_timerMap[id]);
                    _timerMap.Remove(id);
                }
            }
            _removeableIdList.Clear();
        }
    }

	#region 时间计算统计
	// 计时的类型
	public enum CalcTimeType{
		None = 0,
		FightAnalysic = 1,
	}
	
	public class CalcTimeInfo{
	    public float start;
	    public float stop;
	    public float runTime { get { return stop - start; } }
		public bool isStop;
	}
	
	private static Dictionary<int, CalcTimeInfo> _m_calcTimeDic = new Dictionary<int, CalcTimeInfo>();
	
	public static void StartCalcTime(CalcTimeType type) {
	    // Entries are keyed by the enum's hash code.
	    int hash = type.GetHashCode();
        CalcTimeInfo info = null;
        // Only a new entry records a start time; calling again before ClearCalcTime keeps the
        // earlier start.
        if (!_m_calcTimeDic.TryGetValue(hash, out info)) {
            info = new CalcTimeInfo();
            _m_calcTimeDic.Add(hash, info);
            info.start = Time.realtimeSinceStartup;
        }
		info.isStop = false;
	}
	
	public static float StopCalcTime(CalcTimeType type) {
        int hash = type.GetHashCode();
        CalcTimeInfo info = null;
        if (!_m_calcTimeDic.ContainsKey(hash)) {
            // -1 means the type was never started or was cleared.
            return -1;
        }
        info = _m_calcTimeDic[hash];
        info.stop = Time.realtimeSinceStartup;
		info.isStop = true;
        // E.g. start 10.0 and stop 12.5 return 2.5 seconds.
        return info.runTime;
	}
	
    public static void ClearCalcTime(CalcTimeType type) {
        int hash = type.GetHashCode();
        if (_m_calcTimeDic.ContainsKey(hash)) {
            _m_calcTimeDic.Remove(hash);
        }
    }
	#endregion 时间计算统计
}
