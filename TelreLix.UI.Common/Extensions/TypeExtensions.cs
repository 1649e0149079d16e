namespace TelreLix.UI.Common.Extensions
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    public static class TypeExtensions
    {
        /// <summary>The [DisplayName] of the type, or its name when it has none.</summary>
        public static string GetDisplayNameAttributeValue(this Type type)
        {
            var attribute = type.GetCustomAttributes(typeof(DisplayNameAttribute), true).OfType<DisplayNameAttribute>().FirstOrDefault();
            return attribute != null ? attribute.DisplayName : type.Name;
        }
    }
}
