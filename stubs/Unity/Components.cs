// Stand-in for the Unity engine: the components that only hold their values (no renderer, no sound
// device), and the plain 2D colliders that Host's physics reads.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material { public Color color = Color.white; }

    public class Renderer : Component
    {
        [NonSerialized] Material instance;
        public Material material => instance ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state { get; private set; }
        /// <summary>
        /// Play only records the state name here, unlike Unity, where it switches the animator to
        /// that state and runs it.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class ParticleSystem : Component { }
    public class Canvas : Behaviour { public int sortingOrder; }

    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// Play does nothing here; Unity plays the clip.
        /// </summary>
        public void Play() { }
    }

    public enum CollisionDetectionMode { Discrete, Continuous }
    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public int solverIterations, solverVelocityIterations;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyInterpolation interpolation;
    }

    public class PhysicMaterial { public float dynamicFriction, staticFriction, bounciness; }
    public class Collider : Component { public PhysicMaterial material; }

    public class Collider2D : Behaviour { public bool isTrigger; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject other) { gameObject = other; }
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeProfile : Object { }
    public class Volume : Behaviour { public VolumeProfile profile; }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }
}
