/*
 * Shows a grid of publications fetched from a REST API at the configured base address, with one
 * pair of dropdown chains to filter the grid and a second pair inside a modal to create a new
 * publication. On the first request, Page_Load fills the grid, then loads provinces and rubrics;
 * each of those loaders also loads the localities or subrubrics of its first item. After the
 * loaders run, the Select methods fetch the currently selected locality and subrubric and keep
 * them in both a field and Session. Fields do not outlive the request, so on postback Page_Load
 * reads them back from Session before any change or click handler runs. The search button reads
 * the stored filter selections. The create button looks up the professional by the logged-in
 * email, then POSTs the new publication and reloads the grid.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utilities;
using ViewModels.ViewModels;
using Newtonsoft.Json;
using System.Web.Configuration;

namespace Vos_Podes.Pages
{
    public partial class Publicacion : System.Web.UI.Page
    {
        /// <summary>
        /// Base address handed to every RestClient on the page. The appSettings key must exist, or
        /// the ToString call throws while the page instance is being constructed.
        /// </summary>
        private string UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();

        #region Variables
        private ProfessionalViewModel _Professional;
        /// <summary>
        /// Subrubric chosen in the modal, set by SelectSubRubricModal and restored from Session on
        /// postback. CrearPublicacion_Click reads the dropdown value, not this field.
        /// </summary>
        private SubRubricViewModel _SubRubricProfessional;
        /// <summary>
        /// Locality chosen in the modal, with the same lifecycle as _SubRubricProfessional.
        /// </summary>
        private LocalityViewModel _Locality;

        /// <summary>
        /// Filter selections read by btnBuscaar_Click. They are null until a Select*Filtro call
        /// stores a value, and they are restored from Session on every postback.
        /// </summary>
        private SubRubricViewModel _SubRubricFiltro;
        private LocalityViewModel _LocalityFiltro;


        #endregion


        #region Metodos
        /// <summary>
        /// Deserializes the raw body with Json.NET whatever the HTTP status. Callers test
        /// IsSuccessful only afterwards, so a non-JSON error body throws here and lands in the
        /// caller's catch.
        /// </summary>
        private static T GetContent<T>(IRestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        private void MostrarMensaje(string Mensaje)
        {

            // JavaScriptStringEncode escapes quotes and line breaks, so a message such as "it's"
            // cannot end the alert string literal early.
            string script = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";
            // The script already carries its own script tags, hence the false. ScriptManager
            // ignores a second registration with the same type and key "alerta" in one request, so
            // only the first message of a postback is shown.
            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
        }

        #endregion
        #region Act
        protected void btnBuscaar_Click(object sender, EventArgs e)
        {
            try
            {
                // Expects a LoginViewModel in Session. If it is missing, reading Token throws and
                // the catch shows the generic message.
                var loginViewModel = (LoginViewModel)Session["LoginViewModel"];

                var client = new RestClient(UrlApi);
                var request = new RestRequest("Publishes", Method.GET);
                request.AddHeader("Authorization", "Bearer " + loginViewModel.Token);
                // Sends a fixed 0 for idProfessional, along with the ids of the stored filter
                // locality and subrubric. If either filter was never stored, reading Id throws and
                // the catch reports it.
                request.AddParameter("idProfessional", 0);
                request.AddParameter("idLocality", _LocalityFiltro.Id);
                request.AddParameter("idSubRubric", _SubRubricFiltro.Id);

                IRestResponse response = client.Execute(request);
                List<PublishViewModel> publications = GetContent<List<PublishViewModel>>(response);

                // A null list, for example from an empty body, leaves the grid exactly as it was.
                if (publications != null)
                {
                    // Both branches bind the same list. A search with zero matches therefore
                    // clears the grid, whereas CargarDatos keeps the old rows when the list is
                    // empty.
                    if (publications.Count > 0 && response.IsSuccessful)
                    {
                        gvPublicaciones.DataSource = null;
                        gvPublicaciones.DataSource = publications;
                        gvPublicaciones.DataBind();

                    }
                    else
                    {
                        gvPublicaciones.DataSource = null;
                        gvPublicaciones.DataSource = publications;
                        gvPublicaciones.DataBind();
                    }
                }
            }
            catch
            {
                this.MostrarMensaje("Disculpe, ocurrio un error al recuperar las publicaciones");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session entry makes model null, and reading rol then throws before
            // anything is loaded. This code has no catch around it.
            var model = (LoginViewModel)Session["LoginViewModel"];
            // The new-publication image stays visible only for the Professional role.
            if (model.rol.Id != (int)Enums.TipoUsuario.Professional) { imgnew.Visible = false; }

            // Loading runs only on the first request. On postbacks the dropdown items come back
            // from view state, and the selections come back from Session.
            if (!this.Page.IsPostBack)
            {
                CargarDatos();

                LoadProvincesModal();
                LoadRubricsModal();
                // Each Select call must follow the loaders, because it reads SelectedValue from
                // the freshly bound list. After DataBind that is the first item's Id.
                SelectSubRubricModal();
                SelectLocalityModal();

                LoadProvincesFiltro();
                LoadRubricsFiltro();
                SelectSubRubricFiltro();
                SelectLocalityFiltro();

            }
            else
            {
                // Page fields start empty on every request. These reads put back what the Select
                // methods stored, so the click and change handlers that run after Page_Load can
                // see it.
                _Professional = (ProfessionalViewModel)Session["_Professional"];
                _SubRubricProfessional = (SubRubricViewModel)Session["_SubRubricProfessional"];
                _Locality = (LocalityViewModel)Session["_Locality"];

                _SubRubricFiltro = (SubRubricViewModel)Session["_SubRubricFiltro"];
                _LocalityFiltro = (LocalityViewModel)Session["_LocalityFiltro"];
            }
        }

        /// <summary>
        /// Unfiltered fetch of all publications with the bearer token. Page_Load calls it on first
        /// load, and CrearPublicacion_Click calls it after a successful create.
        /// </summary>
        private void CargarDatos()
        {
            try
            {
                var loginViewModel = (LoginViewModel)Session["LoginViewModel"];
                var client = new RestClient(UrlApi);
                var request = new RestRequest("Publishes", Method.GET);
                request.AddHeader("Authorization", "Bearer " + loginViewModel.Token);

                IRestResponse response = client.Execute(request);
                List<PublishViewModel> publications = GetContent<List<PublishViewModel>>(response);

                // A null list throws here, and the catch shows the exception text. An empty list
                // or a failed status leaves the grid's previous rows in place.
                if (publications.Count > 0 && response.IsSuccessful)
                {
                    gvPublicaciones.DataSource = null;
                    gvPublicaciones.DataSource = publications;
                    gvPublicaciones.DataBind();
                }
            }
            catch (Exception ex)
            {
                this.MostrarMensaje("Error: " + ex.Message);
            }
        }
        #endregion 

        #region Metodos para filtros

        /// <summary>
        /// "-1" is treated as "no locality chosen": in that case no request is made and the
        /// previously stored filter locality stays in place. An empty list (a failed or empty
        /// load) makes no request either.
        /// </summary>
        private void SelectLocalityFiltro()
        {
            if (Localidad.Items.Count > 0 && Localidad.SelectedValue != "-1")
            {
                // The value is the Id bound at DataValueField, so it parses as an int.
                int localityid = Convert.ToInt32(Localidad.SelectedValue);

                var client = new RestClient(UrlApi);
                var request = new RestRequest("Locality", Method.GET);
                // With "id" alone, this resource is deserialized as a single locality.
                // LoadLocalitiesFiltro sends the same key with a province id plus a "Province"
                // parameter and reads a list.
                request.AddParameter("id", localityid);
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);
                var locality = GetContent<LocalityViewModel>(response);

                if (response.IsSuccessful && locality != null)
                {
                    _LocalityFiltro = locality;
                    // Session.Add replaces any value already stored under the key, so the latest
                    // selection wins.
                    Session.Add("_LocalityFiltro", _LocalityFiltro);
                }
            }

        }
        /// <summary>
        /// Mirrors SelectLocalityFiltro for subrubrics, including the "-1" and empty-list checks.
        /// It has no try/catch, so a body that fails to parse escapes to the calling handler.
        /// </summary>
        private void SelectSubRubricFiltro()
        {
            if (ddlSubrubroProfesional.Items.Count > 0 && ddlSubrubroProfesional.SelectedValue != "-1")
            {
                int subrubricid = Convert.ToInt32(ddlSubrubroProfesional.SelectedValue);

                var client = new RestClient(UrlApi);
                var request = new RestRequest("SubRubric", Method.GET);
                request.AddParameter("id", subrubricid);
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);
                var subrubric = GetContent<SubRubricViewModel>(response);

                if (response.IsSuccessful && subrubric != null)
                {
                    _SubRubricFiltro = subrubric;
                    Session.Add("_SubRubricFiltro", _SubRubricFiltro);
                }
            }
        }

        /// <summary>
        /// Fetches all rubrics without a token. It binds them only if the call succeeds and the
        /// list is non-empty; otherwise the dropdown keeps its earlier items.
        /// </summary>
        private void LoadRubricsFiltro()
        {
            try
            {
                var client = new RestClient(UrlApi);
                var request = new RestRequest("Rubric", Method.GET);
                IRestResponse response = client.Execute(request);
                List<RubricViewModel> rubrics = GetContent<List<RubricViewModel>>(response);
                if (response.IsSuccessful)
                {
                    if (rubrics.Count > 0)
                    {
                        ddlRubroProfesional.DataSource = null;
                        ddlRubroProfesional.DataTextField = "Name";
                        ddlRubroProfesional.DataValueField = "Id";
                        ddlRubroProfesional.DataSource = rubrics;
                        ddlRubroProfesional.DataBind();

                        // Must run after DataBind, because LoadSubRubricsFiltro reads this list's
                        // SelectedValue, which is then the first rubric's Id.
                        LoadSubRubricsFiltro();
                    }
                }
            }
            catch
            {
                this.MostrarMensaje("Ocurrio un error al cargar las categorias");
            }
        }
        private void LoadSubRubricsFiltro()
        {
            try
            {
                // The selected rubric Id is passed on as a string, and RestSharp formats it as a
                // query value.
                var rubricid = ddlRubroProfesional.SelectedValue;
                var client = new RestClient(UrlApi);
                var request = new RestRequest("SubRubric", Method.GET);
                request.AddParameter("id", rubricid);
                // This extra parameter is what separates the request from SelectSubRubricFiltro's
                // call. Here "id" is a rubric id and the reply is read as a list.
                request.AddParameter("Rubric", "Rubrics");
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);
                var subrubrics = GetContent<List<SubRubricViewModel>>(response);

                // A null list throws, and the catch shows the subcategory message. If the list is
                // empty, the previous rubric's subrubrics stay in the dropdown, and the following
                // Select call fetches one of those.
                if (response.IsSuccessful && subrubrics.Count > 0)
                {
                    ddlSubrubroProfesional.DataTextField = "Name";
                    ddlSubrubroProfesional.DataValueField = "Id";
                    ddlSubrubroProfesional.DataSource = null;
                    ddlSubrubroProfesional.DataSource = subrubrics;
                    ddlSubrubroProfesional.DataBind();
                }
            }
            catch (Exception)
            {
                this.MostrarMensaje("Ocurrio un error al cargar las subcategorias");

            }
        }



        /// <summary>
        /// Same pattern as LoadRubricsFiltro, for provinces and their localities.
        /// </summary>
        private void LoadProvincesFiltro()
        {
            try
            {
                var client = new RestClient(UrlApi);
                var request = new RestRequest("Province", Method.GET);
                IRestResponse response = client.Execute(request);
                List<ProvinceViewModel> provinces = GetContent<List<ProvinceViewModel>>(response);
                if (response.IsSuccessful)
                {
                    if (provinces.Count > 0)
                    {
                        ddlProvincia.DataTextField = "Name";
                        ddlProvincia.DataValueField = "Id";
                        ddlProvincia.DataSource = null;
                        ddlProvincia.DataSource = provinces;
                        ddlProvincia.DataBind();

                        // Must follow DataBind, because LoadLocalitiesFiltro reads
                        // ddlProvincia.SelectedValue.
                        LoadLocalitiesFiltro();
                    }
                }
            }
            catch
            {
                this.MostrarMensaje("Ocurrio un error al cargar las provincias");
            }
        }
        private void LoadLocalitiesFiltro()
        {
            try
            {
                var provinceid = ddlProvincia.SelectedValue;

                var client = new RestClient(UrlApi);
                var request = new RestRequest("Locality", Method.GET);
                request.AddParameter("id", provinceid);
                request.AddParameter("Province", "Province");
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);
                var localities = GetContent<List<LocalityViewModel>>(response);

                // As with subrubrics, an empty result keeps the previous province's localities in
                // the list.
                if (response.IsSuccessful && localities.Count > 0)
                {
                    Localidad.DataTextField = "Name";
                    Localidad.DataValueField = "Id";
                    Localidad.DataSource = null;
                    Localidad.DataSource = localities;
                    Localidad.DataBind();
                }
            }
            catch
            {
                this.MostrarMensaje("Ocurrio un error al cargar las localidades");
            }
        }
        #endregion

        #region Metodos para el modal
        /// <summary>
        /// Creates a publication from the modal fields. It needs three steps in order: read the
        /// inputs, look up the professional's id by email, then POST.
        /// </summary>
        protected void CrearPublicacion_Click(object sender, EventArgs e)
        {
            try
            {
                // If either the title or the detail is empty, the handler returns without any
                // message.
                if (!string.IsNullOrEmpty(txtTituloModal.Value) && !string.IsNullOrEmpty(txtDetalleModal.Value))
                {
                    var loginViewModel = (LoginViewModel)Session["LoginViewModel"];

                    PublishViewModel model = new PublishViewModel();
                    model.Title = txtTituloModal.Value;
                    model.Descripcion = txtDetalleModal.Value;

                    // The locality and subrubric are the ones chosen in the modal's dropdowns.
                    model.idLocality = Convert.ToInt32(ddlLocalidadModal.SelectedValue);
                    model.idSubRubric = Convert.ToInt32(ddlSubRubricModal.SelectedValue);

                    var client = new RestClient(UrlApi);
                    // Looks up the professional by the email of the logged-in user. If the body
                    // does not hold a professional, professional is null, the next line throws,
                    // and the generic error is shown.
                    var request = new RestRequest("Professional", Method.GET);
                    request.AddHeader("Authorization", "Bearer " + loginViewModel.Token);
                    request.AddParameter("Email", loginViewModel.Email);
                    request.RequestFormat = DataFormat.Json;
                    var response = client.Execute(request);
                    ProfessionalViewModel professional = GetContent<ProfessionalViewModel>(response);

                    model.idProfessional = professional.Id;

                    string JsonBody = JsonConvert.SerializeObject(model);
                    var request2 = new RestRequest("Publishes", Method.POST);
                    request2.AddHeader("Authorization", "Bearer " + loginViewModel.Token);
                    // With ParameterType.RequestBody, RestSharp uses the parameter name as the
                    // Content-Type and sends JsonBody as the raw body.
                    request2.AddParameter("application/json; charset=utf-8", JsonBody, ParameterType.RequestBody);
                    request2.RequestFormat = DataFormat.Json;

                    var response2 = client.Execute(request2);
                    // The API is expected to answer with a bare JSON boolean.
                    bool create = GetContent<bool>(response2);

                    // Both operands are already computed, so & and && behave the same here. If the
                    // status fails or the body is false, nothing is shown and the fields keep
                    // their text.
                    if (response2.IsSuccessful & create)
                    {
                        this.MostrarMensaje("Publicacion creada");
                        txtTituloModal.Value = string.Empty;
                        txtDetalleModal.Value = string.Empty;
                        // Reloads the unfiltered list, so any active filter results are replaced
                        // by all publications.
                        CargarDatos();
                    }

                }

            }
            catch
            {
                this.MostrarMensaje("Ocurrio un error");
            }
        }

        #region Seleccionar Locality
        /// <summary>
        /// Unlike SelectLocalityFiltro, there is no "-1" check. Every item in the modal list is
        /// expected to be a real locality id bound by LoadLocalitiesModal.
        /// </summary>
        private void SelectLocalityModal()
        {
            // The items, unlike DataSource, are kept across postbacks in view state.
            if (ddlLocalidadModal.Items.Count > 0)
            {
                // Throws if the selected value is not numeric. There is no catch here or in the
                // calling handlers.
                int localityId = Convert.ToInt32(ddlLocalidadModal.SelectedValue);

                var client = new RestClient(UrlApi);
                var request = new RestRequest("Locality", Method.GET);
                request.AddParameter("id", localityId);
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);
                var locality = GetContent<LocalityViewModel>(response);

                if (response.IsSuccessful && locality != null)
                {
                    _Locality = locality;
                    Session.Add("_Locality", _Locality);
                }
            }

        }
        #endregion

        #region Seleccionar subrubro
        /// <summary>
        /// Counterpart of SelectLocalityModal for the modal subrubric. It stores the fetched
        /// subrubric under "_SubRubricProfessional".
        /// </summary>
        private void SelectSubRubricModal()
        {
            if (ddlSubRubricModal.Items.Count > 0)
            {
                int subrubricId = Convert.ToInt32(ddlSubRubricModal.SelectedValue);

                var client = new RestClient(UrlApi);
                var request = new RestRequest("SubRubric", Method.GET);
                request.AddParameter("id", subrubricId);
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);
                var subrubric = GetContent<SubRubricViewModel>(response);

                if (response.IsSuccessful && subrubric != null)
                {
                    _SubRubricProfessional = subrubric;
                    Session.Add("_SubRubricProfessional", _SubRubricProfessional);
                }
            }
        }
        #endregion

        #region Cargar Rubros
        /// <summary>
        /// Metodo para obtener las rubros
        /// </summary>
        private void LoadRubricsModal()
        {
            try
            {
                var client = new RestClient(UrlApi);
                var request = new RestRequest("Rubric", Method.GET);
                IRestResponse response = client.Execute(request);
                List<RubricViewModel> rubrics = GetContent<List<RubricViewModel>>(response);
                if (response.IsSuccessful)
                {
                    if (rubrics.Count > 0)
                    {
                        ddlRubricModal.DataSource = null;
                        ddlRubricModal.DataTextField = "Name";
                        ddlRubricModal.DataValueField = "Id";
                        ddlRubricModal.DataSource = rubrics;
                        ddlRubricModal.DataBind();

                        // Runs after binding, so the subrubric list matches the first rubric now
                        // selected in ddlRubricModal.
                        LoadSubRubricsModal();
                    }
                }
            }
            catch (Exception)
            {
                this.MostrarMensaje("Ocurrio un error al cargar las categorias");
            }
        }
        /// <summary>
        /// Loads the subrubrics of the modal's selected rubric. If the result is empty, the earlier
        /// items remain, just as in the filter version.
        /// </summary>
        private void LoadSubRubricsModal()
        {
            try
            {
                var rubricid = ddlRubricModal.SelectedValue;
                var client = new RestClient(UrlApi);
                var request = new RestRequest("SubRubric", Method.GET);
                request.AddParameter("id", rubricid);
                request.AddParameter("Rubric", "Rubrics");
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);
                var subrubrics = GetContent<List<SubRubricViewModel>>(response);

                if (response.IsSuccessful && subrubrics.Count > 0)
                {
                    ddlSubRubricModal.DataTextField = "Name";
                    ddlSubRubricModal.DataValueField = "Id";
                    ddlSubRubricModal.DataSource = null;
                    ddlSubRubricModal.DataSource = subrubrics;
                    ddlSubRubricModal.DataBind();
                }
            }
            catch (Exception)
            {
                this.MostrarMensaje("Ocurrio un error al cargar las subcategorias");
            }
        }

        #endregion

        #region Metodos Provincia Localidad 
        /// <summary>
        /// Metodo para obtener las provincias
        /// </summary>
        private void LoadProvincesModal()
        {
            try
            {
                var client = new RestClient(UrlApi);
                var request = new RestRequest("Province", Method.GET);
                IRestResponse response = client.Execute(request);
                List<ProvinceViewModel> provinces = GetContent<List<ProvinceViewModel>>(response);
                if (response.IsSuccessful)
                {
                    if (provinces.Count > 0)
                    {
                        ddlProvinciaModal.DataTextField = "Name";
                        ddlProvinciaModal.DataValueField = "Id";
                        ddlProvinciaModal.DataSource = null;
                        ddlProvinciaModal.DataSource = provinces;
                        ddlProvinciaModal.DataBind();

                        // Runs after binding, so the locality list matches the first province now
                        // selected.
                        LoadLocalitiesModal();
                    }
                }
            }
            catch
            {
                this.MostrarMensaje("Ocurrio un error al cargar las provincias");
            }
        }
        /// <summary>
        /// Loads the localities of the modal's selected province into ddlLocalidadModal.
        /// </summary>
        private void LoadLocalitiesModal()
        {
            try
            {
                var provinceid = ddlProvinciaModal.SelectedValue;

                var client = new RestClient(UrlApi);
                var request = new RestRequest("Locality", Method.GET);
                request.AddParameter("id", provinceid);
                request.AddParameter("Province", "Province");
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);
                var localities = GetContent<List<LocalityViewModel>>(response);

                // A null list throws into the catch. An empty list keeps the previous localities.
                if (response.IsSuccessful && localities.Count > 0)
                {
                    ddlLocalidadModal.DataTextField = "Name";
                    ddlLocalidadModal.DataValueField = "Id";
                    ddlLocalidadModal.DataSource = null;
                    ddlLocalidadModal.DataSource = localities;
                    ddlLocalidadModal.DataBind();
                }
            }
            catch
            {
                this.MostrarMensaje("Ocurrio un error al cargar las localidades");
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Changing the rubric reloads its subrubrics and filters by the one shown first.
        /// </summary>
        protected void ddlRubroProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadSubRubricsFiltro();
            // Change events fire after Page_Load has restored the fields, so this call overwrites
            // the restored filter. If the reload kept the old items, the old selection is fetched
            // again.
            SelectSubRubricFiltro();
        }

        protected void ddlSubrubroProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the selection changed, so the list is kept and just the chosen subrubric is
            // fetched and stored.
            this.SelectSubRubricFiltro();
        }
        protected void Localidad_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If "-1" is selected, nothing is fetched, and the earlier filter locality remains in
            // Session.
            SelectLocalityFiltro();
        }

        /// <summary>
        /// Changing the province reloads its localities and filters by the one shown first.
        /// </summary>
        protected void ddlProvincia_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadLocalitiesFiltro();
            // Reads the first locality of the reloaded list, because rebinding resets the
            // selection to index 0.
            SelectLocalityFiltro();
        }

        /// <summary>
        /// Modal counterpart of ddlProvincia_SelectedIndexChanged. It rebinds ddlLocalidadModal and
        /// then stores its first locality as _Locality.
        /// </summary>
        protected void ddlProvinciaModal_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadLocalitiesModal();
            // No "-1" guard applies here, so the first bound locality is always fetched when the
            // list has items.
            SelectLocalityModal();
        }

        protected void ddlLocalidadModal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fetches and stores the newly chosen modal locality. Creation itself reads
            // ddlLocalidadModal directly.
            this.SelectLocalityModal();
        }

        protected void ddlRubricModal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloading before selecting keeps _SubRubricProfessional consistent with the rubric
            // just chosen.
            LoadSubRubricsModal();
            SelectSubRubricModal();
        }

        protected void ddlSubRubricModal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fetches and stores the newly chosen modal subrubric under "_SubRubricProfessional".
            this.SelectSubRubricModal();
        }
    }
}
