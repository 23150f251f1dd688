/*
 * Carries a module and the users holding it, filled by ApplicationAccessService.LoadUsers.
 */
namespace ClassLibrary.Service.ApplicationAccessModule.Models;

public class UnauthorizedFormVM
{
    public ModuleEnum Module { get; set; }

    public List<User> Users { get; set; } = new List<User>();
}
