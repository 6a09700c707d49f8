/*
 * GAF animator component that registers the reflection-based texture-resource delegate factories
 * before each reload and then defers to the base reload.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using GAF.Core;
using GAF.Objects;
using GAF.Assets;
using GAFInternal.Assets;
using GAFInternal.Core;
using GAFInternal.Data;
using GAFInternal.Objects;

namespace GAF.Core
{
	[RequireComponent(typeof(GAFObjectsManager))]
	[ExecuteInEditMode]
	[AddComponentMenu("GAF/GAFAnimator")]
	public class GAFAnimator : GAFAnimatorInternal<GAFObjectsManager>
	{				
		public override void reload()
		{
			GAFCustomDelegateCreator.Init();
			base.reload();
		}
		
		/// <summary>
		/// With cacheStates on, precomputes the object's vertices by applying the state's 2×2
		/// linear part (a, b, c, d) to its initial vertices, leaving translation at zero. Otherwise
		/// vertices is set to null.
		/// </summary>
		protected override void setState(ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects)
		{
			if (settings.cacheStates)
			{
				_State.vertices = new Vector3[4];

				Matrix4x4 matrix = Matrix4x4.identity;
				IGAFObjectImpl gO = _Objects[_State.id].impl; 
				
				matrix[0, 0] = _State.a;
				matrix[0, 1] = _State.c;
				
				matrix[1, 0] = _State.b;
				matrix[1, 1] = _State.d;
				
		        for (Int32 cnt = 0; cnt < gO.initialVertices.Length; cnt++)
				{
		            _State.vertices[cnt] = matrix.MultiplyPoint3x4(gO.initialVertices[cnt]);
		        }
			}
			else
				_State.vertices = null;
		}
	}
}
