/*
 * Public handlers for the credits screen. Each method makes one fixed call: most go to the
 * External.Social singleton to open a page, and DeveloperMail starts a mail through
 * AndroidSocialGate. The class holds no state, so the handlers can fire in any order.
 */
using Assets.Classes.Game.External;
using Assets.Classes.Core;
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game
{
    public class CreditsCallbacks : MonoBehaviour
    {
        public void DeveloperTwitter()
        {
            External.Social.Instance.FollowDeveloper();
        }

        public void DeveloperMail()
        {
            // Every argument is a fixed string or null, so nothing from the game's state goes into
            // the mail.
            AndroidSocialGate.SendMail("Contact", string.Empty, "My E-mail Subject", "contact@developer.example", null);
        }

        public void PublisherTwitter()
        {
            External.Social.Instance.FollowPublisher();
        }

        public void PublisherFacebook()
        {
            External.Social.Instance.LikePublisher();
        }

        public void PublisherYoutube()
        {
            External.Social.Instance.WatchPublisher();
        }

        public void SorryBroTwitter()
        {
            External.Social.Instance.FollowSorryBro();
        }

        public void SorryBroFacebook()
        {
            External.Social.Instance.LikeSorryBro();
        }

        public void SorryBroYoutube()
        {
            External.Social.Instance.WatchSorryBro();
        }
    }
}
