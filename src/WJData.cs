using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace LU2
{
    /// <summary>
    /// Endless-mode settings, read from the JSON file jsondata/wjdata: the routes it strings
    /// together and the little-rock gap.
    /// </summary>
    public class WJData
    {
        public const string Path = "jsondata/wjdata";

        public List<string> lus = new List<string>();
        public float stoneDens;

        public void Load()
        {
            WJData read = JsonMapper.ToObject<WJData>(Resources.Load<TextAsset>(Path).text);
            lus = read.lus;
            stoneDens = read.stoneDens;
        }
    }
}
