/*
 * Runs a three-mode reward button that offers a paid skin unlock, a free diamond grant, or a
 * countdown until the next free grant. SetupGacha picks the mode through GetCurrentGachaType and
 * shows the matching object. OnClick applies the reward and then calls SetupGacha again.
 * UpdateGacha, when called repeatedly, refreshes the countdown and leaves Cooldown once it runs
 * out. The time of the last diamond claim is saved under "GachaTime" and read back in Awake, and
 * NewSkinIndex holds the pending skin, with -1 meaning none has been picked yet.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Core.States;
using Assets.Classes.Game.Skins;
using Assets.Classes.Game.Sound;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game.GachaSystem {
    public class Gacha : SingletonEntity<Gacha> {
        /// <summary>
        /// DateTime.MinValue means no claim has been made yet, so GetCurrentGachaType offers
        /// Diamonds without waiting for a cooldown.
        /// </summary>
        private DateTime lastDiamondsGachaUseTime;
        public GameObject SkinGacha;
        public GameObject CooldownGacha;
        public GameObject DiamondsGacha;

        public Image SkinGachaTheme1;
        public Image SkinGachaTheme2;
        public Image SkinGachaTheme3;
        public Image SkinGachaTheme4;

        public Text CooldownText;
        /// <summary>
        /// Measured in seconds, because it is compared with TimeSpan.TotalSeconds.
        /// </summary>
        public float CooldownTime = 10;
        public int DiamondsAmount = 5;

        public GachaType CurrentGachaType { get; private set; }

        public int NewSkinIndex { get; private set; }

        public enum GachaType {
            Cooldown,
            Diamonds,
            Skin
        }

        /// <summary>
        /// Hides all three objects and then shows only the one equal to o; an object that matches
        /// none of them leaves all three hidden.
        /// </summary>
        private void EnableGachaObject(GameObject o) {
            SkinGacha.gameObject.SetActive(false);
            CooldownGacha.gameObject.SetActive(false);
            DiamondsGacha.gameObject.SetActive(false);

            if (SkinGacha == o) {
                SkinGacha.gameObject.SetActive(true);
            }
            if (CooldownGacha == o) {
                CooldownGacha.gameObject.SetActive(true);
            }
            if (DiamondsGacha == o) {
                DiamondsGacha.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Checks modes in priority order: Skin, then Diamonds, then Cooldown. For example, with
        /// CooldownTime 10, a claim 12 s ago gives Diamonds because 12 &gt; 10, while a claim 8 s
        /// ago gives Cooldown, unless the skin test passes first.
        /// </summary>
        public GachaType GetCurrentGachaType() {
            if (TelbetorGame.Instance.Diamonds >= Skins.Skins.SkinPrice
                && Skins.Skins.Instance.HasLockedGemSkins) {
                return GachaType.Skin;
            }

            if (lastDiamondsGachaUseTime == DateTime.MinValue
                || (DateTime.Now - lastDiamondsGachaUseTime).TotalSeconds > CooldownTime) {
                return GachaType.Diamonds;
            }

            return GachaType.Cooldown;
        }

        public void UpdateNewSkinIndex() {
            // Rolls again only when a skin is already pending; while the index is -1 it stays -1
            // and SetupGacha picks the skin.
            if (NewSkinIndex != -1) {
                NewSkinIndex = Skins.Skins.Instance.GetRandomSkinToUnlock();
            }
        }

        public void OnClick() {
            // Clicks during Cooldown do nothing and send no telemetry.
            if (CurrentGachaType == GachaType.Cooldown) {
                return;
            }

            Telemetry.Instance.SendGachaClick(CurrentGachaType);

            if (CurrentGachaType == GachaType.Diamonds) {
                TelbetorGame.Instance.Diamonds += DiamondsAmount;
                SoundManager.Instance.PlaySfx(SoundManager.Instance.CashSound);
                lastDiamondsGachaUseTime = DateTime.Now;
                // The time is written with the invariant culture so that the invariant parse in
                // Awake reads it back.
                RoseGame.Instance.Database.SetString("GachaTime", lastDiamondsGachaUseTime.ToString(CultureInfo.InvariantCulture));
                // Because the claim time was just set, the refreshed mode is Cooldown unless the
                // skin test passes.
                SetupGacha();

            } else if (CurrentGachaType == GachaType.Skin) {
                // The pending skin is unlocked first and SkinPrice is charged afterwards.
                Skins.Skins.Instance.UnlockSkin(NewSkinIndex);
                TelbetorGame.Instance.Diamonds -= Skins.Skins.SkinPrice;
                // The skin data is read before NewSkinIndex is cleared, because that index is
                // needed to find it.
                SkinData skin = Skins.Skins.Instance.GetSkinWithIndex(NewSkinIndex);
                // Cleared before SetupGacha, so a following Skin mode rolls a fresh locked skin.
                NewSkinIndex = -1;
                SetupGacha();
                // The unlocked skin becomes the active theme and current skin before it is shown
                // on the game-over screen.
                ColorThemes.Instance.ChangeSkin(skin);
                Skins.Skins.Instance.CurrentSkinIndex = skin.Index;
                GameOver.Instance.ShowNewSkin(skin);
            }
        }

        public void SetupGacha() {

            // The mode is worked out again on every call, so the earlier value does not carry
            // over.
            CurrentGachaType = GetCurrentGachaType();

            if (CurrentGachaType == GachaType.Skin) {
                EnableGachaObject(SkinGacha);
                // A skin that is already pending is kept, so repeated setups show the same
                // preview.
                if (NewSkinIndex == -1) {
                    NewSkinIndex = Skins.Skins.Instance.GetRandomSkinToUnlock();
                }
                var skin = Skins.Skins.Instance.GetSkinWithIndex(NewSkinIndex);
                // Each swatch shows BackgroundColor2 of one of the skin's four themes.
                SkinGachaTheme1.color = skin.Theme1.BackgroundColor2;
                SkinGachaTheme2.color = skin.Theme2.BackgroundColor2;
                SkinGachaTheme3.color = skin.Theme3.BackgroundColor2;
                SkinGachaTheme4.color = skin.Theme4.BackgroundColor2;
            } else if (CurrentGachaType == GachaType.Cooldown) {
                EnableGachaObject(CooldownGacha);
                UpdateCooldownText();
            } else if (CurrentGachaType == GachaType.Diamonds) {
                EnableGachaObject(DiamondsGacha);
            }
        }

        private void UpdateCooldownText() {
            // Integer casts truncate. For example, with CooldownTime 10 and 3.4 s elapsed,
            // timeOpen is 6.6, giving 0 minutes and 6 seconds, which the leading-zero rule turns
            // into "0:06".
            double timeOpen = CooldownTime - (DateTime.Now - lastDiamondsGachaUseTime).TotalSeconds;
            int gameMinutes = (int)(timeOpen / 60.0);
            int gameSeconds = (int)(timeOpen - gameMinutes * 60);

            string secondsText = gameSeconds >= 10 ? gameSeconds.ToString() : "0" + gameSeconds;
            CooldownText.text = gameMinutes.ToString(CultureInfo.InvariantCulture) + ":" + secondsText;
        }

        public void UpdateGacha() {
            // Does work only in Cooldown. On expiry SetupGacha works out the mode again, so the
            // result can be Skin rather than the Diamonds set just before it.
            if (CurrentGachaType == GachaType.Cooldown) {
                double timeOpen = CooldownTime - (DateTime.Now - lastDiamondsGachaUseTime).TotalSeconds;
                if (timeOpen <= 0) {
                    CurrentGachaType = GachaType.Diamonds;
                    SetupGacha();
                } else {
                    UpdateCooldownText();
                }
            }
        }

        void Awake() {
            // No skin is pending at start, so the first Skin setup rolls one.
            NewSkinIndex = -1;
            if (!RoseGame.Instance.Database.ContainsKey("GachaTime")) {
                lastDiamondsGachaUseTime = DateTime.MinValue;
            } else {
                lastDiamondsGachaUseTime = DateTime.Parse(RoseGame.Instance.Database.GetString("GachaTime"), CultureInfo.InvariantCulture);
            }
        }
    }
}
