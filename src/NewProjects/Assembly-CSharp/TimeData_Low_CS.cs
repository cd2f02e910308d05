/*
 * Coarse countdown manager: every timeLow seconds, Runn makes each TimeData_Low_Node subtract
 * timeLow and report what remains. Nodes unregister themselves through DeletOne.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;

public class TimeData_Low_CS : MonoBehaviour
{
	private TimeData_Low_CS low;
	
	private int index;
	
	public static int timeLow = 10;
	
	private List<TimeData_Low_Node> List_TimeData_Low_Node = new List<TimeData_Low_Node>();
	
	void aWake()
	{
		index = 0;
	}
	
	// Use this for initialization
	void Start () {
		low = this;
		Clear ();
		// The interval is read only here, but ComputeTime reads timeLow on every tick, so a later
		// change alters the step, not the period.
		InvokeRepeating ("Runn", 0f, timeLow);
	}

	private void Runn()
	{
		if(List_TimeData_Low_Node.Count > 0)
		{
			// Backwards because a finishing node removes itself from this list during ComputeTime.
			for(int i = List_TimeData_Low_Node.Count - 1; i >= 0; i--)
			{
				List_TimeData_Low_Node[i].ComputeTime();
			}
		}
	} 

	//开始计时
	public void SetTimeData_StartTime(double timeStart, TimeData_Low_Node.TimeRun_Finish t, ref TimeData_Low_Node node)
	{
		dradevan.Tools.Debug.Log("------------设定倒计时的对象--------timeStart: " + timeStart + "  index: " + index );
		node = new TimeData_Low_Node(low , timeStart , index, t);
		List_TimeData_Low_Node.Add(node);
		index ++;
	}
	
	//删除某一个计时器
	public void DeletOne(int index)
	{
		if(List_TimeData_Low_Node.Count > 0)
		{
			for(int i = 0; i < List_TimeData_Low_Node.Count; i++)
			{
				if(List_TimeData_Low_Node[i].index == index)
				{
					List_TimeData_Low_Node.Remove(List_TimeData_Low_Node[i]);
					break;
				}
			}
		}
	}
	
	//删除所有的计时器
	public void OnDestroy()
	{
		Clear();
	}
	
	private void Clear()
	{
		//删除所有的计时器
		index = 0;
		if(List_TimeData_Low_Node.Count > 0)
		{
			// Each node's Clear calls DeletOne on this list, hence the reverse walk.
			for(int i = List_TimeData_Low_Node.Count - 1;i >= 0; i--)
			{
				if(List_TimeData_Low_Node[i] != null)
				{
					List_TimeData_Low_Node[i].Clear();
				}
			}
			List_TimeData_Low_Node.Clear();
		}
	}
}
