using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace LU2
{
    /// <summary>
    /// One route: its id and the pieces it is built from, bottom to top.
    /// </summary>
    public class LuData
    {
        public string id;
        public List<string> pieces;
    }

    /// <summary>
    /// The route table, read from the JSON file jsondata/ludatas.
    /// </summary>
    public class LuDatas
    {
        public const string Path = "jsondata/ludatas";

        public List<LuData> datas = new List<LuData>();

        public void LoadFromJson()
        {
            string json = Resources.Load<TextAsset>(Path).text;
            datas = JsonMapper.ToObject<List<LuData>>(json);
        }
    }
}
