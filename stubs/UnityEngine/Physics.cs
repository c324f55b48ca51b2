// Plain stand-in for the Unity engine (namespace UnityEngine): rigid bodies, box and sphere
// colliders tested as axis-aligned shapes in world space each fixed step, triggers, collisions
// and raycasts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Collider, rigid-body and raycast types move each body every fixed step by a swept box test
    /// against the other live colliders, then send enter messages. Shapes, forces and contact
    /// response are much simpler than in Unity.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Bounds WorldBounds()
        {
            return new Bounds();
        }

        internal bool Live
        {
            get { return enabled && !bDestroyed && gameObject.activeInHierarchy && !gameObject.bPrefab; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box stays axis-aligned and its rotation is ignored, unlike Unity's oriented box
        /// colliders.
        /// </summary>
        internal override Bounds WorldBounds()
        {
            Vector3 vScale = transform.lossyScale;
            Vector3 vHalf = Vector3.Scale(size, vScale) / 2f;
            return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(vHalf.x), Mathf.Abs(vHalf.y), Mathf.Abs(vHalf.z)));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 v = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(v.x), Mathf.Max(Mathf.Abs(v.y), Mathf.Abs(v.z)));
            }
        }

        /// <summary>
        /// The sphere is tested as the cube around it, so its corners register hits where Unity's
        /// sphere would miss.
        /// </summary>
        internal override Bounds WorldBounds()
        {
            float f = WorldRadius;
            return new Bounds(transform.TransformPoint(center), new Vector3(f, f, f));
        }
    }

    internal struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 _vCenter, Vector3 _vExtents)
        {
            center = _vCenter;
            extents = _vExtents;
        }

        public Bounds Expanded(float _f)
        {
            return new Bounds(center, extents + new Vector3(_f, _f, _f));
        }

        /// <summary>Entry and exit fractions of the segment from _vFrom along _vDelta, by slabs.</summary>
        public bool Segment(Vector3 _vFrom, Vector3 _vDelta, out float _fEnter, out float _fExit)
        {
            _fEnter = float.NegativeInfinity;
            _fExit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float fFrom = i == 0 ? _vFrom.x : (i == 1 ? _vFrom.y : _vFrom.z);
                float fDelta = i == 0 ? _vDelta.x : (i == 1 ? _vDelta.y : _vDelta.z);
                float fMin = (i == 0 ? center.x - extents.x : (i == 1 ? center.y - extents.y : center.z - extents.z));
                float fMax = (i == 0 ? center.x + extents.x : (i == 1 ? center.y + extents.y : center.z + extents.z));
                if (Mathf.Abs(fDelta) < 1e-9f)
                {
                    if (fFrom < fMin || fFrom > fMax)
                        return false;
                    continue;
                }
                float t1 = (fMin - fFrom) / fDelta, t2 = (fMax - fFrom) / fDelta;
                _fEnter = Mathf.Max(_fEnter, Mathf.Min(t1, t2));
                _fExit = Mathf.Min(_fExit, Mathf.Max(t1, t2));
            }
            return _fEnter <= _fExit;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool useGravity = true;

        Vector3 vForce, vTorque;
        bool bSleeping;
        internal HashSet<Collider> hsContacts = new HashSet<Collider>();
        internal HashSet<Collider> hsTriggers = new HashSet<Collider>();

        /// <summary>ForceMode.Force acts for one fixed step.</summary>
        public void AddForce(Vector3 _vForce, ForceMode _mode = ForceMode.Force)
        {
            // The mode is ignored, so every call acts as ForceMode.Force, while in Unity Impulse,
            // VelocityChange and Acceleration change the velocity differently.
            bSleeping = false;
            vForce += _vForce;
        }

        public void AddTorque(float _x, float _y, float _z)
        {
            vTorque += new Vector3(_x, _y, _z);
        }

        public bool IsSleeping()
        {
            return bSleeping;
        }

        public void WakeUp()
        {
            bSleeping = false;
        }

        internal void Step(float _dt)
        {
            if (useGravity)
                velocity += Physics.gravity * _dt;
            velocity += vForce / mass * _dt;
            // Torque is divided by mass, not by an inertia tensor as in Unity.
            angularVelocity += vTorque / mass * _dt;
            vForce = vTorque = Vector3.zero;
            if (angularVelocity.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * Mathf.Rad2Deg * _dt, angularVelocity) * transform.rotation;

            Collider own = GetComponent<Collider>();
            Bounds self = own != null ? own.WorldBounds() : new Bounds(transform.position, Vector3.zero);
            float fRadius = self.extents.x;
            Vector3 vDelta = velocity * _dt;
            Collider[] tOthers = Physics.Live().Where(c => c.gameObject != gameObject).ToArray();

            // the nearest solid collider entered along the way stops the body there
            Collider hit = null;
            float fHit = 1f;
            foreach (Collider c in tOthers.Where(c => !c.isTrigger))
            {
                float fEnter, fExit;
                if (c.WorldBounds().Expanded(fRadius).Segment(self.center, vDelta, out fEnter, out fExit) && fEnter >= 0f && fEnter <= fHit)
                {
                    hit = c;
                    fHit = fEnter;
                }
            }
            HashSet<Collider> hsNewContacts = new HashSet<Collider>();
            if (hit != null)
            {
                vDelta = vDelta * Mathf.Max(0f, fHit - 1e-3f / Mathf.Max(vDelta.magnitude, 1e-6f));
                // A hit stops the body dead, with no bounce, friction or sliding as in Unity's
                // contact response. bSleeping is set, yet it never skips a step here.
                velocity = Vector3.zero;
                angularVelocity = Vector3.zero;
                hsNewContacts.Add(hit);
            }
            transform.position += vDelta;
            bSleeping = hit != null || velocity.sqrMagnitude < 1e-6f;

            // triggers crossed on the way
            HashSet<Collider> hsNewTriggers = new HashSet<Collider>();
            foreach (Collider c in tOthers.Where(c => c.isTrigger))
            {
                float fEnter, fExit;
                if (c.WorldBounds().Expanded(fRadius).Segment(self.center, vDelta, out fEnter, out fExit) && fExit >= 0f && fEnter <= 1f)
                    hsNewTriggers.Add(c);
            }
            // Only enter messages are sent; nothing here raises the stay or exit messages that
            // Unity sends.
            foreach (Collider c in hsNewTriggers.Where(c => !hsTriggers.Contains(c)).ToArray())
            {
                gameObject.SendMessage("OnTriggerEnter", c);
                c.gameObject.SendMessage("OnTriggerEnter", own);
            }
            hsTriggers = hsNewTriggers;
            foreach (Collider c in hsNewContacts.Where(c => !hsContacts.Contains(c)).ToArray())
            {
                gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = c.gameObject, collider = c });
                c.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = gameObject, collider = own });
            }
            hsContacts = hsNewContacts;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> Live()
        {
            return Engine.lSceneObjects.ToArray().SelectMany(go => go.lComponents.OfType<Collider>()).Where(c => c.Live);
        }

        internal static void Step(float _dt)
        {
            foreach (Rigidbody body in Engine.lSceneObjects.ToArray().SelectMany(go => go.lComponents.OfType<Rigidbody>()).ToArray())
                if (!body.bDestroyed && body.gameObject.activeInHierarchy)
                    body.Step(_dt);
        }

        /// <summary>The nearest enabled collider of those layers, triggers included.</summary>
        public static bool Raycast(Ray _ray, out RaycastHit _hit, float _fDistance, int _iLayerMask)
        {
            _hit = new RaycastHit();
            float fBest = _fDistance;
            foreach (Collider c in Live().Where(c => (_iLayerMask & (1 << c.gameObject.layer)) != 0))
            {
                float fEnter, fExit;
                if (c.WorldBounds().Segment(_ray.origin, _ray.direction, out fEnter, out fExit) && fEnter >= 0f && fEnter <= fBest)
                {
                    fBest = fEnter;
                    _hit = new RaycastHit { point = _ray.origin + _ray.direction * fEnter, distance = fEnter, collider = c };
                }
            }
            return _hit.collider != null;
        }
    }
}
