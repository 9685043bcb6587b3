/*
 * Exercises the wrist menu that OpenMenuTests opens: its tab bar, the settings category bar,
 * popups shown over the current tab, the paged help view and the leave flow. Tests click buttons
 * through Scene.Click, then read which views are active, the button colours and the messages
 * captured by Logs. In this scene's prefabs yellow marks the selected tab or category and white
 * the rest. Some tests add tabs through MenuContainer or categories through a new
 * CategoryViewController while the menu is open.
 */
using System.Linq;
using Bowser.Example;
using Bowser.Menus;
using UnityEngine;
using Xunit;

namespace Bowser.Tests
{
    public class MenuTests : OpenMenuTests
    {
        /// <summary>
        /// The tab container is read again on every use, inactive children included, so tabs added
        /// during a test show up after Players (0), Settings (1) and Help (2).
        /// </summary>
        private MenuSectionUIButtonData[] Tabs => menu.menuContainerViewData.tabContainer.GetComponentsInChildren<MenuSectionUIButtonData>(true);

        [Fact]
        public void ClickingATabShowsItsViewMarksItsButtonAndTracksIt()
        {
            // Logs starts before the click, so only the tab change is captured. It is logged with
            // the lowercase tab id, not the label.
            using var logs = new Logs();
            Assert.Equal(new[] { "Players", "Settings", "Help" }, Tabs.Select(tab => tab.label.text));
            Assert.Equal(Color.yellow, Tabs[0].graphic.color);

            Scene.Click(Tabs[1].button);

            // The Settings tab shows the category view, and the Players view shown before is
            // deactivated.
            Assert.True(View<CategoryUIViewData>().gameObject.activeSelf);
            Assert.False(View<PlayerListMenuViewData>().gameObject.activeSelf);
            Assert.Equal(Color.white, Tabs[0].graphic.color);
            Assert.Equal(Color.yellow, Tabs[1].graphic.color);
            Assert.Equal(new[] { "Log: HandMenuTabChanged settings" }, logs.messages);
        }

        [Fact]
        public void AddedTabsShowTheirIdOrIconOrCustomPrefabAndUnknownTabsThrow()
        {
            // A copy of the first tab button with a cyan selected colour serves as the custom
            // prefab, so the tab built from it can be told apart by selectedColor.
            MenuSectionUIButtonData customPrefab = Object.Instantiate(Tabs[0]);
            customPrefab.selectedColor = Color.cyan;
            var icon = new Sprite();
            // The news tab gets only an icon and the shop tab only a custom prefab.
            scene.app.MenuContainer.AddTab(new MenuSectionInfo("news") { iconSprite = icon });
            scene.app.MenuContainer.AddTab(new MenuSectionInfo("shop") { customPrefab = customPrefab });

            // Added tabs come after the three built-in ones: news is Tabs[3], labelled with its id
            // and showing its icon, while the built-in Players tab has no icon and keeps it
            // disabled.
            Assert.Equal("news", Tabs[3].label.text);
            Assert.True(Tabs[3].icon.enabled);
            Assert.Same(icon, Tabs[3].icon.sprite);
            Assert.False(Tabs[0].icon.enabled);
            Assert.Equal(Color.cyan, Tabs[4].selectedColor);
            // Show throws TabNotFoundException both for a tab that was only added as a button and
            // for a category id that the settings tab lacks.
            Assert.Throws<TabNotFoundException>(() => scene.app.MenuContainer.Show("news"));
            Assert.Throws<TabNotFoundException>(() => scene.app.MenuContainer.Show("settings", "graphics"));

            // Hiding the tabs deactivates the whole tab container.
            scene.app.MenuContainer.SetTabsVisible(false);
            Assert.False(menu.menuContainerViewData.tabContainer.gameObject.activeSelf);
        }

        [Fact]
        public void SettingsCategoryButtonsSwitchBetweenTheirViews()
        {
            Scene.Click(Tabs[1].button);
            var audio = View<AudioSettingsMenuViewData>();
            var locomotion = View<LocomotionSettingsMenuViewData>();
            var categories = View<CategoryUIViewData>().categoryBar.container.GetComponentsInChildren<MenuSectionUIButtonData>(true);
            Assert.Equal(new[] { "Audio", "Locomotion" }, categories.Select(category => category.label.text));
            // Opening Settings shows Audio, the first of its two categories.
            Assert.True(audio.gameObject.activeSelf);

            // Clicking the second category swaps the active view and turns that category's button
            // yellow.
            Scene.Click(categories[1].button);
            Assert.True(locomotion.gameObject.activeSelf);
            Assert.False(audio.gameObject.activeSelf);
            Assert.Equal(Color.yellow, categories[1].graphic.color);

            // Show with a category id also changes the tab: after moving to Help, Show("settings",
            // "audio") must hide Help and select the Settings tab again.
            Scene.Click(Tabs[2].button);
            scene.app.MenuContainer.Show("settings", "audio");
            Assert.True(audio.gameObject.activeSelf);
            Assert.False(View<HelpMenuUIViewData>().gameObject.activeSelf);
            Assert.Equal(Color.yellow, Tabs[1].graphic.color);

            MenuSectionUIButtonData customPrefab = Object.Instantiate(categories[0]);
            customPrefab.selectedColor = Color.cyan;
            // A controller built on the existing category view can add a category from a custom
            // prefab; it comes third, after Audio and Locomotion.
            new CategoryViewController(View<CategoryUIViewData>()).AddCategory(new MenuSectionInfo("graphics") { customPrefab = customPrefab });
            Assert.Equal(Color.cyan, View<CategoryUIViewData>().categoryBar.container.GetComponentsInChildren<MenuSectionUIButtonData>(true)[2].selectedColor);
        }

