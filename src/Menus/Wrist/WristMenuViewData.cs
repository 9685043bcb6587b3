/*
 * Inspector settings for a wrist menu view: its menu container data, the transform to rotate, and
 * yaw, tilt and roll tuning, with a debug visualization flag.
 */
using UnityEngine;
using UnityEngine.Serialization;
using InspectorToolkit;

namespace Bowser.Menus
{
    public class WristMenuViewData : MonoBehaviour
    {
        /// <summary>
        /// FormerlySerializedAs keeps references that were saved under the old name
        /// menuViewControllerData.
        /// </summary>
        [FormerlySerializedAs("menuViewControllerData")] public MenuContainerViewData menuContainerViewData;
        public Transform rotateMenuTransform;
    
        [Header("Yaw")] public RotateMode rotateMode = RotateMode.Blend;
    
        /// <summary>
        /// ConditionalField ties this blend amount to the Blend rotate mode, which is the default.
        /// </summary>
        [ConditionalField(nameof(rotateMode), false, RotateMode.Blend)]
        public float rotateModeBlend = 0.2f;

        [Header("Tilt")] public float tiltAngleOffset;

        [Tooltip("When enabled, menu tilts back + forwards based on angle of wrist based on the values below")]
        public bool tiltAdjustment;

        /// <summary>
        /// Tied to tiltAdjustment, which is off by default, while rollAdjustment below starts on.
        /// </summary>
        [ConditionalField(nameof(tiltAdjustment))] [Tooltip("How much of the wrist tilt affects the menu")]
        public float tiltAdjustmentScalar = 0.5f;

        [Header("Roll")] public float rollAngleOffset;

        [Tooltip("When enabled, menu rolls left + right based on angle of wrist based on the values below")]
        public bool rollAdjustment = true;

        [ConditionalField(nameof(rollAdjustment))] [Tooltip("How much of the wrist roll affects the menu")]
        public float rollAdjustmentScalar = 1f;
        
        [ConditionalField(nameof(rollAdjustment)), Tooltip("Dampen roll amount when wrist menu is pointing up directly into players eye which causes it to flip around. Higher values = more dampening")]
        public float rollAdjustmentDampen = 2f;

        [Header("Debug")]
        public bool visualizeRotations;

        public enum RotateMode
        {
            FaceCamera,
            MatchLookDirection,
            Blend
        }
    }
}
