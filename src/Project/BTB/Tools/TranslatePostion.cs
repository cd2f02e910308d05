using UnityEngine;

/// <summary>
/// 控制层位移
/// </summary>
/// <description>对控制层进行位移动画处理</description>
[AddComponentMenu("BTB/TranslatePostion")]
public class TranslatePostion : MonoBehaviour 
{
    /// <summary>
    /// 窗口对象
    /// </summary>
	public GameObject obj;
    /// <summary>
    /// 初始位置
    /// </summary>
    private Vector3 v3Init;
    /// <summary>
    /// 结束位置
    /// </summary>
    private Vector3 v3Final;
    /// <summary>
    /// 自定义位置x1
    /// </summary>
    public float x1;
    /// <summary>
    /// 自定义位置y1
    /// </summary>
    public float y1;
    /// <summary>
    /// 自定义位置z1
    /// </summary>
    public float z1;
    /// <summary>
    /// 自定义位置x2
    /// </summary>
    public float x2;
    /// <summary>
    /// 自定义位置y2
    /// </summary>
    public float y2;
    /// <summary>
    /// 自定义位置z2
    /// </summary>
    public float z2;
    /// <summary>
    /// 动画类型（ 1.-从上往下滑动2.从下往上滑动3.-自定义范围位置）
    /// </summary>
	public int posType = 1;

    /// <summary>
    /// 构造函数
    /// </summary>
    public TranslatePostion()
    {

    }

    /// <summary>
    /// 启动脚本
    /// </summary>
	void Start () 
    {

	}

    /// <summary>
    /// 初始化
    /// </summary>
	private void Init()
	{
		// A posType outside 1 to 3 leaves both vectors at their previous values, Vector3.zero on
		// the first run.
		switch (posType)
        {
            case 1:
                // The panel starts one screen height above, e.g. y 1080 for a 1080-pixel screen,
                // and slides to y 120.
                v3Init = new Vector3(0,Screen.height,0);
                v3Final = new Vector3(0, 120, 0);
			    break;
            case 2:
			    v3Init = new Vector3(0, -Screen.height, 0);
			    v3Final = Vector3.zero;
			    break;
		    case 3:
			    v3Init = new Vector3(x1, y1, z1);
			    v3Final = new Vector3(x2, y2, z2);
			    break;
		}
	}

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init2()
    {
        // This is the reverse of Init: the panel leaves from the spot where it came to rest.
        switch (posType)
        {
            case 1:
                v3Final = new Vector3(0, Screen.height, 0);
                v3Init = new Vector3(0, 120, 0);
                break;
            case 2:
                v3Final = new Vector3(0, -Screen.height, 0);
                v3Init = Vector3.zero;
                break;
            case 3:
                v3Final = new Vector3(x1, y1, z1);
                v3Init = new Vector3(x2, y2, z2);
                break;
        }
    }

	/// <summary>
	/// 加载时
	/// </summary>
	void OnEnable () 
    {
		Init();
		// Snap to the start first, so each enable replays the slide instead of starting mid-way.
		transform.localPosition = v3Init;
		iTween_Move.Method_Move(v3Final,gameObject);
	}

    /// <summary>
    /// 关闭处理
    /// </summary>
    public void ClickClose()
    {
		Init2();
		transform.localPosition = v3Init;
        // The last argument is a method name called when the move ends, so renaming disable breaks
        // closing.
        iTween_Move.Method_EndCall(v3Final,gameObject, gameObject,"disable");
	}

    /// <summary>
    /// 禁用
    /// </summary>
	void disable()
	{
		if(obj!=null)
		{
			obj.SetActive(false);
		}
	}
}
