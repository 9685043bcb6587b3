/*
 * Collects the AnimatedScaleSelectableData on the objects of given EventTriggers into one
 * AnimatedScaleSelectableHandler, which BowserApplication ticks each frame and stops on destroy.
 */
using Bowser.Menus;
using UnityEngine.EventSystems;

namespace Bowser.Legacy
{
    /// <summary>Gives settings buttons the scale effect of their AnimatedScaleSelectableData.</summary>
    public class BowserButtonUIHandler
    {
        private readonly AnimatedScaleSelectableHandler animatedScaleSelectableHandler = new AnimatedScaleSelectableHandler();

        public void SetUpButtonEffects(EventTrigger[] buttonTriggers)
        {
            foreach (EventTrigger buttonTrigger in buttonTriggers)
            {
                // Each trigger's object must also carry the data component; if it does not, null
                // is passed to Add.
                animatedScaleSelectableHandler.Add(Find.ComponentOnGameObject<AnimatedScaleSelectableData>(buttonTrigger.gameObject));
            }
        }

        public void Tick()
        {
            animatedScaleSelectableHandler.Tick();
        }

        public void Stop()
        {
            animatedScaleSelectableHandler.Stop();
        }
    }
}
