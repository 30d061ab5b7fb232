 /*
  * Draws a bar-style spectrum from UI Images placed side by side under this transform, one per
  * spectrum band. Start picks the generator for Preset and computes a bar width, then a coroutine
  * adds the bars over several frames, taking them from SpectrumImagesPool when FromPool holds or
  * cloning TemplateImage. TemplateImage itself is reused as the first bar. Update waits until
  * spawning ends, then scales each bar's height from the generator's current data. OnDestroy
  * returns every bar but the template to the pool.
  */
 using System;
 using System.Collections.Generic;
 using System.Linq;
 using Assets.Classes.Core;
 using Assets.Classes.Foundation.Classes;
 using Assets.Classes.Foundation.Extensions;
 using Assets.Classes.Game.Skins;
 using UnityEngine;
 using UnityEngine.UI;
 
 namespace Assets.Classes.Game.Sound.Spectrum.Images
 {
     public class SpectrumImageRenderer : SpectrumRendererBase
     {
         public float ImagesOffset = 1;
         public Image TemplateImage;
         public bool IsEnabled = true;
         public bool FromPool = true;
         public float MinScale = 0.1f;
         /// <summary>
         /// When -1, ImagesCount follows the generator's SLenght; Start caps larger values at
         /// SLenght.
         /// </summary>
         public int CustomLenght = -1;
         public float CustomMultiplier = 1;
         public SpectrumGeneratorBase.SpectrumMeshGeneratorPreset Preset;
         public bool InitialyDisabled = false;
         private bool isAllImagesSpawned;
 
         public List<Image> Images { get; private set; }
         public SpectrumImagesGenerator Generator { get; private set; }
 
         public int ImagesCount
         {
             get
             {
                 return (CustomLenght == -1) ? Generator.SLenght : CustomLenght;
             }
         }
 
         /// <summary>
         /// Sets x position and width while keeping the current height, and applies the renderer's
         /// Color.
         /// </summary>
         private void PositionImage(Image i,
           float lx, float width)
         {
             i.rectTransform.anchoredPosition = new Vector2(lx, 0);
             i.rectTransform.sizeDelta = new Vector3(width,
               i.rectTransform.sizeDelta.y);
             i.color = Color;
         }
         /// <summary>
         /// Returns null when the pool refuses a spawn, so callers must retry.
         /// </summary>
         private Image CreateImage(float lx, float width)
         {
             Image img;
             if (!FromPool)
             {
                 img = Instantiate(TemplateImage);
             }
             else
             {
                 img = SpectrumImagesPool.Instance.SpawnImage();
                 if (img == null) return null;
             }
             // Pooled images come back parented to the pool, so the template's scale is copied and
             // the image is moved under this renderer with local coordinates.
             img.rectTransform.localScale = TemplateImage.rectTransform.localScale;
             img.rectTransform.SetParent(transform, worldPositionStays: false);
             PositionImage(img, lx, width);
             return img;
         }
 
         /// <summary>
         /// Splits this rect's width evenly among ImagesCount bars and removes the gap; for a width
         /// of 400, 20 bars and ImagesOffset 1 this gives 400 / 20 - 1 = 19.
         /// </summary>
         private float CalculateImageWidth()
         {
             float width = Mathf.Abs(transform.rectTransform().sizeDelta.x);
 
             return Mathf.Abs(width / ImagesCount - ImagesOffset);
         }
 
         /// <summary>
         /// Spawns at most one new bar per frame (two tries) so the pool's per-frame spawn limit is
         /// not hit by one renderer.
         /// </summary>
         private System.Collections.IEnumerator GenerateImages(float w)
         {
             // Rotation is held at identity while spawning and restored once the loop ends.
             Quaternion oldRot = transform.rotation;
             transform.rotation = Quaternion.identity;
             int c = ImagesCount;
             float x = 0;
             int frames = 0;
             int loops = 0;
             Images = new List<Image>();
             // The template becomes bar 0 at x = 0, so the loop starts at 1.
             PositionImage(TemplateImage, 0, w); 
             Images.Add(TemplateImage);
             for (int i = 1; i < c; i++)
             {
                 yield return new WaitForEndOfFrame();
                 loops++;
                 // x stays 0, so bar i sits at (ImagesOffset + w) * i; with w = 19 and offset 1,
                 // bar 3 is at 60.
                 Image img = CreateImage((x + ImagesOffset + w) * i, w);
                 if (img == null)
                 {
                     img = CreateImage((x + ImagesOffset + w) * i, w); //trying again to create image, may be pool just miss request
                     yield return new WaitForEndOfFrame();
                 }
 
                 if (img == null)
                 {
                     // Stepping i back makes the same slot retry on the next frame.
                     i--;
                     frames++;
                 }
                 else
                 {
                     Images.Add(img);
                     if (frames > 90)
                     {
                         Debug.Log("Failed to create an image in 90 frames. skipped");
                         break;
                     }
                 }
                 // Caps the total frames spent spawning, so with a starved pool fewer than
                 // ImagesCount bars may exist.
                 if (loops > 300)
                 {
                     Debug.Log("Too many loops detected!");
                     break;
                 }
             }
             isAllImagesSpawned = true;
             transform.rotation = oldRot;
             if (InitialyDisabled)
             {
                 foreach (Image image in Images)
                 {
                     image.enabled = false;
                 }
             }
         }
 
         void Awake()
         {
             Image i = GetComponent<Image>();
             if (i != null) i.enabled = false;
         }
         /// <summary>
         /// Runs after every Awake, so SpectrumManager and the pool are set up by the time these
         /// checks run.
         /// </summary>
         void Start()
         {
             if (!SpectrumManager.Instance.IsSpectrumSupported)
             {
                 // OnDestroy skips despawning while spectrum is unsupported; disabled so Update does
                 // not run before the deferred destroy.
                 enabled = false;
                 Destroy(gameObject);
                 return;
             }
             if (FromPool)
             {
                 // Without a pool, bars are cloned from TemplateImage instead.
                 FromPool = SpectrumImagesPool.IsExist;
             }
             Generator = SpectrumManager.Instance.GetImageGeneratorByPreset(Preset);
 
             if (CustomLenght > Generator.SLenght)
             {
                 CustomLenght = Generator.SLenght;
             }
 
 
             float width = CalculateImageWidth();
 
             StartCoroutine(GenerateImages(width));
         }
 
         void Update()
         {
             // Visibility follows IsEnabled every frame, even before spawning ends or when Color
             // is transparent.
             if (!IsEnabled)
             {
                 for (int i = 0; i < Images.Count; i++)
                 {
                     Images[i].enabled = false;
                 }
             }
             else
             {
                 for (int i = 0; i < Images.Count; i++)
                 {
                     Images[i].enabled = true;
                 }
             }
             // Skips scaling for an almost invisible Color or while the coroutine is still adding
             // bars.
             if (Math.Abs(Color.a) < 0.001f) return;
             if (!isAllImagesSpawned) return;
             float[] data = Generator.CurrentData;
 
             if (data == null || !data.Any()) return;
 
             // Only bars with a matching data entry are scaled; extra bars keep their last height.
             for (int i = 0; i < Images.Count; i++)
             {
                 if (data.Length > i)
                 {
                     Image img = Images[i];
                     if (img.color != Color) img.color = Color;
 
                     // Bar height is data times both multipliers, clamped to [MinScale, 1.5]; with
                     // MinScale 0.1, 0.5 × 2 × 1 gives 1.0, 0.01 gives 0.1 and 2.0 gives 1.5.
                     float scale = Mathf.Clamp(data[i] * CustomMultiplier * SkinSound.GetCurrentSpectrumMultiplier(), MinScale, 1.5f);
 
                     img.transform.SetScaleY(scale);
                 }
             }
         }
 
         void OnDestroy()
         {
             // The template is left out because it belongs to this renderer, not to the pool.
             if (FromPool && SpectrumImagesPool.IsExist &&
               SpectrumManager.Instance.IsSpectrumSupported)
             {
                 SpectrumImagesPool.Instance.DespawnImages(
                   Images.Where(image => !image.Equals(TemplateImage)));
 
             }
         }
     }
 }
