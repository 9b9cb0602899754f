// Stand-in for the Unity engine: the built-in components that the game's scripts use, kept plain.
// No rendering, animation or collision: each keeps what it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Missing art is a blank placeholder: a material is just its name.
    /// </summary>
    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Texture2D : Object
    {
        private readonly Color[] pixels;
        private readonly int width;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }

        public void Apply()
        {
        }
    }

    public class Renderer : Component
    {
        private Material[] shared = new Material[1];

        public Material material
        {
            get { return shared[0]; }
            set { shared[0] = value; }
        }

        /// <summary>
        /// A copy each way, as in Unity: changing the returned array changes nothing until it is
        /// assigned back.
        /// </summary>
        public Material[] materials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0;
        }
    }

    /// <summary>
    /// After FixedUpdate the engine moves the transform by velocity times the step; no gravity and
    /// no collisions.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// What Physics.Raycast can hit: a sphere about the object's position.
    /// </summary>
    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The first active camera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }

        /// <summary>
        /// A plain perspective projection: the screen centre gives the camera's forward.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float halfHeight = Screen.height / 2f;
            float slope = (float)Math.Tan(fieldOfView * Math.PI / 360);
            Vector3 local = new Vector3((position.x - Screen.width / 2f) / halfHeight * slope, (position.y - halfHeight) / halfHeight * slope, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest sphere collider that the ray enters within the distance; one that holds the
        /// ray's origin is not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (SphereCollider collider in Engine.Live<SphereCollider>())
            {
                Vector3 toCentre = collider.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float squaredMiss = Vector3.Dot(toCentre, toCentre) - along * along;
                float squaredRadius = collider.radius * collider.radius;
                if (Vector3.Dot(toCentre, toCentre) <= squaredRadius || squaredMiss > squaredRadius)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(squaredRadius - squaredMiss);
                if (distance >= 0 && distance <= maxDistance && distance < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { transform = collider.transform, distance = distance };
                }
            }
            return hitInfo.transform != null;
        }
    }
}
