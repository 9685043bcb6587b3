/*
 * Checks the state right after a Scene starts: both wrist triggers are inactive and no menu is
 * visible. Opening the menu on the right wrist must then mark it active and build three tabs,
 * three views and three popups without quitting.
 */
using Bowser.Example;
using Bowser.Menus;
using Xunit;

namespace Bowser.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartBuildsTheWholeMenuHiddenUntilAWristOpensIt()
        {
            var scene = new Scene();
            Assert.False(scene.Trigger(scene.leftWrist).gameObject.activeSelf);
            Assert.False(scene.Trigger(scene.rightWrist).gameObject.activeSelf);
            Assert.False(scene.app.WristMenuInteractionHandler.IsWristMenuVisible);

            WristMenuUIViewData menu = scene.OpenMenu(scene.rightWrist);

            Assert.True(scene.app.WristMenuInteractionHandler.IsMenuActiveOnRightWrist);
            Assert.Equal(3, menu.menuContainerViewData.tabContainer.childCount);
            Assert.Equal(3, menu.menuContainerViewData.viewContainer.childCount);
            Assert.Equal(3, menu.menuContainerViewData.popupContainer.childCount);
            Assert.False(BowserApplication.IsQuitting);
        }
    }
}
