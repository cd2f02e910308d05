using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace dradevan.Data
{
    /// <summary>
    /// 读二进制数据文件（关卡流、地物）：本地路径直接读，带协议的路径（如安卓包内的 StreamingAssets）用 WWW 在 mono 上读完再解析
    /// </summary>
    public class DataReader
    {
        public delegate void LoadData(BinaryReader reader, List<object> listParam);

        public static void Load(string path, MonoBehaviour mono, LoadData onLoad, List<object> listParam)
        {
            if (path.Contains("://"))
            {
                mono.StartCoroutine(LoadByWWW(path, onLoad, listParam));
                return;
            }
            if (!File.Exists(path))
            {
                UnityEngine.Debug.LogError("DataReader: 没有数据文件 " + path);
                return;
            }
            Parse(File.ReadAllBytes(path), onLoad, listParam);
        }

        static IEnumerator LoadByWWW(string path, LoadData onLoad, List<object> listParam)
        {
            WWW www = new WWW(path);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Parse(www.bytes, onLoad, listParam);
            }
            else
            {
                UnityEngine.Debug.LogError("DataReader: " + path + " " + www.error);
            }
        }

        static void Parse(byte[] bytes, LoadData onLoad, List<object> listParam)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
            {
                onLoad(reader, listParam);
            }
        }
    }
}
