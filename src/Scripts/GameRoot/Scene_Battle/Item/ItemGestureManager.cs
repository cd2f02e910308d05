/*
 * Runs a gesture obstacle made of turns. lstRank names a panel group for each turn, and each turn
 * gives that group's panels distinct random gestures from lstGesturePool and registers them with
 * GameMainBLL. InitItemGesture starts the first turn. OnGestureOK takes each finished panel off
 * the active list; when a turn's panels are all done, it fires the turn reward and then either
 * builds the next turn or runs the ending chosen by eATOK. iTurnOnCollider counts the turns
 * started and drives both the next turn index and IsFinalRank.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using dradevan.Tools;

namespace dradevan.Item
{
    public class ItemGestureManager : MonoBehaviour
    {
        public delegate void VoidCallback();

        /// <summary>
        /// One entry per turn, in play order; each value selects which of the three panel lists
        /// that turn uses.
        /// </summary>
        public List<Enum_GestureRank> lstRank;
        /// <summary>
        /// Gestures to draw from. The pool must hold at least as many entries as the largest panel
        /// list, since each panel in a turn takes a different one.
        /// </summary>
        public List<Enum_GestureType2015> lstGesturePool;
        public List<GesturePanel> lstGestureRank1;
        public List<GesturePanel> lstGestureRank2;
        public List<GesturePanel> lstGestureRank3;

        public Animator myAnimator;
        public Enum_Gesture_TurnOK eTOK;
        public Enum_Gesture_AllTurnOK eATOK;
        public ItemTrigger triggerHurt;
        public GameObject colliderRoad;
        public GameObject[] lstObjectDealing;

        public GameObject objGuaDian;
        public Enum_SoundEffect eSound = Enum_SoundEffect.None;
        #region

        /// <summary>
        /// Number of turns started so far; once a turn's panels are set up, it already points at
        /// the next turn index.
        /// </summary>
        private int iTurnOnCollider;
        private List<GesturePanel> lstMyActiveGesture = new List<GesturePanel>();
        /// <summary>
        /// Static, so one pending callback is shared by every instance; the next gesture completed
        /// on any of them runs it once and clears it.
        /// </summary>
        public static VoidCallback OnceGOK_Callback = null;
        /// <summary>
        /// Set by InvalidGesture so that later completions are ignored; only OnSpawned clears it,
        /// not InitItemGesture.
        /// </summary>
        private bool bInvalidMe;

        #endregion
        public void OnSpawned()
        {
            // Spawning resets the panels and the invalid flag but starts no turn; InitItemGesture
            // must be called to attach the first gestures.
            bInvalidMe = false;
            if (eATOK == Enum_Gesture_AllTurnOK.E_ATOK_ActiveSomething)
            {
                if (lstObjectDealing != null)
                {
                    for (int i = 0; i < lstObjectDealing.Length; i++)
                    {
                        lstObjectDealing[i].SetActive(false);
                    }
                }
            }

            for (int i = 0; i < lstGestureRank1.Count; i++)
            {
                lstGestureRank1[i].RemoveGesture();
            }
            for (int i = 0; i < lstGestureRank2.Count; i++)
            {
                lstGestureRank2[i].RemoveGesture();
            }
            for (int i = 0; i < lstGestureRank3.Count; i++)
            {
                lstGestureRank3[i].RemoveGesture();
            }
            StartCoroutine(InitAnimator());
        }


        public void InitItemGesture()
        {
            for (int i = 0; i < lstGestureRank1.Count; i++)
            {
                lstGestureRank1[i].RemoveGesture();
            }
            for (int i = 0; i < lstGestureRank2.Count; i++)
            {
                lstGestureRank2[i].RemoveGesture();
            }
            for (int i = 0; i < lstGestureRank3.Count; i++)
            {
                lstGestureRank3[i].RemoveGesture();
            }
            lstMyActiveGesture.Clear();

            // Worked example: with three ranks, the counter is 0 while turn 0 is built and 1
            // afterwards, so OnGestureOK later continues with turn 1.
            iTurnOnCollider = 0;

            InitItemGesture_ThisTurn(iTurnOnCollider);
            iTurnOnCollider++;

            // The hurt trigger is turned back on because the normal and Gunqiu endings switch it
            // off.
            if (triggerHurt != null && !triggerHurt.gameObject.activeSelf)
            {
                triggerHurt.gameObject.SetActive(true);
            }

        }

        public void InvalidGesture()
        {
            for (int i = 0; i < lstGestureRank1.Count; i++)
            {
                lstGestureRank1[i].RemoveGesture();
            }
            for (int i = 0; i < lstGestureRank2.Count; i++)
            {
                lstGestureRank2[i].RemoveGesture();
            }
            for (int i = 0; i < lstGestureRank3.Count; i++)
            {
                lstGestureRank3[i].RemoveGesture();
            }
            iTurnOnCollider = 0;
            bInvalidMe = true;
            lstMyActiveGesture.Clear();
        }

        public void InitItemGesture_ThisTurn(int iTurn)
        {
            List<GesturePanel> lstUse = null;
            switch (lstRank[iTurn])
            {
                case Enum_GestureRank.E_GestureRank1:
                    lstUse = lstGestureRank1;
                    break;
                case Enum_GestureRank.E_GestureRank2:
                    lstUse = lstGestureRank2;
                    break;
                case Enum_GestureRank.E_GestureRank3:
                    lstUse = lstGestureRank3;
                    break;
                default:
                    ConstTools.LogError("严重错误");
                    break;
            }

            if (lstUse.Count == 0)
            {
                ConstTools.LogError("严重错误，未定义的手势Rank，具体是" + lstRank[iTurn].ToString());
            }
            int iUseCount = lstUse.Count;
            int[] arrRnd = new int[iUseCount];

            bool[] arrUesd = new bool[lstGesturePool.Count];

            // Draws one distinct pool index per panel. A random index is taken, and if it is
            // already used, the search walks forward to the next free one, wrapping at the end.
            // Worked example: in a pool of 4 with indices 1 and 3 used, a draw of 3 steps to 0.
            for (int i = 0; i < arrRnd.Length; i++)
            {
                int iRnd = Random.Range(0, lstGesturePool.Count);
                if (!arrUesd[iRnd])
                {
                    arrUesd[iRnd] = true;
                    arrRnd[i] = iRnd;
                }
                else
                {
                    while (arrUesd[iRnd])
                    {
                        iRnd++;
                        iRnd = (iRnd + lstGesturePool.Count) % lstGesturePool.Count;
                    }
                    arrUesd[iRnd] = true;
                    arrRnd[i] = iRnd;
                }
            }

            // Worked example: with three ranks, turn 0 passes 3, turn 1 passes 2 and the last turn
            // passes 1 to AttachGesture.
            int disFromFinal = lstRank.Count - iTurn;
            for (int i = 0; i < lstUse.Count; i++)
            {
                lstUse[i].eGestureType = lstGesturePool[arrRnd[i]];
                lstUse[i].theParent = this;
                lstUse[i].AttachGesture(disFromFinal);
                GameMainBLL.ins.AddGestureToPool(lstUse[i]);
                lstMyActiveGesture.Add(lstUse[i]);
            }
        }

        private IEnumerator InitAnimator()
        {
            // Yielding a plain value makes the coroutine wait one frame before Stay is played.
            yield return 1;
            if (myAnimator != null)
            {
                myAnimator.Play("Stay");
            }
        }

        //--- 在对象调用Despawn后回调此方法 ---
        //------------------------------------------------------
        private void OnDespawned()
        {
            // Only panels still in lstMyActiveGesture are detached here; OnGestureOK has already
            // removed finished ones from that list.
            for (int i = 0; i < lstMyActiveGesture.Count;i++)
            {
                GameMainBLL.ins.DetachGestureFromPool(lstMyActiveGesture[i]);
            }
            lstMyActiveGesture.Clear();

            if (myAnimator != null)
            {
                // Any exception from Play is caught and dropped, so the rest of the despawn still
                // runs.
                try
                {
                    myAnimator.Play("Stay");
                }
                catch (System.Exception)
                {
                }
            }

            if (colliderRoad != null)
            {
                colliderRoad.SetActive(false);
            }
        }

        public void OnGestureOK(GesturePanel panel)
        {
            if (bInvalidMe)
            {
                return;
            }
            // The shared one-shot callback fires on every accepted completion, before the turn
            // check.
            OnceGestureOK_Callback();
            lstMyActiveGesture.Remove(panel);
            // Worked example: with two ranks, the counter is 1 after InitItemGesture. When turn
            // 0's last panel finishes, OnTurnOK gets 1 and turn 1 starts. When turn 1 finishes,
            // the counter of 2 reaches the rank count and the ending runs.
            if (lstMyActiveGesture.Count == 0)
            {

                //--- 1、当前回合结束(产生对应回合结束功能) ---
                OnTurnOK(iTurnOnCollider);

                //--- 2、如果是最后一个回合，则返回一个值，通告外部All Turn Is OK ---
                if (iTurnOnCollider >= lstRank.Count)
                {
                    OnAllTurnOK();
                }
                //--- 3、否则继续激活下一个回合的手势 ---
                else
                {
                    InitItemGesture_ThisTurn(iTurnOnCollider);
                    iTurnOnCollider++;
                }
            }
        }

        private void OnTurnOK(int iTurn)
        {
            switch (eTOK)
            {
                case Enum_Gesture_TurnOK.E_TOK_nothing:
                    break;
                case Enum_Gesture_TurnOK.E_TOK_DropMoreMoney:
                    // iTurn is the already-advanced counter, so finishing the first turn drops 2
                    // money items, one at the hang point and one 2 units above it, and each later
                    // turn drops one more.
                    for (int i = 0; i <= iTurn; i++)
                    {
                        ItemNode itemItemNode = ItemManager.CreateSingleItem("Item_Money_EnemyBurst");
                        itemItemNode.transform.rotation = transform.rotation;
                        itemItemNode.transform.GetComponent<Money_EnemyBurst>().enabled = true;
                        itemItemNode.transform.position = objGuaDian.transform.position + Vector3.up * i * 2f;
                    }
                    break;
                default:
                    break;
            }
        }

        private void OnAllTurnOK()
        {
            // Each listed ending plays Active when an animator is set; they differ in what they
            // switch on or off afterward.
            switch (eATOK)
            {
                case Enum_Gesture_AllTurnOK.E_ATOK_normal:
                    if (myAnimator != null)
                    {
                        myAnimator.Play("Active");
                    }

                    if (triggerHurt != null)
                    {
                        triggerHurt.gameObject.SetActive(false);
                    }
                    break;
                case Enum_Gesture_AllTurnOK.E_ATOK_Lianjie:
                    if (myAnimator != null)
                    {
                        myAnimator.Play("Active");
                    }

                    if (colliderRoad != null)
                    {
                        colliderRoad.SetActive(true);
                    }
                    break;
                case Enum_Gesture_AllTurnOK.E_ATOK_Qiqiu:
                    if (myAnimator != null)
                    {
                        myAnimator.Play("Active");
                    }

                    PlayerManager.ins.buffManager.Buff_DaoJuEffect(Enum_ItemSingleEffect.ReduceSpeed);
                    break;
                case Enum_Gesture_AllTurnOK.E_ATOK_ActiveSomething:
                    if (myAnimator != null)
                    {
                        myAnimator.Play("Active");
                    }

                    if (lstObjectDealing != null)
                    {
                        for (int i = 0; i < lstObjectDealing.Length; i++)
                        {
                            lstObjectDealing[i].SetActive(true);
                        }
                    }
                    break;
                case Enum_Gesture_AllTurnOK.E_ATOK_Gunqiu:
                    if (myAnimator != null)
                    {
                        myAnimator.Play("Active");
                    }
                    if (triggerHurt != null)
                    {
                        triggerHurt.gameObject.SetActive(false);
                    }
                    transform.GetComponent<ItemMove>().enabled = false;
                    transform.GetComponent<EasyMove>().enabled = true;
                    break;
            }
            // The sound plays for any ending value, including ones the switch doesn't handle.
            if (eSound != Enum_SoundEffect.None)
            {
                SoundManager.PlayerSoundEffect(eSound);
            }
        }

        private void OnceGestureOK_Callback()
        {
            if (OnceGOK_Callback != null)
            {
                OnceGOK_Callback();
                OnceGOK_Callback = null;
            }
        }

        public bool IsFinalRank()
        {
            // True from the moment the last turn is started, not only once it is finished.
            if (iTurnOnCollider >= lstRank.Count)
            {
                return true;
            }
            return false;
        }

        public string GetData_lstRank()
        {
            string strRet = string.Empty;
            if (lstRank != null && lstRank.Count > 0)
            {
                StringBuilder Builder = new StringBuilder();
                for (int i = 0; i < lstRank.Count; i++)
                {
                    // Worked example: ranks with values 1, 3 and 2 give 1|3|2; a null or empty
                    // list gives an empty string.
                    Builder.Append((int)lstRank[i]);
                    if (i + 1 < lstRank.Count)
                    {
                        Builder.Append('|');
                    }
                }
                strRet = Builder.ToString();
            }
            return strRet;
        }

        public void SetData_LstRank(string data)
        {
            if (lstRank == null)
            {
                lstRank = new List<Enum_GestureRank>();
            }
            // The list is cleared before the empty check, so null or empty data leaves no ranks.
            lstRank.Clear();

            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            string[] arrStr = data.Split(new char[] { '|' });
            for (int i = 0; i < arrStr.Length; i++)
            {
                // Each piece must be an integer, since int.Parse throws otherwise; this reads back
                // what GetData_lstRank writes.
                lstRank.Add((Enum_GestureRank)int.Parse(arrStr[i]));
            }
        }

        public void SetData_Stream(byte[] array)
        {
            // Unlike SetData_LstRank, null input returns before clearing, so the current ranks are
            // kept.
            if (array == null)
            {
                return;
            }

            if (lstRank == null)
            {
                lstRank = new List<Enum_GestureRank>();
            }
            lstRank.Clear();

            for (int i = 0; i < array.Length; i++)
            {
                // One byte per turn, so only rank values from 0 to 255 can be stored this way.
                lstRank.Add((Enum_GestureRank)array[i]);
            }
        }

    }
}
