/*
 * Drives a two-mode sign-up page. Session flags set before the page opens decide whether the
 * client form or the professional form is shown. Every dropdown is filled from a REST API through
 * RestSharp calls whose JSON replies are read with Json.NET. The lists are chained: each load
 * binds its first item so the next lookup has a value. The chosen locality, sub-rubric and IVA
 * category are then fetched again as single records and parked in Session, because later postbacks
 * read them from there rather than from the lists. Registering posts the images first, puts the
 * returned image Id into the client or professional record, posts that record, then logs the new
 * user in and redirects home.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utilities;
using ViewModels.ViewModels;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Services;

namespace Vos_Podes
{
    public partial class Registro : System.Web.UI.Page
    {
        /// <summary>
        /// Read per page instance from the UrlApi app setting. ToString throws if the key is
        /// absent, so the setting must exist for the page to be constructed at all.
        /// </summary>
        string UrlApi = System.Web.Configuration.WebConfigurationManager.AppSettings["UrlApi"].ToString();
        /// <summary>
        /// Which form this request serves. Page_Load copies both flags from Session on every load,
        /// so these initial values matter only until it runs.
        /// </summary>
        bool RegClient = false;
        bool RegProfessional = false;
        /// <summary>
        /// Static copy of the same setting for the static ChargeLocalities page method, which has
        /// no page instance. It is shared by every request, and Page_Load overwrites it with UrlApi
        /// each time.
        /// </summary>
        static string UrlApiStatic = System.Web.Configuration.WebConfigurationManager.AppSettings["UrlApi"];

        // The photos the page methods below receive are kept in the visitor's Session.
        byte[] imgPerfilProfesiona;
        /// <summary>
        /// Hold photo bytes for one request only. On a postback Page_Load fills them from the
        /// Session keys of the same names, which the LoadImg page methods write.
        /// </summary>
        byte[] imgDocProfesiona;
        byte[] imgPerfilCliente;
        byte[] imgDocCliente;

        /// <summary>
        /// Single records for the chosen sub-rubric, IVA category and locality, fetched by the
        /// Select methods and mirrored in Session under the same names.
        /// </summary>
        private SubRubricViewModel _SubRubricProfessional;
        private CategoryIVAViewModel _CategoryIVAProfessional;
        private LocalityViewModel _Locality;

        #region "Load"
        /// <summary>
        /// On a first visit the Session flags must already be set, because unboxing a missing entry
        /// throws. On a postback nothing is reloaded from the API: the lists keep their items
        /// through view state, and the cached records, flags and photos come back from Session.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region "Set Img"
            // Copies any photo already held in a field into Session before anything else reads it.
            if (imgPerfilProfesiona != null)
            {
                Session.Add("imgPerfilProfesiona", imgPerfilProfesiona);
            }
            if (imgDocProfesiona != null)
            {
                Session.Add("imgDocProfesiona", imgDocProfesiona);
            }
            if (imgPerfilCliente != null)
            {
                Session.Add("imgPerfilCliente", imgPerfilCliente);
            }
            if (imgDocCliente != null)
            {
                Session.Add("imgDocCliente", imgDocCliente);
            }
            #endregion

            // Keeps the static URL used by ChargeLocalities in step with this instance's setting.
            UrlApiStatic = UrlApi;
            this.MaintainScrollPositionOnPostBack = true;

            // Lists are bound only on the first request; rebinding on a postback would reset the
            // user's selections to index 0.
            if (!Page.IsPostBack)
            {
                // If both flags are true, the client form wins, because the professional branch
                // sits in the else.
                this.RegClient = (bool)Session["RegClient"];
                this.RegProfessional = (bool)Session["RegProfessional"];

                if (this.RegClient)
                {
                    // Order matters here. LoadProvincesClient binds the provinces and loads the
                    // first province's localities; only then can SelectLocalityClient look up the
                    // selected locality and cache it in Session for the submit handler.
                    LoadProvincesClient();
                    SelectLocalityClient();
                    PanelUsuario.Visible = true;
                    PanelProfesional.Visible = false;
                }
                else if (this.RegProfessional)
                {
                    if (this.RegProfessional)
                        PanelUsuario.Visible = false;

                    PanelProfesional.Visible = true;
                    //Siempre dejar deseleccionado el checkbox
                    SeguroVideProfesionalNO.Checked = true;
                    // Each Load call binds its list and selects index 0, and the Select call right
                    // after fetches that first item's full record into Session. A user who submits
                    // without touching a dropdown therefore still has locality, sub-rubric and IVA
                    // category set.
                    LoadProvinces();
                    SelectLocality();
                    LoadRubrics();
                    SelectSubRubric();
                    LoadCategoryIVA();
                    SelectCategoryIVA();
                }

            }
            else
            {
                #region "Sesiones"
                // Restores what earlier requests cached. A missing entry casts to null for the
                // reference types, but the bool casts below throw if the flags were never stored.
                _SubRubricProfessional = (SubRubricViewModel)Session["_SubRubricProfessional"];
                _CategoryIVAProfessional = (CategoryIVAViewModel)Session["_CategoryIVAProfessional"];
                _Locality = (LocalityViewModel)Session["_Locality"];
                this.RegClient = (bool)Session["RegClient"];
                this.RegProfessional = (bool)Session["RegProfessional"];
                imgPerfilProfesiona = (byte[])Session["imgPerfilProfesiona"];
                imgDocProfesiona = (byte[])Session["imgDocProfesiona"];
                imgPerfilCliente = (byte[])Session["imgPerfilCliente"];
                imgDocCliente = (byte[])Session["imgDocCliente"];
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Mono reads the headers of a multipart post one byte per char, so a field name such as txtContraseñaClient
        /// arrives mis-decoded and its control reads nothing; the names are decoded back from UTF-8 here.
        /// </summary>
        protected override System.Collections.Specialized.NameValueCollection DeterminePostBackMode()
        {
            // Gets the posted form collection the base page would use; only its keys are rewritten
            // below.
            var posted = base.DeterminePostBackMode();
            // Only multipart posts are re-keyed; a null result or any other content type is
            // returned unchanged.
            if (posted == null || !Request.ContentType.StartsWith("multipart/form-data")) return posted;
            var names = new System.Collections.Specialized.NameValueCollection();
            foreach (string key in posted)
            {
                // Code page 28591 maps each char back to one byte, and those bytes are read as
                // UTF-8. For example, ñ sent as the bytes C3 B1 arrives as the two chars Ã±, and
                // this turns them back into ñ.
                string name = key == null ? null : Encoding.UTF8.GetString(Encoding.GetEncoding(28591).GetBytes(key));
                // If the bytes are not valid UTF-8, the decode yields U+FFFD and the original key
                // is kept. ASCII keys come through unchanged either way, and each value is copied
                // as posted.
                names.Add(name == null || name.Contains("\uFFFD") ? key : name, posted[key]);
            }
            return names;
        }

        #region "Métodos de Acceso a Datos"
        /// <summary>
        /// Get Content To WebApi
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="response"></param>
        /// <returns></returns>
        private static T GetContent<T>(IRestResponse response)
        {
            // Deserializes the body whatever the status code, so callers test IsSuccessful and the
            // result separately. A body that is not valid JSON for T throws.
            return JsonConvert.DeserializeObject<T>(response.Content);
        }
        #endregion

        #region "Cliente"
        /// <summary>
        /// SELECCIONA LA LOCALIDAD DEL CLIENTE
        /// </summary>
        private void SelectLocalityClient()
        {
            // Skips the lookup when the locality list is empty: SelectedValue would then be empty
            // and Convert.ToInt32 would throw.
            if (ddlLocalidadesClient.Items.Count > 0)
            {
                int idSelectedValue = Convert.ToInt32(ddlLocalidadesClient.SelectedValue);
                //se traera todas las datos de la Locality seleccionada
                var client_ = new RestClient(UrlApi);
                // Asked with only an id, the Locality resource is read as one record, unlike
                // LoadLocalitiesClient's list request to the same resource.
                var request_ = new RestRequest("Locality", Method.GET);
                request_.AddParameter("id", idSelectedValue);
                request_.RequestFormat = RestSharp.DataFormat.Json;
                var localityResponse_ = client_.Execute(request_);
                var localityContent_ = GetContent<LocalityViewModel>(localityResponse_);
                // On a failed or empty reply, the locality cached earlier stays in Session
                // untouched.
                if (localityResponse_.IsSuccessful && localityContent_ != null)
                {
                    // Session.Add replaces any earlier value under the key, so the latest
                    // successful lookup wins. SelectLocality writes the same _Locality key, so
                    // both forms share one cached locality.
                    _Locality = localityContent_;
                    //guardo en la session para no perder los datos
                    Session.Add("_Locality", _Locality);
                }
            }
        }

        /// <summary>
        /// LISTA LAS PROVINCIAS
        /// </summary>
        private void LoadProvincesClient()
        {
            // Fetches every province. The list is bound only when the call succeeds and returns at
            // least one entry.
            var client = new RestClient(UrlApi);
            var request = new RestRequest("Province", Method.GET);
            var response = client.Execute(request);
            var contentProvince = GetContent<List<ProvinceViewModel>>(response);
            if (response.IsSuccessful)
            {
                if (contentProvince.Count > 0)
                {
                    ddlProvinciasClient.DataTextField = "Name";
                    ddlProvinciasClient.DataValueField = "Id";
                    ddlProvinciasClient.DataSource = null;
                    ddlProvinciasClient.DataSource = contentProvince;
                    ddlProvinciasClient.DataBind();
                    // Making the first province current gives LoadLocalitiesClient a value to
                    // query right after.
                    ddlProvinciasClient.SelectedIndex = 0;
                    LoadLocalitiesClient();
                }
            }
        }

        /// <summary>
        /// LISTA LAS Localidades
        /// </summary>
        private void LoadLocalitiesClient()
        {
            // Uses whichever province is selected, so callers must bind or change the province
            // list first.
            string idProvince = ddlProvinciasClient.SelectedValue;
            var client = new RestClient(UrlApi);
            var request = new RestRequest("Locality", Method.GET);
            request.AddParameter("id", idProvince);
            // On this GET both pairs go into the query string, giving
            // id=<province>&Province=Province. This extra pair is the only difference from the
            // single-locality lookup, and here the reply is read as a list.
            request.AddParameter("Province", "Province");
            request.RequestFormat = RestSharp.DataFormat.Json;
            var response = client.Execute(request);
            var contentLocality = GetContent<List<LocalityViewModel>>(response);
            // When the province has no localities, the previous locality items stay in the list.
            if (response.IsSuccessful && contentLocality.Count > 0)
            {
                ddlLocalidadesClient.DataTextField = "Name";
                ddlLocalidadesClient.DataValueField = "Id";
                ddlLocalidadesClient.DataSource = null;
                ddlLocalidadesClient.DataSource = contentLocality;
                ddlLocalidadesClient.DataBind();
                ddlLocalidadesClient.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// GUARDA LOS DATOS DEL CLIENTE Y REGISTRO DNI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRegistrarCliente_Click(object sender, EventArgs e)
        {
            try
            {
                // ValidateClientData has already queued its own alert. On failure the else below
                // queues another, but only the first one per request reaches the browser (see
                // MostrarMensaje).
                if (ValidateClientData())
                {
                    // One image record carries both photos so they are stored by a single call and
                    // share one Id.
                    RegisterClientImageViewModel clientImg = new RegisterClientImageViewModel();
                    var client = new RestClient(UrlApi);
                    var clientRegister = new ClientViewModel();
                    #region "Img Cliente"
                    // The profile photo is optional; without an upload, PhotoProfile stays unset
                    // in the image record.
                    if (FilePerfilCliente.HasFile)
                    {
                        Stream streamPhoto = FilePerfilCliente.PostedFile.InputStream;
                        BinaryReader binaryReaderPhoto = new BinaryReader(streamPhoto);
                        byte[] bytePerfilPhoto = binaryReaderPhoto.ReadBytes((Int32)streamPhoto.Length);
                        clientImg.PhotoProfile = bytePerfilPhoto;
                    }
                    //2-dni cliente cargado
                    clientRegister.DNI = Convert.ToInt32(txtDNIClient.Value);
                    clientRegister.Email = txtCorreoClient.Value;
                    // Stored as surname and given name joined by a bare comma, for example
                    // Surname,Given; the professional form uses a comma and a space.
                    clientRegister.Name = txtApellidoClient.Value + "," + txtNombreClient.Value;
                    clientRegister.Address = txtDomicilioClient.Value;
                    // Parses with the server's current culture. Validation has already parsed the
                    // same text, so a format error would have stopped earlier.
                    clientRegister.DayOfBorn = Convert.ToDateTime(txtFechaNacimientoClient.Text);
                    clientRegister.Telephone = txtTelefonoClient.Value;
                    // Reads the locality cached by SelectLocalityClient rather than the dropdown.
                    // A missing entry makes the Id read throw, which the catch below reports.
                    var locality = (LocalityViewModel)Session["_Locality"];
                    clientRegister.idLocality = locality.Id;
                    clientRegister.NroWhatsapp = txtNroWhatsappClient.Value;
                    // The record carries the Encriptar form; the typed value is kept separately
                    // for the login that follows.
                    clientRegister.Password = Encriptar(txtContraseñaClient.Value);
                    clientRegister.IsAddressPublic = DomicilioPublicoClientSI.Checked;
                    // ValidateClientData requires this upload, so a file is present when this line
                    // runs.
                    Stream streamDniPhoto = FileUploadDniCliente.PostedFile.InputStream;
                    // Create a BinaryReader for the stream
                    BinaryReader binaryReaderDniPhoto = new BinaryReader(streamDniPhoto);
                    // Loads the whole file using its length; the Int32 cast limits this to files
                    // under 2 GB.
                    byte[] byteImgDni = binaryReaderDniPhoto.ReadBytes((Int32)streamDniPhoto.Length);
                    clientImg.PhotoDNI = byteImgDni;
                    //Guardando imagen de cliente
                    var clientImageJson = JsonConvert.SerializeObject(clientImg);
                    // The images go first because the client record needs the Id the API returns
                    // for them.
                    var requestClientImage = new RestRequest("RegisterClientImage", Method.POST);
                    requestClientImage.AddParameter("application/json; charset=utf-8", clientImageJson, ParameterType.RequestBody);
                    requestClientImage.RequestFormat = RestSharp.DataFormat.Json;
                    var responseImageRegister = client.Execute(requestClientImage);
                    // Read before the status check, so a body that is not valid JSON throws here
                    // even on an error reply.
                    var responseImg = GetContent<RegisterImageViewModel>(responseImageRegister);
                    #endregion

                    //Guardando nuevo registro
                    if (responseImageRegister.IsSuccessful)
                    {
                        // Without an image record there is no Id to link, so registration stops
                        // without posting the client.
                        if (responseImg != null)
                        {
                            // Links the new client to the stored images by that Id.
                            clientRegister.idRegisterPhoto = responseImg.Id;
                            var clienteToRegisterJsonDto = JsonConvert.SerializeObject(clientRegister);
                            //realizar peticion a la webapi
                            var requestClienteToRegister = new RestRequest("Client", Method.POST);
                            requestClienteToRegister.AddParameter("application/json; charset=utf-8", clienteToRegisterJsonDto, ParameterType.RequestBody);
                            requestClienteToRegister.RequestFormat = RestSharp.DataFormat.Json;
                            var responseClienteToRegister = client.Execute(requestClienteToRegister);
                            var contentClienteToRegister = GetContent<bool>(responseClienteToRegister);
                            //mensaje segun la respuesta
                            if (responseClienteToRegister.IsSuccessful & contentClienteToRegister)
                            {
                                // LoginRegistrado reads these two Session entries. The password
                                // kept is the typed one, not the Encriptar form.
                                Session.Add("LogEmail", clientRegister.Email);
                                Session.Add("LogPass", txtContraseñaClient.Value);
                                LoginRegistrado();
                                // Passing false lets the request finish its page cycle instead of
                                // aborting the thread.
                                Response.Redirect("~/Default.aspx", false);
                            }
                        }
                    }
                }
                else
                {
                    // Shown for any validation failure, though ValidateClientData's own message,
                    // registered first, is the one that appears.
                    MostrarMensaje("Las contraseñas deben ser iguales");
                }
            }
            catch (Exception ex)
            {
                // Conversion errors, a missing cached locality and API exceptions all end here as
                // an alert carrying the exception text.
                MostrarMensaje("Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// MUESTRA MENSAJES
        /// </summary>
        /// <param name="Mensaje"></param>
        private void MostrarMensaje(string Mensaje)
        {
            // JavaScriptStringEncode escapes quotes and line breaks, so a message such as an
            // exception text cannot break out of the alert's string literal.
            string script = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";
            // Every call uses the same type and key, so within one request only the first message
            // registered is sent to the browser; later ones are treated as duplicates.
            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
        }

        /// <summary>
        /// MUESTRA PANEL REGISTRO PROFESIONAL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancelarCliente_Click(object sender, EventArgs e)
        {
            // Switches the view to the professional form; nothing entered in the client form is
            // saved.
            PanelUsuario.Visible = false;
            PanelProfesional.Visible = true;
        }
        #endregion

        #region "Profesional"
        /// <summary>
        /// guarda los datos del profesional
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRegistrarProfesional_Click(object sender, EventArgs e)
        {
            try
            {
                // A failed validation has already queued its alert, so nothing more is shown here.
                if (ValidarDatosProfessional())
                {
                    // One RestClient serves both posts below, the image first and the professional
                    // second.
                    var client = new RestClient(UrlApi);
                    //se traeran todas las datos del profesional
                    ProfessionalViewModel professionalViewModel = new ViewModels.ViewModels.ProfessionalViewModel
                    {
                        IsActive = true
                    };
                    // idRole is set only when the Session flag marks a professional sign-up;
                    // otherwise it keeps the model's default.
                    if (RegProfessional)
                        professionalViewModel.idRole = (int)Enums.TipoUsuario.Professional;
                    professionalViewModel.Email = txtCorreoProfesional.Value;
                    professionalViewModel.NroWhastapp = txtNroWhastappProfesional.Value;
                    professionalViewModel.Name = txtApellidoProfesional.Value + ", " + txtNombreProfesional.Value;
                    professionalViewModel.DNI = Convert.ToInt32(txtDNIProfessional.Value);
                    professionalViewModel.Address = txtAdressProfessional.Value != string.Empty ? txtAdressProfessional.Value : string.Empty;
                    professionalViewModel.DayOfBorn = Convert.ToDateTime(txtFechaNaciminetoProfesional.Text);
                    professionalViewModel.WorkHour = txtHorarioLaboralProfesional.Value;
                    professionalViewModel.References = txtReferenciasLaboralesProfesional.Value;
                    // Stores the Encriptar form; the typed password is kept for the login after
                    // registration.
                    professionalViewModel.Passowrd = Encriptar(txtPassProfesional.Value);
                    //subRubros ///idSubRubric
                    var _SubRubricProfessional = (SubRubricViewModel)Session["_SubRubricProfessional"];
                    var _Locality = (LocalityViewModel)Session["_Locality"];
                    var _CategoryIVAProfessional = (CategoryIVAViewModel)Session["_CategoryIVAProfessional"];
                    professionalViewModel.idCategoryIVA = _CategoryIVAProfessional.Id;
                    professionalViewModel.idLocality = _Locality.Id;
                    professionalViewModel.idSubRubric = _SubRubricProfessional.Id;
                    professionalViewModel.Telephone = txtTelefonoProfesional.Value;
                    professionalViewModel.Instagram = txtInstagramProfesional.Value;
                    professionalViewModel.Facebook = txtFacebookProfesional.Value;
                    professionalViewModel.Presentation = txtObservacionesProfesional.Value;
                    // Page_Load checks NO on the first load, so one radio is normally set; if
                    // neither is, SecureLife keeps its default.
                    if (SeguroVideProfesionalNO.Checked)
                    {
                        professionalViewModel.SecureLife = false;
                    }
                    else if (SeguroVideProfesionalSI.Checked)
                    {
                        professionalViewModel.SecureLife = true;
                    }
                    professionalViewModel.License = txtMatriculaProfesional.Value;
                    professionalViewModel.Service = txtServiciosProfesional.Value;

                    ////Imagenes 
                    RegisterImageViewModel profesionalImage = new RegisterImageViewModel();
                    // Starts from the photo sent earlier through LoadImgPerfilProfesional and
                    // restored from Session. A file upload, when present, takes its place.
                    profesionalImage.PhotoProfile = imgPerfilProfesiona;
                    if (PhotoProfileProfes.HasFile)
                    {
                        Stream streamPhoto = PhotoProfileProfes.PostedFile.InputStream;
                        BinaryReader binaryReaderPhoto = new BinaryReader(streamPhoto);
                        byte[] bytePerfilPhoto = binaryReaderPhoto.ReadBytes((Int32)streamPhoto.Length);
                        profesionalImage.PhotoProfile = bytePerfilPhoto;
                    }
                    // The DNI photo always comes from the upload, which ValidarDatosProfessional
                    // requires.
                    Stream streamDniPhoto = FileDNIProfessional.PostedFile.InputStream;
                    // Create a BinaryReader for the stream
                    BinaryReader binaryReaderDniPhoto = new BinaryReader(streamDniPhoto);
                    byte[] byteImgDni = binaryReaderDniPhoto.ReadBytes((Int32)streamDniPhoto.Length);
                    profesionalImage.PhotoDNI = byteImgDni;
                    var profesionalImageJson = JsonConvert.SerializeObject(profesionalImage);
                    // Professionals use the RegisterImage resource and clients use
                    // RegisterClientImage; both replies are read as a RegisterImageViewModel whose
                    // Id links the images.
                    var requestProfesionalImage = new RestRequest("RegisterImage", Method.POST);
                    requestProfesionalImage.AddParameter("application/json; charset=utf-8", profesionalImageJson, ParameterType.RequestBody);
                    requestProfesionalImage.RequestFormat = RestSharp.DataFormat.Json;
                    var responseImageRegister = client.Execute(requestProfesionalImage);
                    var responseImg = GetContent<RegisterImageViewModel>(responseImageRegister);
                    // Here the status and the content are tested together, and either failure is
                    // reported to the user.
                    if (responseImageRegister.IsSuccessful && responseImg != null)
                    {
                        professionalViewModel.idRegisterPhoto = responseImg.Id;
                        //se serializa el viewmodel
                        var profesionalToRegisterJsonDto = JsonConvert.SerializeObject(professionalViewModel);
                        //realizar peticion a la webapi
                        var requestProfesionalToRegister = new RestRequest("Professional", Method.POST);
                        requestProfesionalToRegister.AddParameter("application/json; charset=utf-8", profesionalToRegisterJsonDto, ParameterType.RequestBody);
                        requestProfesionalToRegister.RequestFormat = RestSharp.DataFormat.Json;
                        var responseProfesionalToRegister = client.Execute(requestProfesionalToRegister);
                        // The API answers the registration with a bare JSON boolean.
                        var contentProfesionalToRegister = GetContent<bool>(responseProfesionalToRegister);
                        //mensaje segun la respuesta
                        if (responseProfesionalToRegister.IsSuccessful & contentProfesionalToRegister)
                        {
                            Session.Add("LogEmail", professionalViewModel.Email);
                            Session.Add("LogPass", txtPassProfesional.Value);
                            LoginRegistrado();
                            Response.Redirect("~/Default.aspx", false);
                        }
                    }
                    else
                    {
                        MostrarMensaje("Ocurrio un error al guardar la imagen!");
                    }
                }
            }
            catch (Exception ex)
            {
                MostrarMensaje("Exception: " + ex.Message);
            }
        }

        private bool ValidarCorreo(string email)
        {
            string expresion;
            expresion = @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
            if (Regex.IsMatch(email, expresion))
            {
                if (Regex.Replace(email, expresion, string.Empty).Length == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the login on a pool thread and blocks until it finishes, then reports what
        /// PostLogin left in Session.
        /// </summary>
        private void LoginRegistrado()
        {
            // PostLogin contains no await, so despite being async void it runs to the end inside
            // this task, and Wait returns only after the login call is done.
            Task tarea = Task.Factory.StartNew(() => DoWork());
            tarea.Wait(); //esperar a que se termine la tarea
                          //mostrar mensaje al cliente.
            try
            {
                // A missing LoginViewModel makes the cast yield null and the Login read throw,
                // which lands in the catch below.
                var login = (LoginViewModel)Session["LoginViewModel"];
                // Both branches show the API's message, so the alert text alone tells the user
                // whether the login worked.
                if (login.Login)
                {
                    MostrarMensaje(login.Msg);
                }
                else
                {
                    MostrarMensaje(login.Msg);
                }
            }
            catch (Exception)
            {
                MostrarMensaje("Ocurrio un error, no se ha podido loguear");
            }

        }

        private void DoWork()
        {
            //hace el post
            PostLogin();
        }

        /// <summary>
        /// Posts the stored credentials to Login and caches the reply only when the call succeeds,
        /// Login is true and a token came back. Any other outcome, exceptions included, leaves
        /// Session as it was.
        /// </summary>
        private async void PostLogin()
        {
            try
            {
                string email = (string)Session["LogEmail"];
                string pass = (string)Session["LogPass"];

                var client = new RestClient(UrlApi);
                // The credentials go in the body, not in the address.
                var request = new RestRequest("Login", Method.POST);
                request.AddHeader("Accept", "application/json");
                // The JSON body has Username and Password properties; the password is the typed
                // text kept in Session.
                request.AddParameter("application/json; charset=utf-8", JsonConvert.SerializeObject(new { Username = email, Password = pass }), ParameterType.RequestBody);
                request.RequestFormat = RestSharp.DataFormat.Json;
                var response = client.Execute(request);
                // Read before the status test, so a non-JSON error body throws here and is
                // swallowed by the catch.
                var log = GetContent<LoginViewModel>(response);
                if (response.IsSuccessful)
                {
                    if (log.Login)
                    {
                        if (log.Token != null)
                        {
                            Session.Add("LoginViewModel", log);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Runs every check even after one fails, so several messages may be queued, though
        /// MostrarMensaje lets only the first reach the browser. The result is false if any check
        /// failed.
        /// </summary>
        private bool ValidarDatosProfessional()
        {
            try
            {
                // Starts true and can only be cleared, so the order of the checks does not change
                // the result.
                bool ok = true;
                if (!string.IsNullOrEmpty(txtCorreoProfesional.Value))
                {
                    if (!ValidarCorreo(txtCorreoProfesional.Value))
                    {
                        ok = false;
                        MostrarMensaje("Formato de correo incorrecto");
                    }
                }
                else
                {
                    ok = false;
                    MostrarMensaje("Complete el correo");
                }

                // The password rules apply in order: both fields filled, equal, then at least 8
                // characters. Only the first failing rule is reported.
                if (string.IsNullOrEmpty(txtPassProfesional.Value) || string.IsNullOrEmpty(txtPassConfirProfesional.Value))
                {
                    ok = false;
                    MostrarMensaje("Complete la contraseña");
                }
                else if (txtPassProfesional.Value != txtPassConfirProfesional.Value)
                {
                    ok = false;
                    MostrarMensaje("Las contraseñas deben coincidir");
                }
                else if (txtPassProfesional.Value.Length < 8)
                {
                    ok = false;
                    MostrarMensaje("La contraseña debe contener 8 dígitos minimos");
                }

                // An empty date fails here before any parsing is attempted.
                if (!string.IsNullOrEmpty(txtFechaNaciminetoProfesional.Text))
                {
                    DateTime date = Convert.ToDateTime(txtFechaNaciminetoProfesional.Text);
                    // Age in years is the day count divided by the mean Gregorian year length.
                    // Eighteen years therefore needs 18 × 365.2425 = 6574.365 days since midnight
                    // of the birth date, so on the birthday itself the check passes only from
                    // shortly after 08:45 server time.
                    double years = (DateTime.Now - date).TotalDays / 365.2425;
                    if (years < 18)
                    {
                        MostrarMensaje("Debe ser mayor de 18 años");
                        ok = false;
                    }
                }
                else
                {
                    MostrarMensaje("Ingrese la fecha de nacimiento");
                    ok = false;
                }

                if (!invalidTycProfe.Checked)
                {
                    ok = false;
                    MostrarMensaje("Debe leer y estar de acuerto con los terminos y condiciones para poder registrarse");
                }

                // Required because the submit handler reads FileDNIProfessional's stream without
                // checking for it.
                if (!FileDNIProfessional.HasFile)
                {
                    ok = false;
                    MostrarMensaje("Debe ingresar una foto frontal de su DNI");
                }
                return ok;
            }
            catch (Exception ex)
            {
                // A birth date the current culture cannot parse throws in Convert.ToDateTime and
                // ends here as a failed validation.
                MostrarMensaje("Exception: " + ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Sizes the buffer from Length, fills it with one Read call and closes the stream, so the
        /// caller cannot read the stream afterwards.
        /// </summary>
        private byte[] GetStreamAsByteArray(System.IO.Stream stream)
        {
            int streamLength = Convert.ToInt32(stream.Length);
            byte[] fileData = new byte[streamLength];

            // Read the file into a byte array  
            stream.Read(fileData, 0, streamLength);
            stream.Close();

            return fileData;
        }

        /// <summary>
        /// The MemoryStream stays open because GDI+ needs the source stream for as long as the
        /// returned Image is used; disposing the Image is up to the caller.
        /// </summary>
        public System.Drawing.Image byteArrayToImage(byte[] byteArrayIn)
        {
            MemoryStream ms = new MemoryStream(byteArrayIn);
            System.Drawing.Image returnImage = System.Drawing.Image.FromStream(ms);
            return returnImage;
        }

        /// <summary>
        /// MuESTRA PANEL PROFESIONAL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancelarProfesional_Click(object sender, EventArgs e)
        {
            // Same switch as btnCancelarCliente_Click: the professional panel is shown and the
            // client panel hidden.
            PanelUsuario.Visible = false;
            PanelProfesional.Visible = true;
        }

        /// <summary>
        /// Encodes the UTF-16 bytes of the text as Base64. For example, ab becomes the bytes 61 00
        /// 62 00 and then YQBiAA==; the API receives this form as the password.
        /// </summary>
        private static string Encriptar(string _cadenaAencriptar)
        {
            byte[] encryted = System.Text.Encoding.Unicode.GetBytes(_cadenaAencriptar);
            return Convert.ToBase64String(encryted);
        }
        #endregion

        #region " Comun "

        /// <summary>
        /// load provincias client
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlProvincias_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the client localities for the new province without refreshing the cached
            // locality; ddlProvinciaClient_SelectedIndexChanged does both.
            LoadLocalitiesClient();
        }

        /// <summary>
        /// load provincia profe
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlProvinciaProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds localities for the new province, then caches the first one, so the Session
            // locality follows the province change.
            LoadLocalities();
            SelectLocality();
        }

        /// <summary>
        /// LISTA LAS PROVINCIAS
        /// </summary>
        private void LoadProvinces()
        {
            // Same chain as LoadProvincesClient but for the professional dropdowns; selecting
            // index 0 lets LoadLocalities query the first province.
            var client = new RestClient(UrlApi);
            var request = new RestRequest("Province", Method.GET);
            var response = client.Execute(request);
            var contentProvince = GetContent<List<ProvinceViewModel>>(response);
            if (response.IsSuccessful)
            {
                if (contentProvince.Count > 0)
                {
                    ddlProvinciaProfesional.DataTextField = "Name";
                    ddlProvinciaProfesional.DataValueField = "Id";
                    ddlProvinciaProfesional.DataSource = null;
                    ddlProvinciaProfesional.DataSource = contentProvince;
                    ddlProvinciaProfesional.DataBind();
                    ddlProvinciaProfesional.SelectedIndex = 0;
                    LoadLocalities();
                }
            }
        }

        /// <summary>
        /// Carga categorias IVA
        /// </summary>
        private void LoadCategoryIVA()
        {
            // Binds the IVA categories and selects the first; Page_Load calls SelectCategoryIVA
            // next to cache that record.
            var client = new RestClient(UrlApi);
            var request = new RestRequest("CategoryIVA", Method.GET);
            var response = client.Execute(request);
            var content = GetContent<List<CategoryIVAViewModel>>(response);
            if (response.IsSuccessful)
            {
                if (content.Count > 0)
                {
                    ddlCondicionIVAProfesional.DataTextField = "Name";
                    ddlCondicionIVAProfesional.DataValueField = "Id";
                    ddlCondicionIVAProfesional.DataSource = null;
                    ddlCondicionIVAProfesional.DataSource = content;
                    ddlCondicionIVAProfesional.DataBind();
                    ddlCondicionIVAProfesional.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// LISTA LAS Localidades profesional
        /// </summary>
        private void LoadLocalities()
        {
            // Reads the current professional province, so LoadProvinces must bind and select
            // before calling this.
            string idProvince = ddlProvinciaProfesional.SelectedValue;
            var client = new RestClient(UrlApi);
            var request = new RestRequest("Locality", Method.GET);
            request.AddParameter("id", idProvince);
            // Sends the same query-string pair as the client list request, and the reply is read
            // as a list of localities.
            request.AddParameter("Province", "Province");
            request.RequestFormat = RestSharp.DataFormat.Json;
            var response = client.Execute(request);
            var contentLocality = GetContent<List<LocalityViewModel>>(response);
            // When the province has no localities, the previous items stay bound.
            if (response.IsSuccessful && contentLocality.Count > 0)
            {
                ddlLocalidadProfesional.DataTextField = "Name";
                ddlLocalidadProfesional.DataValueField = "Id";
                ddlLocalidadProfesional.DataSource = null;
                ddlLocalidadProfesional.DataSource = contentLocality;
                ddlLocalidadProfesional.DataBind();
                ddlLocalidadProfesional.SelectedIndex = 0;
            }
        }

        private void LoadSubRubrics()
        {
            // Reads the rubric chosen in ddlRubroProfesional. The extra Rubric=Rubrics pair is
            // what separates this list request from SelectSubRubric's single-record lookup on the
            // same resource.
            string idRubric = ddlRubroProfesional.SelectedValue;
            var client = new RestClient(UrlApi);
            //se traeran todos los datos de la SubRubro seleccionada
            var request = new RestRequest("SubRubric", Method.GET);
            request.AddParameter("id", idRubric);
            request.AddParameter("Rubric", "Rubrics");
            request.RequestFormat = RestSharp.DataFormat.Json;
            var response = client.Execute(request);
            var contentSubRubric = GetContent<List<SubRubricViewModel>>(response);
            // A rubric without sub-rubrics leaves the previous sub-rubric items in place.
            if (response.IsSuccessful && contentSubRubric.Count > 0)
            {
                ddlSubrubroProfesional.DataTextField = "Name";
                ddlSubrubroProfesional.DataValueField = "Id";
                ddlSubrubroProfesional.DataSource = null;
                ddlSubrubroProfesional.DataSource = contentSubRubric;
                ddlSubrubroProfesional.DataBind();
                ddlSubrubroProfesional.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Binds the rubrics, selects the first and loads its sub-rubrics. Clearing DataSource
        /// before setting the field names changes nothing, since binding happens only at DataBind.
        /// </summary>
        private void LoadRubrics()
        {
            var client = new RestClient(UrlApi);
            var request = new RestRequest("Rubric", Method.GET);
            var response = client.Execute(request);
            var contentRubric = GetContent<List<RubricViewModel>>(response);
            if (response.IsSuccessful)
            {
                if (contentRubric.Count > 0)
                {
                    ddlRubroProfesional.DataSource = null;
                    ddlRubroProfesional.DataTextField = "Name";
                    ddlRubroProfesional.DataValueField = "Id";
                    ddlRubroProfesional.DataSource = contentRubric;
                    ddlRubroProfesional.DataBind();
                    // Index 0 gives LoadSubRubrics a rubric id to query.
                    ddlRubroProfesional.SelectedIndex = 0;
                    LoadSubRubrics();
                }
            }
        }

        /// <summary>
        /// A new rubric rebinds its sub-rubrics and caches the first one, keeping the Session
        /// sub-rubric in step with the list.
        /// </summary>
        protected void ddlRubroProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadSubRubrics();
            SelectSubRubric();
        }

        protected void ddlSubrubroProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectSubRubric();
        }

        /// <summary>
        /// SELECCIONA LA SUBRUBRO DEL PROFESIONAL
        /// </summary>
        private void SelectSubRubric()
        {
            // With no sub-rubrics, the cached record is left as it was, since SelectedValue would
            // be empty and fail to convert.
            if (ddlSubrubroProfesional.Items.Count > 0)
            {
                int idSelectedValue = Convert.ToInt32(ddlSubrubroProfesional.SelectedValue);
                //se traeran todas las datos de la subrubro seleccionada
                var client_ = new RestClient(UrlApi);
                var request_ = new RestRequest("SubRubric", Method.GET);
                request_.AddParameter("id", idSelectedValue);
                request_.RequestFormat = RestSharp.DataFormat.Json;
                var subRubricResponse = client_.Execute(request_);
                var subRubricContent = GetContent<SubRubricViewModel>(subRubricResponse);
                if (subRubricResponse.IsSuccessful && subRubricContent != null)
                {
                    // Session.Add replaces any earlier value under the key, so the latest
                    // successful lookup wins.
                    _SubRubricProfessional = subRubricContent;
                    //guardo en la session para no perder los datos
                    Session.Add("_SubRubricProfessional", _SubRubricProfessional);
                }
            }
        }

        protected void ddlCondicionIVAProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectCategoryIVA();
        }

        /// <summary>
        /// SELECCIONA la categoria IVA
        /// </summary>
        private void SelectCategoryIVA()
        {
            // Same guard and caching as SelectSubRubric; a failed lookup leaves the previous
            // category in Session.
            if (ddlCondicionIVAProfesional.Items.Count > 0)
            {
                int idSelectedValue = Convert.ToInt32(ddlCondicionIVAProfesional.SelectedValue);
                var client_ = new RestClient(UrlApi);
                var request_ = new RestRequest("CategoryIVA", Method.GET);
                request_.AddParameter("id", idSelectedValue);
                request_.RequestFormat = RestSharp.DataFormat.Json;
                var categoryIVAResponse = client_.Execute(request_);
                var categoryIVAContent = GetContent<CategoryIVAViewModel>(categoryIVAResponse);
                if (categoryIVAResponse.IsSuccessful && categoryIVAContent != null)
                {
                    _CategoryIVAProfessional = categoryIVAContent;
                    //guardo en la session para no perder los datos
                    Session.Add("_CategoryIVAProfessional", _CategoryIVAProfessional);
                }
            }
        }

        /// <summary>
        /// Each locality change refetches the full record so the submit handler reads the new Id
        /// from Session.
        /// </summary>
        protected void ddlLocalidadProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectLocality();
        }


        /// <summary>
        /// SELECCIONA LA LOCALIDAD DEL PROFESIONAL
        /// </summary>
        private void SelectLocality()
        {
            // Guards against an empty list, for which SelectedValue cannot be converted to an int.
            if (ddlLocalidadProfesional.Items.Count > 0)
            {
                int idSelectedValue = Convert.ToInt32(ddlLocalidadProfesional.SelectedValue);
                //se traera todas las datos de la Locality seleccionada
                var client_ = new RestClient(UrlApi);
                var request_ = new RestRequest("Locality", Method.GET);
                request_.AddParameter("id", idSelectedValue);
                request_.RequestFormat = RestSharp.DataFormat.Json;
                var localityResponse_ = client_.Execute(request_);
                var localityContent_ = GetContent<LocalityViewModel>(localityResponse_);
                if (localityResponse_.IsSuccessful && localityContent_ != null)
                {
                    // Writes the same _Locality key as SelectLocalityClient.
                    _Locality = localityContent_;
                    //guardo en la session para no perder los datos
                    Session.Add("_Locality", _Locality);
                }
            }
        }
        protected void ImagenProfesional_Click(object sender, ImageClickEventArgs e)
        {

        }

        /// <summary>
        /// Refetches and caches the client's locality when the user picks another one.
        /// </summary>
        protected void ddlLocalidadesClient_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectLocalityClient();
        }

        /// <summary>
        /// CARGAR LOCALIDADES
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [WebMethod]
        public static List<LocalityViewModel> ChargeLocalities(string id)
        {
            // Static page method callable from script. With no page instance, it uses
            // UrlApiStatic, set from config or by the latest Page_Load of any request.
            var client = new RestClient(UrlApiStatic);
            var request = new RestRequest("Locality", Method.GET);
            request.AddParameter("id", id);
            request.AddParameter("Province", "Province");
            request.RequestFormat = RestSharp.DataFormat.Json;
            // The reply is returned as Json.NET reads it, without checking the status code.
            var response = client.Execute(request);
            return GetContent<List<LocalityViewModel>>(response);
        }

        protected void GuardarRefLabo_Click(object sender, EventArgs e)
        {
            // Copies the text edited in the modal textarea into the form field on postback; the
            // same pattern serves the two handlers below.
            txtReferenciasLaboralesProfesional.Value = idRefLaboralModal.Value;
        }

        protected void GuardarObservaciones_Click(object sender, EventArgs e)
        {
            txtObservacionesProfesional.Value = idObservacionModal.Value;
        }

        protected void GuardarOServicios_Click(object sender, EventArgs e)
        {
            txtServiciosProfesional.Value = idServiciosModal.Value;
        }

        /// <summary>
        /// Sends a request to the admin through the Login resource. On this GET, Name, From and
        /// Message travel as query-string values, and the reply body must deserialize to true for
        /// the user to see Enviado.
        /// </summary>
        protected void SendLocalityToAdmin_Click(object sender, EventArgs e)
        {
            try
            {
                var client = new RestClient(UrlApi);
                var request = new RestRequest("Login", Method.GET);
                request.AddHeader("Accept", "application/json");
                // Name carries SendLocalityToAdmin, the only value that tells this request apart
                // from the otherwise identical one in SendSubRubricToAdmin_Click.
                request.AddParameter("Name", "SendLocalityToAdmin");
                request.AddParameter("From", EmailLocality.Value.ToString());
                request.AddParameter("Message", MessageLocality.Value.ToString());
                request.RequestFormat = RestSharp.DataFormat.Json;
                var response = client.Execute(request);
                var log = GetContent<bool>(response);
                // A body that is not JSON throws in GetContent and reaches the catch rather than
                // the else.
                if (response.IsSuccessful & log)
                {
                    MostrarMensaje("Enviado");
                }
                else
                {
                    MostrarMensaje("No se pudo enviar la solicitud");
                }
            }
            catch (Exception ex)
            {
                MostrarMensaje("Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Same request as SendLocalityToAdmin_Click with Name set to SendSubRubricToAdmin and the
        /// sub-rubric form's email and message.
        /// </summary>
        protected void SendSubRubricToAdmin_Click(object sender, EventArgs e)
        {
            try
            {
                var client = new RestClient(UrlApi);
                var request = new RestRequest("Login", Method.GET);
                request.AddHeader("Accept", "application/json");
                request.AddParameter("Name", "SendSubRubricToAdmin");
                request.AddParameter("From", EmailSubRubric.Value);
                request.AddParameter("Message", MessageSubRubric.Value.ToString());
                request.RequestFormat = RestSharp.DataFormat.Json;
                var response = client.Execute(request);
                var log = GetContent<bool>(response);
                if (response.IsSuccessful & log)
                {
                    MostrarMensaje("Enviado");
                }
                else
                {
                    MostrarMensaje("No se pudo enviar la solicitud");
                }
            }
            catch (Exception ex)
            {
                MostrarMensaje("Exception: " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Same email, password and age rules as ValidarDatosProfessional, followed by the DNI
        /// upload and the terms checkbox. Every check runs, and any failure makes the result false.
        /// </summary>
        private bool ValidateClientData()
        {
            try
            {
                bool ok = true;
                if (!string.IsNullOrEmpty(txtCorreoClient.Value))
                {
                    if (!ValidarCorreo(txtCorreoClient.Value))
                    {
                        ok = false;
                        MostrarMensaje("Formato de correo incorrecto");
                    }
                }
                else
                {
                    ok = false;
                    MostrarMensaje("Complete el correo");
                }

                if (string.IsNullOrEmpty(txtContraseñaClient.Value) || string.IsNullOrEmpty(txtContraseñaConfirmClient.Value))
                {
                    ok = false;
                    MostrarMensaje("Complete la contraseña");
                }
                else if (txtContraseñaClient.Value != txtContraseñaConfirmClient.Value)
                {
                    ok = false;
                    MostrarMensaje("Las contraseñas deben coincidir");
                }
                else if (txtContraseñaClient.Value.Length < 8)
                {
                    ok = false;
                    MostrarMensaje("La contraseña debe contener 8 dígitos minimos");
                }

                if (!string.IsNullOrEmpty(txtFechaNacimientoClient.Text))
                {
                    DateTime date = Convert.ToDateTime(txtFechaNacimientoClient.Text);
                    // Same 6574.365-day threshold for 18 years as the professional check.
                    double years = (DateTime.Now - date).TotalDays / 365.2425;
                    if (years < 18)
                    {
                        MostrarMensaje("Debe ser mayor de 18 años");
                        ok = false;
                    }
                }
                else
                {
                    MostrarMensaje("Ingrese la fecha de nacimiento");
                    ok = false;
                }

                // The submit handler reads FileUploadDniCliente's stream without checking, so this
                // requirement has to stay.
                if (!FileUploadDniCliente.HasFile)
                {
                    ok = false;
                    MostrarMensaje("Debe ingresar una foto frontal de su DNI");
                }

                if (!CheckboxTyCCLient.Checked)
                {
                    ok = false;
                    MostrarMensaje("Debe leer y estar de acuerto con los terminos y condiciones para poder registrarse");
                }
                // False if any rule failed; the first queued message is the one the user sees.
                return ok;
            }
            catch (Exception ex)
            {
                MostrarMensaje("Exception: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Rebinds the client localities and caches the first, so the cached locality matches the
        /// new province.
        /// </summary>
        protected void ddlProvinciaClient_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadLocalitiesClient();
            SelectLocalityClient();
        }

        #region "Metodos de Carga Imagenes"
        /// <summary>
        /// EnableSession makes HttpContext.Current.Session available in this static method. Text
        /// containing jpeg anywhere is ignored, and nothing is stored.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static void LoadImgPerfilProfesional(string imgPro)
        {
            //consulto si metieron una imagen propia
            if (!imgPro.Contains("jpeg"))
            {
                // Drops the first 22 characters and Base64-decodes the rest into the key Page_Load
                // restores into imgPerfilProfesiona. Text shorter than 22 characters, or invalid
                // Base64, throws.
                HttpContext.Current.Session["imgPerfilProfesiona"] = Convert.FromBase64String(imgPro.Remove(0, 22));
            }
        }

        [WebMethod(EnableSession = true)]
        public static void LoadImgDNIProfesional(string imgDni)
        {
            //consulto si metieron una imagen propia
            if (!imgDni.Contains("jpeg"))
            {
                // Same rule as LoadImgPerfilProfesional, stored under imgDocProfesiona.
                HttpContext.Current.Session["imgDocProfesiona"] = Convert.FromBase64String(imgDni.Remove(0, 22));
            }
        }

        [WebMethod(EnableSession = true)]
        public static void LoadImgPerfilCliente(string imgPerfCli)
        {
            //consulto si metieron una imagen propia
            if (!imgPerfCli.Contains("jpeg"))
            {
                // Same rule, stored under imgPerfilCliente for the client's profile photo.
                HttpContext.Current.Session["imgPerfilCliente"] = Convert.FromBase64String(imgPerfCli.Remove(0, 22));
            }
        }

        [WebMethod(EnableSession = true)]
        public static void LoadImgDniCLiente(string imgDniCli)
        {
            //consulto si metieron una imagen propia
            if (!imgDniCli.Contains("jpeg"))
            {
                // Same rule, stored under imgDocCliente for the client's DNI photo.
                HttpContext.Current.Session["imgDocCliente"] = Convert.FromBase64String(imgDniCli.Remove(0, 22));
            }
        }
        #endregion
    }
}
