// Stand-in for InspectorToolkit: editor-only inspector attributes. They change nothing when the game runs,
// so each is an attribute class with the constructors the project calls.
using System;

namespace InspectorToolkit
{
    public enum PlayModeVisibility
    {
        Show,
        PlayModeOnly,
    }

    public enum ButtonMethodDrawOrder
    {
        AfterInspector,
    }

    public struct Void
    {
    }

    public class InfoAttribute : Attribute
    {
        public enum MessageType
        {
            Info,
            Warning,
        }

        public InfoAttribute(string message, MessageType type = MessageType.Info)
        {
        }
    }

    public class LinkAttribute : Attribute
    {
        public LinkAttribute(string text, string url)
        {
        }
    }

    public class SuffixAttribute : Attribute
    {
        public SuffixAttribute(string suffix)
        {
        }
    }

    public class ShowInInspectorAttribute : Attribute
    {
        public ShowInInspectorAttribute()
        {
        }

        public ShowInInspectorAttribute(PlayModeVisibility visibility, bool editable)
        {
        }
    }

    public class ButtonMethodAttribute : Attribute
    {
        public ButtonMethodAttribute(PlayModeVisibility visibility)
        {
        }

        public ButtonMethodAttribute(ButtonMethodDrawOrder drawOrder)
        {
        }
    }

    public class ConditionalFieldAttribute : Attribute
    {
        public ConditionalFieldAttribute(string fieldName, bool inverse = false, params object[] compareValues)
        {
        }
    }
}
