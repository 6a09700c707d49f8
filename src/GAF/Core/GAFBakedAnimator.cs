/*
 * Baked-mesh GAF animator: it has the same reload hook as the plain animator, but its cached state
 * vertices also include translation.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using GAF.Core;
using GAF.Objects;
using GAF.Assets;

using GAFInternal.Core;
using GAFInternal.Data;
using GAFInternal.Objects;
using GAFInternal.Assets;

namespace GAF.Core
{
	[RequireComponent(typeof(GAFBakedObjectsManager))]
	[ExecuteInEditMode]
	[AddComponentMenu("GAF/GAFBakedAnimator")]
	public class GAFBakedAnimator : GAFAnimatorInternal<GAFBakedObjectsManager>
	{		
		public override void reload()
		{
			GAFCustomDelegateCreator.Init();
			base.reload();
		}
		
		/// <summary>
		/// Builds an affine matrix whose linear part comes from a, b, c and d. Its translation is
		/// the state's pixel position converted to units, plus the object's offset and the global
		/// pivot offset, with pixel y negated. Example: pixelsPerUnit 100 and scale 1 give pxValue
		/// 100, so localPosition (250, 50) becomes (2.5, -0.5) before offsets. Z translation stays
		/// 0.
		/// </summary>
		protected override void setState(ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects)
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
								
		        for (Int32 cnt = 0; cnt < obj.initialVertices.Length; cnt++)
				{
		            _State.vertices[cnt] = matrix.MultiplyPoint3x4(obj.initialVertices[cnt]);
		        }
			}
			else
				_State.vertices = null;
		}
	}
}
