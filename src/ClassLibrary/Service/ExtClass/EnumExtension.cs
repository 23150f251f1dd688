/*
 * Reads the DisplayAttribute of an enum member by reflection and falls back to the member name
 * when there is none.
 */
using System.Reflection;

namespace ClassLibrary.Service.ExtClass;

public static class EnumExtension
{
    public static string GetDisplayName(this Enum value)
    {
        return value.GetType().GetMember(value.ToString())[0].GetCustomAttribute<DisplayAttribute>()?.GetName() ?? value.ToString();
    }
}
