/*
 * One countdown for TimeData_Low_CS, holding its key, remaining time and callback.
 */
using UnityEngine;

public class TimeData_Low_Node
{
	public int index;
	public TimeRun_Finish OnTimeRun_Finish;
	
	public double time_Current;
	
	private TimeData_Low_CS low;
	
	public delegate void TimeRun_Finish(double time_curr);
	
	//time_Start  时间点  t  回调
	public TimeData_Low_Node(TimeData_Low_CS low ,double time_Start, int index, TimeRun_Finish t)
	{
		this.low = low;
		this.index = index;
		this.time_Current = time_Start;
		this.OnTimeRun_Finish = t;
	}
	
	//计剩余时间数
	public void ComputeTime()
	{
		// Example: starting at 25 with timeLow 10, the callback gets 15, 5, then -5, after which
		// the node removes itself.
		time_Current -= TimeData_Low_CS.timeLow;
		
		dradevan.Tools.Debug.Log(index + "号计时器 >>>>剩余时间 " + time_Current);
		
		if(OnTimeRun_Finish != null)
		{
			//传回剩余时间
			OnTimeRun_Finish(time_Current);
			if(time_Current <= 0)
			{//倒计时时间到了，删除掉自己
				Clear();
			}
		}
	}
	
	//删除自己
	public void Clear()
	{
		OnTimeRun_Finish = null;
		if(low != null)
		{
			low.DeletOne(index);
		}
	}
}
