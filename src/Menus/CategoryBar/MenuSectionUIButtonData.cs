/*
 * UI section button: Setup fills the label and the optional icon and hooks up the button click,
 * and SetSelected recolors a graphic between the default and selected colors.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Bowser.Menus
{
    public class MenuSectionUIButtonData : MenuSectionButtonData
    {
        public TextMeshProUGUI label;
        public Button button;
        public Graphic graphic;
        public Image icon;

        public Color defaultColor = Color.white;
        public Color selectedColor = Color.yellow;


        public override void Setup(IMenuSectionInfo info)
        {
            base.Setup(info);

            label.text = info.LocalizedText;
            // The icon is optional; when present, it is hidden for sections that have no icon
            // sprite.
            if (icon)
            {
                if (info.HasIconSprite)
                {
                    icon.sprite = info.IconSprite;
                    icon.enabled = true;
                }
                else
                {
                    icon.enabled = false;
                }
            }

            // Adds a listener on every Setup call; listeners added earlier are not removed here.
            button.onClick.AddListener(OnClicked);
        }

        public override void SetSelected(bool isSelected)
        {
            graphic.color = isSelected ? selectedColor : defaultColor;
        }
    }
}
