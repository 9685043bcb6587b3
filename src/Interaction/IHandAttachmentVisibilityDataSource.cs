/*
 * Asks whether the attachment on a given hand is currently visible.
 */
using Bowser.Core;

namespace Bowser.Interaction
{
    public interface IHandAttachmentVisibilityDataSource
    {
        bool IsHandAttachmentVisible(Handedness handedness);
    }
}
