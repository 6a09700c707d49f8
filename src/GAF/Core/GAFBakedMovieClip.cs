/*
 * Baked-mesh GAF movie clip: reload registers the texture delegate factories, and the cached
 * vertex states carry both the 2×2 transform and a translation in units.
 */
using System.Collections.Generic;

using UnityEngine;
using GAF.Objects;
using GAF.Assets;
using GAFInternal;
using GAFInternal.Core;
using GAFInternal.Objects;
using GAFInternal.Assets;
using GAFInternal.Data;

namespace GAF.Core
{
	[RequireComponent(typeof(GAFBakedObjectsManager))]
	[AddComponentMenu("GAF/GAFBakedMovieClip")]
	[ExecuteInEditMode]
	public class GAFBakedMovieClip : GAFMovieClipInternal<GAFBakedObjectsManager>
	{
		public override void reload()
		{
			GAFCustomDelegateCreator.Init();
			base.reload();
		}
		
		/// <summary>
		/// pxValue is the number of pixels per scene unit after scaling. Example: pixelsPerUnit 200
		/// and scale 2 give pxValue 100, so local x 50 becomes 0.5 before the object and pivot
		/// offsets are added. The y coordinate is negated the same way.
		/// </summary>
		protected override void setState(ref GAFObjectStateData _State, Dictionary<uint, GAFInternal.Objects.IGAFObject> _Objects)
		{
			if (settings.cacheStates)
			{
				_State.vertices = new Vector3[4];
				
				float pxValue = settings.pixelsPerUnit / settings.scale;
				Matrix4x4 matrix = Matrix4x4.identity;
				IGAFObjectImpl obj = _Objects[_State.id].impl;
				
				matrix[0, 0] = _State.a;
				matrix[0, 1] = _State.c;
				
				matrix[1, 0] = _State.b;
				matrix[1, 1] = _State.d;
				
				matrix[0, 3] = _State.localPosition.x / pxValue + obj.serializedProperties.offset.x + settings.pivotOffset.x;
				matrix[1, 3] = -_State.localPosition.y / pxValue + obj.serializedProperties.offset.y + settings.pivotOffset.y;
				matrix[2, 3] = 0;
							
				for (int i = 0; i < obj.initialVertices.Length; i++)
				{
					_State.vertices[i] = matrix.MultiplyPoint3x4(obj.initialVertices[i]);
				}
			}
			else
				_State.vertices = null;
		}
	}
}
