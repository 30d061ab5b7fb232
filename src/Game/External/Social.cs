/*
 * Opens social pages and the store rate link, and shares a game-over screenshot. Page methods run
 * OpenPage, which in the editor opens the browser URL and on a device passes the Android app URL
 * and the browser URL to AndroidURLRunner, which then chooses app or browser. GameOverShare waits
 * for the frame to finish, captures the screen, formats a localized message with the score and a
 * store link, and starts a share intent with both.
 */
using System.Collections;
using Assets.Classes.Core;
using SmartLocalization;
using UnityEngine;

namespace Assets.Classes.Game.External
{
    public class Social : SingletonEntity<Social>
    {
        private bool leftApp;

        private IEnumerator GameOverShareInternal(int score)
        {
            // ReadPixels copies from the current render target, so the capture waits until the
            // frame has finished drawing.
            yield return new WaitForEndOfFrame();

            // The texture covers the whole screen in RGB24 with mipmaps; ReadPixels fills it from
            // the bottom-left corner.
            Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
            texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

            // The store link follows the running platform.
            string url = Application.platform == RuntimePlatform.IPhonePlayer
                ? "itunes.apple.com/app/id0000000000"
                : "http://play.google.com/store/apps/details?id=com.example.wire";

            // The localized template gets the score as argument 0 and the store link as argument
            // 1.
            string message = string.Format(LanguageManager.Instance.GetTextValue("Gameover.ShareMessage"), score,
                url);

            AndroidSocialGate.StartShareIntent("Share", message, texture, string.Empty);
            // The texture is destroyed right after the share call, so a new one is made for each
            // share.
            Destroy(texture);
        }

        public void GameOverShare(int score)
        {
            StartCoroutine(GameOverShareInternal(score));
        }

        public void Rate()
        {
            Debug.Log("RATE");
            AndroidURLRunner.OpenRateAppURL();
        }

        public void LikePublisher()
        {
            StartCoroutine(OpenPage("fb://profile/100000000000001", "fb://page/100000000000001",
                "https://www.facebook.com/examplepublisher"));
        }
        public void FollowBen()
        {
            StartCoroutine(OpenPage("fb://profile/100000000000001", "fb://page/100000000000001",
                "https://www.facebook.com/examplecreator/"));
        }

        public void FollowPublisher()
        {
            StartCoroutine(OpenPage("twitter://user?id=1000000001", "twitter://user?user_id=1000000001",
                "https://twitter.com/examplepublisher"));
        }

        public void FollowDeveloper()
        {
            StartCoroutine(OpenPage("twitter://user?id=1000000002", "twitter://user?user_id=1000000002",
                "https://twitter.com/exampledeveloper"));
        }

        public void FollowSorryBro()
        {
            StartCoroutine(OpenPage("twitter://user?id=1000000003", "twitter://user?user_id=1000000003",
                "https://twitter.com/examplecreator"));
        }

        public void LikeSorryBro()
        {
            StartCoroutine(OpenPage("fb://profile/100000000000002", "fb://page/100000000000002",
                "https://www.facebook.com/examplecreator/"));
        }

        public void WatchSorryBro()
        {
            Application.OpenURL("https://www.youtube.com/examplecreator");
        }

        public void WatchPublisher()
        {
            Application.OpenURL("https://www.youtube.com/examplepublisher/");
        }

        private IEnumerator OpenPage(string appUrlIos, string appUrlAndroid, string browserUrl)
        {
            // In the editor only the browser URL is opened; the native path runs on devices.
            if (Application.isEditor)
            {
                Application.OpenURL(browserUrl);
                yield return new WaitForEndOfFrame();
            }
            else
            {
                AndroidURLRunner.OpenURL(appUrlAndroid, browserUrl);
            }
        }

        private void OnApplicationPause()
        {
            leftApp = true;
        }
    }
}
