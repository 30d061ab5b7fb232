/*
 * Extends the camera to set up image effects and record its starting height on Awake. On every
 * LateUpdate it copies the current theme's background colour and shifts its height by a fraction
 * of the player header's vertical movement from a recorded anchor.
 */
using System;
using Assets.Classes.Core;
using Assets.Classes.Foundation.Extensions;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Assets.Classes.Game {
    public class GameCamera : RoseCamera {
        private VignetteAndChromaticAberration vignette = null;
        private float yOffsetCameraAnchor = 0;
        /// <summary>
        /// -999 means the anchor has not been set, and UpdateYOffset does nothing until
        /// InitializeYOffsetPlayerAnchor supplies a value.
        /// </summary>
        private float yOffsetPlayerAnchor = -999;

        public static GameCamera Instance {
            get { return RoseCamera.Instance as GameCamera; }
        }

        public float YOffsetMultiplier = 0.1f;

        public void SetupVignette() {
            // At startup this path destroys the vignette component and sets antialiasing to 4.
            DisableGfxEffects();
        }

        public bool IsHighendDevice { get; private set; }

        private void InitializeGfxEffects() {
            IsHighendDevice = true;

            vignette = GetComponent<VignetteAndChromaticAberration>();
            SetupVignette();
        }

        public void EnableGfxEffects() {
            vignette.enabled = true;
            QualitySettings.antiAliasing = 0;
        }

        public void DisableGfxEffects() {
            QualitySettings.antiAliasing = 4;
            Time.fixedDeltaTime = 0.02f;
            Destroy(vignette);
        }


        private void UpdateBackgroundColor() {
            Camera.backgroundColor = ColorThemes.Instance.CurrentTheme.BackgroundColor2;
        }

        private void UpdateYOffset() {
            // The sentinel is matched within a tolerance of 0.1. While the header is not moving,
            // the camera keeps its last height.
            if (Math.Abs(yOffsetPlayerAnchor - -999f) < 0.1f || !Player.Instance.IsHeaderMoving) {
                return;
            }

            float currPosition = Player.Instance.GetHeaderPosition().y;
            float diff = currPosition - yOffsetPlayerAnchor;

            // Example: with a camera anchor of 0, a player anchor of 2, a header y of 7 and a
            // multiplier of 0.1, diff is 5 and the camera moves to y 0.5.
            Camera.transform.SetPositionY(yOffsetCameraAnchor + diff * YOffsetMultiplier);
        }

        public void InitializeYOffsetPlayerAnchor(float y) {
            this.yOffsetPlayerAnchor = y;
        }

        public void ResetYOffset() {
            Camera.transform.SetPositionY(yOffsetCameraAnchor);
        }

        private void InitializeYOffset() {
            // This runs in Awake, before base.Awake, so the scene's starting height becomes the
            // base that all offsets are added to.
            yOffsetCameraAnchor = transform.GetPositionY();
        }


        protected override void Awake() {
            InitializeGfxEffects();
            InitializeYOffset();

            base.Awake();
        }

        /// <summary>
        /// This replaces the base LateUpdate and does not call it.
        /// </summary>
        protected override void LateUpdate() {
            UpdateBackgroundColor();
            UpdateYOffset();
        }
    }
}
