/*
 * Unity component that fetches the Play Games adapter singleton in Awake, creating it if absent,
 * starts sign-in in Start, and forwards its own show calls through that static field.
 */
using UnityEngine;

namespace Common.Util
{   
    public class GameCenterController : MonoBehaviour
    {
        public static PlayGameServicesAdapter Adapter;

        void Awake()
        {
            Adapter = Singleton<PlayGameServicesAdapter>.Instance;
        }

        // Use this for initialization
        void Start()
        {
            Authenticate();
        }
       
        public void Authenticate()
        {
            Adapter.Authenticate();
        }

        public void ShowLeaderboards()
        {
            Adapter.ShowLeaderboards();
        }

        public void ShowAchievements()
        {
            Adapter.ShowAchievements();
        }
    }

    public class GameCenterEventListener : MonoBehaviour 
    {
    }
}
