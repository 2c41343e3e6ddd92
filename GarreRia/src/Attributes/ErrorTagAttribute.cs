/*
 * Attribute for fields that attaches a string tag, fixed at construction and readable through Tag.
 */
namespace GarreRia.Attributes
{
    using System;

    [AttributeUsage(AttributeTargets.Field)]
    public class ErrorTagAttribute : Attribute
    {
        public string Tag { get; private set; }
        public ErrorTagAttribute(string tag)
        {
            this.Tag = tag;
        }
    }
}
