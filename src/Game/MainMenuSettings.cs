/*
 * Runs the settings popup. Show and Hide slide the popup between the hidden and shown anchors
 * while fading the alpha of a backdrop, and the button handlers broadcast the chosen option
 * through GameMessenger. Each slide sets CurrentState to an in-progress value when it starts and
 * to the end value when it completes, broadcasting every change. This class listens to its own
 * broadcast to keep the backdrop active for any state but Hided. Backdrop taps and the close
 * button act only in the Showed state. The no-ads button is hidden at start if ads are already
 * removed, and again when the purchase event arrives.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Game.External;
using Assets.Classes.Game.Sound;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Classes.Game
{
	public class MainMenuSettings : SingletonEntity<MainMenuSettings>
    {
        public const string MainMenuSettingsClickEventName = "MainMenuSettingsClick";
        public const string MainMenuStateChangedEventName = "MainMenuStateChanged";

        public Image UIBackground;
        public Image UIPopup;
        public Graphic UINoAdsButton;

        public float ShowTime = 0.5f;
        public Ease ShowEase = Ease.OutBack;

        public float HideTime = 0.3f;
        public Ease HideEase = Ease.InBack;

        public enum MainMenuSettingsOption
        {
            SoundState,
            RestorePurchases,
            RemoveAds
        }

        public enum MainMenuSettingsState
        {
            Hided,
            Showed,
            Showing,
            Hiding
        }

        /// <summary>
        /// Backdrop colour as set in the scene, captured in Awake. The fades use it as the full
        /// value and a zero-alpha copy of it as the empty one.
        /// </summary>
        private Color showedBackgroundColor;
        private GraphicRaycaster raycaster;

        public RectTransform HidedAnchor;
        public RectTransform ShowedAnchor;

        public MainMenuSettingsState CurrentState { get; private set; }

        /// <summary>
        /// The backdrop starts active but transparent and stays active until a change to Hided
        /// deactivates it. The popup starts at the hidden anchor.
        /// </summary>
        private void Awake()
        {
			// OnPointerClick uses the parent canvas's raycaster to test what lies under the
			// pointer.
			raycaster = GetComponentInParent<Canvas>().GetComponent<GraphicRaycaster>();
			showedBackgroundColor = UIBackground.color;
            CurrentState = MainMenuSettingsState.Hided;
            
            GameMessenger.AddListener<MainMenuSettingsState>(MainMenuStateChangedEventName, OnSettingsStateChanged);
            GameMessenger.AddListener(Ads.NoAdsPurchasedEventName, OnAdsRemoved);

            UIBackground.gameObject.SetActive(true);
			UIBackground.color = new Color(showedBackgroundColor.r, showedBackgroundColor.g, showedBackgroundColor.b, 0.0f);
            UIPopup.rectTransform.position = HidedAnchor.position;
        }

        void Start()
        {
            if (Ads.Instance.IsAdsRemoved)
            {
                UINoAdsButton.gameObject.SetActive(false);
            }
        }


        private void FireSettingsClickEvent(MainMenuSettingsOption option)
        {
            GameMessenger.Broadcast(MainMenuSettingsClickEventName, option);
        }

        private void FireStateChangedEvent(MainMenuSettingsState state)
        {
            GameMessenger.Broadcast(MainMenuStateChangedEventName, state);
        }

        public void OnSoundClick()
        {
            FireSettingsClickEvent(MainMenuSettingsOption.SoundState);
        }

        public void OnRestorePurchasesClick()
        {
            Debug.Log("Restore");
            FireSettingsClickEvent(MainMenuSettingsOption.RestorePurchases);
        }

        public void OnCopyrightClick()
        {
            Debug.Log("OnCopyrightClick");
        }

        /// <summary>
        /// The purchase is requested before the option is broadcast. The button itself is hidden
        /// only when the purchased event arrives.
        /// </summary>
        public void OnRemoveAdsClick()
        {
            Ads.Instance.PurchaseNoAds();
            FireSettingsClickEvent(MainMenuSettingsOption.RemoveAds);
        }

        public void OnCloseClick()
        {
            // Like a background tap, ignored during a slide so show and hide never run together.
            if(CurrentState != MainMenuSettingsState.Showed)
                return;
            Hide();
        }

        /// <summary>
        /// Hides only when the hits include the backdrop but not the popup, so taps on the popup
        /// keep it open. The event data is cast to PointerEventData for the raycast.
        /// </summary>
        public void OnPointerClick(BaseEventData eventData)
        {
            if(CurrentState != MainMenuSettingsState.Showed)
                return;

            var data = eventData as PointerEventData;
            var results = new List<RaycastResult>();
            raycaster.Raycast(data, results);

            if(results.Any(result => result.gameObject.Equals(UIBackground.gameObject)) &&
                !results.Any(result => result.gameObject.Equals(UIPopup.gameObject)))
            {
                Hide();
            }
        }

        /// <summary>
        /// Any state other than Hided, including Showing and Hiding, keeps the backdrop active so
        /// it stays visible during both slides.
        /// </summary>
        private void OnSettingsStateChanged(MainMenuSettingsState newState)
        {
            if(newState != MainMenuSettingsState.Hided)
                UIBackground.gameObject.SetActive(true);
            else
                UIBackground.gameObject.SetActive(false);
        }

        private void OnAdsRemoved()
        {
            UINoAdsButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// The popup jumps to the start anchor at once. CurrentState changes only when the tween
        /// starts and when it completes, so until the start callback fires it keeps its previous
        /// value.
        /// </summary>
        private void TweenPopupPosition(RectTransform posFrom, RectTransform posTo, float time, Ease ease, MainMenuSettingsState progressState, MainMenuSettingsState resultState)
        {
            UIPopup.rectTransform.position = posFrom.position;
            UIPopup.rectTransform.DOMove(posTo.position, time).SetEase(ease).OnStart(() =>
                  {
                      CurrentState = progressState;
                      FireStateChangedEvent(CurrentState);
                  }).OnComplete(() =>
                  {
                      CurrentState = resultState;
                      FireStateChangedEvent(CurrentState);
                  });
        }

        private void TweenBackgroundColor(Color colorFrom, Color colorTo, float time, Ease ease)
        {
            UIBackground.color = colorFrom;
            UIBackground.DOColor(colorTo, time).SetEase(ease);
        }

        /// <summary>
        /// With the defaults, the popup slides in for 0.5 s with OutBack and the backdrop fades in
        /// over 0.25 s.
        /// </summary>
        public void Show()
        {
            UIBackground.gameObject.SetActive(true);
            TweenPopupPosition(HidedAnchor, ShowedAnchor, ShowTime, ShowEase, MainMenuSettingsState.Showing, MainMenuSettingsState.Showed);
            TweenBackgroundColor(new Color(showedBackgroundColor.r, showedBackgroundColor.g, showedBackgroundColor.b, 0.0f), showedBackgroundColor, ShowTime / 2.0f, Ease.Linear);
        }

        public void Hide()
        {
            // The backdrop fade-out also uses ShowTime / 2, which is 0.25 s with the defaults,
            // while the popup slides for HideTime, 0.3 s.
            TweenPopupPosition(ShowedAnchor, HidedAnchor, HideTime, HideEase, MainMenuSettingsState.Hiding, MainMenuSettingsState.Hided);
            TweenBackgroundColor(showedBackgroundColor, new Color(showedBackgroundColor.r, showedBackgroundColor.g, showedBackgroundColor.b, 0.0f), ShowTime / 2.0f, Ease.Linear);
        }

	}
}
