/*
 * Blocks UI input with the raycaster while a loading overlay shows, then plays the "Hide"
 * animation after a fixed delay. OnHideComplete turns input blocking off and destroys the overlay.
 */
using Assets.Classes.Core;
using UnityEngine.UI;

namespace Assets.Classes.Game
{
    using System;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class Loading : SingletonEntity<Loading>
    {
        private Animator animator;
        public GraphicRaycaster Raycaster;

        public float GetLoadingTime()
        {
            return 3.0f;
        }

        private void Hide()
        {
            animator.Play("Hide");
        }

        public void OnHideComplete()
        {
            Raycaster.enabled = false;
            Destroy(gameObject);
        }

        private void Awake()
        {
            // Cached in Awake, before Start, so the animator is set when the delayed Hide runs.
            animator = GetComponent<Animator>();
        }

        // Use this for initialization
        private void Start()
        {
            Raycaster.enabled = true;
            // Invoke finds Hide by its name string, so renaming Hide stops the call without a
            // compile error; the delay here is 3 seconds.
            Invoke("Hide", GetLoadingTime());
        }
    }
}
