/*
 * Holds one countdown's state for TimeCounter: elapsed time, target duration, a pause flag, and a
 * plain or keyed callback with its parameter list. Elapsed time grows in steps. IsTimeOut and
 * Pause add the time since fStartTime to fTakenTime, and Resume moves fStartTime to now, so paused
 * spans are not counted. The Set overloads reinitialise a pooled object in place. TimeOutMethod
 * fires the callbacks and then drops them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeData {
	/// <summary>
	/// fStartTime is where the next elapsed step is measured from, fNeedTime is the total duration
	/// and fTakenTime is the elapsed sum, all on GetTime's clock.
	/// </summary>
	float fStartTime, fNeedTime, fTakenTime;
	public TimeOut OnTimeOut;
	public TimeOutWithKey OnTimeOutWithKey;
	List< object > listParam;
	public int iIndex;
	bool isPause;
	public bool isNeedPause;
	public string strCounterName			= string.Empty;
	public bool useScaledTime;
	// 计时器 - 有清理对象
	public TimeData( float needTime, TimeOut delegateEvent, List< object > listParam, int index ,bool needPause, bool useScaledTime) {
		iIndex = index;
		this.useScaledTime = useScaledTime;
		fStartTime = GetTime ();
		fNeedTime = needTime;
		OnTimeOut = delegateEvent;
		this.listParam = listParam;
		isNeedPause = needPause;
		// The "000" format pads short keys, e.g. 7 becomes "007", while 1000 stays "1000".
		SetName( index.ToString("000") ); 
	}
	
	// 计时器 - 有清理对象
	public TimeData( float needTime, TimeOutWithKey delegateEvent, List< object > listParam, int index ,bool needPause, bool useScaledTime) {
		iIndex = index;
		this.useScaledTime = useScaledTime;
		fStartTime = GetTime ();
		fNeedTime = needTime;
		OnTimeOutWithKey = delegateEvent;
		this.listParam = listParam;
		isNeedPause = needPause;
		SetName( index.ToString("000") ); 
	}
	
	public TimeData( float needTime, TimeOut delegateEvent, List< object > listParam, int index ,bool needPause, bool useScaledTime, string name) {
		iIndex = index;
		this.useScaledTime = useScaledTime;
		fStartTime = GetTime ();
		fNeedTime = needTime;
		OnTimeOut = delegateEvent;
		this.listParam = listParam;
		isNeedPause = needPause;
		SetName( name ); 
	}

	// 设置计时器名字
	void SetName( string name ) {
		strCounterName = name;
	}
	
	// 已走的时间
	public float attrTakenTime {
		get {
			return fTakenTime;
		}
	}
	
	// 设置这个计时器
	public void Set( float needTime, TimeOut delegateEvent, List< object > listParam, int index, bool needPause, bool useScaledTime ) {
		iIndex = index;
		this.useScaledTime = useScaledTime;
		fStartTime = GetTime ();
		fNeedTime = needTime;
		OnTimeOut = delegateEvent;
		// Resetting elapsed time and the pause flag is what lets a pooled object act as a new
		// timer.
		fTakenTime = 0f;
		this.listParam = listParam;
		isNeedPause = needPause;
		isPause = false;
		SetName( index.ToString("000") ); 
	}
	
	// 设置这个计时器
	public void Set( float needTime, TimeOut delegateEvent, List< object > listParam, int index, bool needPause, bool useScaledTime, string name) {
		iIndex = index;
		this.useScaledTime = useScaledTime;
		fStartTime = GetTime ();
		fNeedTime = needTime;
		OnTimeOut = delegateEvent;
		fTakenTime = 0f;
		this.listParam = listParam;
		isNeedPause = needPause;
		isPause = false;
		SetName( name ); 
	}
	
	// 设置这个计时器
	public void Set( float needTime, TimeOutWithKey delegateEvent, List< object > listParam, int index, bool needPause, bool useScaledTime) {
		iIndex = index;
		this.useScaledTime = useScaledTime;
		fStartTime = GetTime ();
		fTakenTime = 0f;
		fNeedTime = needTime;
		OnTimeOutWithKey = delegateEvent;
		this.listParam = listParam;
		isNeedPause = needPause;
		isPause = false;
		SetName( index.ToString("000") ); 
	}
	
	// 设置这个计时器
	public void Set( float needTime, TimeOutWithKey delegateEvent, List< object > listParam, int index, bool needPause, bool useScaledTime, string name) {
		iIndex = index;
		this.useScaledTime = useScaledTime;
		fStartTime = GetTime ();
		fTakenTime = 0f;
		fNeedTime = needTime;
		OnTimeOutWithKey = delegateEvent;
		this.listParam = listParam;
		isNeedPause = needPause;
		isPause = false;
		SetName( name ); 
	}

	// 暂停计时器
	public void Pause() {
		// Banks the time run since the last check; Resume later restarts measurement from its own
		// call.
		fTakenTime += GetTime () - fStartTime;
		isPause = true;
	}
	
	// 恢复计时器
	public void Resume() {
		// Without this guard, resuming a running timer would reset fStartTime and lose the time
		// since the last check.
		if( isPause == false )
			return;
		isPause = false;
		fStartTime = GetTime ();
	}
	
	// 计时器 - 增加时间
	public void AddTime( float deltaTime, TimeOut delegateEvent, List< object > listParam ) {
		// Adds to the total without touching elapsed time: 5 s total with 2 s gone, plus 3, gives
		// 8 s total and 6 s left.
		fNeedTime += deltaTime;
		OnTimeOut = delegateEvent;
		this.listParam = listParam;
	}
	
	// 计时器 - 增加时间
	public void AddTime( float deltaTime, TimeOutWithKey delegateEvent, List< object > listParam ) {
		fNeedTime += deltaTime;
		OnTimeOutWithKey = delegateEvent;
		this.listParam = listParam;
	}
	
	// 计时器 - 设置时间
	public void SetTime( float deltaTime, TimeOut delegateEvent, List< object > listParam ) {
		// The argument is the new full duration, and elapsed time restarts at zero.
		fNeedTime = deltaTime;
		fStartTime = GetTime ();
		fTakenTime = 0f;
		OnTimeOut = delegateEvent;
		this.listParam = listParam;
	}

	// 获取剩余时间
	public float GetReleaseTime() {
		float time 		= fNeedTime - fTakenTime;
		time 			= time > 0f ? time : 0f;
		return time;
	}
	
	// 最新时间 ： 检查时间是否到了
	public bool IsTimeOut() {
		if (isPause)
			return false;
		float nowTime 	= GetTime ();
		// Example: started at 10.0 with fNeedTime 1; each check 0.1 s apart adds 0.1, and the
		// check at 11.0 reaches 1.0 and returns true.
		fTakenTime 		+= nowTime - fStartTime;
		fStartTime 		= nowTime;
		if (fTakenTime >= fNeedTime) {
			return true;
		}
		return false;
	}
	
	float GetTime() {
		// Time.time follows Time.timeScale and stops while it is 0; Time.realtimeSinceStartup does
		// not.
		return useScaledTime ? Time.time : Time.realtimeSinceStartup;
	}

	// 倒计时到的执行一下相关方法  - 执行时继续使用原计数器
	public void TimeOutMethod() {
		if (OnTimeOut != null) {
			OnTimeOut( listParam );
			// Nulled after the call so each assigned callback fires at most once; if both kinds
			// are set, both fire.
			OnTimeOut		= null;
		}
		if (OnTimeOutWithKey != null) {
			OnTimeOutWithKey( listParam, iIndex );
			OnTimeOutWithKey= null;
		}
	}
	
	// 清理对象
	public void Clear() {
		OnTimeOut 			= null;
		OnTimeOutWithKey 	= null;
	}
	
	public override string ToString ()
	{
		string outMethodName 		= "null";
		if (OnTimeOut != null)
			outMethodName 			= OnTimeOut.Target.ToString () + ":" + OnTimeOut.Method.Name;
		string outMethodName2 		= "null";
		if (OnTimeOutWithKey != null)
			outMethodName2 			= OnTimeOutWithKey.Target.ToString () + ":" + OnTimeOutWithKey.Method.Name;
		return string.Format ("[TimeData: name={0}/{6}, attrTakenTime={1}/{2}, isPause={3}, OnTimeOut={4}, OnTimeOutWithKey={5}]",
		                      strCounterName, 
		                      attrTakenTime, fNeedTime, 
		                      isPause, 
		                      outMethodName, 
		                      outMethodName2, 
		                      iIndex);
	}
	
	public override bool Equals (object obj)
	{
		TimeData data = obj as TimeData;
		// Equality rests only on iIndex, which the List.Remove in TimeCounter.Run depends on.
		return data != null && data.iIndex == this.iIndex;
	}
	
	
	//	屏幕相关事件结构定义
	public delegate void TimeOut( List< object > list );
	
	//	屏幕相关事件结构定义
	public delegate void TimeOutWithKey( List< object > List, int key );
	
}
