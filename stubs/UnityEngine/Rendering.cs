// Stand-in for UnityEngine.Material, Renderer, MeshRenderer, MeshFilter, Mesh, Light, LineRenderer, Font and Gizmos (Unity engine): plain holders of what the code sets; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material()
        {
        }

        public Material(Material source)
        {
            this.name = source.name;
            this.colors = new Dictionary<string, Color>(source.colors);
            this.textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetColor(string name, Color color) { this.colors[name] = color; }

        public Color GetColor(string name) { return this.colors.TryGetValue(name, out Color c) ? c : new Color(1f, 1f, 1f, 1f); }

        public void SetTexture(string name, Texture texture) { this.textures[name] = texture; }

        public Texture GetTexture(string name) { return this.textures.TryGetValue(name, out Texture t) ? t : null; }
    }

    public class Renderer : Component
    {
        [SerializeField]
        Material shared;
        [NonSerialized]
        bool own;

        public Material material
        {
            get
            {
                if (!this.own)
                {
                    this.shared = this.shared == null ? new Material() : new Material(this.shared);
                    this.own = true;
                }
                return this.shared;
            }
            set { this.shared = value; this.own = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
    }

    public class MeshFilter : Component
    {
        [SerializeField]
        Mesh shared;
        [NonSerialized]
        bool own;

        public Mesh mesh
        {
            get
            {
                if (!this.own)
                {
                    Mesh m = new Mesh();
                    if (this.shared != null)
                    {
                        m.name = this.shared.name;
                        m.vertices = (Vector3[])this.shared.vertices.Clone();
                        m.colors = (Color[])this.shared.colors.Clone();
                    }
                    this.shared = m;
                    this.own = true;
                }
                return this.shared;
            }
            set { this.shared = value; this.own = true; }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class LineRenderer : Renderer
    {
        public List<Vector3> positions = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (this.positions.Count < count)
            {
                this.positions.Add(new Vector3(0f, 0f, 0f));
            }
            this.positions.RemoveRange(count, this.positions.Count - count);
        }

        public void SetPosition(int index, Vector3 position) { this.positions[index] = position; }
    }

    public class Font : Object
    {
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
