using UnityEngine;

namespace Assets.Classes.Core
{
    /// <summary>
    /// The game camera; Viewport is the world rect it sees, kept until InvalidateViewport.
    /// </summary>
    public class RoseCamera : SingletonEntity<RoseCamera>
    {
        private Camera camera;
        private Rect viewport;
        private bool isViewportValid;

        /// <summary>
        /// Looked up on first use, so objects waking before this one can already read it.
        /// </summary>
        public Camera Camera
        {
            get
            {
                if (camera == null)
                {
                    camera = GetComponent<Camera>();
                }
                return camera;
            }
        }

        public Rect Viewport
        {
            get
            {
                if (!isViewportValid)
                {
                    Vector3 min = Camera.ViewportToWorldPoint(new Vector3(0, 0, 0));
                    Vector3 max = Camera.ViewportToWorldPoint(new Vector3(1, 1, 0));
                    viewport = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
                    isViewportValid = true;
                }
                return viewport;
            }
        }

        public void InvalidateViewport()
        {
            isViewportValid = false;
        }

        protected virtual void Awake()
        {
            InvalidateViewport();
        }

        protected virtual void LateUpdate()
        {
            InvalidateViewport();
        }
    }
}
