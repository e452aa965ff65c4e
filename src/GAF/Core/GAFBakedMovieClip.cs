/*
 * When state caching is on, bakes an object's frame state into four cached vertices, including its
 * position, its offset and the pivot.
 */
using GAF.Objects;
using GAFInternal.Core;
using GAFInternal.Objects;
using GAFInternal.Data;
using System.Collections.Generic;
using UnityEngine;

namespace GAF.Core
{
	[RequireComponent(typeof(GAFBakedObjectsManager))]
	[AddComponentMenu("GAF/GAFBakedMovieClip")]
	[ExecuteInEditMode]
	public class GAFBakedMovieClip : GAFMovieClipInternal<GAFBakedObjectsManager>
	{
		protected override void setState (ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects)
		{
			if (settings.cacheStates)
			{
				_State.vertices = new Vector3[4];
				// Source positions are in pixels, and dividing by pixelsPerUnit over scale
				// converts them to units. For example, 100 pixels per unit at scale 1 turns x 200
				// into 2.
				var pixelScale = settings.pixelsPerUnit / settings.scale;
				var matrix = Matrix4x4.identity;
				var obj = _Objects[_State.id].impl;
				matrix[0, 0] = _State.a;
				matrix[0, 1] = _State.c;
				matrix[1, 0] = _State.b;
				matrix[1, 1] = _State.d;
				matrix[0, 3] = (_State.localPosition.x) / pixelScale + obj.serializedProperties.offset.x + settings.pivotOffset.x;
				// Y is negated, so a positive source y moves the object down.
				matrix[1, 3] = (-_State.localPosition.y) / pixelScale + obj.serializedProperties.offset.y + settings.pivotOffset.y;
				matrix[2, 3] = 0;
				// Only four slots exist, so initialVertices must hold at most four points.
				for (var i = 0; i < obj.initialVertices.Length; ++i)
					_State.vertices[i] = matrix.MultiplyPoint3x4(obj.initialVertices[i]);
			}
			else
			{
				// Without caching, no vertices are kept for this state.
				_State.vertices = null;
			}
		}
	}
}
