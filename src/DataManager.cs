using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 玩家数据: the player's run and rank data, loaded in Awake and saved as JSON in PlayerPrefs.
/// </summary>
public class DataManager : MonoBehaviour
{
    public static DataManager Instance;
    public static PlayerData player = new PlayerData();
    public static RankData rankData = new RankData();

    public class PlayerData
    {
        public int hp = 100;
        public int gold;
        public int diamond;
        public List<int> gunsId = new List<int>();
        public int currentGunsId;
        public int skillLevel = 1;
        public int smallSceneLevel = 1;
        public int bigSceneLevel = 1;
        public int attack = 10;
        public float speed = 5f;
        public List<int> buffers = new List<int>();
        public bool gameover;
        public int characterId = 1;
        public Dictionary<int, playerAttribute> plays_level = new Dictionary<int, playerAttribute>()
        {
            { 1, new playerAttribute() }, { 2, new playerAttribute() }, { 3, new playerAttribute() }
        };
    }

    public class RankData
    {
        public string name;
        public int maxSceneLevel;
        public List<int> guns = new List<int>();
    }

    void Awake()
    {
        Instance = this;
        string p = PlayerPrefs.GetString("player");
        string r = PlayerPrefs.GetString("rankData");
        player = p == "" ? new PlayerData() : JsonConvert.DeserializeObject<PlayerData>(p);
        rankData = r == "" ? new RankData() : JsonConvert.DeserializeObject<RankData>(r);
    }

    public void TrySaving()
    {
        PlayerPrefs.SetString("player", JsonConvert.SerializeObject(player));
        PlayerPrefs.SetString("rankData", JsonConvert.SerializeObject(rankData));
    }

    public void OnApplicationQuit()
    {
        TrySaving();
    }
}
