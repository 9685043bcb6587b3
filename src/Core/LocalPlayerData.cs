/*
 * Scene-side references for the local player: the headset and one HandReferences per hand, whose
 * menuContainer is where that hand's wrist menu trigger is parented.
 */
using System;
using UnityEngine;

namespace Bowser.Core
{
    public class LocalPlayerData : MonoBehaviour
    {
        public Transform headset;
        public HandReferences leftHand;
        public HandReferences rightHand;

        public HandReferences GetHandReferences(Handedness handedness)
        {
            return handedness == Handedness.Left ? leftHand : rightHand;
        }
    }

    [Serializable]
    public class HandReferences
    {
        public Transform menuContainer;
    }
}
