/*
 * Immutable circle value of center and radius that reports its storage size through ISizeInBytes.
 */
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Foundation.Interfaces;
using UnityEngine;

namespace Assets.Classes.Foundation.Classes
{
    public struct Circle : ISizeInBytes
    {
        /// <summary>
        /// Unit circle at the origin, built anew on each access.
        /// </summary>
        public static Circle One
        {
            get { return new Circle(Vector2.zero, 1); }
        }

        private readonly Vector2 _center;
        public Vector2 Center
        {
            get { return _center; }
        }

        private readonly float _radius;
        public float Radius
        {
            get { return _radius; }
        }

        public Circle(Vector2 center, float radius)
        {
            _radius = radius;
            _center = center;
        }

        public int SizeInBytes()
        {
            // The size is the center's byte size plus one float for the radius.
            return _center.SizeInBytes() + sizeof(float);
        }
    }
}
