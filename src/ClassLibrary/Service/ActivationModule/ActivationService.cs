namespace ClassLibrary.Service.ActivationModule
{
    public class ActivationService
    {
    }
}
