// Stand-in for Unity's rendering objects (Unity's engine and its renderer are not available
// here): renderers, materials, meshes, cameras and textures keep what is set on them; nothing is
// drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		/// <summary>
		/// Always gives a new shader with the given name; Unity gives null when no shader of that
		/// name exists.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<int, object> properties = new Dictionary<int, object>();
		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader?.name;
			color = Color.white;
		}
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			properties = new Dictionary<int, object>(source.properties);
		}

		T Get<T>(int id) => properties.TryGetValue(id, out object v) ? (T)v : default;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
		public void SetFloat(int id, float value) => properties[id] = value;
		public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
		public float GetFloat(int id) => Get<float>(id);
		public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
		public void SetColor(int id, Color value) => properties[id] = value;
		public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
		public Color GetColor(int id) => Get<Color>(id);
	}

	public class Renderer : Component
	{
		Material shared;
		bool instanced;
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }
		// The renderer's own copy of the shared material, made on first use.
		public Material material
		{
			get
			{
				if (!instanced && shared != null) shared = new Material(shared) { name = shared.name + " (Instance)" };
				instanced = true;
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Sprite : Object { }
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Mesh : Object
	{
		/// <summary>
		/// These getters hand back the stored arrays, so changing an element of a returned array
		/// changes the mesh; Unity's getters return copies.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public int vertexCount => vertices.Length;

		// Each vertex's normal is the normalised sum of the normals of the triangles around it.
		public void RecalculateNormals()
		{
			var n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 face = Vector3.Cross(b - a, c - a);
				for (int k = 0; k < 3; k++) n[triangles[i + k]] += face;
			}
			normals = n.Select(v => v.normalized).ToArray();
		}
		/// <summary>
		/// Both do nothing here; Unity recomputes the bounding box from the vertices and reorders
		/// the mesh data.
		/// </summary>
		public void RecalculateBounds() { }
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		Mesh shared;
		bool instanced;
		public Mesh sharedMesh { get => shared; set { shared = value; instanced = false; } }
		public Mesh mesh
		{
			get
			{
				if (!instanced && shared != null)
					shared = new Mesh { name = shared.name, vertices = shared.vertices, normals = shared.normals, uv = shared.uv, triangles = shared.triangles };
				instanced = true;
				return shared ??= new Mesh();
			}
			set { shared = value; instanced = true; }
		}
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
	}
}
