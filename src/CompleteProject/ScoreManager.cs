using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class ScoreManager : MonoBehaviour
    {
        /// <summary>
        /// This is static and reset in Awake, so the score is shared and starts from zero when this
        /// component loads.
        /// </summary>
        public static int score;        // The player's score.

        Text text;  // Reference to the Text component.

        void Awake ()
        {
            text = GetComponent <Text> ();
            score = 0;
        }

        void Update ()
        {
            text.text = "$: " + score;
        }
    }
}
