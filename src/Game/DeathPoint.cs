/*
 * A singleton marker sprite that stays hidden until ShowAt places it at a world point. It then
 * pops in, scaling from zero and turning back to the scale and rotation that Awake captured from
 * the scene. Both tweens use SetUpdate(true), so they run on unscaled time and still play while
 * Time.timeScale is 0.
 */
using System.Collections;
using Assets.Classes.Core;
using Assets.Classes.Foundation.Extensions;
using DG.Tweening;
using UnityEngine;

namespace Assets.Classes.Game
{
    public class DeathPoint : SingletonEntity<DeathPoint>
    {
        public SpriteRenderer SpriteRenderer;

        private float initialScale;
        private float initialRotation;

        public void ShowAt(Vector3 p)
        {
            SpriteRenderer.enabled = true;


            transform.position = p;
            // Z is set to a fixed depth for the first frame; FixVisibility later moves it to a
            // depth relative to the camera.
            transform.SetPositionZ(-1424);
            transform.localScale = Vector3.zero;
            transform.DOScale(initialScale, 0.35f).SetEase(Ease.OutBack).SetUpdate(true);
            // The sprite starts 45 degrees short of its resting angle. For example, a rest of 30
            // starts at -15 and turns to 30 over 0.35 s.
            transform.SetRotationZ(initialRotation - 45);
            transform.DORotate(new Vector3(0, 0, initialRotation), 0.35f).SetEase(Ease.OutBack).SetUpdate(true);

            StartCoroutine(FixVisibility());
        }

        private IEnumerator FixVisibility()
        {
            yield return new WaitForEndOfFrame();
            // The coroutine runs after the frame ends, when the camera has its final position, and
            // places the marker 18 units in front of the camera's z.
            transform.SetPositionZ(GameCamera.Instance.transform.position.z + 18);
        }

        public void Hide()
        {
            SpriteRenderer.enabled = false;
        }

        private void Awake()
        {
            // Only x is stored, and it is later used as a uniform scale by DOScale(float), so a
            // non-uniform scene scale becomes uniform on the next ShowAt.
            initialScale = transform.localScale.x;
            // The z angle in degrees is later used as the resting rotation.
            initialRotation = transform.rotation.eulerAngles.z;

            // The marker starts hidden; only ShowAt turns the renderer back on.
            Hide();
        }
    }
}
