using UnityEngine;

namespace GameRanking
{
    /// <summary>
    /// 选关资源包 (Prefabs/Other/Res_SelectStage_N) 上的脚本: 在面板里引用要预先载入的预制体,
    /// GodBLL.LoadRes_SelectStage 从这里取游戏场景根 GameMainRoot
    /// </summary>
    public class PreloadRes : MonoBehaviour
    {
        public GameObject objGameMainRoot;
    }
}
