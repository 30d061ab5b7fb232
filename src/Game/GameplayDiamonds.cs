/*
 * Shows the diamond counter during play as diamonds/skin price, rewriting the text only when
 * TelbetorGame.Diamonds has changed. Show plays the Show animation on both animators at once; Hide
 * plays Hide after a 0.34 s delay.
 */
namespace Assets.Classes.Game
{
    using Assets.Classes.Core;
    using UnityEngine;
    using UnityEngine.UI;

    public class GameplayDiamonds : SingletonEntity<GameplayDiamonds>
    {
        public Animator Animator { get; private set; }
        
        public Animator Score;
        
        public Text Text { get; private set; }
       
        private int lastDiamonds;

        private void Update()
        {
            if (lastDiamonds != TelbetorGame.Instance.Diamonds)
            {
                lastDiamonds = TelbetorGame.Instance.Diamonds;
                Text.text = lastDiamonds + "/" + Skins.Skins.SkinPrice;
            }
        }

        public void Show()
        {
            Score.Play("Show");
            Animator.Play("Show");
        }

        public void Hide()
        {
            // HideDelayed is called through Invoke by its name string, so it must keep that name.
            Invoke("HideDelayed", 0.34f);
        }

        public void HideDelayed()
        {
            Score.Play("Hide");
            Animator.Play("Hide");
        }

        private void Awake()
        {
            // Starting at -1 makes the first Update write the text for any non-negative count.
            lastDiamonds = -1;
            Animator = this.GetComponent<Animator>();
            Text = GetComponentInChildren<Text>();
        }
    }
}
