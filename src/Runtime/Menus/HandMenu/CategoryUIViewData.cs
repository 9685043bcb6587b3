/*
 * Adds no members; inherits everything from CategoryViewData unchanged.
 */
namespace Bowser.Menus {
    public class CategoryUIViewData : CategoryViewData
    {
    }
}
