using UnityEngine;

namespace Assets.Classes.Foundation.Classes
{
    public static class RandomableBoolUtils
    {
        /// <summary>
        /// True or false with even odds.
        /// </summary>
        public static bool RandomBool()
        {
            return Random.Range(0, 2) == 1;
        }
    }
}
