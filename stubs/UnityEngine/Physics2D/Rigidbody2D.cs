// Stand-in for UnityEngine's Rigidbody2D (Unity engine is not served by any registry): a point body that moves its
// transform in the physics step (Physics2D, run before each frame's Update); a dynamic body falls with
// Physics2D.gravity times gravityScale. Bodies do not push each other; contacts are only reported.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;

        private Vector2 force;
        private bool hasMovePosition;
        private Vector2 movePosition;
        private bool hasMoveRotation;
        private float moveRotation;

        static Rigidbody2D()
        {
            Physics2D.Subscribe();
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // Force is applied over the next step (mass 1); Impulse changes the velocity at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force;
            }
            else
            {
                this.force += force;
            }
        }

        // The body is put there in the next step.
        public void MovePosition(Vector2 position)
        {
            hasMovePosition = true;
            movePosition = position;
        }

        // The z angle in degrees, applied in the next step.
        public void MoveRotation(float angle)
        {
            hasMoveRotation = true;
            moveRotation = angle;
        }

        internal void Step(float dt)
        {
            if (hasMovePosition)
            {
                position = movePosition;
                hasMovePosition = false;
            }
            if (hasMoveRotation)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, moveRotation);
                hasMoveRotation = false;
            }
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + force) * dt;
            }
            force = Vector2.zero;
            if (velocity.x != 0f || velocity.y != 0f)
            {
                position += velocity * dt;
            }
        }
    }
}
