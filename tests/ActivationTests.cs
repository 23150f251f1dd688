namespace Tests;

public class ActivationTests
{
    [Fact]
    public async Task LicenceServerRefusesAndNothingIsStored()
    {
        var site = await Site.SignedIn();
        await site.Post("/Activation", ("SerialNumber", "SN-1"), ("DeviceId", ""));
        Assert.Contains("field-validation-error\">Serial number tidak terdaftar.", site.Html);
        Assert.Contains("field-validation-error\">Device id harus diisi.", site.Html);
        await site.Post("/Activation/Save", ("SerialNumber", "SN-1"), ("DeviceId", "pc"), ("LicenseLevel", "Basic"));
        Assert.Contains("Serial number tidak terdaftar.", site.Html);
        Assert.Contains("Aplikasi belum diaktivasi.", await site.Get("/Activation/Details"));
    }
}
