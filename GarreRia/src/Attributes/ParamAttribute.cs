/*
 * Marks properties or fields as request parameters under a wire name. GetParams reads a property's
 * current value and returns it as a one-entry dictionary keyed by that name, or null when the
 * value may be left out. The three subclasses add no behavior and differ only by type, so a caller
 * can tell post, URL and form parameters apart by which attribute is present.
 */
namespace GarreRia.Attributes
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field,
        AllowMultiple = false, Inherited = true)]
    public class ParamAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Required { get; set; }

        public ParamAttribute(string name)
        {
            this.Name = name;
            // Parameters are required by default; a property opts out by setting Required = false
            // in the attribute usage.
            this.Required = true;
        }

        public virtual Dictionary<string, object> GetParams(object obj, PropertyInfo p)
        {
            var value = p.GetValue(obj, null);
            // A null required value is sent as an empty string, while a null optional value
            // returns null so the parameter can be dropped. Non-null values pass through
            // unchanged, so 0 and false are always sent.
            if (value == null)
            {
                if (Required)
                {
                    value = "";
                }
                else return null;
            }

            var param = new Dictionary<string, object>();
            param.Add(Name, value);
            return param;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field,
        AllowMultiple = false, Inherited = true)]
    public class PostParamAttribute : ParamAttribute
    {
        public PostParamAttribute(string name) : base(name) { }
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field,
        AllowMultiple = false, Inherited = true)]
    public class URLParamAttribute : ParamAttribute
    {
        public URLParamAttribute(string name) : base(name) { }
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field,
        AllowMultiple = false, Inherited = true)]
    public class FormParamAttribute : ParamAttribute
    {
        public FormParamAttribute(string name) : base(name) { }
    }
}
