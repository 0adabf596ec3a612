// Stands in for the game's online backend (sign-in, title data, leaderboard), a service that can't
// be had here. The player is signed in with a local id, the title data comes from titledata.json
// and the leaderboard is kept in memory, answering on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public static class PlayfabManager
{
    public class ShopEntry
    {
        public string desc;
        public int price;
    }

    public class TitleData
    {
        public string minVersionAllowed;
        public List<ShopEntry> diamondShop;
    }

    public class RankEntry
    {
        public int position;
        public string name;
        public string playfabId;
        public int maxSceneLevel;
        public List<int> guns = new List<int>();
    }

    public static string playerId = "local-player";
    public static bool haveReceivedPlayerData = true;
    public static bool forceUpdate = false;
    public static TitleData titleData = JsonConvert.DeserializeObject<TitleData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "titledata.json")));

    public static List<RankEntry> rankList = new List<RankEntry>();
    public static List<RankEntry> rankListTemp = new List<RankEntry>();
    public static List<RankEntry> rankListTempone = new List<RankEntry>();
    public static List<RankEntry> rankListTemptwo = new List<RankEntry>();
    public static List<RankEntry> rankListTempthree = new List<RankEntry>();
    public static List<RankEntry> rankListTempfour = new List<RankEntry>();
    public static List<RankEntry> rankAroundList = new List<RankEntry>();

    /// <summary>
    /// The board, one entry a player id.
    /// </summary>
    static readonly List<RankEntry> board = new List<RankEntry>();

    /// <summary>
    /// Keeps "maxPasses" for the signed-in id, with the rank data's name and guns.
    /// </summary>
    public static void SendUserStatistics(Dictionary<string, int> statistics)
    {
        RankEntry entry = board.Find(e => e.playfabId == playerId);
        if (entry == null)
        {
            entry = new RankEntry { playfabId = playerId };
            board.Add(entry);
        }
        entry.maxSceneLevel = statistics["maxPasses"];
        entry.name = DataManager.rankData.name;
        entry.guns = new List<int>(DataManager.rankData.guns);
    }

    static List<RankEntry> Ranked()
    {
        List<RankEntry> ranked = new List<RankEntry>(board);
        ranked.Sort((a, b) => b.maxSceneLevel.CompareTo(a.maxSceneLevel));
        for (int i = 0; i < ranked.Count; i++)
        {
            ranked[i].position = i;
        }
        return ranked;
    }

    /// <summary>
    /// Answers a request on a later frame, as the backend answers after the call returns.
    /// </summary>
    class Reply : MonoBehaviour
    {
        public Action answer;

        void Update()
        {
            answer();
            Destroy(gameObject);
        }
    }

    static void Later(Action answer)
    {
        new GameObject("PlayfabReply").AddComponent<Reply>().answer = answer;
    }

    /// <summary>
    /// Puts up to 20 entries from start, in rank order, into rankList, on a later frame.
    /// </summary>
    public static void getLeaderboard(Action<int> done, int start)
    {
        Later(() =>
        {
            List<RankEntry> ranked = Ranked();
            int count = Math.Max(0, Math.Min(20, ranked.Count - start));
            rankList.AddRange(ranked.GetRange(Math.Min(start, ranked.Count), count));
            done(count);
        });
    }

    /// <summary>
    /// Puts the player's own entry first into rankAroundList, on a later frame; unranked, it comes
    /// last with 0.
    /// </summary>
    public static void getLeaderboardAroud(Action<int> done)
    {
        Later(() =>
        {
            List<RankEntry> ranked = Ranked();
            RankEntry own = ranked.Find(e => e.playfabId == playerId);
            rankAroundList.Add(own ?? new RankEntry { position = ranked.Count, playfabId = playerId, name = DataManager.rankData.name });
            done(rankAroundList.Count);
        });
    }
}
