/*
 * Stores and reads the activation record. The form starts with this machine's name as the device
 * id, saving replaces all rows with the submitted one and then reads it back, and reading returns
 * the first row or an empty model.
 */
using ClassLibrary.Service.ActivationModule.Models;

namespace ClassLibrary.Service.ActivationModule;

public class ActivationService
{
    public ActivationCheckFormVM LoadActivationForm() => new() { DeviceId = Environment.MachineName };

    public ActivationDataVM SaveActivation(ActivationSaveFormVM model)
    {
        using var db = new DatabaseContext();
        // Removal and insert go through the same SaveChanges, so after it only the new row
        // remains.
        db.RemoveRange(db.Activations);
        // The enum is stored by name, e.g. LicenseLevelEnum.Premium becomes "Premium".
        db.Add(new Activation { SerialNumber = model.SerialNumber, DeviceId = model.DeviceId, License = model.License, LicenseLevel = model.LicenseLevel.ToString() });
        db.SaveChanges();
        return GetActivation();
    }

    public ActivationDataVM GetActivation()
    {
        using var db = new DatabaseContext();
        // ?? new() gives a model with all values null when nothing is stored, so callers get no
        // null.
        return db.Activations.Select(a => new ActivationDataVM { SerialNumber = a.SerialNumber, DeviceId = a.DeviceId, License = a.License, LicenseLevel = a.LicenseLevel }).FirstOrDefault() ?? new();
    }
}
