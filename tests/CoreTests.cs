/*
 * Tests for the Database's typed PlayerPrefs values, the aspect, clamp, world rect and
 * non-recurring random helpers, GameMessenger, GameStates changes and ScoreDigitBox. Tests that
 * call Build() read the objects it sets up through the game's singletons, and the rest call the
 * helpers directly. Each test sets up its own values and checks them only through public members
 * and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Classes.Core.Events;
using Assets.Classes.Core.States;
using Assets.Classes.Core.Storage;
using Assets.Classes.Foundation.Classes;
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Game;
using Assets.Classes.Game.Skins;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Storage, foundation helpers, the messenger, state changes and the score digits.
    /// </summary>
    public class CoreTests : SceneTest
    {
        /// <summary>
        /// Each type is written once and then read back. Reading keys that were never written shows
        /// each getter's empty result: null for dates and versions, -1 for longs, false for bools
        /// and an empty string for strings.
        /// </summary>
        [Fact]
        public void DatabaseKeepsDatesLongsVersionsAndBoolsAcrossAReload()
        {
            Build();
            var db = TelbetorGame.Instance.Database;
            // The 89 extra ticks are below a second and below a millisecond, so the equality at
            // the first read only passes if the stored date keeps full tick precision.
            var date = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc).AddTicks(89);
            db.SetDate("date", date);
            // Storing null must read back as null, the same as a key that was never set.
            db.SetDate("none", null);
            db.SetLong("long", -1234567890123L);
            db.SetVersion("version", new Version(1, 2, 3));
            db.SetBool("flag", true);

            // Every read below comes after PlayerPrefs.FilePath is set to PrefsPath; the test's
            // name calls this a reload.
            PlayerPrefs.FilePath = PrefsPath;
            Assert.Equal(date, db.GetDate("date"));
            // Equality on DateTime ignores Kind, so the Kind is checked on its own.
            Assert.Equal(DateTimeKind.Utc, db.GetDate("date").Value.Kind);
            Assert.Null(db.GetDate("none"));
            Assert.Null(db.GetDate("missing"));
            Assert.Equal(-1234567890123L, db.GetLong("long"));
            Assert.Equal(-1, db.GetLong("missing"));
            Assert.Equal(new Version(1, 2, 3), db.GetVersion("version"));
            Assert.Null(db.GetVersion("missing"));
            Assert.True(db.GetBool("flag"));
            // The bool is read straight from PlayerPrefs to show that it is stored as the int 1
            // under the same key.
            Assert.Equal(1, PlayerPrefs.GetInt("flag"));
            Assert.False(db.GetBool("missing"));
            Assert.Equal(string.Empty, db.GetString("missing"));
        }

        /// <summary>
        /// The ratios are 1080/1920 = 0.5625 (9:16), 1536/2048 = 0.75 (3:4) and 640/960 ≈ 0.667
        /// (2:3). The landscape 1920 by 1080 matches none of them and gives Undefined.
        /// </summary>
        [Theory]
        [InlineData(1080, 1920, Aspect.Aspect9x16)]
        [InlineData(1536, 2048, Aspect.Aspect3x4)]
        [InlineData(640, 960, Aspect.Aspect2x3)]
        [InlineData(1920, 1080, Aspect.Undefined)]
        public void AspectIsDetectedFromTheScreenRatio(float width, float height, Aspect aspect)
        {
            Assert.Equal(aspect, AspectDetector.DetectAspect(width, height));
        }

        [Fact]
        public void ClampAndWorldRectMeasureAsTheGameUsesThem()
        {
            // Each component is clamped on its own: x 5 falls to 1, y -5 rises to 0, and z 0.5 is
            // already inside.
            Assert.Equal(new Vector3(1, 0, 0.5f), new Vector3(5, -5, 0.5f).Clamp(Vector3.zero, Vector3.one));

            Build();
            var popup = UnityEngine.Object.FindObjectOfType<MainMenuSettings>().UIPopup.rectTransform;
            popup.position = new Vector3(540, 960, 0);
            // The expected rect is 800 by 900 and centred on the position: 540 - 400 = 140 and 960
            // - 450 = 510, so GetWorldRect returns the bottom-left corner plus the size in world
            // units.
            Assert.Equal(new Rect(140, 510, 800, 900), popup.GetWorldRect());
        }

        [Fact]
        public void NonRecurringRandomGivesEachElementOnceARound()
        {
            var list = new List<int> { 1, 2, 3, 4, 5, 6 };
            for (int round = 0; round < 3; round++)
            {
                // Six picks, one for each element, sorted back into order must equal the list, so
                // no element comes twice within a round. Repeating this for three rounds shows the
                // cycle starts over after the last element is used.
                var picks = list.Select(i => list.NonRecurringRandom()).OrderBy(i => i);
                Assert.Equal(list, picks);
            }
        }

        /// <summary>
        /// A MonoBehaviour that counts its calls, so a listener can be tied to a GameObject that is
        /// later destroyed.
        /// </summary>
        private class Listener : MonoBehaviour
        {
            public int Heard;

            public void Hear()
            {
                Heard++;
            }
        }

        [Fact]
        public void MessengerPassesTypedArgumentsAndDropsRemovedAndDestroyedListeners()
        {
            var got = new List<int>();
            GameMessenger.AddListener<int>("typed", got.Add);
            GameMessenger.Broadcast("typed", 7);
            Assert.Equal(new[] { 7 }, got);

            int plain = 0;
            Action hear = () => plain++;
            GameMessenger.AddListener("plain", hear);
            GameMessenger.Broadcast("plain");
            // The broadcast before removal counts once and the one after it does not, so plain
            // ends at 1.
            GameMessenger.RemoveListener("plain", hear);
            GameMessenger.Broadcast("plain");
            Assert.Equal(1, plain);

            var gone = new GameObject("gone").AddComponent<Listener>();
            var kept = new GameObject("kept").AddComponent<Listener>();
            GameMessenger.AddListener("object", gone.Hear);
            GameMessenger.AddListener("object", kept.Hear);
            UnityEngine.Object.Destroy(gone.gameObject);
            // Unity's Destroy takes effect at the end of a frame, so a frame is run before
            // broadcasting. The destroyed listener must then be skipped while the kept one still
            // hears the message.
            EngineLoop.RunFrame();
            GameMessenger.Broadcast("object");
            Assert.Equal(0, gone.Heard);
            Assert.Equal(1, kept.Heard);
        }

        /// <summary>
        /// A translation that holds a state change open until Finish is called. It keeps the model
        /// it was given so the test can check what EnableState passed along.
        /// </summary>
        private class HeldTranslation : GameStateTranslation
        {
            public object Model;

            public override void OnTranslationBegin(object model)
            {
                Model = model;
            }

            public void Finish()
            {
                OnTranslationComplete();
            }
        }

        [Fact]
        public void StateChangeLeavesEntersAndWaitsForAMatchingTranslation()
        {
            Build();
            // One frame is run before the first check that MainMenu is the current state.
            EngineLoop.RunFrame();
            var states = GameStates.Instance;
            Assert.Same(MainMenu.Instance, states.CurrentState);

            // With no translation in place, the change happens at once: MainMenu is disabled and
            // its UI object deactivated, SkinShop is enabled with its canvas on, and MainMenu
            // becomes PreviousState.
            states.EnableState<SkinShop>();
            Assert.False(MainMenu.Instance.IsEnabled);
            Assert.False(MainMenu.Instance.UI.gameObject.activeSelf);
            Assert.True(SkinShop.Instance.IsEnabled);
            Assert.True(SkinShop.Instance.Canvas.enabled);
            Assert.Same(MainMenu.Instance, states.PreviousState);

            var translation = new GameObject("translation").AddComponent<HeldTranslation>();
            // Its PreviousState and NextState match the coming SkinShop to Gameplay change, so the
            // change waits for this translation.
            translation.PreviousState = SkinShop.Instance;
            translation.NextState = Gameplay.Instance;
            // While the translation is held, the old state is already off but the new one is not
            // yet on. The argument of EnableState reaches the translation as its model.
            states.EnableState<Gameplay>(Gameplay.GameplayTranslationSource.Skins);
            Assert.False(SkinShop.Instance.IsEnabled);
            Assert.False(Gameplay.Instance.IsEnabled);
            Assert.Equal(Gameplay.GameplayTranslationSource.Skins, translation.Model);

            // Completing the translation enables Gameplay, records SkinShop as PreviousState and
            // gives Gameplay the same context that was handed to the translation.
            translation.Finish();
            Assert.True(Gameplay.Instance.IsEnabled);
            Assert.Same(SkinShop.Instance, states.PreviousState);
            Assert.Equal(Gameplay.GameplayTranslationSource.Skins, Gameplay.Instance.CurrentContext);
            Assert.Empty(Errors);
        }

        /// <summary>
        /// Index 0 is the units: 1234 gives 4. An index past the number's digits gives -1, as with
        /// index 1 of the one-digit 7.
        /// </summary>
        [Theory]
        [InlineData(1234, 0, 4)]
        [InlineData(7, 1, -1)]
        public void ScoreDigitCountsFromTheUnits(int number, int index, int digit)
        {
            var holder = new GameObject("digit");
            // On an inactive GameObject, Unity does not call Awake on the added component, so
            // GetDigitFromNumber is tested without the component's own startup.
            holder.SetActive(false);
            Assert.Equal(digit, holder.AddComponent<ScoreDigitBox>().GetDigitFromNumber(number, index));
        }
    }
}
