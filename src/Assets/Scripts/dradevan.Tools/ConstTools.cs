/*
 * Static helpers for a Unity game. They draw random integers over closed or half-open ranges and
 * parse XML text, retrying once without its first character. They load prefabs from Resources and
 * either instantiate them under a parent or spawn them from a named PathologicalGames pool. They
 * also pick a weighted one-of-N index, truncate floats, keep integer flags and a saved date in
 * PlayerPrefs, wrap Debug logging, read an IP address from a web page, and call into GodBLL.ins.
 * The only shared state is the path separator constant used by GetPrefabPath; Get_MoreSelectOne
 * draws its roll through RandomInRange.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Net;
using UnityEngine;
using PathologicalGames;

namespace dradevan.Tools
{
    public class ConstTools
    {
        /// <summary>
        /// Separator placed between the folder, type and name parts in GetPrefabPath.
        /// </summary>
        const string strLine = "/";

        public ConstTools() { }

        #region int 随机数
        /// <summary>
        /// 获得两数之间的一个随机数 [min, max] 注意：闭合
        /// min 不能大于 max
        /// </summary>
        /// <param name="min">最小 包括</param>
        /// <param name="max">最大 包括</param>
        /// <returns></returns>
        ///      ConstTools.RandomInRange   一般使用这个方法
        public static int RandomInRange(int min, int max)
        {
            // Unity's integer Range excludes its upper bound, so adding one makes max reachable:
            // (1, 3) yields 1, 2 or 3.
            return UnityEngine.Random.Range(min, max + 1);
        }

        #region remove
        /// <summary>
        /// 获得两数之间的一个随机数 [min, max) 前闭后开区间 比如：返回值 0  是有可能的  包括0   返回值 max是不可能出现的
        /// min 不能大于 max
        /// </summary>
        /// <param name="min">最小 包括</param>
        /// <param name="max">最大 不包括</param>
        /// <returns></returns>
        public static int RandomExceptMax(int min, int max)
        {
            // Passes the bounds straight to Unity's integer Range, so (0, 3) yields 0, 1 or 2.
            return UnityEngine.Random.Range(min, max);
        }

        #endregion
        #endregion
        /// <summary>
        /// On any load failure the text is parsed again after dropping its first character; if that
        /// second load also fails, the exception reaches the caller.
        /// </summary>
        public static XmlDocument GetXmlDocument(string xml)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                using (TextReader sr = new StringReader(xml))
                {
                    doc.Load(sr);
                    sr.Close();
                }
            }
            catch
            {
                using (TextReader sr = new StringReader(xml))
                {
                    // Consumes exactly one character so the retry starts at the second one.
                    sr.Read();
                    doc.Load(sr);
                    sr.Close();
                }
            }
            return doc;
        }

        #region  特效
        /// <summary>
        /// 特效
        /// </summary>
        /// <param name="name"></param>
        /// <param name="transParent"></param>
        /// <returns></returns>
        public static GameObject NewPrefab_Effect(string name, Transform transParent)
        {
            // Effects come from a fixed Resources folder rather than from GetPrefabPath.
            string path = "Prefabs/NSNS_Effect/" + name;
            GameObject prefab = Resources.Load(path) as GameObject;

            GameObject NewPrefab = GameObject.Instantiate(prefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            if (NewPrefab)
            {
                // The clone is created at the world origin, so after parenting it is moved to the
                // parent's origin and renamed to drop Unity's "(Clone)" suffix.
                NewPrefab.transform.parent = transParent;
                NewPrefab.transform.name = name;
                NewPrefab.transform.localPosition = Vector3.zero;
                NewPrefab.transform.localScale = Vector3.one;
            }
            return NewPrefab;
        }
        /// <summary>
        /// Same as the overload above, except v3From becomes the local scale instead of one.
        /// </summary>
        public static GameObject NewPrefab_Effect(string name, Transform transParent, Vector3 v3From)
        {
            string path = "Prefabs/NSNS_Effect/" + name;
            GameObject prefab = Resources.Load(path) as GameObject;

            GameObject NewPrefab = GameObject.Instantiate(prefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            if (NewPrefab)
            {
                NewPrefab.transform.parent = transParent;
                NewPrefab.transform.name = name;
                NewPrefab.transform.localPosition = Vector3.zero;
                NewPrefab.transform.localScale = v3From;
            }
            return NewPrefab;
        }
        #endregion     
        /// <summary>
        /// 使用对象池生成一些预制
        /// </summary>
        /// <param name="name"></param>
        /// <param name="typePath"></param>
        /// <param name="nameParent"></param>
        /// <returns></returns>
        public static Transform NewPrefab(string name, Enum_PrefabType typePath, string nameParent)
        {
            // Returns null when no prefab exists at the path; otherwise the instance comes from
            // the pool registered under nameParent, so that pool must already exist.
            string pathPrefab = GetPrefabPath(name, typePath);
            GameObject prefab = Resources.Load(pathPrefab) as GameObject;
            Transform NewPrefab = null;
            if (prefab)
            {
                NewPrefab = PoolManager.Pools[nameParent].Spawn(prefab.transform);
                NewPrefab.transform.name = name;
                NewPrefab.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
            return NewPrefab;
        }
        public static string GetPrefabPath(string name, Enum_PrefabType type)
        {
            // Builds "Prefabs/<enum member name>/<name>", the Resources path shared by NewPrefab
            // and LoadNewPrefab.
            StringBuilder sb = new StringBuilder();
            sb.Append("Prefabs");
            sb.Append(strLine);
            sb.Append(type.ToString());
            sb.Append(strLine);
            sb.Append(name);
            return sb.ToString();
        }

        /// <summary>
        /// Returns true when the date stored under the key is missing or earlier than today's date
        /// at midnight. If the stored text fails to parse, timeSaved stays DateTime.MinValue, so
        /// the result is also true. A stored time later today compares greater than midnight and
        /// gives false.
        /// </summary>
        public static bool isTodayBigger(string strSavedDay)
        {
            string m_SaveDay = PlayerPrefs.GetString(strSavedDay, "");
            DateTime nowTime = System.DateTime.Now.Date;
            if (string.IsNullOrEmpty(m_SaveDay))
            {
                return true;
            }

            DateTime timeSaved;
            DateTime.TryParse(m_SaveDay, out timeSaved);

            if (DateTime.Compare(nowTime, timeSaved) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 返回新的预制
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="transParent"></param>
        /// <returns></returns>
        public static Transform LoadNewPrefab_2(GameObject obj, Transform transParent)
        {
            // Unlike the other loaders, this one keeps the clone's default name and takes a ready
            // object instead of a Resources path.
            GameObject Prefab_Used = GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
            Prefab_Used.transform.parent = transParent;
            Prefab_Used.transform.localPosition = Vector3.zero;
            Prefab_Used.transform.localScale = Vector3.one;
            return Prefab_Used.transform;
        }
        /// <summary>
        /// Plain instantiation without pooling. The clone is zeroed in position, scaled to one and
        /// named after the resource.
        /// </summary>
        public static Transform LoadNewPrefab(string name, Enum_PrefabType typePath, Transform transParent)
        {
            string pathPrefab = ConstTools.GetPrefabPath(name, typePath);
            GameObject prefab = Resources.Load(pathPrefab) as GameObject;

            GameObject NewPrefab = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

            NewPrefab.transform.parent = transParent;
            NewPrefab.transform.name = name;
            NewPrefab.transform.localPosition = Vector3.zero;
            NewPrefab.transform.localScale = Vector3.one;

            return NewPrefab.transform;
        }
        /// <summary>
        /// Alternates the two colour prefixes in blocks of four: num 0 to 3 use color1 and 4 to 7
        /// use color2. Negative num gives a remainder of zero or below, so it always takes color1;
        /// "[-]" closes the colour tag.
        /// </summary>
        public static string SetLabelFlash(int num, string color1, string color2)
        {
            string strshow = string.Empty;
            if (num % 8 < 4)
            {
                strshow = color1 + num + "[-]";
            }
            else
            {
                strshow = color2 + num + "[-]";
            }
            return strshow;
        }

        #region 概率
        /// <summary>
        /// 求出几选一
        /// </summary>
        /// <param name="qz">几率信息</param>
        /// <param name="len">数组长度</param>
        /// <returns></returns>
        public static int Get_MoreSelectOne(string[] qz, int len)
        {
            // Weights are percentages read from strings, and int.Parse throws on non-numeric text.
            // The roll covers 0 to 100 inclusive, and len must not exceed qz.Length.
            int sum = 100;//几率和为100
            int[] qz_int = new int[qz.Length];
            for (int i = 0; i < qz_int.Length; i++)
            {
                qz_int[i] = int.Parse(qz[i]);
            }
            int iRound = ConstTools.RandomInRange(0, sum);
            int iNow = 0;
            // With one entry the answer is 0; with two, only the first weight decides.
            if (len == 1)
            {
                iNow = 0;
            }
            else if (len == 2)
            {
                if (iRound < qz_int[0])
                {
                    iNow = 0;
                }
                else
                {
                    iNow = 1;
                }

            }
            else
            {

                // First and last buckets are tested directly. The last bucket is [100 - last
                // weight, 100], so for weights 20, 30, 50 a roll of 60 picks index 2.
                if (iRound < qz_int[0])
                {
                    iNow = 0;
                }
                else if (iRound >= sum - qz_int[len - 1])
                {
                    iNow = len - 1;
                }
                else
                {
                    int iTempb = 0; //当前区域的开始值
                    int iTempe = 0;  //当前区域的结束值
                    iTempb = 0;
                    iTempe = 0;
                    // Middle buckets are found by running sums: for 20, 30, 50 and a roll of 35, i
                    // = 1 gives [20, 50), so index 1. If the weights leave a gap, no bucket
                    // matches and iNow stays 0.
                    for (int i = 1; i < len - 1; i++)
                    {
                        iTempb += qz_int[i - 1];
                        iTempe = iTempb + qz_int[i];
                        if (iRound >= iTempb && iRound < iTempe)
                        {
                            iNow = i;
                            break;
                        }
                    }
                }

            }
            return iNow;
        }
        #endregion
        #region float 
        /// <summary>
        /// 浮点数转换
        /// </summary>
        /// <param name="num"></param>
        /// <param name="weishu"></param>
        /// <returns></returns>
        public static float GetFloatNIm(float num, int weishu)
        {
            // Non-positive input always gives 0, and a non-positive digit count returns num
            // unchanged.
            if (num <= 0) return 0;
            if (weishu <= 0) return num;

            // Truncates through the decimal string rather than rounding: 3.14159 with weishu 2
            // splits into "3" and "14159" and rebuilds 3.14. Text without a '.' is returned as is.
            string str = num.ToString();
            string[] strTemp = str.Split('.');
            if (strTemp.Length > 1)
            {//含有小数点
                string strlast = string.Empty;
                strlast = strTemp[1].Substring(0, Math.Min(weishu, strTemp[1].Length));

                str = string.Empty;
                str = strTemp[0] + "." + strlast;
                return float.Parse(str);
            }
            else
            {//不含小数点
                return num;
            }
        }
        #endregion

        public static int GetPlayerPrefsState(string key)
        {
            // -1 marks a missing key, so a stored -1 cannot be told apart from an unset key.
            if (PlayerPrefs.HasKey(key))
            {
                int keyvalue = PlayerPrefs.GetInt(key);
                return keyvalue;
            }
            else
            {
                return -1;
            }
        }
        public static void SetPlayerPrefsState(string key, int num)
        {
            PlayerPrefs.SetInt(key, num);
            // Flushes to storage straight away instead of waiting for the application to quit.
            PlayerPrefs.Save();
        }

        #region 封装Debug.log方法
        /// <summary> 输出日志 </summary>
        /// <param name="info"></param>
        public static void Log(string info)
        {
            Debug.Log(info);
        }

        /// <summary> 输出日志 </summary>
        /// <param name="info"></param>
        public static void LogWarning(string info)
        {
            Debug.LogWarning(info);
        }

        /// <summary> 输出日志 </summary>
        /// <param name="info"></param>
        public static void LogError(string info)
        {
            Debug.LogError(info);
        }
        #endregion

        /// <summary>
        /// 得到本机的IP地址
        /// </summary>
        /// <returns></returns>
        public static string GetIP()
        {
            // Blocking request; network or HTTP errors throw to the caller.
            Uri url = new Uri("http://www.ip138.com/ips1388.asp");
            HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(url);
            myReq.Method = "get";
            using (Stream s = myReq.GetResponse().GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(s))
                {
                    Char[] cTrim = new Char[] { '[', ']' };
                    string strIP = sr.ReadToEnd();

                    // Takes the first bracketed run of digits and dots and strips the brackets.
                    // When nothing matches, Value is empty, so an empty string is returned.
                    Match mc = Regex.Match(strIP, @"\[(?<IP>[0-9\.]*)\]");

                    return mc.Value.Trim(cTrim);
                }
            }
        }



        /// <summary>
        /// 刷新两个显示
        /// </summary>
        public static void RefreshMoney(bool showAdd = true)
        {
            // Does nothing until anchorRT is set. It then calls DrawJinBi and DrawGouYu and passes
            // showAdd to SetAdd_Show.
            if (GodBLL.ins.anchorRT != null)
            {
                GodBLL.ins.anchorRT.DrawJinBi();
                GodBLL.ins.anchorRT.DrawGouYu();
                GodBLL.ins.anchorRT.SetAdd_Show(showAdd);
            }
        }

        /// <summary>
        /// 显示无尽模式
        /// </summary>
        /// <returns></returns>
        public static bool IsOpenMode_Endless()
        {
            // True only when is_StarOpen_Show(5) equals showAndisOpen; any other state gives
            // false.
            if (GodBLL.ins.is_StarOpen_Show(5) == (int)Enum_ShowOpen.showAndisOpen)
            {
                return true;
            }
            return false;
        }
    }
}
