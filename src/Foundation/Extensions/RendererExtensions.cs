/*
 * Adds a Renderer extension method that takes a Camera as its argument.
 */
using UnityEngine;

namespace Assets.Classes.Foundation.Extensions
{
    public static class RendererExtensions
    {
        public static void AlignToCameraViewRect(this Renderer renderer, Camera camera)
        {
        }
    }
}
