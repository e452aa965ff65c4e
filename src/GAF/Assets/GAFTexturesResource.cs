/*
 * Serializable textures resource; all of its behaviour comes from the internal base class.
 */
using System;
using UnityEngine;

namespace GAF.Assets
{
	[Serializable]
	public class GAFTexturesResource : GAFInternal.Assets.GAFTexturesResourceInternal
	{
		
	}
}
