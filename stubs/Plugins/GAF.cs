// Stand-in for the GAF runtime (GAFInternal.Core, .Data, .Objects, .Assets and GAF.Objects), a
// renderer stand-in: it draws nothing, and ApplyStates hands a clip a frame's object states.
using System.Collections.Generic;
using GAFInternal.Data;
using GAFInternal.Objects;
using UnityEngine;

namespace GAFInternal.Data
{
    /// <summary>One object's state in a frame: its 2x2 matrix a, b, c, d and position in pixels.</summary>
    public class GAFObjectStateData
    {
        public uint id;
        public float a = 1f;
        public float b;
        public float c;
        public float d = 1f;
        public Vector2 localPosition;
        public Vector3[] vertices;
    }
}

namespace GAFInternal.Objects
{
    public class GAFObjectSerializedProperties
    {
        public Vector2 offset;
    }

    public class GAFObjectImpl
    {
        public GAFObjectSerializedProperties serializedProperties = new GAFObjectSerializedProperties();
        public Vector3[] initialVertices = new Vector3[0];
    }

    public interface IGAFObject
    {
        GAFObjectImpl impl { get; }
    }

    /// <summary>A plain object that only carries its data.</summary>
    public class GAFObject : IGAFObject
    {
        public GAFObject(GAFObjectImpl impl)
        {
            this.impl = impl;
        }

        public GAFObjectImpl impl { get; private set; }
    }
}

namespace GAF.Objects
{
    public class GAFObjectsManager : MonoBehaviour
    {
    }

    public class GAFBakedObjectsManager : MonoBehaviour
    {
    }
}

namespace GAFInternal.Assets
{
    public class GAFAnimationAssetInternal : Object
    {
    }

    public class GAFTexturesResourceInternal : Object
    {
    }
}

namespace GAFInternal.Core
{
    public class GAFMovieClipSettings
    {
        public bool cacheStates;
        public float pixelsPerUnit = 100f;
        public float scale = 1f;
        public Vector2 pivotOffset;
    }

    public abstract class GAFMovieClipInternal<TObjectsManager> : MonoBehaviour where TObjectsManager : MonoBehaviour
    {
        public GAFMovieClipSettings settings = new GAFMovieClipSettings();

        /// <summary>Hands the clip a frame: each state goes through setState with the frame's objects.</summary>
        public void ApplyStates(GAFObjectStateData[] states, Dictionary<uint, IGAFObject> objects)
        {
            for (int i = 0; i < states.Length; i++)
            {
                setState(ref states[i], objects);
            }
        }

        protected abstract void setState(ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects);
    }
}
