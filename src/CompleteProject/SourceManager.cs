using UnityEngine;

namespace CompleteProject
{
    /// <summary>
    /// 背景音乐: isopen tells the scripts whether sound is on.
    /// </summary>
    public class SourceManager : MonoBehaviour
    {
        public bool isopen = true;
    }
}
