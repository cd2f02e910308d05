using System;
using System.IO;
using UnityEngine;

namespace GameRanking.Pack
{
    /// <summary>
    /// 读取数据表: StreamingAssets/Table/表名.txt (UTF-8, 制表符分列, 第一行是列名, 空格子写 k)
    /// 读完把 [行,列] 交给回调 (Read_Data_33.SetDataMethod)
    /// </summary>
    public static class TableReader
    {
        public static void ReadBTB(string fileName, Action<string[,], Read_Data_33.Enum_ReadType> callBack, Read_Data_33.Enum_ReadType type)
        {
            string path = Path.Combine(Path.Combine(Application.streamingAssetsPath, "Table"), fileName + ".txt");
            // Blank lines are removed before the header is read, so a leading empty line never
            // becomes the header. An empty file gives a 0×0 array.
            string[] lines = Array.FindAll(File.ReadAllLines(path), l => l.Length > 0);
            int col = lines.Length > 0 ? lines[0].Split('\t').Length : 0;
            string[,] data = new string[Math.Max(lines.Length - 1, 0), col];
            for (int r = 1; r < lines.Length; r++)
            {
                string[] cells = lines[r].Split('\t');
                for (int c = 0; c < col; c++)
                {
                    // Rows shorter than the header are padded with "k", the empty-cell marker.
                    // Cells beyond the header's width are dropped.
                    data[r - 1, c] = c < cells.Length ? cells[c] : "k";
                }
            }
            callBack(data, type);
        }
    }
}