        [Fact]
        public void CategoryBarScrollsOnlyWhenItsContentExceedsItAndHidesWithOneCategory()
        {
            // With the default layout the content fits, so the bar is shown but neither scrolls
            // nor shows its arrow.
            var bar = (CategoryUIBarData)View<CategoryUIViewData>().categoryBar;
            Assert.True(bar.gameObject.activeSelf);
            Assert.False(bar.scrollRect.enabled);
            Assert.False(bar.nextButton.gameObject.activeSelf);

            // Widening the container to 400 and calling UpdateState makes the content exceed the
            // bar, which turns scrolling and the arrows on.
            bar.container.sizeDelta = new Vector2(400, 40);
            bar.UpdateState();
            Assert.True(bar.scrollRect.enabled);
            Assert.True(bar.previousButton.gameObject.activeSelf);

            // Once one of the two categories is destroyed, UpdateState hides the whole bar.
            Object.Destroy(bar.container.GetChild(1).gameObject);
            bar.UpdateState();
            Assert.False(bar.gameObject.activeSelf);
        }

        [Fact]
        public void APopupHidesTheTabUntilItHidesAndChangingTabClosesIt()
        {
            var players = View<PlayerListMenuViewData>();
            var leavePopup = View<LeavePopupViewData>();

            // The leave popup hides the current tab view while it is open, and cancelling it
            // brings the view back.
            Scene.Click(menu.leaveButton);
            Assert.False(players.gameObject.activeSelf);
            Scene.Click(leavePopup.cancelButton);
            Assert.True(players.gameObject.activeSelf);

            Scene.Click(menu.leaveButton);
            // Changing tab while the popup is open closes the popup and shows the new tab.
            Scene.Click(Tabs[2].button);
            Assert.False(leavePopup.gameObject.activeSelf);
            Assert.True(View<HelpMenuUIViewData>().gameObject.activeSelf);
        }

        [Fact]
        public void UnregisteredPopupsAreRefusedAndHidingOneNotShownIsWarned()
        {
            using var logs = new Logs();
            // A controller that was never registered as a popup is refused: showing it logs an
            // error, hiding it logs a warning, and the Players view stays shown.
            var stranger = new CategoryViewController(null);

            scene.app.MenuContainer.ShowPopup(stranger);
            scene.app.MenuContainer.HidePopup(stranger);

            Assert.StartsWith("Error: Cannot show popup", logs.messages[0]);
            Assert.StartsWith("Warning: Cannot hide popup", logs.messages[1]);
            Assert.True(View<PlayerListMenuViewData>().gameObject.activeSelf);
        }

        [Fact]
        public void HelpPagesTurnWithTheirCounterAndButtons()
        {
            using var logs = new Logs();
            var help = View<HelpMenuUIViewData>();

            Scene.Click(Tabs[2].button);
            // Help has three pages and a 1-based counter; previous is hidden on the first page and
            // next on the last.
            Assert.Equal("1 / 3", help.pageCounterLabel.text);
            Assert.False(help.previousButton.gameObject.activeSelf);
            Assert.True(help.nextButton.gameObject.activeSelf);
            Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => help.pagedContent.transform.GetChild(i).gameObject.activeSelf));

            Scene.Click(help.nextButton);
            Assert.Equal("2 / 3", help.pageCounterLabel.text);
            Assert.True(help.previousButton.gameObject.activeSelf);
            Assert.True(help.pagedContent.transform.GetChild(1).gameObject.activeSelf);
            Scene.Click(help.nextButton);
            Assert.Equal("3 / 3", help.pageCounterLabel.text);
            Assert.False(help.nextButton.gameObject.activeSelf);
            Scene.Click(help.previousButton);
            Assert.Equal("2 / 3", help.pageCounterLabel.text);
            // Each page turn is tracked with the 1-based page reached, and page 2 is reached twice
            // here.
            Assert.Contains("Log: HandMenuHelpPageChanged help 2", logs.messages);
        }

        [Fact]
        public void ConfirmingLeaveQuitsTheApplication()
        {
            Scene.Click(menu.leaveButton);
            Scene.Click(View<LeavePopupViewData>().confirmButton);

            // Confirming leave is expected to set BowserApplication.IsQuitting.
            Assert.True(BowserApplication.IsQuitting);
        }
    }
}
