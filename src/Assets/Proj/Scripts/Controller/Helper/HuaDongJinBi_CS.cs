/*
 * Runs a timed swipe-for-coins screen. Start sets a three-second countdown and sizes the collider
 * to the screen; on first launch it records a PlayerPrefs flag and plays a teaching slide-in
 * (TeachStep1 then TeachStep2) before the countdown starts. DelayTime ticks once a second; at zero
 * it turns off screen touch, and StopTime spawns the fail UI and destroys this object. Drag spawns
 * three coin items at static positions that OnPlayerDead computes. OnPlayerDead must run before
 * Drag, or the coins appear at Vector3.zero.
 */
using UnityEngine;
using System.Collections;
using dradevan.Item;
using dradevan.Tools;
public class HuaDongJinBi_CS : MonoBehaviour 
{
    public GameObject objArea;
    public UISprite spriteArea;
    public BoxCollider boxArea;

    int iTime;

    public UILabel label_daojishi;

    int iDragCount;

    public GameObject objDaoJiShi;
    public GameObject objHand;
    public GameObject objOffset;
    /// <summary>
    /// Shared by every instance and written only by OnPlayerDead. Each pair is the left and right
    /// spawn point of one coin row.
    /// </summary>
    static Vector3 posLeftBaseMoney = new Vector3();    
    static Vector3 posRightBaseMoney = new Vector3();

    static Vector3 posLeftBaseMoney2 = new Vector3();
    static Vector3 posRightBaseMoney2 = new Vector3();

    static Vector3 posLeftBaseMoney3 = new Vector3();
    static Vector3 posRightBaseMoney3 = new Vector3();
    /// <summary>
    /// Sideways distance of every spawn point from the row centre, along the player's right axis.
    /// </summary>
    static float fBorder = 6.0f;
   

	void Start () 
    {
        iTime = 3;
        label_daojishi.text = iTime.ToString();
        // Screen.width and Screen.height are pixel counts, so the collider grows with the device
        // resolution.
        boxArea.size = new Vector3(Screen.width, Screen.height, 0);

        string strPlayerPrefsKey = Enum_PlayerPrefsKey.KeyTeachHuaDongJinBi.ToString();

        // A missing key means the teaching sequence has not run on this device yet. Setting the
        // key first makes it play only once.
        if (!PlayerPrefs.HasKey(strPlayerPrefsKey))
        {
            PlayerPrefs.SetInt(strPlayerPrefsKey, 1);
            
            objDaoJiShi.SetActive(false);
            objHand.SetActive(false);
            objOffset.SetActive(false);
            StartCoroutine(TeachStep1());
        }
        else
        {
            ConstValue.isScreenTouch = true;
            PlayerManager.ins.currentRoadNode.ShowHideWuDiGround(true);
            PlayerManager.ins.currentRoadNode.ShowNextRoadWuDiGround();
            StartCoroutine(DelayTime());
        }
	}

    /// <summary>
    /// Each tick starts a fresh DelayTime instead of looping. From 3 the label shows 2, 1, 0 at
    /// roughly one, two and three seconds, and the chain ends at 0.
    /// </summary>
    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(1.0f);

        iTime--;

        if (iTime <= 0)
        {
            iTime = 0;
        }

        label_daojishi.text = iTime.ToString();

