/*
 * Limits point-cloud matching to the templates whose eMyType appears in lstGestureInRunning_.
 * Candidates yields those in newTemplates order, so a null or empty running list offers nothing to
 * match. PointCloudGesture exposes the matched template as a GestureTemplate2015, and each
 * template supplies a big or small panel name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 2015手势识别器 (FingerGestures 点云识别器的游戏版): 只匹配当前场上正在运行的手势
/// newTemplates 按 Enum_GestureType2015 的序号排列
/// </summary>
public class PointCloudRegognizer : PointCloudGestureRecognizer<PointCloudGesture>
{
	public List<GestureTemplate2015> newTemplates = new List<GestureTemplate2015>();
	[HideInInspector]
	public IList<Enum_GestureType2015> lstGestureInRunning_;

	protected override IEnumerable<PointCloudGestureTemplate> Candidates()
	{
		for (int i = 0; i < newTemplates.Count; i++)
		{
			if (lstGestureInRunning_ != null && lstGestureInRunning_.Contains(newTemplates[i].eMyType))
			{
				yield return newTemplates[i];
			}
		}
	}
}

public class PointCloudGesture : Gesture
{
	/// <summary>识别出的手势模板</summary>
	public GestureTemplate2015 eGestureType2015 { get { return RecognizedTemplate as GestureTemplate2015; } }
}

/// <summary>
/// 手势模板: 类型和场上显示的面板预制名(大/小)
/// </summary>
public class GestureTemplate2015 : PointCloudGestureTemplate
{
	public Enum_GestureType2015 eMyType;
	public string strPanelBig;
	public string strPanelSmall;

	public string GetGesturePanel(bool bBig)
	{
		return bBig ? strPanelBig : strPanelSmall;
	}
}
