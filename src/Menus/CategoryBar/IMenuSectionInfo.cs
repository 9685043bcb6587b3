/*
 * Read-only description of a menu section: its id, display text, optional icon and optional custom
 * button prefab.
 */
using UnityEngine;

namespace Bowser.Menus
{
    public interface IMenuSectionInfo
    {
        string ID { get; }
        string LocalizedText { get; }
        bool HasIconSprite { get;  }
        Sprite IconSprite { get; }
        bool HasCustomPrefab { get; }
        MenuSectionButtonData CustomPrefab { get; }
    }
}
