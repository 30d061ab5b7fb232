/*
 * Shows the gameplay score as whole-number text. Update polls Gameplay.Instance.CurrentScore every
 * frame and rewrites the text only when it differs from the last shown value. Start shows "0" and
 * colours the text with this box's theme element. If no Shadow is assigned, Start destroys the
 * whole object.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.States;
using Assets.Classes.Core.Events;
using DG.Tweening;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game
{
    public class ScoreBox : MonoBehaviour
    {
        public Text UIScoreNumber;
        public ColorTheme.ColorThemeColorElement Color;

        private Vector3 defaultScale;
        private int currentScore;
        public Shadow Shadow;

        private Sequence currentAnimation;
        public bool IsBeatAnimationEnabled = true;
        public float DefaultScaleMultiplier = 1.15f;

        private void Update()
        {
            // The comparison has a 0.01 tolerance, so the text and shadow are touched only on
            // frames where the score has moved away from the cached value.
            if (System.Math.Abs(currentScore - Gameplay.Instance.CurrentScore) > 0.01f)
            {
                // The cast truncates toward zero before display, so a score of 12.9 shows as 12.
                currentScore = (int)Gameplay.Instance.CurrentScore;
                if (UIScoreNumber != null)
                {
                    UIScoreNumber.text = currentScore.ToString(CultureInfo.InvariantCulture);
                }
                if (Shadow != null)
                {
                    // The shadow colour is read from the current theme only when the score
                    // changes, so a theme switch reaches the shadow on the next score change.
                    Shadow.effectColor = ColorThemes.Instance.CurrentTheme.GetColorOfElement(ColorTheme.ColorThemeColorElement.BackgroundColor1);
                }
            }
        }

        private void OnGameBeat()
        {
        }

        private void Start()
        {
            currentScore = 0; 
            if (UIScoreNumber != null)
            {
                UIScoreNumber.text = "0";
                // The text colour is set once here from the current theme and is not updated later
                // in this class.
                UIScoreNumber.color = ColorTheme.Current.GetColorOfElement(Color);
            }

            if (Shadow == null)
            {
                Destroy(gameObject);
            }
        }

        private void OnDestroy()
        {
        }
    }
}
