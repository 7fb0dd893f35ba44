// Stand-in for the Unity engine (UnityEngine, UnityEngine.AI, UnityEngine.UI): renderers,
// materials, textures, colliders, cameras, animation and the navigation agent. Not the engine;
// only what the game scripts use, plainly: nothing is drawn, the host reads Player.Screen().
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored in this stub; Unity creates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            // Only _MainTex is kept in this stub, and any other property name is dropped, whereas
            // Unity stores it on the material.
            if ("_MainTex" == propertyName)
            {
                mainTexture = texture;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] materials = new Material[1];
        bool ownMaterial;

        /// <summary>A copy of the slots; assigning replaces them.</summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])materials.Clone(); }
            set { materials = (Material[])value.Clone(); }
        }

        public Material sharedMaterial
        {
            get { return materials[0]; }
            set { materials[0] = value; }
        }

        /// <summary>The first read gives this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    materials[0] = materials[0] == null ? new Material() : new Material(materials[0]);
                    ownMaterial = true;
                }
                return materials[0];
            }
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component { }

    public class Collision
    {
        internal Collision(Collider other, GameObject body)
        {
            collider = other;
            gameObject = body;
        }

        public Collider collider { get; private set; }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                return Player.objects.Where(go => go.activeInHierarchy && "MainCamera" == go.tag)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

        /// <summary>As an orthographic camera looking along z: the screen centre is the camera's x, y.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        /// <summary>
        /// Unlike Unity, this stub ignores the camera's rotation and perspective and maps every
        /// camera as if it were orthographic.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public enum QueueMode { CompleteOthers }

    public class AnimationState
    {
        public bool enabled;
    }

    /// <summary>Clips have no data here: each plays for one second, then a queued clip follows.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly Queue<string> queued = new Queue<string>();
        float clipStart;

        public AnimationState this[string clip]
        {
            get
            {
                if (!states.ContainsKey(clip))
                {
                    states[clip] = new AnimationState();
                }
                return states[clip];
            }
        }

        /// <summary>
        /// fadeLength is ignored: the clip switches at once, where Unity blends over that time.
        /// </summary>
        public void CrossFade(string clip, float fadeLength = 0.3f)
        {
            foreach (KeyValuePair<string, AnimationState> s in states)
            {
                s.Value.enabled = false;
            }
            this[clip].enabled = true;
            clipStart = Time.time;
        }

        /// <summary>
        /// mode is ignored in this stub.
        /// </summary>
        public void PlayQueued(string clip, QueueMode mode) { queued.Enqueue(clip); }

        internal void Tick()
        {
            if (queued.Count > 0 && Time.time >= clipStart + 1f)
            {
                CrossFade(queued.Dequeue());
            }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its transform straight toward the destination; every place is on the mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 target;
        bool moving;

        public bool isOnNavMesh { get { return true; } }

        public Vector3 destination
        {
            get { return target; }
            set
            {
                target = value;
                moving = true;
            }
        }

        public void Stop() { moving = false; }

        internal void Tick()
        {
            if (moving && enabled)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : Behaviour { }
}
