/*
 * Freezes the last rendered frame on screen during a pause by setting the game camera to neither
 * clear nor draw anything. LockLastFrame saves the camera's culling mask and clear flags in static
 * fields, and UnlockLastFrame writes them back. Each unlock should therefore follow a successful
 * lock.
 */
using Assets.Classes.Game;
using UnityEngine;

namespace Assets.Classes.Foundation.Classes
{
    public static class CameraLastFramePermanent
    {
        public static bool IsLastFrameCurrentlyLocked { get; private set; }

        private static int lastCullingMask;
        private static CameraClearFlags lastClearFlags;

        public static void LockLastFrame()
        {
            // Locking is refused unless the game is paused with timeScale exactly zero.
            if (Time.timeScale != 0)
            {
                Debug.LogWarning("Cant lock last frame dee to time scale");
                return;
            }

            lastCullingMask = GameCamera.Instance.Camera.cullingMask;
            lastClearFlags = GameCamera.Instance.Camera.clearFlags;

            GameCamera.Instance.Camera.clearFlags = CameraClearFlags.Nothing;
            GameCamera.Instance.Camera.cullingMask = 0;

            IsLastFrameCurrentlyLocked = true;
        }

        public static void UnlockLastFrame()
        {
            GameCamera.Instance.Camera.cullingMask = lastCullingMask;
            GameCamera.Instance.Camera.clearFlags = lastClearFlags;

            IsLastFrameCurrentlyLocked = false;
        }
    }
}
