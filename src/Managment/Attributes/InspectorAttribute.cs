using System;

namespace Managment.Attributes
{
    /// <summary>
    /// The label an enum value shows in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class InspectorAttribute : Attribute
    {
        public string Label { get; }

        public InspectorAttribute(string label)
        {
            Label = label;
        }
    }
}
