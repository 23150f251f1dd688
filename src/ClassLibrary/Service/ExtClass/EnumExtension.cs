using System.Reflection;

namespace ClassLibrary.Service.ExtClass;

public static class EnumExtension
{
    /// <summary>The [Display(Name = ...)] of an enum member, or its name when it has none.</summary>
    public static string GetDisplayName(this Enum value)
    {
        return value.GetType().GetMember(value.ToString())[0].GetCustomAttribute<DisplayAttribute>()?.GetName() ?? value.ToString();
    }
}
