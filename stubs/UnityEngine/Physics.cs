// Stand-in for the Unity engine: colliders as axis-aligned boxes, triggers, the camera looking
// down on the table, and the raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Collider : Component {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        internal virtual Vector3 boxSize => Vector3.zero;

        internal bool live => !destroyed && enabled && gameObject.activeInHierarchy;

        /// <summary>
        /// The box around the world position, its size times the world scale; rotation is ignored.
        /// </summary>
        internal (Vector3 min, Vector3 max) Box() {
            Vector3 centre = transform.position;
            Vector3 size = Vector3.Scale(boxSize, transform.lossyScale);
            Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
            return (centre - half, centre + half);
        }
    }

    public class BoxCollider : Collider {
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 boxSize => size;
    }

    public struct Ray {
        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction { get; set; }
    }

    public struct RaycastHit {
        public Collider collider { get; internal set; }

        public Transform transform => collider is null ? null : collider.transform;
    }

    public static class Physics {
        static List<(Collider a, Collider b)> touching = new List<(Collider, Collider)>();

        /// <summary>
        /// The nearest enabled collider on an active object that the ray enters, triggers included.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider c in Host.colliders) {
                if (c.live && Enters(ray, c.Box(), out float distance) && distance < best) {
                    best = distance;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return best < float.PositiveInfinity;
        }

        /// <summary>The slab test: where the ray enters the box, if it does ahead of its origin.</summary>
        static bool Enters(Ray ray, (Vector3 min, Vector3 max) box, out float distance) {
            double near = double.NegativeInfinity, far = double.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++) {
                double o = ray.origin[axis], d = ray.direction[axis], lo = box.min[axis], hi = box.max[axis];
                if (Math.Abs(d) < 1e-9) {
                    if (o < lo || o > hi) {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                double t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = (float)near;
            return near <= far && near >= 0;
        }

        /// <summary>
        /// Enter, Stay and Exit for each pair of live colliders, one a trigger, whose boxes overlap.
        /// </summary>
        internal static void UpdateTriggers() {
            Collider[] live = Host.colliders.Where(c => c.live).ToArray();
            (Vector3 min, Vector3 max)[] boxes = live.Select(c => c.Box()).ToArray();
            List<(Collider a, Collider b)> pairs = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++) {
                for (int j = i + 1; j < live.Length; j++) {
                    if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && Overlap(boxes[i], boxes[j])) {
                        pairs.Add((live[i], live[j]));
                    }
                }
            }
            HashSet<(Collider, Collider)> before = new HashSet<(Collider, Collider)>(touching);
            HashSet<(Collider, Collider)> after = new HashSet<(Collider, Collider)>(pairs);
            List<(Collider a, Collider b)> ended = touching.Where(p => !after.Contains(p)).ToList();
            touching = pairs;
            foreach ((Collider a, Collider b) in ended) {
                Notify(a, b, "OnTriggerExit");
                Notify(b, a, "OnTriggerExit");
            }
            foreach ((Collider a, Collider b) in pairs) {
                string message = before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Notify(a, b, message);
                Notify(b, a, message);
            }
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) {
            return a.min.x <= b.max.x && b.min.x <= a.max.x
                && a.min.y <= b.max.y && b.min.y <= a.max.y
                && a.min.z <= b.max.z && b.min.z <= a.max.z;
        }

        static void Notify(Collider self, Collider other, string message) {
            if (self.destroyed) {
                return;
            }
            foreach (Component c in self.gameObject.components.ToArray()) {
                if (c is MonoBehaviour b && b.enabled && !b.destroyed) {
                    Host.Send(b, message, other);
                }
            }
        }

        internal static void ForgetTouching() => touching.Clear();
    }

    /// <summary>Orthographic, looking straight down (-y) on the table whatever its rotation.</summary>
    public sealed class Camera : Behaviour {
        /// <summary>Half the screen's height in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The camera of the active object tagged MainCamera.</summary>
        public static Camera main {
            get {
                GameObject go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.GetComponent<Camera>() != null);
                return go is null ? null : go.GetComponent<Camera>();
            }
        }

        float unitsPerPixel => 2f * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 screenPoint) {
            Vector3 c = transform.position;
            Vector3 origin = new Vector3(c.x + (screenPoint.x - Screen.width / 2f) * unitsPerPixel, c.y, c.z + (screenPoint.y - Screen.height / 2f) * unitsPerPixel);
            return new Ray(origin, new Vector3(0f, -1f, 0f));
        }

        /// <summary>
        /// For the host: the screen point over a world point; z is its depth below the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / unitsPerPixel + Screen.width / 2f, (position.z - c.z) / unitsPerPixel + Screen.height / 2f, c.y - position.y);
        }
    }
}
