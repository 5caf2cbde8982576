/*
 * Declares serializable shared-variable wrappers for Unity transform, transform-list and vector
 * types. Each adds an implicit conversion that builds a new wrapper on every use and sets the
 * inherited mValue directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
	public class SharedTransform : SharedVariable<Transform>
	{
		public static implicit operator SharedTransform(Transform value)
		{
			// A null Transform still produces a non-null wrapper holding null.
			SharedTransform sharedTransform = new SharedTransform();
			sharedTransform.mValue = value;
			return sharedTransform;
		}
	}

    [System.Serializable]
	public class SharedTransformList : SharedVariable<List<Transform>>
	{
		public static implicit operator SharedTransformList(List<Transform> value)
		{
			var sharedTransformList = new SharedTransformList();
			// Keeps the caller's list reference, so later edits to that list show through the
			// wrapper.
			sharedTransformList.mValue = value;
			return sharedTransformList;
		}
	}

    [System.Serializable]
	public class SharedVector2 : SharedVariable<Vector2>
	{
		public static implicit operator SharedVector2(Vector2 value)
		{
			var sharedVector2 = new SharedVector2();
			// Vector types are structs, so the wrapper holds its own copy.
			sharedVector2.mValue = value;
			return sharedVector2;
		}
    }
    
    [System.Serializable]
	public class SharedVector3 : SharedVariable<Vector3>
	{
		public static implicit operator SharedVector3(Vector3 value)
		{
			var sharedVector3 = new SharedVector3();
			sharedVector3.mValue = value;
			return sharedVector3;
		}
	}

    [System.Serializable]
	public class SharedVector4 : SharedVariable<Vector4>
	{
		public static implicit operator SharedVector4(Vector4 value)
		{
			var sharedVector4 = new SharedVector4();
			sharedVector4.mValue = value;
			return sharedVector4;
		}
	}
}
