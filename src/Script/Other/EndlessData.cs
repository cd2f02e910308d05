/*
 * Tracks the statistics of one endless run: distance, max combat, score, QTE score and count,
 * enemy kills by type and boss kill sections. Reset clears all of them and looks up an AdjustData
 * in the scene. The score getters and coin conversions need that AdjustData and return -1 until it
 * is found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dradevan.Item;
public class EndlessData {
       public float fSumRunningDis;
       public int iMaxCombat;
       public AdjustData dataBase;
       public int iScore;
       private int iScore_QTE;
       public int iTimes_QTE;
       public SortedList<Enum_EnemyType, int> lstNumKillEnemy = new SortedList<Enum_EnemyType, int>();
       public List<Enum_BossTimeSection> lstSectionKillBoss = new List<Enum_BossTimeSection>();

       public int attrScoreQTE
       {
              get
              {
                     return iScore_QTE;
              }
              set
              {
                     // The setter stores the value and then sets GameMainBLL.attrDrawScore; Reset
                     // writes the field directly, so clearing the score does not set that flag.
                     iScore_QTE = value;
                     GameMainBLL.attrDrawScore = true;
              }
       }

       public void Reset() {
              lstNumKillEnemy.Clear();
              lstSectionKillBoss.Clear();

              fSumRunningDis = 0;
              iMaxCombat = 0;
              iScore = 0;
              iScore_QTE = 0;
              iTimes_QTE = 0;
     
              GetDataBase();
       }

       private void GetDataBase() {
              // The lookup runs only while dataBase is null, so an AdjustData that was found is
              // kept across later resets.
              if (dataBase == null) {
                     dataBase = GameObject.FindObjectOfType<AdjustData>();
              }
       }
       public int GetNengLiangDouSocre() {
              // A result of -1 means no AdjustData was found; GetCombatTime has no such check.
              if (dataBase == null) {
                     return -1;
              }
              return iScore;
       }
       public int GetScoreQTE(){
              if(dataBase == null) {
                     return -1;
              }
              return iScore_QTE;
       }

       public int GetCombatTime(){
              return iMaxCombat;
       }

       public int GetCoinNum(int totalScore) {
              if (dataBase == null) {
                     return -1;
              }
              // The ratio product is rounded to the nearest int, e.g. totalScore 250 with
              // fCoinRatio 0.1 gives 25.
              return Mathf.RoundToInt( (float)totalScore * dataBase.fCoinRatio );
       }
       public int GetLuCheng_CoinNum(int iLuCheng) {
              if (dataBase == null)
              {
                     return -1;
              }
              // For example, iLuCheng 1234 with fLuCheng_CoinRatio 0.01 gives 12.34, which rounds
              // to 12.
              return Mathf.RoundToInt((float)iLuCheng * dataBase.fLuCheng_CoinRatio);
       }


}