        if (iTime == 0)
        {
            ConstValue.isScreenTouch = false;
            StopTime();
        }
        else
        {
            StartCoroutine(DelayTime());
        }
    }

    void StopTime()
    {
        StopCoroutine("DelayTime");
        
        // The endless mode gets its own fail UI prefab.
        if (ConstValue.isEndless)
        {
            Transform tran = ConstTools.NewPrefab(Enum_PrefabName.GameFailUiRoot_Endless_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        }
        else
        {
            Transform tran = ConstTools.NewPrefab(Enum_PrefabName.GameFailUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        }

        if (gameObject != null)
        {
            DestroyImmediate(gameObject);
        }
    }

    public static void OnPlayerDead()
    {

        // The centre is dropped to y = 0 and then offset along the player's axes. The rows sit at
        // 5 forward and 6 up, 5.5 forward and 2 up, and 6 forward and 4 up, each with points 6 to
        // the left and 6 to the right.
        Vector3 posCenter = PlayerManager.ins.posRoleInMiddle;
        posCenter.y = 0;
        Transform tran = PlayerManager.ins.transform;

        posCenter += 5 * tran.forward + 6 * tran.up;

        posLeftBaseMoney = posCenter - fBorder * tran.right;
        posRightBaseMoney = posCenter + fBorder * tran.right;

        posCenter += 0.5f * tran.forward - 4 * tran.up;
        posLeftBaseMoney2 = posCenter - fBorder * tran.right;
        posRightBaseMoney2 = posCenter + fBorder * tran.right;

        posCenter += 0.5f * tran.forward + 2 * tran.up;
        posLeftBaseMoney3 = posCenter - fBorder * tran.right;
        posRightBaseMoney3 = posCenter + fBorder * tran.right;
    }

    public void Drag()
    {

        iDragCount++;

        // Only drag events 1, 11, 21 and so on spawn coins; the other nine of every ten return
        // here.
        if (iDragCount % 10 != 1)
        {
            return;
        }

        Transform playerTran = PlayerManager.ins.transform;

        ItemNode item1 = ItemManager.CreateSingleItem(Enum_Item.Item_Money_EnemyBurst.ToString());
        item1.transform.rotation = transform.rotation;
        item1.transform.GetComponent<Money_EnemyBurst>().enabled = true;

        ItemNode item2 = ItemManager.CreateSingleItem(Enum_Item.Item_Money_EnemyBurst.ToString());
        item2.transform.rotation = transform.rotation;
        item2.transform.GetComponent<Money_EnemyBurst>().enabled = true;

        ItemNode item3 = ItemManager.CreateSingleItem(Enum_Item.Item_Money_EnemyBurst.ToString());
        item3.transform.rotation = transform.rotation;
        item3.transform.GetComponent<Money_EnemyBurst>().enabled = true;

        // The int overload of Random.Range excludes its maximum, so the forces fall in 110–180,
        // 90–150 and 70–120.
        int iRandomForceZ = Random.Range(110, 181);
        int iRandomForceZ2 = Random.Range(90, 151);
        int iRandomForceZ3 = Random.Range(70, 121);

        // In the fallInWater camera state the coins always come from the left. Otherwise a coin
        // flip picks the side.
        if (PlayerManager.ins.GetCameraNormalType() == Enum_NormalCameraState.fallInWater || Random.Range(0, 2) == 0)
        {
            // Coins placed on the left are pushed along +right, across toward the other side.
            item1.transform.position = posLeftBaseMoney;
            item1.transform.rigidbody.AddForce(playerTran.right * iRandomForceZ);

            item2.transform.position = posLeftBaseMoney2;
            item2.transform.rigidbody.AddForce(playerTran.right * iRandomForceZ2);

            item3.transform.position = posLeftBaseMoney3;
            item3.transform.rigidbody.AddForce(playerTran.right * iRandomForceZ3);
        }
        else
        {
            // Mirror of the left branch: coins start at the right points and are pushed along
            // -right.
            item1.transform.position = posRightBaseMoney;
            item1.transform.rigidbody.AddForce(-playerTran.right * iRandomForceZ);

            item2.transform.position = posRightBaseMoney2;
            item2.transform.rigidbody.AddForce(-playerTran.right * iRandomForceZ2);

            item3.transform.position = posRightBaseMoney3;
            item3.transform.rigidbody.AddForce(-playerTran.right * iRandomForceZ3);
        }
    }

    IEnumerator TeachStep1()
    {
        yield return new WaitForSeconds(1.5f);

        objOffset.SetActive(true);

        // 移动一下

        Vector3 posOld = objOffset.transform.localPosition;
        // The panel starts 355 units above its resting spot. It tweens back down in 0.5 s, and the
        // tween then calls TeachStep2 by name on this GameObject.
        Vector3 posStartMove = posOld + new Vector3(0, 355, 0);
        objOffset.transform.localPosition = posStartMove;

        iTween_Move.Method_EndCall3(posOld, 0.5f, objOffset, gameObject,"TeachStep2");
    }

    void TeachStep2()
    {
        objHand.SetActive(true);
        objDaoJiShi.SetActive(true);
        // Does the same work as the returning-player branch of Start, so the countdown starts only
        // after the teaching animation ends.
        ConstValue.isScreenTouch = true;
        PlayerManager.ins.currentRoadNode.ShowHideWuDiGround(true);
        PlayerManager.ins.currentRoadNode.ShowNextRoadWuDiGround();
        StartCoroutine(DelayTime());
    }
}
