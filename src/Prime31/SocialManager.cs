/*
 * Provides the Twitter and login entry points for callers. As shown, the callbacks and
 * TwitterInit, TwitterLogin and TwitterPostStatus take no action, and TwitterIsLogedIn always
 * returns false, so any caller that checks login sees a logged-out state.
 */
using UnityEngine;

namespace Prime31 {
    public class SocialManager : MonoBehaviour {

        bool isLoginRequestSent = false;
        bool isTwitterLogInRequestSent;
        bool isTweetPopUpShown;

        void Start() {

        }

        void Update() {

        }

        void OnEnable() {


        }

        void OnDisable() {
        }

        void loginSucceeded(string username) {
        }

        void twitterInitializedEvent() {
        }


        void loginFailed(string error) {
        }


        void requestDidFailEvent(string error) {
        }


        void requestDidFinishEvent(object result) {
        }


        void tweetSheetCompletedEvent(bool didSucceed) {
        }

        public void TwitterInit() {
        }

        public void TwitterLogin() {
        }

        public bool TwitterIsLogedIn() {
            return false;
        }

        public void TwitterPostStatus(string status) {
        }
    }
}
