// Stand-in for UnityEngine's Camera (Unity engine is not served by any registry): an orthographic camera looking
// along +z from its transform; viewport, screen and world points convert through orthographicSize and Screen's aspect.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            // Only the camera's position is used, so a rotated camera converts points as an
            // unrotated one in this stub, unlike Unity, which applies the camera's rotation.
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
                p.y + (position.y - 0.5f) * 2f * orthographicSize,
                p.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / (2f * orthographicSize * aspect) + 0.5f,
                (position.y - p.y) / (2f * orthographicSize) + 0.5f,
                position.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
