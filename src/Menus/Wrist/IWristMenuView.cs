/*
 * Wrist menu view that can be parented to a hand transform, shown, hidden and asked whether it is
 * visible.
 */
using UnityEngine;

namespace Bowser.Menus
{
    public interface IWristMenuView
    {
        bool IsVisible { get; }
        void SetWristAttachment(Transform parent);
        void Show();
        void Hide();
    }
}
