/*
 * When state caching is on, stores each object's vertices transformed by the frame's 2x2 matrix
 * only; translation stays at zero, so position is not baked in.
 */
using System.Collections.Generic;
using GAF.Objects;
using GAFInternal.Core;
using GAFInternal.Objects;
using UnityEngine;
using GAFInternal.Data;

namespace GAF.Core
{
	[RequireComponent(typeof(GAFObjectsManager))]
	[AddComponentMenu("GAF/GAFMovieClip")]
	[ExecuteInEditMode]
	public class GAFMovieClip : GAFMovieClipInternal<GAFObjectsManager>
	{
		protected override void setState (ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects)
		{
			if (settings.cacheStates)
			{
				_State.vertices = new Vector3[4];
				var matrix = Matrix4x4.identity;
				var obj = _Objects[_State.id].impl;
				// a and c form the row for x, b and d the row for y: x' = a times x plus c times
				// y, and y' = b times x plus d times y.
				matrix[0, 0] = _State.a;
				matrix[0, 1] = _State.c;
				matrix[1, 0] = _State.b;
				matrix[1, 1] = _State.d;
				for (var i = 0; i < obj.initialVertices.Length; ++i)
					_State.vertices[i] = matrix.MultiplyPoint3x4(obj.initialVertices[i]);
			}
			else
			{
				_State.vertices = null;
			}
		}
	}
}
