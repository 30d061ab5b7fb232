/*
 * Shows one decimal digit of the gameplay score, chosen by DigitIndex, where 0 is the units place.
 * Each frame Update gets the digit from GetDigitFromNumber. When the score is too short to have
 * that digit, the text is hidden and the optional companion object is deactivated. Otherwise both
 * are shown and the text is set to the digit. Awake shows "0" before the first Update.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Core.States;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game
{
    public class ScoreDigitBox : MonoBehaviour
    {
        public GameObject GOToDisableIfDigitnotExist;
        public int DigitIndex;

        public Text UINumber;

        private int currentDigit;

        private bool goWasDisabled;

        public int GetDigitFromNumber(int number, int digitIndex)
        {
            // Index 0 is the units digit; an index past the number's last digit gives -1.
            var digits = number.ToString(CultureInfo.InvariantCulture);
            if (digitIndex >= digits.Length)
            {
                return -1;
            }
            // Counting from the right: for 407 and index 1 the string "407" has length 3, so
            // character 3-1-1=1 ('0') is taken, and subtracting '0' gives 0.
            return digits[digits.Length - 1 - digitIndex] - '0';
        }

        private void Update()
        {
            // The score is truncated to an int before its digits are taken, so 12.9 gives the same
            // digits as 12.
            currentDigit = GetDigitFromNumber((int)Gameplay.Instance.CurrentScore, DigitIndex);

            // -1 marks a place beyond the score's length, for example index 2 when the score is
            // 45.
            if (currentDigit == -1)
            {
                UINumber.enabled = false;
                if (GOToDisableIfDigitnotExist != null)
                {
                    GOToDisableIfDigitnotExist.SetActive(false);
                    goWasDisabled = true;
                }
            }
            else
            {            
                // The companion object is reactivated every frame while the digit exists, which
                // undoes the deactivation above once the score grows long enough.
                if (GOToDisableIfDigitnotExist != null)
                {
                    GOToDisableIfDigitnotExist.SetActive(true);
                }

                UINumber.enabled = true;
                UINumber.text = currentDigit.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void Awake()
        {
            UINumber.text = "0";
            currentDigit = 0;
        }
    }
}
