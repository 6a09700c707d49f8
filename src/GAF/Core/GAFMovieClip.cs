/*
 * Holds the plain GAF movie clip and GAFCustomDelegateCreator, whose Init is called by reload in
 * all four GAF components shown. The clip installs the factories and then reloads, and its cached
 * states use only the linear transform. The factories let GAF code turn either an object plus a
 * method name, or a type name plus a method name, into a Func<string, GAFTexturesResourceInternal>
 * through reflection.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using GAF.Objects;
using GAF.Assets;
using GAFInternal;
using GAFInternal.Core;
using GAFInternal.Objects;
using GAFInternal.Assets;

namespace GAF.Core
{
	[RequireComponent(typeof(GAFObjectsManager))]
	[AddComponentMenu("GAF/GAFMovieClip")]
	[ExecuteInEditMode]
	public class GAFMovieClip : GAFMovieClipInternal<GAFObjectsManager>
	{
		public override void reload()
		{
			GAFCustomDelegateCreator.Init();
			base.reload();
		}
		
		protected override void setState(ref GAFInternal.Data.GAFObjectStateData _State, Dictionary<uint, GAFInternal.Objects.IGAFObject> _Objects)
		{
			if (settings.cacheStates)
			{
				_State.vertices = new Vector3[4];

				Matrix4x4 matrix = Matrix4x4.identity;
				IGAFObjectImpl obj = _Objects[_State.id].impl;
				
				matrix[0, 0] = _State.a;
				matrix[0, 1] = _State.c;
				
				matrix[1, 0] = _State.b;
				matrix[1, 1] = _State.d;
							
				for (int i = 0; i < obj.initialVertices.Length; i++)
				{
					_State.vertices[i] = matrix.MultiplyPoint3x4(obj.initialVertices[i]);
				}
			}
			else
				_State.vertices = null;
		}
	}

	/// <summary>
	/// Init only assigns two static delegates, so the repeated calls from every reload just
	/// reassign the same values.
	/// </summary>
	public static class GAFCustomDelegateCreator
	{
		public static void Init()
		{
			GAFCustomResourceDelegate.DelegateCreator = Creator;
			GAFCustomResourceDelegate.StaticDelegateCreator = StaticCreator;
		}
		
		static Func<string, GAFTexturesResourceInternal> Creator(object _Target, string _Method)
		{
			// GetMethod looks up a public method by name. If none is found, CreateDelegate throws.
			// The method must take a string and return a type compatible with
			// GAFTexturesResourceInternal.
			return Delegate.CreateDelegate(typeof(Func<string, GAFInternal.Assets.GAFTexturesResourceInternal>), _Target, _Target.GetType().GetMethod(_Method)) as Func<string, GAFInternal.Assets.GAFTexturesResourceInternal>;
		}

		static Func<string, GAFTexturesResourceInternal> StaticCreator(string _TargetTypeString, string _Method)
		{
			// A type name without an assembly qualifier is searched only in the calling assembly
			// and mscorlib. The null target makes this a static delegate, so the named method must
			// be static.
			Type type = Type.GetType(_TargetTypeString);
			return Delegate.CreateDelegate(typeof(Func<string, GAFInternal.Assets.GAFTexturesResourceInternal>), null, type.GetMethod(_Method)) as Func<string, GAFInternal.Assets.GAFTexturesResourceInternal>;
		}
	}

}
