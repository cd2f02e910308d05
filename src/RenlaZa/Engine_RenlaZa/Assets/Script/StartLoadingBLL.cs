/*
 * Drives the startup loading bar, which advances 2 percent per frame. At fixed percentages it runs
 * the startup steps in order: InitAwake at 10, InitStart at 20, stage resources at 30, cleanup at
 * 92 and StartGame at 96. At 100 it unloads the splash texture and unused assets, collects garbage
 * and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 启动加载界面
/// </summary>
public class StartLoadingBLL : MonoBehaviour
{
    /// <summary>
    /// 每次前进的百分比进度
    /// </summary>
    private int iLoadingStep = 2;
    private int iIndex;
    public UISprite spriteLoading;
    private float x = -258f;
    public Transform transRole;
    public UITexture texture;
    private float fRoleOffsetX = 0;

    private int numSprite = 0;
    //是否销毁连表
    private bool isDestroyList = false;
    private Transform transStageNode;
    public UILabel label_num;
    private bool isShowLogin = false;

    private List<GameObject> listDestroyObject = new List<GameObject>();

    void Start()
    {
    }

    void Update()
    {
        // Progress is frame-based. With a step of 2 from 0, only even values are reached, so each
        // even case fires exactly once, and 100 arrives after 50 frames.
        iIndex += iLoadingStep;
        spriteLoading.fillAmount = iIndex / 100.0f;
        // The role sprite tracks the fill across 455 units from x −258; at 50% it sits at −258 +
        // 227.5 = −30.5.
        fRoleOffsetX = spriteLoading.fillAmount * 455;
        transRole.localPosition = new Vector3(x + fRoleOffsetX, 0);

        numSprite = iIndex;
        // Capped so the label never reads above 99%.
        if (numSprite > 99)
        {
            numSprite = 99;
        }

        label_num.text = numSprite.ToString() + "%";

        GameObject obj = null;
        switch (iIndex)
        {
            #region 第1阶段:进度 10:开始 99:结束   99% 来控制分析 代码生成的时间
            case 10:
                GodBLL.ins.InitAwake();
                break;
            case 20:
                GodBLL.ins.InitStart();
                break;

            case 30:
                GodBLL.ins.LoadRes_SelectStage(0);
                break;
            case 40:
                break;
            case 50:
                break;

            case 52:
                break;
            case 54:
                break;

            case 58:
                break;
            case 62:
                break;

            case 68:
                break;

            case 92:
                DestroyAll();
                break;
            #endregion
            #region 第2阶段:进度 96:开始游戏
            case 96:
                GodBLL.ins.StartGame();
                break;

            #endregion
            case 100:    //预设件回调脚本
                // Unloaded only when the login screen is not showing. Nulling the field stops a
                // second unload.
                if (texture != null && !isShowLogin)
                {
                    Resources.UnloadAsset(texture.material);
                    Resources.UnloadAsset(texture.mainTexture);
                    texture = null;
                }

                Time.timeScale = 1.0f;                    //只有 游戏全部加载完了 才会动态加载其他资源

                //将BOSS 的图片从内存队列中 移除 ,因为这个 仅仅是 加载动画的图片
                Resources.UnloadUnusedAssets();//这个函数就是清空掉缓存的没有用的资源，删除内存 泄露, 不占用内存--但没有除掉-硬盘中包含的类文件
                System.GC.Collect();
                // Destroying the object here stops further Update calls, so progress never goes
                // past 100.
                DestroyImmediate(gameObject);
                break;
        }
        if (obj != null && !isDestroyList)
        {
            listDestroyObject.Add(obj);
        }
    }



    /// <summary>
    /// 阶段2:销毁 所有预设件 
    /// </summary>
    private void DestroyAll()
    {
        // Blocks any later additions to the list once cleanup has run.
        isDestroyList = true;
        for (int i = 0; i < listDestroyObject.Count; i++)
        {
            if (listDestroyObject[i] != null)
            {
                Destroy(listDestroyObject[i]);
            }
        }
        listDestroyObject.Clear();

        //删除资源加载------------------------------------
        if (transStageNode != null)
        {
            ObjectManager.Destroy("SelectStage", transStageNode, true);
        }
    }
}
