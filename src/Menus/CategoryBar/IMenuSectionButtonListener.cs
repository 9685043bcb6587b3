/*
 * Receives clicks from section buttons; the clicked button passes itself, so its sectionId can be
 * read.
 */
namespace Bowser.Menus
{
    public interface IMenuSectionButtonListener
    {
        void OnSectionButtonClicked(MenuSectionButtonData menuTabData);
    }
}
