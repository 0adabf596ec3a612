// Stand-in for the game engine's built-in components and assets (the engine can't be had here).
// Nothing is drawn, played or simulated: each keeps the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class SphereCollider : Collider { }

    /// <summary>
    /// A contact, handed to OnCollisionEnter by the host.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void SetTrigger(string name) { }
        public void Play(string stateName) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>
    /// Draws nothing; the screen is the world's x and y.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
    }

    public class Canvas : Behaviour { }
    public class Light : Behaviour { }
    public class MeshRenderer : Component { public bool enabled = true; }
    public class ParticleSystem : Component { }

    public class Sprite : Object { }
    public class AudioClip : Object { }
}
