/*
 * A pickup whose sprite and tint follow DiamondIconManager. Spawn resets it for reuse by
 * DiamondPool and reads the current icon. Dispose broadcasts DiamondsDisposed with the diamond
 * itself and shrinks it to zero over 0.2 s. Update reapplies the colour every frame, so a theme or
 * icon change shows on live diamonds at once.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Foundation.Extensions;
using DG.Tweening;
using UnityEngine;

namespace Assets.Classes.Game
{
    public class Diamond : MonoBehaviour
    {
        public bool IsDisposing { get; private set; }

        public const string Tag = "Diamond";

        public const string DiamondsDisposedEN = "DiamondsDisposed";

        private SpriteRenderer sr;

        public void Dispose()
        {
            // The flag is set before the broadcast, so listeners already see the diamond as
            // disposing.
            IsDisposing = true;

            GameMessenger.Broadcast(DiamondsDisposedEN, this);
            transform.DOScale(0, 0.2f);
        }

        private void UpdateColor()
        {
            if (DiamondIconManager.Instance.ShouldUpdateDiamondIconColor)
            {
                sr.color = ColorThemes.Instance.CurrentTheme.GetColorOfElement(ColorTheme.ColorThemeColorElement.BackgroundColor2);
            }
            else
            {
                sr.color = Color.white;
            }
        }

        public void Spawn()
        {
            // The fixed magnitude keeps the sign of x and y, so a mirrored diamond stays mirrored.
            // Mathf.Sign(0) is 1, so after Dispose has shrunk the scale to zero it returns
            // positive.
            transform.localScale = new Vector3(32.21237f * Mathf.Sign(transform.localScale.x), 32.21237f * Mathf.Sign(transform.localScale.y), 32.21237f);
            IsDisposing = false;

            // The renderer is only looked up here, so UpdateColor depends on Spawn having run;
            // Start calls Spawn for diamonds that are not taken from the pool.
            sr = GetComponentInChildren<SpriteRenderer>();
            sr.sprite = DiamondIconManager.Instance.CurrentDiamondIcon;

            UpdateColor();


            sr.enabled = true;
            enabled = true;
            GetComponent<BoxCollider2D>().enabled = true;
        }


        private void Start()
        {
            Spawn();
        }

        private void Update()
        {
            UpdateColor();
        }
    }
}
