using ClassLibrary.Service.ExtClass;

namespace ClassLibrary.Service.Models;

/// <summary>Base of the form view models: submit buttons carry the display name of their enum member.</summary>
public abstract class BaseFormVM
{
    public string GetEnumSubmitDisplayName(Enum submit)
    {
        return submit.GetDisplayName();
    }
}
