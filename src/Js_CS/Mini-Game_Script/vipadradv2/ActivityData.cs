/*
 * Holds activity configuration received from the network config, keyed by activity id, in two
 * forms: the raw list of 16-bit values and a parsed record with begin time, end time and interval.
 * Singleton() creates the only instance on first use and runs Init() to create both dictionaries,
 * so LoadData must be reached through Singleton(). LoadData accepts only records of type 254, and
 * the lookups return null for ids that were never loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

using System.Linq;

public class ActivityData
{

	public enum EActivityID
	{
		E_ACTIVITY_ID_103 = 103,				//推广
		E_ACTIVITY_ID_104 = 104,				//个性化装扮和音乐
		E_ACTIVITY_ID_105 = 105,				//联网
		E_ACTIVITY_ID_106 = 106,                //欢乐大冲关兑换物品推荐活动   
		E_ACTIVITY_ID_107 = 107,				//积分榜广告推荐活动
	}

	private bool bInit = false;
	
	/// <summary>
	/// Raw values per activity id: everything after the id in the loaded record.
	/// </summary>
	private Dictionary<int, List<UInt16>> _activityData;
	
	/// <summary>
	/// Parsed form of one record: begin and end times, the interval, and the first raw value kept
	/// in extData.
	/// </summary>
	public class theAData
	{
		public System.DateTime begin;
		public System.DateTime end;
		public System.TimeSpan span;
		public List<UInt16> extData;
	};
	private Dictionary<int, theAData> _activityDataFormat;

	public ActivityData()
	{

	}

	static private ActivityData ins = null;
	static public ActivityData Singleton()
	{
		if(ins == null){
			ins = new ActivityData();
			ins.Init();
		}
		
		return ins;
	}
	
	/// <summary>
	/// The layout after the id is read by position. Value 0 goes to extData. Values 1 to 4 give the
	/// interval in days, hours, minutes and seconds. Values 5 to 8 give the begin month, day, hour
	/// and minute, and values 9 to 12 give the end month, day, hour and minute. Both dates use the
	/// current year with seconds set to 0. Loading the same id twice throws from Dictionary.Add.
	/// </summary>
	public void LoadData(configNet.ConfigData netData)
	{
		if(netData.type != 254)
		{
			Debug.Log("Error ActivityData LoadData.");
			return;
		}
		
		if(netData.data.Count<12){
			Debug.Log("Error ActivityData LoadData. count<12");

			return;
		}
		

		List<UInt16> piece = new List<UInt16>();
		for(int i=1; i<netData.data.Count; ++i)
		{
			piece.Add(netData.data[i]);
		}
		_activityData.Add((int)netData.data[0], piece);
		
		/////////////////////////////////////////////////////
		
		int ID = netData.data[0];
		
		int idx_in = 1;
		theAData theActivity = new theAData();

		theActivity.extData = new List<UInt16>();		//冗余
		for(int i=0; i<idx_in; i++)
		{
			theActivity.extData.Add(piece[i]);
		}

		int seDay = piece[idx_in++];
		int seHour = piece[idx_in++];
		int seMinute = piece[idx_in++];
		int seSecond = piece[idx_in++];
		int beginMonth = piece[idx_in++];
		int beginDay = piece[idx_in++];
		int beginHour = piece[idx_in++];
		int beginMinute = piece[idx_in++];
		int endMonth = piece[idx_in++];
		int endDay = piece[idx_in++];
		int endHour = piece[idx_in++];
		int endMinute = piece[idx_in++];
		System.TimeSpan span = new System.TimeSpan(seDay, seHour, seMinute, seSecond);
		System.DateTime begin = new System.DateTime(System.DateTime.Now.Year, beginMonth, beginDay,
                                            					beginHour, beginMinute, 0);
		System.DateTime end = new System.DateTime(System.DateTime.Now.Year, endMonth, endDay,
                                        					endHour, endMinute, 0);

		theActivity.span = span;		//活动间隔
		theActivity.begin = begin;	    //开始
		theActivity.end = end;		    //结束
		
		_activityDataFormat.Add(ID, theActivity);
	}
	
	/// <summary>
	/// An activity counts as open whenever its id has been loaded; its begin and end times are not
	/// checked.
	/// </summary>
	public bool isOpen(EActivityID ID)
	{
		return _activityData.ContainsKey((int)ID);
	}
	
	/// <summary>
	/// Produces "ID:" followed by the id and each raw value, every one followed by a colon. For id
	/// 103 with values 1 and 2 the result is "ID:103:1:2:". The text is also written to the error
	/// log.
	/// </summary>
	public string ToString()
	{
		StringBuilder str = new StringBuilder(1024);
		
		foreach(int key in _activityData.Keys)
		{
			str.Append("ID:");
			str.Append(key);
			str.Append(":");
			
			foreach(UInt16 theE in _activityData[key])
			{
				str.Append(theE);
				str.Append(":");
			}
		}
        Debug.LogError(str.ToString());
        return str.ToString();
	}
	
	////////////////////////////////////////////////////////
	
	public List<UInt16> getData(EActivityID ID)
	{
		if(_activityData.ContainsKey((int)ID))
			return _activityData[(int)ID];
	
		return null;
	}
	
	////////////////////////////////////////////////////////
	
	public theAData getDataNew(EActivityID ID)
	{
		if(_activityDataFormat.ContainsKey((int)ID))
			return _activityDataFormat[(int)ID];
		
		return null;
	}
	
	////////////////////////////////////////////////////////
	
	private void Init()
	{
		bInit = false;
		
		_activityData = new Dictionary<int, List<UInt16>>();
		_activityDataFormat = new Dictionary<int, theAData>();
	}
	
	
}
