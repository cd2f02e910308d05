/*
 * Runs a shared set of keyed countdown timers from one MonoBehaviour. Static methods create,
 * extend, restart, pause or cancel TimeData entries, which they look up by integer key. Run polls
 * the timers every 0.1 s and fires their callbacks. GetTimeData hands out a pooled TimeData from
 * listDataBuffer when one is free, stamps it with the next key and appends it to listData.
 * Cancelled or fired timers are first queued in listDeleBuffer, and the next Run moves them from
 * listData into the pool before it checks for timeouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dradevan.Tools;

public class TimeCounter : MonoBehaviour {
	
	// 计数器
	static List < TimeData > listData 		= new List<TimeData> ();
	/// <summary>
	/// Key for the next timer created; keys start at 1000 and GetNextIndex advances this after each
	/// creation.
	/// </summary>
	static int 				iIndex 			= 1000; 
	static List < TimeData > listDataBuffer = new List<TimeData> ();
	/// <summary>
	/// Removals wait here until the start of Run, so cancelling from inside a callback does not
	/// shift the list Run is walking.
	/// </summary>
	static List < TimeData > listDeleBuffer = new List<TimeData> ();

	void Start() {
		// Since polling is every 0.1 s, a timer can fire up to about 0.1 s after its time is up.
		InvokeRepeating ("Run", 0f, 0.1f);
	}
	
	// 清理
	public static void Clear() {
		ClearAll ();
	}
	
	// 若需要先判断是否已存在，请先使用这个方法
	public static bool ContainsKey( int key ) {
		// Linear search by key; a fired or cancelled timer still matches until the next Run
		// flushes it.
		TimeData node = listData.FirstOrDefault(n => n.iIndex == key);
		return node != null;
	} 

	// 清理一个
	public static void ClearTimeData( int key ) {
		TimeData node = listData.FirstOrDefault(n => n.iIndex == key);
		if( node != null ) {
			node.Clear();
			AddNodeToDeleList( node );
		}
	}
	
	// 清理一个 + 调用回调
	public static void ClearTimeDataAndCallback( int key ) {
		TimeData node = listData.FirstOrDefault(n => n.iIndex == key);
		if( node != null ) {
			// Fires the callback now instead of waiting for Run; TimeOutMethod nulls it, so it
			// cannot fire again before removal.
			node.TimeOutMethod();
			node.Clear();
			AddNodeToDeleList( node );
		}
	}
	
	// 清理
	static void ClearAll() {
		for (int i = 0; i < listData.Count; i++) {
			listData[i].Clear();
			AddNodeToDeleList( listData[i] );
		}
		listData.Clear ();
	}
	
	// 暂停一个
	public static void PauseTimeData( int key ) {
		TimeData node = listData.FirstOrDefault(n => n.iIndex == key);
		if( node != null )
			node.Pause();
	}
	
	// 恢复一个
	public static void ResumeTimeData( int key ) {
		TimeData node = listData.FirstOrDefault(n => n.iIndex == key);
		if( node != null )
			node.Resume();
	}
	
	// 暂停 - 全部
	public static void PauseAllCounter() {
		for (int i = 0; i < listData.Count; i++) {
			listData[i].Pause();
		}
	}
	
	// 恢复 - 全部
	public static void ResumeAllCounter() {
		for (int i = 0; i < listData.Count; i++) {
			listData[i].Resume();
		}
	}
	
	// 暂停 - 特定
	public static void PauseSomeCounter() {
		for (int i = 0; i < listData.Count; i++) {
			// Only timers created with needPause set take part in the partial pause and resume.
			if( listData[i].isNeedPause ) {
				listData[i].Pause();
			}
		}
	}
	
	// 恢复 - 特定
	public static void ResumeSomeCounter() {
		for (int i = 0; i < listData.Count; i++) {
			if( listData[i].isNeedPause ) {
				listData[i].Resume();
			}
		}
	}
	
	// 剩余时间
	public static float GetReleaseTime (int key) {
		// Reflects fTakenTime as of the last Run check or Pause, not this instant; unknown keys
		// give 0.
		TimeData node 		= listData.FirstOrDefault (n => n.iIndex == key);
		if (node != null)
			return node.GetReleaseTime ();
		return 0f;
	}
	
	// 已经流逝了多少时间
	public static float GetTakenTime (int key) {
		TimeData node 		= listData.FirstOrDefault (n => n.iIndex == key);
		if (node != null)
			return node.attrTakenTime;
		return 0f;
	}
	
	// 根据情况是否替换 计数器的结束时间
	public static int SetTimeWhenGreaterThanReleaseTime(int key, float needTime, TimeData.TimeOut delegateEvent, List < object > listParam = null, bool needPause = true) {
		// A missing key yields 0, so any positive needTime creates a timer. With 3 s left,
		// needTime 5 restarts it at 5 s, while needTime 2 leaves it unchanged.
		float timeRelease = GetReleaseTime (key);
		if (needTime > timeRelease) {
			key = SetTimeData (key, needTime, delegateEvent, listParam, needPause);
		}
		return key;
	}
	
	// 增加计数器的结束时间
	public static int AddTimeData(int key, float needTime, TimeData.TimeOutWithKey delegateEvent, List < object > listParam, bool needPause) {
		// Durations under 0.00001 s are ignored and the given key is returned as is.
		if (needTime < 0.00001f) {
			return key;
		}
		TimeData node 		= listData.FirstOrDefault (n => n.iIndex == key);
		if (node != null) {
			// Extends the total without restarting; the new callback and parameters replace the
			// old ones.
			node.AddTime( needTime, delegateEvent, listParam);
			return key;
		} else {
			// Key not found: a new timer is made under a new key, so callers must keep the
			// returned key.
			return AddTimeData(needTime, delegateEvent, listParam, needPause);
		}
	}
	
	// 增加计数器的结束时间
	public static int AddTimeData(int key, float needTime, TimeData.TimeOut delegateEvent, List < object > listParam = null, bool needPause = false) {
		if( needTime < 0.00001f ) {
			return key;
		}
		TimeData node 		= listData.FirstOrDefault (n => n.iIndex == key);
		if (node != null) {
			node.AddTime( needTime, delegateEvent, listParam);
			return key;
		} else {
			return AddTimeData(needTime, delegateEvent, listParam, needPause);
		}
	}
	
	// 设置计数器的结束时间
	public static int SetTimeData(int key, float needTime, TimeData.TimeOut delegateEvent, List < object > listParam = null, bool needPause = false) {
		if( needTime < 0.00001f ) {
			return key;
		}
		TimeData node 		= listData.FirstOrDefault (n => n.iIndex == key);
		if (node != null) {
			// Unlike AddTime, SetTime restarts counting from now with needTime as the whole
			// duration.
			node.SetTime( needTime, delegateEvent, listParam);
			return key;
		} else {
			return AddTimeData(needTime, delegateEvent, listParam, needPause);
		}
	}
	
	// 增加新的计数器
	public static int AddTimeData( float needTime, TimeData.TimeOutWithKey delegateEvent, List < object > listParam, bool needPause ) {
		if( needTime < 0.00001f ) {
			return -1;
		}
		TimeData temp = GetTimeData( needTime, delegateEvent, listParam, needPause, false );
		return temp.iIndex;
	}
	
	// 增加新的计数器
	public static int AddTimeData( float needTime, TimeData.TimeOut delegateEvent, List < object > listParam = null, bool needPause = false ) {
		if( needTime < 0.00001f ) {
			return -1;
		}
		TimeData temp = GetTimeData( needTime, delegateEvent, listParam, needPause, false );
		return temp.iIndex;
	}
	
	// 增加新的计数器（带调试的）
	public static int AddTimeData( float needTime, TimeData.TimeOut delegateEvent, List < object > listParam, bool needPause, string name ) {
		if( needTime < 0.00001f ) {
			return -1;
		}
		TimeData temp = GetTimeData( needTime, delegateEvent, listParam, needPause, false, name );
		return temp.iIndex;
	}
	
	static TimeData GetTimeData(float needTime, TimeData.TimeOut delegateEvent, List<object> listParam, bool needPause, bool useScaledTime, string name) {
		TimeData temp 	= null;
		// Reuses the last pooled object; Set resets its elapsed time, pause state and key.
		if( listDataBuffer.Count > 0 ) {
			int len = listDataBuffer.Count - 1;
			temp 	= listDataBuffer[len];
			temp.Set( needTime, delegateEvent, listParam, iIndex, needPause, useScaledTime, name );
			listDataBuffer.RemoveAt( len );
		} else {
			temp = new TimeData( needTime, delegateEvent, listParam, iIndex, needPause, useScaledTime, name );
		}
		// The timer takes iIndex's value on entry, and only then is the key advanced.
		iIndex = GetNextIndex ();
		listData.Add ( temp );
		return temp;
	}
	
	// 增加新的计数器
	public static int AddTimeData(float needTime, TimeData.TimeOut delegateEvent, List < object > listParam, bool needPause, bool useScaledTime) {
		if( needTime < 0.00001f ) {
			return -1;
		}
		TimeData temp 	= GetTimeData( needTime, delegateEvent, listParam, needPause, useScaledTime );
		return temp.iIndex;
	}

	// 获取计数器数据
	static TimeData GetTimeData(float needTime, TimeData.TimeOutWithKey delegateEvent, List < object > listParam, bool needPause, bool useScaledTime) {
		TimeData temp 	= null;
		if( listDataBuffer.Count > 0 ) {
			int len = listDataBuffer.Count - 1;
			temp 	= listDataBuffer[len];
			temp.Set( needTime, delegateEvent, listParam, iIndex, needPause, useScaledTime );
			listDataBuffer.RemoveAt( len );
		} else {
			temp = new TimeData( needTime, delegateEvent, listParam, iIndex, needPause, useScaledTime );
		}
		iIndex = GetNextIndex ();
		listData.Add ( temp );
		return temp;
	}
	
	// 获取计数器数据
	static TimeData GetTimeData(float needTime, TimeData.TimeOut delegateEvent, List < object > listParam, bool needPause, bool useScaledTime) {
		TimeData temp 	= null;
		if( listDataBuffer.Count > 0 ) {
			int len = listDataBuffer.Count - 1;
			temp 	= listDataBuffer[len];
			temp.Set( needTime, delegateEvent, listParam, iIndex, needPause, useScaledTime );
			listDataBuffer.RemoveAt( len );
		} else {
			temp = new TimeData( needTime, delegateEvent, listParam, iIndex, needPause, useScaledTime );
		}
		iIndex = GetNextIndex ();
		listData.Add ( temp );
		return temp;
	}
	
	// 获取下一个可用的索引
	static int GetNextIndex() {
		// Wraps instead of overflowing: from int.MaxValue - 1 the increment reaches int.MaxValue,
		// which fails the test, so the key becomes 0.
		iIndex = ++iIndex < int.MaxValue ? iIndex : 0;
		return iIndex;
	}

	// 放入到删除列表中
	static void AddNodeToDeleList( TimeData node ) {
		listDeleBuffer.Add ( node );
	}

	// 计数器执行
	void Run() {
		if (listData.Count == 0)
			return;
		
		// 先清理掉记录的对象
		TimeData node 		= null;
		int	len 			= 0;

		len = listDeleBuffer.Count - 1;
		for (; len >= 0; len--) {
			node = listDeleBuffer[len];
			// Remove matches by key because TimeData.Equals compares iIndex; only nodes actually
			// removed go to the pool, so a node queued twice is pooled once.
			if( listData.Remove( node ) )
				listDataBuffer.Add ( node );
		}
		listDeleBuffer.Clear ();

		// 再去检查是否有时间用完的计时器
		len = listData.Count - 1;
		// Walks backwards; timers started by callbacks are appended past this position and are
		// first checked on the next Run.
		for (; len >= 0; len--) {
			node = listData[len];
			if( node.IsTimeOut() ) {
				// A throwing callback is logged and its timer is still queued for removal, so the
				// other timers keep being checked.
				try {
					node.TimeOutMethod();
				} catch( Exception e ) {
					dradevan.Tools.Debug.LogError( e.ToString() );
				}
				AddNodeToDeleList( node );
			}
		}
	}
}
