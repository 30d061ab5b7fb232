 /*
  * Toggles SpectrumManager's spectrum-supported flag on each Switch call.
  */
 using Assets.Classes.Core;
 
 namespace Assets.Classes.Game.Sound.Spectrum
 {
     public class SpectrumSwitcher : SingletonEntity<SpectrumSwitcher>
     {
         public void Switch()
         {
             SpectrumManager.Instance.IsSpectrumSupported =
               !SpectrumManager.Instance.IsSpectrumSupported;
         }
     }
 }
