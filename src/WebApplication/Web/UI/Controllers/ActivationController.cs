/*
 * Runs a two-step license activation against a remote license server whose base address is the
 * LicenseServerUrl app setting. The GET Index shows the form the service builds. The POST Index
 * sends the serial number and device id to the server's check endpoint and, on success, shows the
 * Activation view prefilled with the returned license and level. Save runs that check again, then
 * posts to the save endpoint; only when both calls succeed does it store the activation through
 * the service, cache it in session and redirect to Details. Details reads that session cache,
 * falling back to the service and refilling the cache.
 */
using ClassLibrary.Service.ActivationModule;
using ClassLibrary.Service.ActivationModule.Models;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using WebApplication.Web.UI.Models;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ClassLibrary.Entities.Models.ModuleEnum.DEFAULT)]
    public class ActivationController : Controller
    {
        /// <summary>
        /// Used by Index and Save; Details creates its own local instance instead of using this
        /// field.
        /// </summary>
        ActivationService activationService = new ActivationService();

        public ActionResult Index()
        {
            return View(activationService.LoadActivationForm());
        }

        [HttpPost]
        public async Task<ActionResult> Index(ActivationCheckFormVM model)
        {
            if (ModelState.IsValid)
            {
                // The reachability probe runs before any call to the license server. When it
                // fails, nothing is sent and a fixed message is attached to SerialNumber so the
                // form shows it.
                if (IsConnectToInternet())
                {
                    ApiActivationCheckForm postData = new ApiActivationCheckForm();
                    postData.serial_number = model.SerialNumber;
                    postData.device_id = model.DeviceId;

                    string url = System.Configuration.ConfigurationManager.AppSettings["LicenseServerUrl"] + "/api/activation/check";
                    using (var client = new System.Net.Http.HttpClient())
                    {
                        var postJson = Newtonsoft.Json.JsonConvert.SerializeObject(postData);
                        var contentString = new System.Net.Http.StringContent(postJson, System.Text.Encoding.UTF8, "application/json");
                        var response = client.PostAsync(url, contentString).Result;
                        // The body is decoded into a dynamic object, so the shape read below is
                        // not checked at compile time. That shape is status.is_success plus a
                        // message holding either errors or data.
                        var jsonResult = System.Web.Helpers.Json.Decode(response.Content.ReadAsStringAsync().Result);

                        if (!jsonResult.status.is_success)
                        {
                            // Clearing first means the redisplayed form shows only the errors
                            // returned by the server.
                            ModelState.Clear();
                            // errors is read as key/value pairs, and each key may carry several
                            // messages that are added one by one. Only serial_number and device_id
                            // are mapped to form fields; other keys are dropped. For example,
                            // {serial_number: [a, b]} gives two errors on SerialNumber.
                            foreach (var error in jsonResult.message.errors)
                            {
                                if (error.Key == "serial_number")
                                {
                                    foreach (var errVal in error.Value)
                                    {
                                        ModelState.AddModelError("SerialNumber", errVal);
                                    }
                                }
                                if(error.Key == "device_id")
                                {
                                    foreach (var errVal in error.Value)
                                    {
                                        ModelState.AddModelError("DeviceId", errVal);
                                    }
                                }
                            }
                        }
                        else
                        {
                            ActivationSaveFormVM formModel = new ActivationSaveFormVM();
                            formModel.DeviceId = model.DeviceId;
                            formModel.SerialNumber = model.SerialNumber;
                            formModel.License = jsonResult.message.data.license;
                            // license_level is parsed by member name or numeric string; a value
                            // matching no LicenseLevelEnum member makes Enum.Parse throw.
                            formModel.LicenseLevel = (LicenseLevelEnum)Enum.Parse(typeof(LicenseLevelEnum), jsonResult.message.data.license_level);

                            // The Activation view is rendered directly rather than redirected to,
                            // so the user confirms the license before Save is posted.
                            return View("Activation", formModel);
                        }
                    }
                }
                else
                {
                    ModelState.AddModelError("SerialNumber", "Tidak bisa melakukan aktivasi, server tidak terhubung ke internet. Pastikan PC server yang terpasang AR-SPS terhubung ke internet.");
                }
            }

            // Reached on invalid input, no connectivity or a failed check; the same form comes
            // back with its errors.
            return View(model);
        }

        [HttpPost]
        public async Task<ActionResult> Save(ActivationSaveFormVM model)
        {
            if (ModelState.IsValid)
            {
                if (IsConnectToInternet())
                {
                    ApiActivationSaveForm postData = new ApiActivationSaveForm();
                    postData.serial_number = model.SerialNumber;
                    postData.device_id = model.DeviceId;

                    // Save checks again against the server rather than relying only on the License
                    // and LicenseLevel values posted back from the Activation form.
                    string checkUrl = System.Configuration.ConfigurationManager.AppSettings["LicenseServerUrl"] + "/api/activation/check";
                    string url = System.Configuration.ConfigurationManager.AppSettings["LicenseServerUrl"] + "/api/activation/save";
                    using (var client = new System.Net.Http.HttpClient())
                    {
                        ApiActivationCheckForm checkData = new ApiActivationCheckForm();
                        checkData.serial_number = model.SerialNumber;
                        checkData.device_id = model.DeviceId;

                        var checkJson = Newtonsoft.Json.JsonConvert.SerializeObject(checkData);
                        var checkContent = new System.Net.Http.StringContent(checkJson, System.Text.Encoding.UTF8, "application/json");
                        var checkResponse = client.PostAsync(checkUrl, checkContent).Result;
                        var jsonResult = System.Web.Helpers.Json.Decode(checkResponse.Content.ReadAsStringAsync().Result);

                        if (jsonResult.status.is_success)
                        {
                            // The posted License and LicenseLevel are overwritten with the
                            // server's values before anything is saved.
                            model.License = jsonResult.message.data.license;
                            model.LicenseLevel = (LicenseLevelEnum)Enum.Parse(typeof(LicenseLevelEnum), jsonResult.message.data.license_level);

                            var postJson = Newtonsoft.Json.JsonConvert.SerializeObject(postData);
                            var contentString = new System.Net.Http.StringContent(postJson, System.Text.Encoding.UTF8, "application/json");
                            var response = client.PostAsync(url, contentString).Result;
                            // Reusing jsonResult lets the failure branch below handle a failed
                            // check and a failed save with the same error mapping.
                            jsonResult = System.Web.Helpers.Json.Decode(response.Content.ReadAsStringAsync().Result);
                        }

                        if (!jsonResult.status.is_success)
                        {
                            ModelState.Clear();
                            foreach (var error in jsonResult.message.errors)
                            {
                                if (error.Key == "serial_number")
                                {
                                    foreach (var errVal in error.Value)
                                    {
                                        ModelState.AddModelError("SerialNumber", errVal);
                                    }
                                }
                                if (error.Key == "device_id")
                                {
                                    foreach (var errVal in error.Value)
                                    {
                                        ModelState.AddModelError("DeviceId", errVal);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The local save happens only after both server calls succeed. Caching
                            // the result under ACTIVATION_DATA lets Details show it without going
                            // back to the service.
                            ActivationDataVM result = activationService.SaveActivation(model);
                            Session[SessionEnum.ACTIVATION_DATA.ToString()] = result;

                            // Redirecting after the post means a browser refresh of Details does
                            // not resubmit the activation.
                            return RedirectToAction("Details");
                        }
                    }
                }
                else
                {
                    ModelState.AddModelError("SerialNumber", "Tidak bisa melakukan aktivasi, server tidak terhubung ke internet. Pastikan PC server yang terpasang AR-SPS terhubung ke internet.");
                }
            }

            // Failures return the Activation view rather than Index, keeping the user on the
            // confirmation step with the posted values.
            return View("Activation", model);
        }

        public ActionResult Details()
        {
            ActivationDataVM result = new ActivationDataVM();
            // A cached entry wins. On a miss the service result is loaded and cached, so later
            // visits in the same session skip the service until Save replaces the entry.
            if (Session[SessionEnum.ACTIVATION_DATA.ToString()] != null)
            {
                result = (ActivationDataVM)Session[SessionEnum.ACTIVATION_DATA.ToString()];
            }
            else
            {
                ActivationService activationService = new ActivationService();
                result = activationService.GetActivation();
                Session[SessionEnum.ACTIVATION_DATA.ToString()] = result;
            }

            return View(result);
        }

        /// <summary>
        /// Opens a read stream to the ConnectivityCheckUrl setting and disposes it at once, without
        /// reading it. Any exception while opening it is reported as no connection.
        /// </summary>
        private static bool IsConnectToInternet()
        {
            try
            {
                using (var client = new System.Net.WebClient())
                {
                    using (var stream = client.OpenRead(System.Configuration.ConfigurationManager.AppSettings["ConnectivityCheckUrl"]))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
