 /*
  * Keeps a shared stock of inactive UI Images for spectrum renderers. Awake fills FreeImages with
  * ImagesCount images, the template included. SpawnImage hands out free images or new clones but
  * rejects calls beyond a per-frame limit by returning null. Despawning marks images free at once
  * and hides them through a coroutine spread over frames. Update resets both per-frame counters.
  */
 using System.Collections.Generic;
 using System.Linq;
 using Assets.Classes.Core;
 using UnityEngine;
 using UnityEngine.UI;
 
 namespace Assets.Classes.Game.Sound.Spectrum.Images
 {
     public class SpectrumImagesPool : SingletonEntity<SpectrumImagesPool>
     {
         public int ImagesCount = 100;
         public Image ImageTemplate;
         public List<Image> FreeImages { get; private set; }
 
         public int MaxImagesSpawnPerFrame = 15;
         public int MaxImagesDeactivatesPerFrame = 10;
 
         private int spawnsThisFrame;
         private int deactivationsThisFrame;
 
         /// <summary>
         /// Rejected calls also raise the counter, so every further call this frame fails too.
         /// </summary>
         public Image SpawnImage()
         {
             spawnsThisFrame++;
             if (spawnsThisFrame > MaxImagesSpawnPerFrame)
             {
                 return null;
             }
 
             Image image = FreeImages.FirstOrDefault();
 
             // A reused image is taken off the free list so it cannot be handed out twice.
             if (image != null)
             {
                 image.gameObject.SetActive(true);
                 FreeImages.Remove(image);
                 return image;
             }
             // When the free list is empty a fresh clone is made; it is not tracked until
             // despawned, and the caller parents it.
             image = Instantiate(ImageTemplate.gameObject).GetComponent<Image>();
             image.gameObject.SetActive(true);
             return image;
         }
 
         /// <summary>
         /// Covers only renderers that draw from the pool, and keeps each renderer's own template.
         /// </summary>
         public void DespawnAll()
         {
             SpectrumImageRenderer[] spectrumImageRenderers = FindObjectsOfType<SpectrumImageRenderer>();
             foreach (SpectrumImageRenderer imageRenderer in spectrumImageRenderers.Where(imageRenderer => imageRenderer.FromPool))
             {
                 DespawnImages(imageRenderer.Images.Where(image => image != imageRenderer.TemplateImage));
             }
         }
 
         /// <summary>
         /// Images are reparented and marked free at once but hidden over later frames, unless
         /// spawned again meanwhile. A lazy sequence is enumerated again by the coroutine.
         /// </summary>
         public void DespawnImages(IEnumerable<Image> images)
         {
             foreach (Image image in images)
             {
                 image.transform.SetParent(transform, worldPositionStays: false);
                 FreeImages.Add(image);
             }
 
             StartCoroutine(DeactivateImagesContinuously(images));
         }
 
         /// <summary>
         /// Uses the counter shared by all despawn coroutines, waiting for the end of the frame
         /// once the limit is passed.
         /// </summary>
         System.Collections.IEnumerator DeactivateImagesContinuously(IEnumerable<Image> images)
         {
             foreach (Image i in images)
             {
                 deactivationsThisFrame++;
                 if (deactivationsThisFrame > MaxImagesDeactivatesPerFrame)
                 {
                     yield return new WaitForEndOfFrame();
                 }
                 // Skips images spawned again since the despawn call, so active bars are not
                 // hidden.
                 if (FreeImages.Contains(i))
                 {
                     i.gameObject.SetActive(false);
                 }
             }
         }
 
         void Update()
         {
             spawnsThisFrame = 0;
             deactivationsThisFrame = 0;
         }
         
         void Awake()
         {
             FreeImages = new List<Image>();
             FreeImages.Add(ImageTemplate);
             ImageTemplate.gameObject.SetActive(false);
             // The template counts as one of ImagesCount, so 100 gives the template plus 99
             // clones.
             for (int i = 0; i < (ImagesCount - 1); i++)
             {
                 Image image = Instantiate(ImageTemplate.gameObject).GetComponent<Image>();
                 image.transform.SetParent(transform, worldPositionStays: false);
                 image.gameObject.SetActive(false);
                 FreeImages.Add(image);
             }
         }
     }
 }
