/*
 * Runs from Build while the Managers and Prefabs roots are still inactive, so every field below is
 * set before any of these components wakes. It puts the spectrum manager, its generators, the bar
 * pool and both switchers under Managers. The renderer prefab goes under Prefabs, which Build
 * leaves inactive.
 */
using System.Collections.Generic;
using Assets.Classes.DevTools;
using Assets.Classes.Game.Sound.Spectrum;
using Assets.Classes.Game.Sound.Spectrum.Images;
using Assets.Classes.Game.Sound.Spectrum.Sprites;
using UnityEngine;

namespace Start
{
    public static partial class SceneBuilder
    {
        /// <summary>
        /// The music spectrum: the manager with a generator per preset, the pool of bar images,
        /// the switchers and the sprite rebuilder with its renderer prefab.
        /// </summary>
        private static void BuildSpectrum()
        {
            var root = Managers.transform;
            var manager = Make<SpectrumManager>("SpectrumManager", root);
            manager.ImageGenerators = new List<SpectrumImagesGenerator>();
            // Each preset gets one generator, named after the preset (for example "ForGameplay
            // Generator") and made a child of the manager.
            foreach (var preset in new[] { SpectrumGeneratorBase.SpectrumMeshGeneratorPreset.ForMainMenu, SpectrumGeneratorBase.SpectrumMeshGeneratorPreset.ForGameplay })
            {
                var generator = Make<SpectrumImagesGenerator>(preset + " Generator", manager.transform);
                generator.Preset = preset;
                // Both generators get the same spectrum settings; only Preset differs between
                // them.
                generator.SChanell = 0;
                generator.SLenght = 32;
                generator.SSamplesCount = 64;
                generator.SWindow = FFTWindow.BlackmanHarris;
                manager.ImageGenerators.Add(generator);
            }

            var pool = UIObj("SpectrumImagesPool", root, 0, 0, 100, 100).AddComponent<SpectrumImagesPool>();
            pool.ImagesCount = 48;
            // The template bar is a child of the pool object itself: white, 20 x 150 pixels.
            pool.ImageTemplate = Img("Pool Bar", pool.transform, 0, 0, 20, 150, Color.white);

            Make<SpectrumSwitcher>("SpectrumSwitcher", root);
            Make<SpectrumImagesPoolSwitcher>("SpectrumImagesPoolSwitcher", root).Pool = pool;

            var host = Make<SpectrumRebuilderHost>("SpectrumRebuilderHost", root);
            var prefab = Make<SpritesSpectrumRenderer>("SpritesSpectrumRenderer", Prefabs.transform);
            // No SpriteRenderer is added here, so this line counts on the renderer component
            // already bringing one.
            prefab.GetComponent<SpriteRenderer>().sprite = Spr("Spectrum Area");
            prefab.MinScale = 0.1f;
            host.RendererPrefab = prefab;
        }
    }
}
