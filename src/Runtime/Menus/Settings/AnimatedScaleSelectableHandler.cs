/*
 * Keeps a set of AnimatedScaleSelectableData entries and, on each Tick, picks each entry's target
 * scale from its pointer flags, steps its current scale toward that target and applies the result
 * as a uniform local scale. Add ignores duplicates and Remove ignores absent entries. Stop empties
 * the set without resetting any scale.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bowser.Menus {
    public class AnimatedScaleSelectableHandler
    {
        readonly HashSet<AnimatedScaleSelectableData> animatedScaleSelectableDatas;

        public AnimatedScaleSelectableHandler() {
            this.animatedScaleSelectableDatas = new HashSet<AnimatedScaleSelectableData>();
        }

        public void Stop() {
            this.animatedScaleSelectableDatas.Clear();
        }
        
        public void Add(AnimatedScaleSelectableData data) {
            this.animatedScaleSelectableDatas.Add(data);
        }

        public void Remove(AnimatedScaleSelectableData data) {
            this.animatedScaleSelectableDatas.Remove(data);
        }
        
        public void Tick() {
            foreach (var data in this.animatedScaleSelectableDatas) {
                TickInstance(data);
            }
        }

        void TickInstance(AnimatedScaleSelectableData data) { 
            // Pressed outranks hover, so an element that is both hovered and pressed uses
            // pressedScale.
            if (data.isPressed) {
                data.targetScale = data.pressedScale;
            } else if (data.isSelected) {
                data.targetScale = data.highlightScale;
            } else {
                data.targetScale = 1f;
            }

            if (data.animationType == AnimatedScaleSelectableData.AnimationType.MoveTowards) {
                // With scaleSpeed 1 at 0.016 s per frame the step is 0.016, enough to go from 1 to
                // 0.99 in one frame.
                data.currentScale = Mathf.MoveTowards(data.currentScale, data.targetScale, Time.deltaTime * data.scaleSpeed);
            } else {
                // Damped spring: from scale 1 toward 0.99 with velocity 0 and the default values,
                // force is -0.05 × 0.01 = -0.0005, which gives scale 0.9995 after one Tick.
                float displacement = data.currentScale - data.targetScale;
                float spring = -data.animationSpringStiffness * displacement - data.animationSpringDamping * data.springVelocity;
                data.springVelocity += spring;
                data.currentScale += data.springVelocity;
            }

            data.rectTransform.localScale = Vector3.one * data.currentScale;
        }
    }
}
