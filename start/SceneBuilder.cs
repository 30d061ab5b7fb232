using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Assets.Classes.Core.Events;
using Assets.Classes.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// Builds the scene in code the way the Unity scene holds it: objects under inactive roots,
    /// fields set, then the roots activated, managers first. The camera sees 9 x 16 world units;
    /// an overlay canvas is the 1080 x 1920 screen in pixels; a camera canvas sits in front of the
    /// camera, 120 pixels to a unit. Prefabs stay under an inactive holder.
    /// </summary>
    public static partial class SceneBuilder
    {
        public const float ViewHalfHeight = 8f;
        public const float PixelsPerUnit = 120f;
        public const string PrefsFileName = "playerprefs.prefs";

        public static GameObject Prefabs { get; private set; }
        public static GameObject Managers { get; private set; }
        public static GameObject Interface { get; private set; }
        public static GameObject States { get; private set; }

        private static List<Image> diamondIcons;

        /// <summary>
        /// Destroys whatever a previous build made and builds the scene again. A prefs path given
        /// here replaces PlayerPrefs' file (the program uses one in the working directory).
        /// </summary>
        public static void Build(string prefsPath = null)
        {
            EngineLoop.Reset();
            ResetStatics();
            if (prefsPath != null)
            {
                PlayerPrefs.FilePath = prefsPath;
            }

            diamondIcons = new List<Image>();
            Prefabs = Root("Prefabs");
            Managers = Root("Managers");
            Interface = Root("UI");
            States = Root("States");

            BuildPrefabs();
            BuildManagers();
            BuildGameplay();
            BuildSpectrum();
            BuildMenuUI();
            BuildGameOverUI();
            BuildSkinShopUI();
            BuildDevTools();
            BuildStates();

            Managers.SetActive(true);
            Interface.SetActive(true);
            States.SetActive(true);
        }

        /// <summary>
        /// Statics of the game that outlive a scene: the messenger's listeners (closures of the
        /// old objects) and the once-only lazy initialization.
        /// </summary>
        private static void ResetStatics()
        {
            var listeners = typeof(GameMessenger).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Static);
            ((IDictionary)listeners.GetValue(null)).Clear();
            typeof(LazyInitialization).GetProperty("IsInitialized").SetValue(null, false);
        }

        // ---- helpers ----

        private static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// An object under the parent (parented before any component is added, so nothing wakes
        /// under an inactive root).
        /// </summary>
        private static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        private static T Make<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
        {
            return Obj(name, parent, x, y).AddComponent<T>();
        }

        private static GameObject UIObj(string name, Transform parent, float x, float y, float w, float h)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            var rect = (RectTransform)go.transform;
            rect.localPosition = new Vector3(x, y, 0);
            rect.sizeDelta = new Vector2(w, h);
            return go;
        }

        private static RectTransform Rect(string name, Transform parent, float x, float y, float w = 100, float h = 100)
        {
            return (RectTransform)UIObj(name, parent, x, y, w, h).transform;
        }

        private static Image Img(string name, Transform parent, float x, float y, float w, float h, Color color)
        {
            var image = UIObj(name, parent, x, y, w, h).AddComponent<Image>();
            image.color = color;
            image.sprite = UISprite;
            return image;
        }

        private static Text Txt(string name, Transform parent, float x, float y, string text, float w = 800, float h = 80)
        {
            var t = UIObj(name, parent, x, y, w, h).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>
        /// A button: an image with a label; the typed command `click` calls what it would call.
        /// </summary>
        private static Image Button(string name, Transform parent, float x, float y, string label, float w = 300, float h = 120)
        {
            var image = Img(name, parent, x, y, w, h, Color.white);
            Txt(name + " Label", image.transform, 0, 0, label, w, h).color = Color.black;
            return image;
        }

        /// <summary>
        /// A diamond icon the skin's icon is put on, tinted with the theme while the icon asks for it.
        /// </summary>
        private static Image DiamondIcon(string name, Transform parent, float x, float y)
        {
            var icon = Img(name, parent, x, y, 60, 60, Color.white);
            icon.gameObject.AddComponent<Chameleon>().TargetElement = ColorTheme.ColorThemeColorElement.BackgroundColor2;
            diamondIcons.Add(icon);
            return icon;
        }

        /// <summary>
        /// A screen space overlay canvas: its world units are pixels, centred on the screen.
        /// </summary>
        private static Canvas OverlayCanvas(string name, Transform parent)
        {
            var go = UIObj(name, parent, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
            go.AddComponent<GraphicRaycaster>();
            return go.AddComponent<Canvas>();
        }

        /// <summary>
        /// A screen space camera canvas: in front of the camera (it follows it), pixels scaled to units.
        /// </summary>
        private static Canvas CameraCanvas(string name, Camera camera)
        {
            var go = UIObj(name, camera.transform, 0, 0, Screen.width, Screen.height);
            go.transform.localPosition = new Vector3(0, 0, 10);
            go.transform.localScale = new Vector3(1 / PixelsPerUnit, 1 / PixelsPerUnit, 1);
            go.AddComponent<GraphicRaycaster>();
            var canvas = go.AddComponent<Canvas>();
            canvas.worldCamera = camera;
            return canvas;
        }

        private static readonly Sprite UISprite = Sprite.Create("UISprite", 1, 1);

        private static Sprite Spr(string name, float w = 1, float h = 1)
        {
            return Sprite.Create(name, w, h);
        }

        /// <summary>
        /// A silent clip of that length (8 kHz mono).
        /// </summary>
        private static AudioClip Silent(string name, float seconds)
        {
            return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);
        }

        private static Assets.Classes.Game.Sound.SoundFx Sfx(string name, float volume = 1f)
        {
            return new Assets.Classes.Game.Sound.SoundFx { Clip = Silent(name, 0.3f), Volume = volume };
        }

        /// <summary>
        /// A clip of a length with events: pairs of (time, method), e.g. Clip("Hide", 0.5f, 0.5f, "OnHideComplete").
        /// </summary>
        private static AnimationClip Clip(string name, float length, params object[] events)
        {
            var clip = new AnimationClip(name, length);
            for (int i = 0; i + 1 < events.Length; i += 2)
            {
                clip.AddEvent(Convert.ToSingle(events[i]), (string)events[i + 1]);
            }
            return clip;
        }

        /// <summary>
        /// An Animator with clips; a clip named like a trigger of the list also answers that trigger.
        /// </summary>
        private static Animator Anim(GameObject go, string[] triggers, params AnimationClip[] clips)
        {
            var animator = go.AddComponent<Animator>();
            foreach (var clip in clips)
            {
                animator.AddClip(clip, Array.IndexOf(triggers, clip.name) >= 0 ? clip.name : null);
            }
            return animator;
        }

        private static Animator Anim(GameObject go, params AnimationClip[] clips)
        {
            return Anim(go, new string[0], clips);
        }

        private static Color Hsv(float h, float s, float v)
        {
            h = (h % 1f + 1f) % 1f * 6f;
            int i = (int)h;
            float f = h - i, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            switch (i)
            {
                case 0: return new Color(v, t, p);
                case 1: return new Color(q, v, p);
                case 2: return new Color(p, v, t);
                case 3: return new Color(p, q, v);
                case 4: return new Color(t, p, v);
                default: return new Color(v, p, q);
            }
        }
    }
}
