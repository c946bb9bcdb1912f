using System;

namespace Assets.Main.EditorAtributes
{
    /// <summary>Shows the method as a button in the inspector of an IInspectable (editor only).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ShowAsButtonAttribute : Attribute
    {
        public ShowAsButtonAttribute(string label) : this("", label)
        {
        }

        public ShowAsButtonAttribute(string group, string label)
        {
            Group = group;
            Label = label;
        }

        public string Group { get; private set; }

        public string Label { get; private set; }
    }
}
