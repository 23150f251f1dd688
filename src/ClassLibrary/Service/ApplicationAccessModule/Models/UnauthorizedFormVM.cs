namespace ClassLibrary.Service.ApplicationAccessModule.Models;

public class UnauthorizedFormVM
{
    public ModuleEnum Module { get; set; }

    /// <summary>The active users who hold Module.</summary>
    public List<User> Users { get; set; } = new List<User>();
}
