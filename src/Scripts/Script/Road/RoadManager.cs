/*
 * Lays out the road as numbered pieces of fRoadLength placed along +z from fStartZ.
 * ParseFromStream builds straight groups in StraightManager: for fixed stages from the stream's
 * table, for endless stages from loaded item-group data. Update works out the player's piece index
 * and spawns pooled road pieces up to iRoadAhead ahead. In endless mode it also appends random
 * segments to stay ahead. It hands the current piece to the player and returns pieces behind to
 * the pool after a delay. It also rolls item drops, spaced by distance.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using dradevan.Item;
using dradevan.Road;
using dradevan.Tools;

/// <summary>
/// 管理道路：按关卡流排好直线路段，主角前方始终铺好 iRoadAhead 节路，身后的路在删除计时到时收回对象池；
/// 无尽（随机拼接）关卡按主角跑过的距离挑选地物数据不断往前接新路段
/// </summary>
public class RoadManager : MonoBehaviour
{
    public static RoadManager ins = null;

    [HideInInspector]
    public bool isInitOver = false;
    public StraightManager scriptStraightManager;

    /// <summary>起始路段的起点（主角出生在 z=-90）</summary>
    public float fStartZ = -90f;
    /// <summary>每节路的长度</summary>
    public float fRoadLength = 15f;
    /// <summary>主角前方保持铺好的路节数</summary>
    public int iRoadAhead = 9;
    /// <summary>路落在主角身后多少秒后收回</summary>
    public float fDeleteDelay = 1f;
    /// <summary>无尽模式每跑多少米地物等级加一</summary>
    public float fLevelDistance = 500f;

    /// <summary>可掉落的道具，刀兵/弓兵/障碍的掉落概率（百分比），两次掉落的最小间隔距离</summary>
    public List<Enum_ItemID> listDropItem = new List<Enum_ItemID>();
    public int[] arrDropRate = new int[] { 30, 30, 10 };
    public float fDropInterval = 100f;
    /// <summary>
    /// Starts far below any distance, so the first drop is never blocked by the interval.
    /// </summary>
    private float fLastDropDis = -100000f;

    private Enum_StageJointModel jointModel = Enum_StageJointModel.Fixed;
    private bool isPauseDelete = false;
    private int iStartRoads;
    private int iRoadTotal;
    /// <summary>
    /// Number of pieces in a fixed stage; -1 marks an endless stage with no end piece.
    /// </summary>
    private int iRoadCount = -1;
    private int iCurrentRoad = -1;
    private int iRandomIndex;
    private bool isRandomParsed = false;
    private Dictionary<int, RoadNode> dicRoad = new Dictionary<int, RoadNode>();
    private List<ItemGroupData> listRandomData = new List<ItemGroupData>();

    void Awake()
    {
        ins = this;
        if (scriptStraightManager == null)
        {
            scriptStraightManager = gameObject.AddComponent<StraightManager>();
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    #region 解析关卡

    /// <summary>
    /// 读关卡流里的路：固定关卡为直线路段表（编号、节数、路预制），随机关卡为可拼接的地物数据名
    /// </summary>
    public void ParseFromStream(BinaryReader r, Enum_StageJointModel model, float version)
    {
        jointModel = model;
        // Start pieces cover fStartZ up to 0: -(-90)/15 = 6 pieces, rounded up when the length
        // does not divide evenly.
        iStartRoads = Mathf.CeilToInt(-fStartZ / fRoadLength);
        iRoadTotal = iStartRoads;
        string firstPrefab = null;
        int count = r.ReadInt16();
        for (int i = 0; i < count; i++)
        {
            if (model == Enum_StageJointModel.Fixed)
            {
                int index = r.ReadInt16();
                int num = r.ReadInt16();
                string prefab = r.ReadString();
                // Fixed straights follow the start pieces, so the first one begins at piece
                // iStartRoads, and each entry continues where the last ended.
                scriptStraightManager.AddStraight(index, iRoadTotal, num, prefab);
                iRoadTotal += num;
                if (firstPrefab == null)
                {
                    firstPrefab = prefab;
                }
            }
            else
            {
                listRandomData.Add(LoadRandomData(r.ReadString()));
            }
        }
        // Only a fixed stage has a known total; endless mode leaves -1 so Update keeps extending.
        iRoadCount = model == Enum_StageJointModel.Fixed ? iRoadTotal : -1;
        isRandomParsed = model == Enum_StageJointModel.Random;

        string startPrefab = scriptStraightManager.strStartRoadPrefab;
        if (string.IsNullOrEmpty(startPrefab))
        {
            startPrefab = firstPrefab ?? GetRoadPrefab(Enum_RoadEnvironment.City);
        }
        // The start straight is added last, with index -1, and covers pieces 0 to iStartRoads-1.
        // Its prefab falls back from the StraightManager's setting to the first fixed prefab, then
        // to the city road.
        scriptStraightManager.AddStraight(-1, 0, iStartRoads, startPrefab);
    }

    ItemGroupData LoadRandomData(string name)
    {
        // Data is shared by name through GodBLL, so each file is read at most once; later requests
        // reuse the cached copy.
        ItemGroupData data = GodBLL.GetItemGroupData(name);
        if (data == null)
        {
            data = new ItemGroupData(name);
            GodBLL.AddItemGroupData(name, data);
            data.LoadFromStream(Path.Combine(Path.Combine(Application.streamingAssetsPath, "StreamDiWu"), name + ".btb"), transform, this);
        }
        return data;
    }

    /// <summary>
    /// 固定关卡解析完毕：铺好起点前方的路和终点路
    /// </summary>
    public void UpdateRoadConnect()
    {
        // Spawns pieces 0 to iRoadAhead (both included), never past the total, then the final
        // piece. With 40 pieces that is 0–9 plus 39.
        for (int i = 0; i <= iRoadAhead && i < iRoadCount; i++)
        {
            SpawnRoad(i);
        }
        if (iRoadCount > 0)
        {
            SpawnRoad(iRoadCount - 1);
        }
        isInitOver = true;
    }

    /// <summary>
    /// 开始加载起点处直线路段绑定的地物
    /// </summary>
    public void InitStartDiWuGroup(Enum_ViewModel model)
    {
        // Piece iStartRoads is the first piece after the start pieces, so this is the first
        // straight from the stage table.
        StraightGroup group = scriptStraightManager.GetStraightByRoad(iStartRoads);
        if (group != null && group.scriptBoundItemGroup != null)
        {
            group.iItemNodeIndex = 0;
            group.scriptBoundItemGroup.StartInit(model);
        }
    }

    #endregion

    #region 铺路与收路

    void Update()
    {
        if (!isInitOver)
        {
            // A fixed stage waits for UpdateRoadConnect; an endless stage starts by itself once
            // every random data set has finished loading.
            if (!isRandomParsed || !listRandomData.TrueForAll(d => d.isLoadOver))
            {
                return;
            }
            isInitOver = true;
        }

        float z = PlayerManager.ins != null ? PlayerManager.ins.transform.position.z : fStartZ;
        // Piece index under the player: z=-80 gives 0, z=2 gives floor(92/15)=6; positions before
        // fStartZ stay at 0.
        int cur = Mathf.Max(0, Mathf.FloorToInt((z - fStartZ) / fRoadLength));
        int last = cur + iRoadAhead;
        if (iRoadCount >= 0)
        {
            // In a fixed stage both ends are capped at the last piece, so nothing is spawned
            // beyond the end.
            last = Mathf.Min(last, iRoadCount - 1);
            cur = Mathf.Min(cur, iRoadCount - 1);
        }
        // Endless mode appends whole segments until the total covers the last piece wanted; with
        // no random data this does nothing.
        while (iRoadCount < 0 && iRoadTotal <= last && listRandomData.Count > 0)
        {
            AddRandomSegment();
        }
        for (int i = cur; i <= last; i++)
        {
            if (!dicRoad.ContainsKey(i))
            {
                SpawnRoad(i);
            }
        }

        // The straight under the player follows the player's z, so it can advance its bound item
        // group.
        StraightGroup group = scriptStraightManager.GetStraightByRoad(cur);
        if (group != null)
        {
            group.OnPlayerAt(z);
        }
        // The player's current piece changes only when the index changes and that piece is
        // spawned.
        if (cur != iCurrentRoad && PlayerManager.ins != null && dicRoad.ContainsKey(cur))
        {
            iCurrentRoad = cur;
            PlayerManager.ins.currentRoadNode = dicRoad[cur];
        }

        DeleteRoadBehind(cur);
    }

    void DeleteRoadBehind(int cur)
    {
        List<int> listDelete = null;
        foreach (KeyValuePair<int, RoadNode> pair in dicRoad)
        {
            // Only pieces strictly behind the player's piece are timed.
            if (pair.Key >= cur || pair.Value == null)
            {
                continue;
            }
            RoadNode node = pair.Value;
            // The first frame behind only starts the clock at 0, so the delay counts from the next
            // frame; while paused, the clock holds.
            if (node.fDeleteCounter < 0f)
            {
                node.fDeleteCounter = 0f;
            }
            else if (!isPauseDelete)
            {
                node.fDeleteCounter += Time.deltaTime;
            }
            if (node.fDeleteCounter >= fDeleteDelay)
            {
                // Keys are gathered first and removed after the loop, because the dictionary
                // cannot change while it is being enumerated.
                if (listDelete == null)
                {
                    listDelete = new List<int>();
                }
                listDelete.Add(pair.Key);
            }
        }
        if (listDelete == null)
        {
            return;
        }
        for (int i = 0; i < listDelete.Count; i++)
        {
            RoadNode node = dicRoad[listDelete[i]];
            dicRoad.Remove(listDelete[i]);
            ObjectManager.Destroy(Enum_PoolName.Road.ToString(), node.transform);
        }
        // 随机路段的路都收完后，收回路段和它的地物
        if (iRoadCount < 0)
        {
            List<StraightGroup> list = scriptStraightManager.GetStraightList();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                StraightGroup group = list[i];
                // In endless mode, a random straight (index 0 or more) goes once it ends at or
                // before the player's piece and its last piece has been returned. Its item nodes
                // are recycled and pooled, then the straight is removed; the start straight is
                // skipped.
                if (group.iIndex >= 0 && group.iRoadStart + group.iRoadNum <= cur && !dicRoad.ContainsKey(group.iRoadStart + group.iRoadNum - 1))
                {
                    foreach (ItemGroupNode node in group.GetComponentsInChildren<ItemGroupNode>())
                    {
                        node.Recycle();
                        ObjectManager.Destroy(ItemManager.strPoolName, node.transform);
                    }
                    scriptStraightManager.RemoveStraight(group);
                }
            }
        }
    }

    RoadNode SpawnRoad(int index)
    {
        StraightGroup group = scriptStraightManager.GetStraightByRoad(index);
        if (group == null)
        {
            return null;
        }
        Transform trans = ObjectManager.LoadPrefab(Enum_PoolName.Road.ToString(), group.strRoadPrefab, group.transform);
        if (trans == null)
        {
            return null;
        }
        // Piece i starts at fStartZ + i*fRoadLength: with the defaults, piece 6 sits at z=0.
        trans.position = new Vector3(0f, 0f, fStartZ + index * fRoadLength);
        trans.rotation = Quaternion.identity;
        RoadNode node = trans.GetComponent<RoadNode>();
        if (node == null)
        {
            node = trans.gameObject.AddComponent<RoadNode>();
        }
        node.iRoadIndex = index;
        node.fDeleteCounter = -1f;
        // In endless mode iRoadCount-1 is -2, so no piece is tagged RoadEnd there.
        trans.gameObject.tag = index == 0 ? "RoadStart" : (index == iRoadCount - 1 ? "RoadEnd" : "Road");
        // The counter is reset to -1 above, so a reused pooled piece starts untimed; assigning by
        // key replaces any previous entry.
        dicRoad[index] = node;
        return node;
    }

    /// <summary>
    /// 无尽模式：按当前等级挑一份地物数据，接在路的最前端
    /// </summary>
    void AddRandomSegment()
    {
        // Level grows every fLevelDistance metres: 1200 m at 500 gives level 3. If no data has a
        // low enough iLevel, any data set may be picked.
        int level = 1 + (int)((PlayerManager.ins != null ? PlayerManager.ins.attrSumStraightDis : 0) / fLevelDistance);
        List<ItemGroupData> list = listRandomData.FindAll(d => d.iLevel <= level);
        if (list.Count == 0)
        {
            list = listRandomData;
        }
        ItemGroupData data = list[Random.Range(0, list.Count)];
        // The segment covers whole pieces and at least one: a map length of 100 gives ceil(6.67) =
        // 7 pieces.
        int num = Mathf.Max(1, Mathf.CeilToInt(data.iMapLength / fRoadLength));
        StraightGroup group = scriptStraightManager.AddStraight(iRandomIndex++, iRoadTotal, num, GetRoadPrefab(data.roadEnvironment));
        Transform trans = ItemManager.GetItem("ItemGroupNode", group.transform);
        ItemGroupNode node = trans != null ? trans.GetComponent<ItemGroupNode>() : null;
        if (node != null)
        {
            // The item node is placed at the start of the new straight, before iRoadTotal is
            // advanced past it.
            trans.position = new Vector3(0f, 0f, fStartZ + iRoadTotal * fRoadLength);
            trans.rotation = Quaternion.identity;
            node.LoadData(data, transform, GameMainBLL.viewModel);
        }
        iRoadTotal += num;
    }

    string GetRoadPrefab(Enum_RoadEnvironment env)
    {
        return env == Enum_RoadEnvironment.Water ? Enum_RoadPrefabName.Road_Water_Straight01.ToString() : Enum_RoadPrefabName.Road_City_Straight01.ToString();
    }

    public RoadNode GetRoadNode(int index)
    {
        RoadNode node;
        return dicRoad.TryGetValue(index, out node) ? node : null;
    }

    /// <summary>主角死亡时暂停身后路的删除计时，复活后继续</summary>
    public void PauseAllDeleteCounter()
    {
        isPauseDelete = true;
    }

    public void ResumeAllDeleteCounter()
    {
        isPauseDelete = false;
    }

    #endregion

    /// <summary>
    /// 打倒敌人或打碎障碍时是否掉道具：两次掉落至少相隔 fDropInterval 米，按来源的概率从掉落表里随机一个
    /// </summary>
    public Enum_ItemID OnRoadDrop(float dis, Enum_DropFrom from)
    {
        if (listDropItem.Count == 0 || dis - fLastDropDis < fDropInterval)
        {
            return Enum_ItemID.None;
        }
        // The drop source indexes arrDropRate, and sources beyond the array get rate 0, which
        // never drops.
        int rate = (int)from < arrDropRate.Length ? arrDropRate[(int)from] : 0;
        // Random.Range with ints excludes 100, so rate 30 drops for rolls 0–29, a 30% chance.
        if (Random.Range(0, 100) >= rate)
        {
            return Enum_ItemID.None;
        }
        // The spacing distance moves only on an actual drop, so failed rolls do not delay the next
        // chance.
        fLastDropDis = dis;
        return listDropItem[Random.Range(0, listDropItem.Count)];
    }
}
