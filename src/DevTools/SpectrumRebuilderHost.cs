/*
 * Converts a canvas-based spectrum image renderer into a sprite-based renderer instantiated from
 * RendererPrefab, sized to the image's world rect, carrying over its settings and placed under the
 * canvas's parent. The image renderer's parent must hold a Canvas; the canvas's rotation is reset
 * while the copy is built and then restored.
 */
using Assets.Classes.Core;
using Assets.Classes.Foundation.Classes;
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Game;
using Assets.Classes.Game.Sound.Spectrum;
using Assets.Classes.Game.Sound.Spectrum.Images;
using Assets.Classes.Game.Sound.Spectrum.Sprites;
using UnityEngine;

namespace Assets.Classes.DevTools
{
    public class SpectrumRebuilderHost : SingletonEntity<SpectrumRebuilderHost>
    {
        public SpritesSpectrumRenderer RendererPrefab;
        /// <summary>
        /// Encloses the rect and its direct children only, each sized by rect width and height
        /// times uiScaleFactor and centered on its position.
        /// </summary>
        private Bounds CalculateBounds(RectTransform t, float uiScaleFactor = 1)
        {
            var bounds = new Bounds(t.position, new Vector3(t.rect.width, t.rect.height, 0) * uiScaleFactor);
            if (t.childCount > 0)
            {
                foreach (RectTransform child in t)
                {
                    var childBounds = new Bounds(child.position, new Vector3(child.rect.width, child.rect.height, 0) * uiScaleFactor);
                    bounds.Encapsulate(childBounds);
                }
            }
            return bounds;
        }


        public void RebuildImageSpectrumToSpriteSpectrum(SpectrumImageRenderer imagesRenderer)
        {
            var canvas = imagesRenderer.transform.parent.GetComponent<Canvas>();
            // Width and height are read before the canvas rotation is reset, so they are what
            // GetWorldRect reports under the canvas's current rotation.
            var width = imagesRenderer.rectTransform().GetWorldRect().width;
            var height = imagesRenderer.rectTransform().GetWorldRect().height;
            var canvasPosition = canvas.transform.position;
            var canvasRotation = canvas.transform.rotation;
            canvas.transform.rotation = Quaternion.identity;
            var rendererObject = Instantiate(RendererPrefab.gameObject);
            var renderer = rendererObject.GetComponent<SpritesSpectrumRenderer>();
            var bounds = renderer.GetComponent<SpriteRenderer>().bounds;
            Debug.Log("Set " + width + " " + height);
            // Scales the new sprite object so its bounds match the image's width and height; scale
            // keeps that result for the sign changes below.
            Chunk.SetScaleBySize(renderer.gameObject, bounds, width, height);
            var scale = renderer.gameObject.transform.localScale;
            renderer.CustomLenght = imagesRenderer.CustomLenght;
            renderer.CustomMultiplier = imagesRenderer.CustomMultiplier;
            renderer.FromPool = imagesRenderer.FromPool;
            renderer.Preset = imagesRenderer.Preset;
            renderer.Color = imagesRenderer.Color;
            var chameleon = imagesRenderer.GetComponent<CanvasSpectrumRendererChameleon>();
            if (chameleon != null)
            {
                var chameleonSprites = renderer.gameObject.AddComponent<CanvasSpectrumRendererChameleon>();
                chameleonSprites.Renderer = renderer;
                chameleonSprites.Color = chameleon.Color;
            }
            var originalScale = canvas.transform.localScale;
            // A mirrored canvas (negative x or y scale) mirrors the copy on the same axis.
            if (originalScale.x < 0)
            {
                scale.x = scale.x * -1;
            }
            if (canvas.transform.localScale.y < 0)
            {
                scale.y = scale.y*-1;
            }
            renderer.transform.rotation = canvasRotation;
            renderer.transform.position = canvasPosition;
            // Shifts by half the width against the sign of the x scale: width 4 with a positive
            // scale.x places it at canvasX - 2, and a mirrored one at canvasX + 2.
            renderer.transform.SetPositionX(canvasPosition.x+(-Mathf.Sign(scale.x) * (width/2)));
            renderer.transform.parent = imagesRenderer.transform.parent.parent;
            // Set after reparenting, because assigning parent keeps the world scale and would
            // otherwise alter localScale.
            renderer.transform.localScale = scale;
            canvas.transform.rotation = canvasRotation;
            canvas.transform.position = canvasPosition;
        }
    }
}
