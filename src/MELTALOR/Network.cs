/*
 * Keeps one Network object alive across scene loads and offers a static check of the device's
 * reported internet route. A copy created by a later scene destroys itself in Awake, so Instance
 * always points at the first one.
 */
using UnityEngine;

namespace MELTALOR
{
    public class Network : MonoBehaviour
    {
        public static Network Instance;

        void Awake()
        {

            if(Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(this.gameObject);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// Returns true for carrier data or local network reachability and false for NotReachable.
        /// It reflects only the route type the platform reports.
        /// </summary>
        public static bool IsConnected()
        {
            bool state = false;

            switch(Application.internetReachability)
            {
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    state = true;
                    break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    state = true;
                    break;
                case NetworkReachability.NotReachable:
                    state = false;
                    break;
            }

            return state;
        }
    }
}
