/*
 * View models for activation: the check form carries the serial number and device id, the save
 * form adds the license and a typed level, and the data model returns the level as the stored
 * string. The two Api classes carry the same pair as public lowercase fields.
 */
namespace ClassLibrary.Service.ActivationModule.Models;

public enum LicenseLevelEnum { Basic, Standard, Premium }

public class ActivationCheckFormVM
{
    public string SerialNumber { get; set; }
    public string DeviceId { get; set; }
}

public class ActivationSaveFormVM : ActivationCheckFormVM
{
    public string License { get; set; }
    public LicenseLevelEnum LicenseLevel { get; set; }
}

public class ActivationDataVM : ActivationCheckFormVM
{
    public string License { get; set; }
    public string LicenseLevel { get; set; }
}

public class ApiActivationCheckForm
{
    public string serial_number, device_id;
}

public class ApiActivationSaveForm : ApiActivationCheckForm
{
}
