/*
 * A delete result is a message plus the next action, typed by an action enum so a module can use
 * its own. Services return the default action, RedirectToDetails here, when they refuse.
 */
namespace ClassLibrary.Service.Models;

public enum DeleteInfoAction
{
    RedirectToDetails,
    RedirectToIndex,
    RedirectIndex,
    Delete,
    DeleteInstitutionBranch
}

public class DeleteInfoVM<TAction>
{
    public string Message { get; set; }
    public TAction Action { get; set; }
}

public class DeleteInfoVM : DeleteInfoVM<DeleteInfoAction>
{
}
