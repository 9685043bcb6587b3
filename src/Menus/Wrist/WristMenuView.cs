/*
 * Turns a wrist-attached menu to face the player's head on every late tick. SetWristAttachment
 * parents the menu root to a wrist transform and resets it. LateTick does nothing until the root
 * has a parent. It then picks a base rotation by rotate mode, builds an axis basis from it,
 * optionally adds tilt and roll measured from the parent's up vector, and writes the result to the
 * rotating child. Show also shows the menu container and notifies tracking, while Hide only
 * deactivates the root.
 */
using Bowser.Core;
using Bowser.Interaction;
using UnityEngine;

namespace Bowser.Menus
{
    public class WristMenuView : IWristMenuView
    {
        private readonly MenuContainerViewController menuContainerViewController;
        private readonly WristMenuViewData data;
        private readonly LocalPlayer localPlayer;
        private readonly IWristMenuTracking tracking;

        public bool IsVisible => data.gameObject.activeSelf;

        public WristMenuView(WristMenuViewData data, MenuContainerViewController menuContainerViewController, LocalPlayer localPlayer, LeavePopupViewController leavePopup, IWristMenuTracking tracking)
        {
            this.data = data;
            this.menuContainerViewController = menuContainerViewController;
            this.localPlayer = localPlayer;
            this.tracking = tracking;

            menuContainerViewController.onPopupDisplayedChanged += OnPopupDisplayedChanged;
        }

        /// <summary>
        /// Empty hook for subclasses, called each time the container reports that a popup was shown
        /// or removed.
        /// </summary>
        public virtual void OnPopupDisplayedChanged(bool popupIsActive)
        {
        }

        public void LateTick()
        {
            if (data.transform.parent == null)
            {
                return;
            }

            Transform headTransform = localPlayer.PlayerData.headset;
            Vector3 headPosition = headTransform.position;

            Vector3 menuPosition = data.rotateMenuTransform.position;

            Quaternion lookRotation;
            if (data.rotateMode == WristMenuViewData.RotateMode.FaceCamera)
            {
                // Points from the head to the menu, so the menu's forward axis faces away from the
                // viewer.
                Vector3 lookDirection = (menuPosition - headPosition);
                lookDirection.Normalize();
                lookRotation = Quaternion.LookRotation(lookDirection);
            }
            else if (data.rotateMode == WristMenuViewData.RotateMode.MatchLookDirection)
            {
                lookRotation = headTransform.rotation;
            }
            else
            {
                Vector3 lookDirection = (menuPosition - headPosition);
                lookDirection.Normalize();
                // LookRotation with the default world up drops the head's roll, whereas
                // MatchLookDirection copies it. A blend of 0 gives the face-camera rotation and 1
                // gives the head direction. The slerp is unclamped, so values outside 0 to 1
                // extrapolate.
                Quaternion headRotation = Quaternion.LookRotation(headTransform.forward);
                lookRotation = Quaternion.SlerpUnclamped(Quaternion.LookRotation(lookDirection), headRotation, data.rotateModeBlend);
            }

            Transform parent = data.transform.parent;
            Vector3 menuForward = lookRotation * Vector3.forward;
            // For forward +Z this cross product gives -X, and menuUp then comes out as +Y. If
            // forward points straight up or down, the cross product is zero and normalized returns
            // the zero vector, which collapses both correction axes.
            Vector3 menuRight = Vector3.Cross(menuForward, Vector3.up).normalized;
            Vector3 menuUp = Vector3.Cross(menuRight, menuForward).normalized;

            float tiltAngle = data.tiltAngleOffset;
            float rollAngle = data.rollAngleOffset;

            if (parent != null)
            {
                Vector3 parentPosition = parent.position;
                bool visualizeRotations = data.visualizeRotations;

                if (data.tiltAdjustment)
                {
                    Plane tiltPlane = new Plane(menuRight, Vector3.zero);
                    Vector3 worldUpOnTiltPlane = tiltPlane.ClosestPointOnPlane(parent.up).normalized;
                    if (visualizeRotations)
                    {
                        Debug.DrawLine(parentPosition, parentPosition + worldUpOnTiltPlane, Color.magenta);
                    }

                    float adjustmentDot = Vector3.Dot(worldUpOnTiltPlane, menuUp);
                    float adjustmentSign = Mathf.Sign(Vector3.Dot(worldUpOnTiltPlane, menuForward));
                    // Example: the parent's up leans 30 degrees toward menuForward, so the dot is
                    // about 0.866, the angle is 30 degrees and the sign is +1. Tilt then grows by
                    // 30 times tiltAdjustmentScalar.
                    float angleAdjustment = DotToAngle(adjustmentDot) * adjustmentSign * data.tiltAdjustmentScalar;
                    tiltAngle += angleAdjustment;
                }

                if (data.rollAdjustment)
                {
                    Plane rollPlane = new Plane(menuForward, Vector3.zero);
                    Vector3 worldUpOnRollPlane = rollPlane.ClosestPointOnPlane(parent.up);
                    float rollAdjustmentMagnitude = worldUpOnRollPlane.magnitude;
                    worldUpOnRollPlane.Normalize();
                    if (visualizeRotations)
                    {
                        Debug.DrawLine(parentPosition, parentPosition + worldUpOnRollPlane, Color.cyan);
                    }

                    // The projected length is 1 when parent.up is perpendicular to forward and
                    // shrinks toward 0 as the two align. Raising it to rollAdjustmentDampen fades
                    // the roll; for example, 0.5 squared gives 0.25.
                    float adjustmentDampen = Mathf.Pow(rollAdjustmentMagnitude, data.rollAdjustmentDampen);
                    float adjustmentDot = Vector3.Dot(worldUpOnRollPlane, menuUp);
                    float adjustmentSign = Mathf.Sign(Vector3.Dot(worldUpOnRollPlane, menuRight));
                    float angleAdjustment = DotToAngle(adjustmentDot) * adjustmentSign * data.rollAdjustmentScalar * adjustmentDampen;
                    rollAngle += angleAdjustment;
                }
            }

            // Right-multiplying applies the tilt about the menu's local X axis and the roll about
            // its local Z axis.
            lookRotation *= Quaternion.Euler(tiltAngle, 0, rollAngle);
            data.rotateMenuTransform.rotation = lookRotation;
        }

        private float DotToAngle(float dotProduct)
        {
            // These cases catch dot products that rounding pushes just past ±1, where Acos would
            // return NaN.
            if (Mathf.Approximately(dotProduct, 1f))
            {
                return 0;
            }

            if (Mathf.Approximately(dotProduct, -1f))
            {
                return 180f;
            }

            return Mathf.Acos(dotProduct) * Mathf.Rad2Deg;
        }

        public void SetWristAttachment(Transform parent)
        {
            // worldPositionStays is false, so local values are kept; both transforms are then
            // reset.
            data.transform.SetParent(parent, false);
            data.rotateMenuTransform.localRotation = Quaternion.identity;
            data.transform.ResetTransform();
        }

        public void Show()
        {
            data.gameObject.SetActive(true);
            menuContainerViewController.Show();
            tracking.OnShowWristMenu();
        }

        public void Hide()
        {
            data.gameObject.SetActive(false);
        }
    }
}
