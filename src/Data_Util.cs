/*
 * Reads CSV tables from Unity Resources text assets and turns matching rows into typed data
 * objects. Each result is cached in a static dictionary or list, so later calls skip the file.
 * Lookups go through loadAndReplaceQuat, split the text into lines and find the row whose first
 * column equals the id by testing the prefix id + ','. For several tables, a subclass is picked
 * from the row's leading digits. Quest missions are filtered by difficulty, with the ids already
 * used per difficulty kept in PlayerPrefs, and capsule rows also yield cumulative weight arrays
 * that line up index by index with their id lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using LitJson;

public static class Data_Util
{
    /// <summary>
    /// Empties only the level-data cache, so the next GetLevelData, and the next star total,
    /// rereads the leveldata table and calls Load again; every other cache keeps its entries.
    /// </summary>
    public static void CleanLevelDataCatch()
    {
        levelDataDic_.Clear();
    }
    public static Data_LevelData GetLevelData(string id)
    {
        if (levelDataDic_.ContainsKey(id))
        {
            return levelDataDic_[id];
        }
        string rawStr = loadAndReplaceQuat(LevelDataPath);
        string[] all = rawStr.Split('\n');
        // Matching on id + ',' compares the whole first column, so id "L1" does not match a row
        // starting "L10,".
        string findid = id + ',';
        foreach (string s in all)
        {
            if (s.StartsWith(findid))
            {
                Data_LevelData answer = new Data_LevelData(s.Split(','));
                // The object is cached before Load runs, so a lookup of the same id made during
                // Load returns this instance instead of parsing the row again. A missing id
                // returns null uncached, so it rereads the file on every call.
                levelDataDic_[id] = answer;

                answer.Load();
                return answer;
            }
        }
        return null;
    }
    public static Data_StarCond GetStarCond(string id)
    {
        if (starCondDic_.ContainsKey(id))
        {
            return starCondDic_[id];
        }
        string rawStr = loadAndReplaceQuat(StarCondPath);
        string[] all = rawStr.Split('\n');
        string findid = id + ',';
        foreach (string s in all)
        {
            if (s.StartsWith(findid))
            {
                Data_StarCond answer = null;
                // The subclass is chosen by the id's first two characters. For example, id "2003"
                // gives "2003," and builds a fireflies condition. Any other prefix logs an error
                // and caches null for that id, so later calls return null without reading the
                // file.
                if (findid.StartsWith("10"))
                {
                    answer = new Data_StarCond_NitKilled(s.Split(','));
                }
                else if (findid.StartsWith("20"))
                {
                    answer = new Data_StarCond_FirefliesCollect(s.Split(','));
                }
                else if (findid.StartsWith("30"))
                {
                    answer = new Data_StarCond_FullHealth(s.Split(','));
                }
                else if (findid.StartsWith("40"))
                {
                    answer = new Data_StarCond_NoDamage(s.Split(','));
                }
                else if (findid.StartsWith("50"))
                {
                    answer = new Data_StarCond_SpriteCollect(s.Split(','));
                }else if (findid.StartsWith("70"))
                {
                answer = new Data_StarCond_CollectEnergy(s.Split(','));
                }else {
                    UnityEngine.Debug.LogError(string.Format("{0},的StarCond没有对应解析", id));
                }

                starCondDic_.Add(id, answer);
                return answer;
            }
        }
        return null;
    }
    public static Data_Ride GetRide(string id)
    {
        if (riderDic_.ContainsKey(id))
        {
            return riderDic_[id];
        }
        string rawStr = loadAndReplaceQuat(RiderPath);
        string[] all = rawStr.Split('\n');
        string findid = id + ',';
        foreach (string s in all)
        {
            if (s.StartsWith(findid))
            {
                Data_Ride answer = new Data_Ride(s.Split(','));
                riderDic_.Add(id, answer);
                return answer;
            }
        }
        return null;
    }
    public static Data_Character GetCharacter(string id)
    {
        if (characterDic_.ContainsKey(id))
        {
            return characterDic_[id];
        }
        string rawStr = loadAndReplaceQuat(CharacterPath);
        string[] all = rawStr.Split('\n');
        string findid = id + ',';
        foreach (string s in all)
        {
            if (s.StartsWith(findid))
            {
                Data_Character answer = null;
                // Only the exact id "4" builds the copy variant, and every other row becomes a
                // plain Data_Character; here Load runs before caching, unlike GetLevelData.
                if (id.Equals("4"))
                {
                    answer = new Data_CharacterCopy(s.Split(','));
                }
                else {
                    answer = new Data_Character(s.Split(','));
                }
                answer.Load();
                characterDic_.Add(id, answer);
                return answer;
            }
        }
        // Reached only when no row begins with the id; nothing is cached, so the next call
        // searches the table again.
        UnityEngine.Debug.LogError(string.Format("没有获取到角色数据,id:{0}", id));
        return null;
    }
    public static Data_Reward GetReward(string rewardinfo)
    {
        if (rewardDic_.ContainsKey(rewardinfo))
        {
            return rewardDic_[rewardinfo];
        }
        // The key is the raw reward text "type;amount", cached exactly as given. For example,
        // "gold;100" splits into ["gold","100"] and is stored under "gold;100". Text without
        // exactly one ';' logs and returns null.
        string[] all = rewardinfo.Split(';');
        if (all.Length != 2)
        {
            UnityEngine.Debug.Log("奖励数据格式不对：" + rewardinfo);
            return null;
        }
        string tickInfo = all[0];
        Data_Reward answer = null;
        // The type accepts a name or its number: "gold" or "1" builds a gold reward, and "diamond"
        // or "2" builds a Data_Reward_Dim.
        if (tickInfo.Equals("gold") || tickInfo.Equals("1"))
        {
            answer = new Data_Reward_Gold(all);
        }
        else if (tickInfo.Equals("diamond") || tickInfo.Equals("2"))
        {
            answer = new Data_Reward_Dim(all);
        }else {
            UnityEngine.Debug.LogError("没有对应奖励的解析:" + rewardinfo);
        }

        // Unparsed types return null without caching, so their error is logged again on every
        // call.
        if (answer != null)
        {
            rewardDic_.Add(rewardinfo, answer);
        }
        return answer;
    }
    public static Data_QuestMission GetRandomEndlessMission()
    {
        string rawStr = loadAndReplaceQuat("csvdata/randomMission");
        // Splitting on both '\n' and '\r' leaves an empty entry between the two characters of a
        // CRLF line ending, which the loop below skips.
        string[] all = rawStr.Split(new char[] { '\n', '\r' });
        string info = all[Random.Range(1, all.Length)];
        while (string.IsNullOrEmpty(info) || info.StartsWith(","))
        {
            info = all[Random.Range(1, all.Length)];
        }
        string[] split = info.Split(',');
        Data_QuestMission answer = null;
        // The row's first two characters choose the mission type. For example, "6003,..." becomes
        // a RideBugNum mission; prefixes 10 through 90 are handled.
        if (info.StartsWith("10"))
        {
            answer = new Data_QuestMission_CollectGold(split);
        }
        else if (info.StartsWith("20"))
        {
            answer = new Data_QuestMission_RunMeter(split);
        }
        else if (info.StartsWith("30"))
        {
            answer = new Data_QuestMission_BreakNits(split);
        }
        else if (info.StartsWith("40"))
        {
            answer = new Data_QuestMission_CollectSprite(split);
        }
        else if (info.StartsWith("50"))
        {
            answer = new Data_QuestMission_NoHarm(split);
        }
        else if (info.StartsWith("60"))
        {
            answer = new Data_QuestMission_RideBugNum(split);
        }
        else if (info.StartsWith("70"))
        {
            answer = new Data_QuestMission_BreakStone(split);
        }
        else if (info.StartsWith("80"))
        {
            answer = new Data_QuestMission_RideZhiliaoNum(split);
        }
        else if (info.StartsWith("90"))
        {
            answer = new Data_QuestMission_RideBeeNum(split);
        }else {
            UnityEngine.Debug.LogError("没有相关的解析:"+info);
        }
        return answer;
    }
    static Dictionary<string, Data_QuestMission> emDic_ = new Dictionary<string, Data_QuestMission>();
    public static Data_QuestMission GerEndlessMission(string id)
    {
        if (emDic_.ContainsKey(id))
        {
            return emDic_[id];
        }
        // Same table as GetRandomEndlessMission, but looked up by id and cached. Only prefixes 10
        // to 60 are parsed here, so a row from the 70, 80 or 90 groups logs an error and caches
        // null.
        string rawStr = loadAndReplaceQuat("csvdata/randomMission");
        string[] all = rawStr.Split('\n');
        string findId = id + ",";
        foreach (string s in all)
        {
            if (s.StartsWith(findId))
            {
                string[] split = s.Split(',');
                Data_QuestMission answer = null;
                if (s.StartsWith("10"))
                {
                    answer = new Data_QuestMission_CollectGold(split);
                }
                else if (s.StartsWith("20"))
                {
                    answer = new Data_QuestMission_RunMeter(split);
                }
                else if (s.StartsWith("30"))
                {
                    answer = new Data_QuestMission_BreakNits(split);
                }
                else if (s.StartsWith("40"))
                {
                    answer = new Data_QuestMission_CollectSprite(split);
                }
                else if (s.StartsWith("50"))
                {
                    answer = new Data_QuestMission_NoHarm(split);
                }
                else if (s.StartsWith("60"))
                {
                    answer = new Data_QuestMission_RideBugNum(split);
                }else {
                    UnityEngine.Debug.LogError("没有相关的解析:" + id);
                }
                emDic_.Add(id, answer);
                return answer;
            }
        }
        return null;
    }

    static Dictionary<string, Data_QuestMission> er_emDic_ = new Dictionary<string, Data_QuestMission>();

    public static Dictionary<string, Data_QuestMission> GetAllDataQuestMission()
    {
        // The map is treated as built only when it has at least one entry, so a table yielding no
        // missions is parsed again on every call.
        if (er_emDic_.Values.Count != 0) 
        {
            return er_emDic_;
        }

        string rawStr = loadAndReplaceQuat("csvdata/randomMission");
        string[] all = rawStr.Split('\n','\r');
        Data_QuestMission answer = null;
		foreach (string s in all)
		{
			string[] split = s.Split(',');
			// Only prefixes 10 to 60 are collected, so empty entries, the header and the 70, 80
			// and 90 rows that GetRandomEndlessMission can return are all left out. Entries are
			// keyed by each mission's own id.
			if (s.StartsWith("10"))
			{
				answer = new Data_QuestMission_CollectGold(split);
				er_emDic_.Add(answer.id, answer);

			}
			else if (s.StartsWith("20"))
			{
				answer = new Data_QuestMission_RunMeter(split);
				er_emDic_.Add(answer.id, answer);
			}
			else if (s.StartsWith("30"))
			{
				answer = new Data_QuestMission_BreakNits(split);
				er_emDic_.Add(answer.id, answer);
			}
			else if (s.StartsWith("40"))
			{
				answer = new Data_QuestMission_CollectSprite(split);
				er_emDic_.Add(answer.id, answer);
			}
			else if (s.StartsWith("50"))
			{
				answer = new Data_QuestMission_NoHarm(split);
				er_emDic_.Add(answer.id, answer);
			}
            else if (s.StartsWith("60"))
            {
                answer = new Data_QuestMission_RideBugNum(split);
                er_emDic_.Add(answer.id, answer);
            }

		}

        return er_emDic_;
    }

    public static Dictionary<string, Data_QuestMission> GetDiffcyltDataQuestMission(int diffcylt_)
    {
        // A new dictionary is built on every call, holding the missions whose difficultStr parses
        // to diffcylt_; int.Parse throws if any difficulty is not an integer.
        Dictionary<string, Data_QuestMission> alls = new Dictionary<string, Data_QuestMission>(20);
        foreach (var pair in GetAllDataQuestMission())
        {
            int diff = int.Parse(pair.Value.difficultStr);
            if (diff == diffcylt_)
            {
                alls.Add(pair.Value.id, pair.Value);
            }

        }
        return alls;

    }

    public static bool IsDiffcyltQuestMissionID(string id, string diffcylt_)
    {
        // Used ids are stored as a comma list under the key CoDiffcyltClass + difficulty, for
        // example "CODiffcylt3". Both sides are trimmed before comparing, so " 12" matches "12".
        string key = CoDiffcyltClass + diffcylt_;
        if (PlayerPrefs.HasKey(key))
        {
            string getstr = PlayerPrefs.GetString(key);

            string[] strs = getstr.Split(',');
            foreach (var str in strs)
            {
                if (id.Trim() == str.Trim())
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Tests for the whole id in the comma-separated list, so id "1" is not found in "10,11".
    /// </summary>
    public static bool IsDiffcyltLevelStringID(string newid, string str)
    {
        return System.Array.IndexOf(str.Split(','), newid) >= 0;
    }
    /// <summary>
    /// Removes every whole newid from the comma-separated list, e.g. newid "5" with "5,57,7"
    /// gives "57,7".
    /// </summary>
    public static string SaveDiffcyltLevelStringID(string newid, string str)
    {
        List<string> ids = new List<string>(str.Split(','));
        ids.RemoveAll(s => s == newid);
        return string.Join(",", ids.ToArray());
    }

    public static string GetDiffcyltLevelStringID(string dl)
    {
        // Joins the ids of all missions of difficulty dl with commas, in the dictionary's
        // enumeration order. For example, ids 3 and 7 give "3,7"; no match gives string.Empty.
        int diff = int.Parse(dl);
        Dictionary<string, Data_QuestMission> alls = GetDiffcyltDataQuestMission(diff);
        string outstr = string.Empty;
        foreach (var pair in alls)
        {
            if (outstr == string.Empty)
            {
                outstr = pair.Value.id;
            }
            else
            {
                outstr += "," + pair.Value.id;
            }
        }
        return outstr;
    }

    public static void SetDiffcyltQuestMissionStringID(string id, string diffcylt_)
    {
        string key = CoDiffcyltClass + diffcylt_;
        // Appends without checking for duplicates, so the same id can be stored twice. When a
        // difficulty's list is first created, its key name is also written under the bare
        // CoDiffcyltClass key, which then holds only the most recently created key.
        if (PlayerPrefs.HasKey(key))
        {
            string get = PlayerPrefs.GetString(key);
            get = get + "," + id.Trim();
            PlayerPrefs.SetString(key, get);
        }
        else
        {
            PlayerPrefs.SetString(key, id.Trim());
            PlayerPrefs.SetString(CoDiffcyltClass, key);
        }
    }

    public static Data_QuestMission GetRandomDataQuestMission(int diffcylt_)
    {
        Dictionary<string, Data_QuestMission> alls = GetDiffcyltDataQuestMission(diffcylt_);
        int total = alls.Values.Count;
        // Random.Range(1, total + 1) yields 1 to total, and the loop walks the enumeration until
        // the counter reaches it. For example, total 4 and getIndex 3 return the third entry. With
        // no missions the loop never runs and null is returned.
        int getIndex = Random.Range(1, total + 1);
        int loopIndex = 1;
        foreach (var pair in alls)
        {

            if (getIndex == loopIndex)
            {
                return pair.Value;
            }
            loopIndex++;

        }
        return null;
    }
    static Dictionary<string, Data_LockCond> lcDic_ = new Dictionary<string, Data_LockCond>();
    public static Data_LockCond GetLockCond(string id)
    {
        if (lcDic_.ContainsKey(id))
        {
            return lcDic_[id];
        }
        // An empty id or "0" means no condition: it returns null without reading the table and
        // without caching.
        if (string.IsNullOrEmpty(id) || id.Equals("0"))
        {
            return null;
        }
        string rawStr = loadAndReplaceQuat(LockCondPath);
        string[] all = rawStr.Split('\n');
        string findId = id + ',';
        foreach (string s in all)
        {
            if (s.StartsWith(findId))
            {
                string[] split = s.Split(',');
                Data_LockCond answer = null;
                // Prefixes 10, 20, 50, 60 and 70 select the condition type; any other matching row
                // logs an error and caches null for that id.
                if (s.StartsWith("10"))
                {
                    answer = new Data_LockCond_Money(split);
                }
                else if (s.StartsWith("20"))
                {
                    answer = new Data_LockCond_CommonLevel(split);
                }
                else if (s.StartsWith("50"))
                {
                    answer = new Data_LockCond_GetAllSprite(split);
                }
                else if (s.StartsWith("60"))
                {
                    answer = new Data_LockCond_GetSingleLevelSprite(split);
                }
                else if (s.StartsWith("70"))
                {
                    answer = new Data_LockCond_GetEndlessSprite(split);
                }else {
                    UnityEngine.Debug.LogError("这个ID的条件没有写解析:"+id);
                }
                
                lcDic_.Add(id, answer);
                return answer;
            }
        }
        UnityEngine.Debug.LogError("没有找到解锁条件：" + id);
        return null;
    }

    public static Data_egg GetEgg(string id)
    {

        if (eggDic_.ContainsKey(id))
        {
            return eggDic_[id];
        }
        // Egg rows need no subclass; a missing id returns null uncached.
        string findId = id + ",";
        string rawStr = loadAndReplaceQuat(EggPath);
        string[] all = rawStr.Split('\n');
        foreach (string s in all)
        {
            if (s.StartsWith(findId))
            {
                string[] split = s.Split(',');
                Data_egg answer = new Data_egg(split);
                eggDic_.Add(id, answer);
                return answer;
            }
        }
        return null;
    }
    static string[] chengjiuIds_;
    public static string[] ChengJiuIDs
    {
        get
        {
            // Built once, on first read. Empty lines and the header starting "id," are skipped,
            // and the first column of every other line is kept in file order.
            if (chengjiuIds_ == null)
            {
                string rawStr = loadAndReplaceQuat(ChengjiuPath);
                string[] all = rawStr.Split('\n');
                List<string> getIDs = new List<string>();
                foreach (string s in all)
                {
                    if (!string.IsNullOrEmpty(s) && !s.StartsWith("id,"))
                    {
                        getIDs.Add(s.Split(',')[0]);
                    }
                }
                chengjiuIds_ = getIDs.ToArray();
            }
            return chengjiuIds_;
        }
    }
    public static Data_chengjiu GetChengjiu(string id)
    {
        if (chengjiuDic_.ContainsKey(id))
        {
            return chengjiuDic_[id];
        }
        string findId = id + ",";
        string rawStr = loadAndReplaceQuat(ChengjiuPath);
        string[] all = rawStr.Split('\n');
        // Unlike the other getters, the cache entry is written even when no row matches, so a
        // missing or unparsed id is stored as null and is never searched again.
        Data_chengjiu answer = null;
        foreach (string s in all)
        {
            if (s.StartsWith(id + ","))
            {
                // The subclass comes from the id's first three characters; for example, "3002"
                // becomes a CharacterUper achievement.
                if (id.StartsWith("100"))
                {
                    answer = new Data_chengjiu_MissionMaster(s.Split(','));
                }
                else if (id.StartsWith("200"))
                {
                    answer = new Data_chengjiu_GoldFlyMaster(s.Split(','));
                }
                else if (id.StartsWith("300"))
                {
                    answer = new Data_chengjiu_CharacterUper(s.Split(','));
                }
                else if (id.StartsWith("400"))
                {
                    answer = new Data_chengjiu_TheRich(s.Split(','));
                }
                else if (id.StartsWith("500"))
                {
                    answer = new Data_chengjiu_MysteryGodenEgg(s.Split(','));
                }else {
                    UnityEngine.Debug.LogError("没有这方面的解析:"+id);
                }
                break;
            }
        }

        chengjiuDic_.Add(id, answer);

        return answer;
    }
    public static Data_CopyAtt GetCopyAtt(string id)
    {
        if (copyAttDic_.ContainsKey(id))
        {
            return copyAttDic_[id];
        }
        string findId = id + ",";
        string rawStr = loadAndReplaceQuat(CopyAttPath);
        string[] all = rawStr.Split('\n');

        // Starting at 1 skips the first line as a header.
        for (int i = 1; i < all.Length; i++)
        {
            string s = all[i];
            if (s.StartsWith(findId))
            {
                string[] split = s.Split(',');
                Data_CopyAtt answer = new Data_CopyAtt(split);
                copyAttDic_.Add(id, answer);
                return answer;
            }
        }
        UnityEngine.Debug.LogError("没有找到copyatt:" + id);
        return null;
    }
    public static Data_niudan GetNiudan(string id)
    {
        if (niudanDic_.ContainsKey(id))
        {
            return niudanDic_[id];
        }
        string findId = id + ",";
        string rawStr = loadAndReplaceQuat(NiuDanPath);
        // Splitting on '\r' as well keeps carriage returns out of the last column; the first line
        // is skipped as a header.
        string[] all = rawStr.Split(new char[] { '\n', '\r' });

        for (int i = 1; i < all.Length; i++)
        {
            string s = all[i];
            if (s.StartsWith(findId))
            {
                string[] split = s.Split(',');
                Data_niudan answer = new Data_niudan(split);
                niudanDic_.Add(id, answer);
                return answer;
            }
        }
        UnityEngine.Debug.LogError("没有找到扭蛋,id:"+id);
        return null;
    }

    static List<string> niudanIDs_ = new List<string>();

    public static string[] GetNiudanIDs()
    {
        // Collects capsule ids in file order, skipping the header, empty entries and rows with an
        // empty first column. The list is filled once, and each call returns a new array copied
        // from it.
        if (niudanIDs_.Count != 0)
        {
            return niudanIDs_.ToArray();
        }
        string findId = "," ;
        string rawStr = loadAndReplaceQuat(NiuDanPath);
        string[] all = rawStr.Split(new char[] { '\n', '\r' });

        for (int i = 1; i < all.Length; i++)
        {
            string s = all[i];
            if (string.IsNullOrEmpty(s))
            {
                continue;
            }
            if (!s.StartsWith(findId))
            {
                string[] split = s.Split(',');
                if (!string.IsNullOrEmpty(split[0]))
                {
                    niudanIDs_.Add(split[0]);
                }
            }
        }
        return niudanIDs_.ToArray();
    }
    static List<string> niudanIDs_gao_ = new List<string>();

    public static string[] GetGaoNiudanIDs()
    {
        if (niudanIDs_gao_.Count != 0)
        {
            return niudanIDs_gao_.ToArray();
        }
        string findId = ",";
        string rawStr = loadAndReplaceQuat(NiuDanPath);
        string[] all = rawStr.Split(new char[] { '\n', '\r' });

        for (int i = 1; i < all.Length; i++)
        {
            string s = all[i];
            if (string.IsNullOrEmpty(s))
            {
                continue;
            }
            if (!s.StartsWith(findId))
            {
                string[] split = s.Split(',');
                // Column 4 is the gaoji flag in Data_niudan's column order. This list keeps rows
                // whose flag parses to 1 and GetDiNiudanIDs keeps 0, so a row with any other value
                // is in neither list.
                if (!string.IsNullOrEmpty(split[4]) && int.Parse(split[4]) == 1)
                {
                    niudanIDs_gao_.Add(split[0]);
                }
                
            }
        }
        return niudanIDs_gao_.ToArray();
    }
    static List<string> niudanIDs_di_ = new List<string>();

    public static string[] GetDiNiudanIDs()
    {
        if (niudanIDs_di_.Count != 0)
        {
            return niudanIDs_di_.ToArray();
        }
        string findId = ",";
        string rawStr = loadAndReplaceQuat(NiuDanPath);
        string[] all = rawStr.Split(new char[] { '\n', '\r' });

        for (int i = 1; i < all.Length; i++)
        {
            string s = all[i];
            if (string.IsNullOrEmpty(s))
            {
                continue;
            }
            if (!s.StartsWith(findId))
            {
                string[] split = s.Split(',');
                if (!string.IsNullOrEmpty(split[4]) && int.Parse(split[4]) == 0)
                {
                    niudanIDs_di_.Add(split[0]);
                }

            }
        }
        return niudanIDs_di_.ToArray();
    }
    static List<int> quanzhong_gao_ = new List<int>();
    public static int[] GetGaoNiudan_quanzhong()
    {
        if (quanzhong_gao_.Count != 0)
        {
            return quanzhong_gao_.ToArray();
        }
        // Builds running totals of quanzong aligned with GetGaoNiudanIDs. For example, weights 5,
        // 3 and 2 give [5, 8, 10], so the last element is the sum of all weights.
        string[] niudans = GetGaoNiudanIDs();
        int totle = 0;
        for (int i = 0; i < niudans.Length; i++)
        {
            // GetNiudan fills niudanDic_, so after this loop every listed capsule is cached.
            Data_niudan nd = GetNiudan(niudans[i]);
            totle += nd.quanzong;
            quanzhong_gao_.Add(totle);
            UnityEngine.Debug.Log(string.Format("高级权重{0}:{1}", i, totle));
        }
        return quanzhong_gao_.ToArray();
    }
    static List<int> quanzhong_di_ = new List<int>();
    public static int[] GetDiNiudan_quanzhong()
    {
        if (quanzhong_di_.Count != 0)
        {
            return quanzhong_di_.ToArray();
        }
        // Same running totals as GetGaoNiudan_quanzhong, aligned index by index with
        // GetDiNiudanIDs.
        string[] niudans = GetDiNiudanIDs();
        int totle = 0;
        for (int i = 0; i < niudans.Length; i++)
        {
            Data_niudan nd = GetNiudan(niudans[i]);
            totle += nd.quanzong;
            quanzhong_di_.Add(totle);
            UnityEngine.Debug.Log(string.Format("普通权重{0}:{1}", i, totle));
        }
        return quanzhong_di_.ToArray();
    }
    static List<int> quanzhong_ = new List<int>();
    public static int[] GetNiudan_quanzhong()
    {
        if (quanzhong_.Count != 0)
        {
            return quanzhong_.ToArray();
        }
        // Running totals over every capsule, aligned with GetNiudanIDs; unlike the two variants
        // above, this one logs nothing.
        string[] niudans = GetNiudanIDs();
        int totle = 0;
        for (int i = 0; i < niudans.Length; i++)
        {
            Data_niudan nd = GetNiudan(niudans[i]);
            totle += nd.quanzong;
            quanzhong_.Add(totle);
        }
        return quanzhong_.ToArray();
    }
    public static string loadAndReplaceQuat(string path)
    {
        // path is a Resources path without extension, such as the constants below. Every double
        // quote is removed from the text, so quoted CSV fields are read without their quotes.
        string rawStr = Resources.Load<TextAsset>(path).text;
        rawStr = rawStr.Replace("\"", string.Empty);
        return rawStr;
    }

    static LU2.LuDatas ludatas_;
    public static LU2.LuDatas GetLuDatas()
    {
        // Created and loaded from JSON on the first call; later calls return the same instance.
        if (ludatas_ != null)
        {
            return ludatas_;
        }
        ludatas_ = new LU2.LuDatas();
        ludatas_.LoadFromJson();
        return ludatas_;
    }

    static LU2.WJData wjData_;
    public static LU2.WJData GetWJData()
    {
        if (wjData_ != null) 
        {
            return wjData_;
        }
        // Created and loaded once; later calls return the same instance.
        wjData_ = new LU2.WJData();
        wjData_.Load();
        return wjData_;
    }
    //==============星星数量计算=============//
    static int totalStarNum_;
    static void CheckTotalStarNum()
    {
        // Sums MaxFinishNum over levels "L1" to "L19"; a level with no row adds nothing.
        int maxLevel = 19;
        totalStarNum_ = 0;
        for(int i = 0;i < maxLevel;i++)
        {
            Data_LevelData ld = GetLevelData("L" + (i + 1));
            if(ld != null)
            {
                totalStarNum_ += ld.MaxFinishNum;
            }           

        }
    }
    /// <summary>
    /// Starting at -6 makes the first GetTotalStarNum call recompute, since Time.time is never
    /// negative.
    /// </summary>
    static float lastCheckStarTime_ = -6;
    public static int GetTotalStarNum()
    {
        // The total is rebuilt at most about once per second of game time. For example, calls at
        // 10.2 and 10.9 share one result, while a call at 11.3 rebuilds it.
        if (Mathf.Abs(Time.time - lastCheckStarTime_) > 1)
        {
            lastCheckStarTime_ = Time.time;
            CheckTotalStarNum();
        }

        return totalStarNum_;
    }

    /// <summary>
    /// Per-table caches keyed by the id passed to each getter, or by the full reward text for
    /// rewards. Entries are only ever added, and only levelDataDic_ is cleared.
    /// </summary>
    static Dictionary<string, Data_LevelData> levelDataDic_ = new Dictionary<string, Data_LevelData>();
    static Dictionary<string, Data_StarCond> starCondDic_ = new Dictionary<string, Data_StarCond>();
    static Dictionary<string, Data_Ride> riderDic_ = new Dictionary<string, Data_Ride>();
    static Dictionary<string, Data_Character> characterDic_ = new Dictionary<string, Data_Character>();
    static Dictionary<string, Data_Reward> rewardDic_ = new Dictionary<string, Data_Reward>();
    static Dictionary<string, Data_egg> eggDic_ = new Dictionary<string, Data_egg>();
    static Dictionary<string, Data_chengjiu> chengjiuDic_ = new Dictionary<string, Data_chengjiu>();
    static Dictionary<string, Data_CopyAtt> copyAttDic_ = new Dictionary<string, Data_CopyAtt>();
    public static Dictionary<string, Data_niudan> niudanDic_ = new Dictionary<string, Data_niudan>();
    #region 表格路径
    /// <summary>
    /// Resources paths of the CSV tables, given without file extension.
    /// </summary>
    public const string SKILLPath = "csvdata/skill";
    public const string CharacterPath = "csvdata/character";
    public const string RiderPath = "csvdata/rider";
    public const string LockCondPath = "csvdata/lockcond";
    public const string EggPath = "csvdata/egg";
    public const string ChengjiuPath = "csvdata/chengjiu";
    public const string LevelDataPath = "csvdata/leveldata";
    public const string StarCondPath = "csvdata/starcond";
    public const string CopyAttPath = "csvdata/copyatt";
    public const string NiuDanPath = "csvdata/niudan";
    /// <summary>
    /// Used as the PlayerPrefs key prefix for used mission ids per difficulty, and also alone as a
    /// key.
    /// </summary>
    public const string CoDiffcyltClass = "CODiffcylt";
    #endregion
}
