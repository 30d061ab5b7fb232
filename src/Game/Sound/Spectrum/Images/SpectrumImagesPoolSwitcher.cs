/*
 * Singleton that flips the assigned image pool's GameObject between active and inactive on each
 * Switch call.
 */
using Assets.Classes.Core;
using UnityEngine;

namespace Assets.Classes.Game.Sound.Spectrum.Images
{
    public class SpectrumImagesPoolSwitcher : SingletonEntity<SpectrumImagesPoolSwitcher>
    {
        public SpectrumImagesPool Pool;

        public void Switch()
        {
            Pool.gameObject.SetActive(!Pool.gameObject.activeSelf);
        }
    }
}
