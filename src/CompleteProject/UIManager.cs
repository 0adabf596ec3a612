using UnityEngine;

namespace CompleteProject
{
    /// <summary>
    /// 界面管理: isplay is true while the lobby takes hero clicks.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public bool isplay = true;
    }
}
