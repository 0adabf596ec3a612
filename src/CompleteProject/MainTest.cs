using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace CompleteProject
{
    /// <summary>
    /// 敏感词: reads the word list that ships with the game, one word a line.
    /// </summary>
    public class MainTest : MonoBehaviour
    {
        public static MainTest instance;
        public List<string> SentiWords;

        void Awake()
        {
            instance = this;
        }

        public void LoadTXT()
        {
            SentiWords = new List<string>(File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "SensitiveWords.txt")));
        }
    }
}
