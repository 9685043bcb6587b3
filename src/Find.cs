/*
 * Thin wrapper returning the first component of type T on the object, or null.
 */
using UnityEngine;

namespace Bowser
{
    public static class Find
    {
        public static T ComponentOnGameObject<T>(GameObject gameObject) where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }
}
