/*
 * Singleton holding a UI Text reference; Start calls Refresh once when the component starts.
 */
using Assets.Classes.Core;
using Assets.Classes.Game.Sound.Spectrum.Images;
using UnityEngine.UI;

namespace Assets.Classes.Game.Sound.Spectrum
{
    public class SpectrumDevString : SingletonEntity<SpectrumDevString>
    {
        public Text Text;

        public void Refresh()
        {
        }

        private void Start()
        {
            Refresh();
        }
    }
}
