// Part of the stand-in for the Unity engine: cameras, renderers, meshes, materials, textures, text, animation and audio as plain data holders (nothing is drawn or played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TransparencySortMode { Default, Orthographic }
    public enum CameraClearFlags { Skybox, SolidColor }
    public enum DepthTextureMode { None }
    public enum RenderingPath { UsePlayerSettings, VertexLit }

    // A plain orthographic projection through the camera's transform (a half height of orthographicSize, looking
    // along its local +z); the viewport is the whole screen. fieldOfView is only kept.
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float depth;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        internal float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public DepthTextureMode depthTextureMode;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public TransparencySortMode transparencySortMode;
        public bool useOcclusionCulling = true;

        public static Camera main
        {
            get
            {
                foreach (var go in allGameObjects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        var c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = orthographicSize;
            return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = orthographicSize;
            var local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewport(s)); }
        static Vector3 ScreenToViewport(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            var near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            var far = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
            return new Ray(near, far - near);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewport(s)); }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public class Renderer : Component
    {
        Material materialRef;
        public bool enabled = true;
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        // A renderer with no material of its own gets a blank one, as missing art is blank.
        public Material material { get { return materialRef ?? (materialRef = new Material()); } set { materialRef = value; } }
        // Nothing is drawn, so the drawn area is empty: a point at the object's position.
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        internal readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        internal Color startColor = Color.white, endColor = Color.white;
        /// <summary>
        /// Any index is stored, with no count of positions to bound it, unlike Unity, which reports
        /// an index outside the line's position count as an error.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public enum MeshTopology { Triangles }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Color32[] colors32 = new Color32[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors32 = new Color32[0]; }
        /// <summary>
        /// Topology and submesh are ignored and the indices simply replace triangles, unlike Unity,
        /// which keeps indices for each submesh with the given topology.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) { triangles = indices; }
        /// <summary>
        /// Empty: no normals are made, unlike Unity, which computes them from the triangles; the
        /// bounds below are instead worked out from the vertices on each read.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
                Vector3 min = vertices[0], max = vertices[0];
                foreach (var v in vertices)
                {
                    min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                    max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class MeshFilter : Component
    {
        Mesh meshRef;
        // As Unity: a filter with no mesh makes a new (empty) one when asked.
        public Mesh mesh { get { return meshRef ?? (meshRef = new Mesh()); } set { meshRef = value; } }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset = Vector2.zero;
        public Vector2 mainTextureScale = Vector2.one;
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        internal override Object Copy()
        {
            var copy = (Material)base.Copy();
            copy.colors = new Dictionary<string, Color>(colors);
            return copy;
        }
    }

    public class Texture : Object { }

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Texture
    {
        internal int width, height;
        internal Color[] pixels;
        internal byte[] encoded;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
        /// <summary>
        /// Format and mipmap are ignored, and no pixels are made until the first SetPixel, unlike
        /// Unity, which allocates the texture in that format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            if (pixels == null) pixels = new Color[width * height];
            pixels[y * width + x] = color;
        }
        public void Apply() { }
        // Keeps the PNG or JPEG data; the size is read from a PNG header.
        public bool LoadImage(byte[] data)
        {
            bool png = data != null && data.Length > 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            bool jpeg = data != null && data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8;
            if (!png && !jpeg) return false;
            encoded = data;
            // Only a PNG sets the size: a JPEG leaves width and height as they were and no pixels
            // are decoded, unlike Unity, which decodes either kind and takes its size.
            if (png)
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            pixels = null;
            return true;
        }
    }

    public class Font : Object
    {
        public Material material;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public TextAnchor anchor;
        public float characterSize = 1f;
        public Font font;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public bool richText = true;
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) { return stateName == name; }
    }

    // No state machine runs: parameters are kept, and the current state is the one the player sets, if any.
    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly HashSet<string> triggers = new HashSet<string>();
        internal string stateName;
        // The controller's transitions, as the host's table gives them: a trigger leads to the state it names.
        internal Dictionary<string, string> transitions = new Dictionary<string, string>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); if (transitions.TryGetValue(name, out var next)) stateName = next; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = stateName }; }
    }

    public class AudioClip : Object
    {
        public int samples;
        public int frequency = 44100;
        internal float length { get { return frequency > 0 ? samples / (float)frequency : 0f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        // Nothing is heard: playing runs the time on with Time.time, and stops at the end of a clip with a length.
        bool playing;
        double startedAt;
        float position;
        public float time
        {
            get { return isPlaying ? (float)(Time.now - startedAt) : position; }
            set { position = value; startedAt = Time.now - value; }
        }
        public bool isPlaying
        {
            get
            {
                float length = clip == null ? 0f : clip.length;
                if (playing && length > 0f && Time.now - startedAt >= length)
                {
                    if (loop) startedAt += Math.Floor((Time.now - startedAt) / length) * length;
                    else { playing = false; position = 0f; }
                }
                return playing;
            }
        }
        public void Play() { playing = clip != null; startedAt = Time.now - position; }
        public void Pause() { position = time; playing = false; }
        public void Stop() { playing = false; position = 0f; }
    }
}
