// Stand-in for the GAF plug-in's objects and objects managers (GAFInternal.Objects, GAF.Objects;
// the plug-in is not available here): the manager builds one object per quad of the asset and
// draws them into the object's mesh with the vertices of their current state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GAFInternal.Assets;
using GAFInternal.Data;

namespace GAFInternal.Objects
{
	[Serializable]
	public class GAFObjectProperties { public Vector2 offset; }

	public interface IGAFObjectImpl
	{
		Vector3[] initialVertices { get; }
		GAFObjectProperties serializedProperties { get; }
	}

	public interface IGAFObject
	{
		IGAFObjectImpl impl { get; }
		GAFObjectStateData state { get; set; }
	}

	public class GAFObject : IGAFObject, IGAFObjectImpl
	{
		public IGAFObjectImpl impl => this;
		public GAFObjectStateData state { get; set; }
		public Vector3[] initialVertices { get; set; }
		public GAFObjectProperties serializedProperties { get; } = new GAFObjectProperties();
		public Vector3[] vertices => state?.vertices ?? initialVertices;
	}

	public abstract class GAFObjectsManagerInternal : MonoBehaviour
	{
		public Dictionary<uint, IGAFObject> objects = new Dictionary<uint, IGAFObject>();
		Mesh mesh;

		public void load(GAFAnimationAssetInternal asset)
		{
			objects = new Dictionary<uint, IGAFObject> { [GAFAnimationAssetInternal.quadId] = new GAFObject { initialVertices = asset.quad } };
			mesh = new Mesh();
			MeshFilter filter = GetComponent<MeshFilter>();
			if (filter) filter.sharedMesh = mesh;
			render();
			int n = objects.Count;
			mesh.uv = Enumerable.Range(0, n).SelectMany(_ => new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) }).ToArray();
			mesh.triangles = Enumerable.Range(0, n).SelectMany(i => new[] { 0, 1, 2, 2, 3, 0 }.Select(k => 4 * i + k)).ToArray();
		}

		public void render()
		{
			mesh.vertices = objects.Values.SelectMany(o => ((GAFObject)o).vertices).ToArray();
			mesh.RecalculateBounds();
		}
	}
}

namespace GAF.Objects
{
	[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
	public class GAFObjectsManager : GAFInternal.Objects.GAFObjectsManagerInternal { }

	[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
	public class GAFBakedObjectsManager : GAFInternal.Objects.GAFObjectsManagerInternal { }
}
