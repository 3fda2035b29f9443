// Stands in for the Unity engine: the camera, what is shown (GUI elements in viewport space, placeholder
// sprites), the animator and sound. Nothing is drawn or played here; the host reads what would show.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }

    // Orthographic.
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 v)
        {
            return ViewportToWorldPoint(new Vector3(v.x / Screen.width, v.y / Screen.height, v.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((w.y - p.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
        }
    }

    public sealed class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    // Placed by its transform's x and y in viewport space.
    public sealed class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public TextAnchor anchor;
        public Material material = new Material();

        public Color color
        {
            get { return material.color; }
            set { material.color = value; }
        }

        internal override Component Clone()
        {
            var copy = (GUIText)base.Clone();
            copy.material = new Material { color = material.color, mainTextureOffset = material.mainTextureOffset };
            return copy;
        }
    }

    // Placed by its transform's x and y in viewport space.
    public sealed class GUITexture : Behaviour
    {
        public Color color = Color.white;
    }

    // A blank placeholder sprite of the size the scene sets.
    public sealed class Renderer : Component
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Material material = new Material();

        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return name == state; }
    }

    // Keeps its parameters; no clips play, so it stays in the entry state that the scene names.
    public sealed class Animator : Behaviour
    {
        public string entryState = "Idle";
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = entryState };
        }
    }

    public class AudioClip : Object
    {
    }

    // There is no sound device here: nothing is heard.
    public sealed class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
        }
    }
}
