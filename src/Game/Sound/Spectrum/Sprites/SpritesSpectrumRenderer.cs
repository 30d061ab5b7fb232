using System.Collections.Generic;
using Assets.Classes.Core;
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Game.Skins;
using Assets.Classes.Game.Sound.Spectrum.Images;
using UnityEngine;

namespace Assets.Classes.Game.Sound.Spectrum.Sprites
{
    /// <summary>
    /// The sprite version of SpectrumImageRenderer: the own sprite's area is split into one bar
    /// per spectrum value, each a sprite scaled in height by its value.
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpritesSpectrumRenderer : SpectrumRendererBase
    {
        public float MinScale = 0.1f;
        public int CustomLenght = -1;
        public float CustomMultiplier = 1;
        /// <summary>
        /// Copied from the image renderer it replaces; sprite bars are never pooled.
        /// </summary>
        public bool FromPool;
        public SpectrumGeneratorBase.SpectrumMeshGeneratorPreset Preset;

        private SpectrumImagesGenerator generator;
        private List<SpriteRenderer> bars;

        private void Start()
        {
            if (!SpectrumManager.Instance.IsSpectrumSupported)
            {
                // Update still runs in this frame, before the destroy takes effect.
                enabled = false;
                Destroy(gameObject);
                return;
            }

            generator = SpectrumManager.Instance.GetImageGeneratorByPreset(Preset);
            int count = (CustomLenght == -1 || CustomLenght > generator.SLenght) ? generator.SLenght : CustomLenght;

            var area = GetComponent<SpriteRenderer>();
            var bounds = area.bounds;
            bars = new List<SpriteRenderer>();
            for (int i = 0; i < count; i++)
            {
                var bar = new GameObject("Bar" + i).AddComponent<SpriteRenderer>();
                bar.sprite = area.sprite;
                bar.transform.SetParent(transform, false);
                bar.transform.localScale = new Vector3(1.0f / count, 1, 1);
                bar.transform.position = new Vector3(bounds.min.x + bounds.size.x * (i + 0.5f) / count, bounds.center.y,
                    transform.position.z);
                bars.Add(bar);
            }
            area.enabled = false;
        }

        private void Update()
        {
            float[] data = generator.CurrentData;
            for (int i = 0; i < bars.Count && i < data.Length; i++)
            {
                bars[i].color = Color;
                float scale = Mathf.Clamp(data[i] * CustomMultiplier * SkinSound.GetCurrentSpectrumMultiplier(), MinScale, 1.5f);
                bars[i].transform.SetScaleY(scale);
            }
        }
    }
}
