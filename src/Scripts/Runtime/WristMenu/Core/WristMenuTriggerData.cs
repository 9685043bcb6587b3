/*
 * Data for one wrist menu trigger: its transform and open button, runtime flags for handedness,
 * accessibility, interactability and focus, and three tunable thresholds. The flags are not
 * serialized, so they reset on each load and are set at runtime.
 */
using System;
using InspectorToolkit;
using UnityEngine;

namespace Bowser.Core
{
	public class WristMenuTriggerData : MonoBehaviour
	{
		public Transform triggerTransform;

		public Interaction.Selectable3D openButton;

		[NonSerialized, ShowInInspector]
		public Handedness handedness;

		[NonSerialized, ShowInInspector]
		public bool isMenuAccessible;

		[NonSerialized, ShowInInspector]
		public bool isInteractable;

		[NonSerialized, ShowInInspector]
		public bool inPlayerFocus;

		/// <summary>
		/// For unit vectors the dot product is the cosine of the angle, so 0.6 is about 53 degrees,
		/// 0.45 about 63 degrees and 0.85 about 32 degrees.
		/// </summary>
		[Tooltip("Compares triggerTransform.up with world up direction, " +
		         "if over this threshold then the menuTrigger can become visible")]
		public float upFacingEnableThreshold = 0.6f;

		[Tooltip("Compares triggerTransform.up with world up direction, " +
		         "if below this threshold then the menuTrigger can become hidden")]
		public float upFacingDisableThreshold = 0.45f;

		[Tooltip("Compares direction to triggerTransform from the camera to the direction the camera is pointing, " +
		         "if over this threshold it is 'in focus'")]
		public float playerLookAtThreshold = 0.85f;
	}
}
