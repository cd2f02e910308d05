/*
 * Reads a whole file into memory and hands a BinaryReader over it, with listParam, to onLoad,
 * disposing the reader afterwards; a missing file logs an error and onLoad is not called.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace dradevan.Data
{
    /// <summary>
    /// 读二进制数据文件（关卡流、地物）
    /// </summary>
    public class DataReader
    {
        public delegate void LoadData(BinaryReader reader, List<object> listParam);

        public static void Load(string path, MonoBehaviour mono, LoadData onLoad, List<object> listParam)
        {
            if (!File.Exists(path))
            {
                UnityEngine.Debug.LogError("DataReader: 没有数据文件 " + path);
                return;
            }
            using (BinaryReader reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(path))))
            {
                onLoad(reader, listParam);
            }
        }
    }
}
