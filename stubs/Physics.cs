// Stand-in for the Unity engine's physics types (Rigidbody, Collider, SphereCollider,
// PhysicMaterial, Collision, ContactPoint); nothing is simulated, the caller sets what physics would.
namespace UnityEngine
{
    /// <summary>
    /// A body's velocities, set by the caller in place of the simulation.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    /// <summary>
    /// Friction settings for a collider.
    /// </summary>
    public class PhysicMaterial : Object
    {
        public PhysicMaterial(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A shape that touches others, with the friction material it uses.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public PhysicMaterial sharedMaterial;
    }

    /// <summary>
    /// A sphere collider.
    /// </summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    /// <summary>
    /// What a contact sends in OnCollisionEnter and OnCollisionExit.
    /// </summary>
    public class Collision
    {
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public GameObject gameObject;
    }

    /// <summary>
    /// One point of a contact and the surface normal there.
    /// </summary>
    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }
}
