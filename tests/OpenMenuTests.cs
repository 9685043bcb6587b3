using System.Linq;
using Bowser.Example;
using Bowser.Menus;

namespace Bowser.Tests
{
    /// <summary>A scene like the example's, with the wrist menu opened on the left wrist.</summary>
    public abstract class OpenMenuTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from its own scene and
        /// open menu.
        /// </summary>
        protected readonly Scene scene = new Scene();
        protected readonly WristMenuUIViewData menu;

        protected OpenMenuTests()
        {
            menu = scene.OpenMenu(scene.leftWrist);
        }

        /// <summary>
        /// Single throws unless exactly one such view exists, hidden ones included.
        /// </summary>
        protected T View<T>() => menu.GetComponentsInChildren<T>(true).Single();
    }
}
