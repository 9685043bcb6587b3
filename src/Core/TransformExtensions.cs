/*
 * Puts a transform back to identity relative to its parent: zero position, no rotation, unit
 * scale.
 */
using UnityEngine;

namespace Bowser.Core
{
    public static class TransformExtensions
    {
        public static void ResetTransform(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
    }
}
