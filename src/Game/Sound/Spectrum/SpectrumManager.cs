 /*
  * Holds a global on/off flag for spectrum display and the list of image generators, and looks up
  * or enables one generator by preset. Renderers read the flag in Start and OnDestroy and obtain
  * their generator here.
  */
 using System.Collections.Generic;
 using System.Linq;
 using Assets.Classes.Core;
 using Assets.Classes.Game.Sound.Spectrum.Images;
 using UnityEngine;
 
 namespace Assets.Classes.Game.Sound.Spectrum
 {
     public class SpectrumManager : SingletonEntity<SpectrumManager>
     {
         public bool IsSpectrumSupported { get; set; }
         /// <summary>
         /// True only when the player uses GPU-based color mode.
         /// </summary>
         public bool IsAffectOnLineColorSupported { get { return Player.Instance.ColorMode == Player.PlayerColorMode.GPUBased; } }
 
 
         public List<SpectrumImagesGenerator> ImageGenerators;
 
         /// <summary>
         /// Enables each generator matching the preset and disables every other; does nothing while
         /// spectrum is unsupported.
         /// </summary>
         public void EnableImageGeneratorWithPreset(SpectrumGeneratorBase.SpectrumMeshGeneratorPreset p)
         {
             if (!IsSpectrumSupported)
                 return;
 
             foreach (SpectrumImagesGenerator generator in ImageGenerators)
             {
                 generator.enabled = (generator.Preset == p);
             }
         }
 
         public SpectrumImagesGenerator GetImageGeneratorByPreset(SpectrumGeneratorBase.SpectrumMeshGeneratorPreset p)
         {
             // Returns null when no generator has the preset.
             return ImageGenerators.FirstOrDefault(generator => generator.Preset == p);
         }
 
         void Awake()
         {
             IsSpectrumSupported = true;
         }
     }
 }
