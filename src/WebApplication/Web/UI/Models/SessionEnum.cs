/*
 * Names session entries, with ACTIVATION_DATA as its only member.
 */
namespace WebApplication.Web.UI.Models
{
    public enum SessionEnum
    {
        ACTIVATION_DATA
    }
}
