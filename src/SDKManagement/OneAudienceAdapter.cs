/*
 * Adapter whose first Init call, made while the status is NOT_INIT, marks it WAITING and reads its
 * key. It then immediately reports FAILED with a not-supported message.
 */
using UnityEngine;

namespace SDKManagement {
    public class OneAudienceAdapter : MonoBehaviour, ISDKAdapter {
        private SDKInfo _info;
        private string appKey = string.Empty;

        public void Init(string name) {
            // Once the status leaves NOT_INIT, later Init calls do nothing.
            if (info.status == SDKStatus.NOT_INIT) {
                info = new SDKInfo(name, SDKStatus.WAITING, "Start initializing.");

                InitSDK();
            }
        }

        public SDKInfo info {
            get { return _info; }
            private set { _info = value; }
        }

        private void InitSDK() {
            appKey = MELTALOR.SDKInfo.GetKey("sdk_oneaudience");
            _info.status = SDKStatus.FAILED;
            _info.message = "Platform is not supported";
        }
    }
}
