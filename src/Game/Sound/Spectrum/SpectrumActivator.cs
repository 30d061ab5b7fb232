/*
 * Component with a parameterless Switch method that other objects can call.
 */
using UnityEngine;
using Assets.Classes.Core;

namespace Assets.Classes.Game.Sound.Spectrum
{
    public class SpectrumActivator : MonoBehaviour
    {
        public void Switch()
        {
        }
    }
}
