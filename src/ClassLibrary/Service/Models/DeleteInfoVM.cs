namespace ClassLibrary.Service.Models;

public enum DeleteInfoAction
{
    RedirectToDetails,
    RedirectToIndex,
    RedirectIndex,
    Delete,
    DeleteInstitutionBranch
}

/// <summary>What a delete did: the message to show and where the controller goes next.</summary>
public class DeleteInfoVM<TAction>
{
    public string Message { get; set; }
    public TAction Action { get; set; }
}

public class DeleteInfoVM : DeleteInfoVM<DeleteInfoAction>
{
}
