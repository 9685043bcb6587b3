/*
 * Holds the prefabs for the left and right wrist triggers and for the base and UI versions of the
 * menu view.
 */
using Bowser.Core;
using UnityEngine;

namespace Bowser.Menus
{
    public class WristMenuPrefabsData : MonoBehaviour
    {
        public WristMenuTriggerData leftMenuTriggerPrefab;
        public WristMenuTriggerData rightMenuTriggerPrefab;
        [Header("Base")]
        public WristMenuViewData menuViewPrefab;
        [Header("UI Version")]
        public WristMenuUIViewData menuUIViewPrefab;
    }
}
