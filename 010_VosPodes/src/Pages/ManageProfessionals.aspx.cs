/*
 * Lists professionals from the REST API in a grid and edits or deletes them through a popup form.
 * Every call builds a RestSharp request against the UrlApi setting, sends the bearer token of the
 * LoginViewModel kept in Session, and turns the JSON body into view models with GetContent. The
 * first request fills the grid and the province, IVA category and rubric dropdowns, and each
 * parent list loads its child list for its first item. Edit reads one professional, fills the
 * popup and caches that object in Session. Save, on a later postback, copies the popup back onto
 * the cached object and sends it with PUT. Dropdown changes fetch the chosen sub-rubric, IVA
 * category or locality and cache it in Session so Page_Load can restore it.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ViewModels;
using ViewModels.ViewModels;
using System.Web.Configuration;

namespace Vos_Podes.Pages
{
    public partial class ManageProfessionals : System.Web.UI.Page
    {
        /// <summary>
        /// Base address of the REST API, taken from the UrlApi app setting. It is read when the
        /// page object is created, so a missing key fails before any handler runs.
        /// </summary>
        private string UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();
        /// <summary>
        /// Per-request copies of objects cached in Session under the same names. Page instances do
        /// not survive between requests, so Page_Load reloads these fields on every postback.
        /// </summary>
        ProfessionalViewModel _Professional;
        SubRubricViewModel _SubRubricProfessional;
        CategoryIVAViewModel _CategoryIVAProfessional;
        LocalityViewModel _Locality;

        /// <summary>
        /// The first load calls the API to fill the grid and the lookup lists. On postbacks the
        /// controls keep their items through view state, and only the Session-cached objects are
        /// restored.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                CargarDatos();

                // LoadProvinces also loads the localities of the first province, and LoadRubrics
                // loads the sub-rubrics of the first rubric, so each child list matches its
                // parent's initial selection.
                LoadProvinces();

                LoadCategoryIVA();

                LoadRubrics();
            }
            else
            {
                // These casts give null when the key was never set, for example on a postback
                // before any Edit. In that case Save has no _Professional to update.
                _Professional = (ProfessionalViewModel)Session["_Professional"];
                _SubRubricProfessional = (SubRubricViewModel)Session["_SubRubricProfessional"];
                _CategoryIVAProfessional = (CategoryIVAViewModel)Session["_CategoryIVAProfessional"];
                _Locality = (LocalityViewModel)Session["_Locality"];
            }
        }
        /// <summary>
        /// Cargar Datos de Tabla de Profesional
        /// </summary>
        private void CargarDatos()
        {
            // Any failure is caught and shown as a browser alert. This includes a missing login in
            // Session (Usuario is then null) and a body that is not a JSON list.
            try
            {
                LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];

                var client = new RestClient(UrlApi);
                var request = new RestRequest("Professional", Method.GET);
                request.AddHeader("Authorization", "Bearer " + Usuario.Token);

                var response = client.Execute(request);
                var profesionales = GetContent<List<ProfessionalViewModel>>(response);

                // Clearing DataSource before binding replaces every row with the fresh list. A
                // null list binds no rows.
                gvProfessinals.DataSource = null;
                gvProfessinals.DataSource = profesionales;
                gvProfessinals.DataBind();

            }
            catch (Exception ex)
            {
                MostrarMensaje("Error Professional: " + ex.Message);
            }
        }

        #region Configurations Client Api Rest
        /// <summary>
        /// Deserializes the raw body with Json.NET without looking at the status code, so each
        /// caller checks IsSuccessful itself.
        /// </summary>
        private static T GetContent<T>(IRestResponse response)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(response.Content);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows Mensaje as a browser alert after the page loads. JavaScriptStringEncode escapes
        /// quotes and line breaks so the text stays inside the single-quoted alert argument.
        /// </summary>
        private void MostrarMensaje(string Mensaje)
        {
            string alerta = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";
            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", alerta, false);
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles the grid's Edit and Delete row commands, building a new client on every
        /// postback.
        /// </summary>
        protected void gvProfessinals_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            var VarClientApi = new RestClient(UrlApi);

            // CommandArgument is read as the row index within the grid. For example, argument "2"
            // selects DataKeys[2], the key of the third visible row, and that key becomes the id
            // sent to the API.
            int rowIndex = Convert.ToInt32(e.CommandArgument);

            string Id = gvProfessinals.DataKeys[rowIndex].Value.ToString();

            if (e.CommandName == "Edit")
            {
                var request = new RestRequest("Professional", Method.GET);

                LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
                request.AddHeader("Authorization", "Bearer " + Usuario.Token);

                // For a GET request RestSharp puts this parameter in the query string, so the call
                // asks for Professional with id=<key>. The body is then read as a single object,
                // not a list.
                request.AddParameter("id", Id);
                request.RequestFormat = RestSharp.DataFormat.Json;

                var response = VarClientApi.Execute(request);
                var Result = GetContent<ProfessionalViewModel>(response);

                // The popup is filled only when the status is successful and the body deserializes
                // to an object. Otherwise the popup stays closed and no message is shown.
                if (response.IsSuccessful && Result != null)
                {
                    txtCorreoProfesional.Text = Result.Email;
                    // Name is stored as "surname,first name". The text before the first comma
                    // fills the surname box and the text after it fills the first-name box; for
                    // example, "A,B" gives "A" and "B". Save joins them back with a comma.
                    txtApellidoProfesional.Text = Result.Name.Split(',')[0];
                    txtNombreProfesional.Text = Result.Name.Split(',')[1];
                    txtDNIProfessional.Text = Result.DNI.ToString();
                    // ToShortDateString formats with the server's current culture, and Save parses
                    // the same text back with Convert.ToDateTime under that culture.
                    txtFechaNaciminetoProfesional.Text = Result.DayOfBorn.ToShortDateString();
                    txtHorarioLaboralProfesional.Text = Result.WorkHour;
                    txtReferenciasLaboralesProfesional.Text = Result.References;
                    ddlCondicionIVAProfesional.SelectedValue = Result.CategoryIVA.Id.ToString();
                    // The rubric must be selected before LoadSubRubrics runs, because that method
                    // reads ddlRubroProfesional.SelectedValue to fetch the children. The
                    // sub-rubric can only be selected afterwards, since a DropDownList rejects a
                    // SelectedValue that is not among its items.
                    ddlRubroProfesional.SelectedValue = Result.SubRubric.IdRubric.ToString();
                    LoadSubRubrics();
                    ddlSubrubroProfesional.SelectedValue = Result.SubRubric.Id.ToString();
                    // Province and locality follow the same order: LoadLocalities reads the
                    // province selected on this line, and only then can the locality value be
                    // matched.
                    ddlProvinciaProfesional.SelectedValue = Result.Locality.IdProvince.ToString();
                    LoadLocalities();
                    ddlLocalidadProfesional.SelectedValue = Result.Locality.Id.ToString();
                    txtObservacionesProfesional.Text = Result.Presentation;
                    txtTelefonoProfesional.Text = Result.Telephone;
                    txtInstagramProfesional.Text = Result.Instagram;
                    txtFacebookProfesional.Text = Result.Facebook;

                    // The two checkboxes mirror one bool, with exactly one of them checked. Save
                    // reads only the SI box.
                    if (Result.SecureLife)
                    {
                        SeguroVideProfesionalNO.Checked = false;
                        SeguroVideProfesionalSI.Checked = true;
                    }
                    else
                    {
                        SeguroVideProfesionalNO.Checked = true;
                        SeguroVideProfesionalSI.Checked = false;
                    }

                    txtMatriculaProfesional.Text = Result.License;
                    txtServiciosProfesional.Text = Result.Service;
                    // Both the key and the full object are kept for the next postback. Page_Load
                    // restores _Professional from Session, and Save sends it back with PUT, which
                    // keeps any fields the popup does not show.
                    idhidden.Value = Id;
                    Session.Add("_Professional", Result);

                    // Registers a startup script that calls ShowPopup in the browser once the
                    // response renders, so the filled popup opens.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(@"<script language=JavaScript> ShowPopup(); </script>" + "\n");
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowPopup", sb.ToString(), false);
                }
            }
            if (e.CommandName == "Delete")
            {
                // Sends the same row key as id, this time with DELETE.
                var request = new RestRequest("Professional", Method.DELETE);

                LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
                request.AddHeader("Authorization", "Bearer " + Usuario.Token);

                request.AddParameter("id", Id);
                request.RequestFormat = RestSharp.DataFormat.Json;

                var response = VarClientApi.Execute(request);
                // an unsuccessful answer (e.g. 401 with an empty body) is not read as a bool
                var content = response.IsSuccessful && GetContent<bool>(response);

                // The "Eliminado" alert appears only when the status is successful and the API
                // answers true. In every other case the user sees nothing.
                if (response.IsSuccessful & content)
                {
                    MostrarMensaje("Eliminado");
                }
            }
        }

        /// <summary>
        /// Writes the popup fields onto the professional cached by Edit and sends the whole object
        /// with PUT. Any exception ends in the catch and is shown as an alert, for example a
        /// non-numeric DNI, an unparseable date, or no cached professional (_Model is then null).
        /// </summary>
        protected void Save(object sender, EventArgs e)
        {
            try
            {
                //el profesional leido por Edit, con los valores del popup
                ProfessionalViewModel _Model = _Professional;
                _Model.Email = txtCorreoProfesional.Text;
                _Model.Name = txtApellidoProfesional.Text + "," + txtNombreProfesional.Text;
                _Model.DNI = Convert.ToInt32(txtDNIProfessional.Text);
                _Model.DayOfBorn = Convert.ToDateTime(txtFechaNaciminetoProfesional.Text);
                _Model.WorkHour = txtHorarioLaboralProfesional.Text;
                _Model.References = txtReferenciasLaboralesProfesional.Text;
                _Model.Presentation = txtObservacionesProfesional.Text;
                _Model.Telephone = txtTelefonoProfesional.Text;
                _Model.Instagram = txtInstagramProfesional.Text;
                _Model.Facebook = txtFacebookProfesional.Text;
                _Model.SecureLife = SeguroVideProfesionalSI.Checked;
                _Model.License = txtMatriculaProfesional.Text;
                _Model.Service = txtServiciosProfesional.Text;
                // Lookups are sent as ids taken from the values currently selected in the three
                // dropdowns.
                _Model.idCategoryIVA = Convert.ToInt32(ddlCondicionIVAProfesional.SelectedValue);
                _Model.idSubRubric = Convert.ToInt32(ddlSubrubroProfesional.SelectedValue);
                _Model.idLocality = Convert.ToInt32(ddlLocalidadProfesional.SelectedValue);

                var request = new RestRequest("Professional", Method.PUT);
                LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
                request.AddHeader("Authorization", "Bearer " + Usuario.Token);
                // The model is serialized here with Json.NET and sent as the raw JSON body, so
                // RestSharp's own serializer is not involved.
                request.AddParameter("application/json; charset=utf-8", Newtonsoft.Json.JsonConvert.SerializeObject(_Model), ParameterType.RequestBody);
                request.RequestFormat = RestSharp.DataFormat.Json;

                var response = new RestClient(UrlApi).Execute(request);
                // Success needs both a successful status and a body of true. The single &
                // evaluates both sides.
                if (response.IsSuccessful & GetContent<bool>(response))
                {
                    // On success the popup is hidden in the browser, the grid is reloaded so it
                    // shows the saved values, and a confirmation appears.
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "HidePopup", "<script language=JavaScript> HidePopup(); </script>\n");
                    CargarDatos();
                    MostrarMensaje("Profesional guardado con exito!");
                }
                else
                {
                    MostrarMensaje("Error al guardar el Profesional");
                }
            }
            catch (Exception ex)
            {
                MostrarMensaje("Error: " + ex.Message);
            }
        }

        protected void btnEdit_Click(object sender, ImageClickEventArgs e)
        {

        }

        /// <summary>
        /// Reloads the grid from the API, so a row removed through the Delete command no longer
        /// shows.
        /// </summary>
        protected void gvProfessinals_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            CargarDatos();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

        }

        protected void gvProfessinals_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }

        protected void gvProfessinals_RowDeleting1(object sender, GridViewDeleteEventArgs e)
        {

        }

        /// <summary>
        /// Fills the province dropdown (text Name, value Id), selects the first province and loads
        /// its localities. It does nothing when there is no login in Session, when the call fails,
        /// or when the list is empty.
        /// </summary>
        private void LoadProvinces()
        {
            LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
            if (Usuario != null)
            {
                var VarClientApi = new RestClient(UrlApi);
                var requestProvince = new RestRequest("Province", Method.GET);
                requestProvince.AddHeader("Authorization", "Bearer " + Usuario.Token);

                var responseProvince = VarClientApi.Execute(requestProvince);
                var Provinces = GetContent<List<ProvinceViewModel>>(responseProvince);

                if (responseProvince.IsSuccessful)
                {
                    if (Provinces.Count > 0)
                    {
                        ddlProvinciaProfesional.DataTextField = "Name";
                        ddlProvinciaProfesional.DataValueField = "Id";
                        ddlProvinciaProfesional.DataSource = null;
                        ddlProvinciaProfesional.DataSource = Provinces;
                        ddlProvinciaProfesional.DataBind();
                        ddlProvinciaProfesional.SelectedIndex = 0;
                        LoadLocalities();
                    }
                }
            }
        }

        /// <summary>
        /// Fills the IVA category dropdown and selects its first entry; a failed call or an empty
        /// list leaves the dropdown untouched. With no login in Session, the header carries "Bearer
        /// " with no token.
        /// </summary>
        private void LoadCategoryIVA()
        {
            var VarClientApi = new RestClient(UrlApi);
            var requestCategoryIVA = new RestRequest("CategoryIVA", Method.GET);
            LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
            requestCategoryIVA.AddHeader("Authorization", "Bearer " + Usuario?.Token);

            var responseCategoryIVA = VarClientApi.Execute(requestCategoryIVA);
            var CategoryIva = GetContent<List<CategoryIVAViewModel>>(responseCategoryIVA);

            if (responseCategoryIVA.IsSuccessful)
            {
                if (CategoryIva.Count > 0)
                {
                    ddlCondicionIVAProfesional.DataTextField = "Name";
                    ddlCondicionIVAProfesional.DataValueField = "Id";
                    ddlCondicionIVAProfesional.DataSource = null;
                    ddlCondicionIVAProfesional.DataSource = CategoryIva;
                    ddlCondicionIVAProfesional.DataBind();
                    ddlCondicionIVAProfesional.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Fetches the localities of the province currently selected, sending its value as id
        /// together with a fixed Province parameter, and selects the first one. When the call fails
        /// or returns no localities, the dropdown keeps the items it already had.
        /// </summary>
        private void LoadLocalities()
        {
            string Provincia = ddlProvinciaProfesional.SelectedValue;

            var VarClientApi = new RestClient(UrlApi);
            var requestLocalities = new RestRequest("Locality", Method.GET);
            LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
            requestLocalities.AddHeader("Authorization", "Bearer " + Usuario.Token);
            requestLocalities.AddParameter("id", Provincia);
            requestLocalities.AddParameter("Province", "Province");


            requestLocalities.RequestFormat = RestSharp.DataFormat.Json;

            var responseLocalities = VarClientApi.Execute(requestLocalities);
            var Localities = GetContent<List<LocalityViewModel>>(responseLocalities);

            if (responseLocalities.IsSuccessful && Localities.Count > 0)
            {
                ddlLocalidadProfesional.DataTextField = "Name";
                ddlLocalidadProfesional.DataValueField = "Id";
                ddlLocalidadProfesional.DataSource = null;
                ddlLocalidadProfesional.DataSource = Localities;
                ddlLocalidadProfesional.DataBind();
                ddlLocalidadProfesional.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Follows the same pattern for sub-rubrics: the selected rubric's value goes as id along
        /// with a fixed Rubric parameter. On failure or an empty list, the previous items stay.
        /// </summary>
        private void LoadSubRubrics()
        {
            string Id = ddlRubroProfesional.SelectedValue;

            var VarClientApi = new RestClient(UrlApi);

            var request = new RestRequest("SubRubric", Method.GET);
            LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
            request.AddHeader("Authorization", "Bearer " + Usuario?.Token);
            request.AddParameter("id", Id);
            request.AddParameter("Rubric", "Rubrics");

            request.RequestFormat = RestSharp.DataFormat.Json;

            var response = VarClientApi.Execute(request);
            var SubRubricList = GetContent<List<SubRubricViewModel>>(response);

            if (response.IsSuccessful && SubRubricList.Count > 0)
            {
                ddlSubrubroProfesional.DataTextField = "Name";
                ddlSubrubroProfesional.DataValueField = "Id";
                ddlSubrubroProfesional.DataSource = null;
                ddlSubrubroProfesional.DataSource = SubRubricList;
                ddlSubrubroProfesional.DataBind();
                ddlSubrubroProfesional.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Fills the rubric dropdown, selects the first rubric and loads its sub-rubrics so both
        /// lists start out consistent.
        /// </summary>
        private void LoadRubrics()
        {
            var VarClientApi = new RestClient(UrlApi);
            var request = new RestRequest("Rubric", Method.GET);
            LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
            request.AddHeader("Authorization", "Bearer " + Usuario?.Token);

            var response = VarClientApi.Execute(request);
            var Rubrics = GetContent<List<RubricViewModel>>(response);

            if (response.IsSuccessful)
            {
                if (Rubrics.Count > 0)
                {
                    ddlRubroProfesional.DataSource = null;
                    ddlRubroProfesional.DataTextField = "Name";
                    ddlRubroProfesional.DataValueField = "Id";
                    ddlRubroProfesional.DataSource = Rubrics;
                    ddlRubroProfesional.DataBind();
                    ddlRubroProfesional.SelectedIndex = 0;
                    LoadSubRubrics();
                }
            }
        }

        /// <summary>
        /// Reloads the sub-rubrics for the new rubric, then caches the one now selected, which is
        /// the first of the new list. The order matters because SelectSubRubric reads the
        /// sub-rubric dropdown.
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
        /// Fetches the selected sub-rubric by id as a single object and caches it in the field and
        /// in Session. Session.Add overwrites an existing entry with the same key, so only the
        /// latest choice is kept. An empty dropdown makes no call.
        /// </summary>
        private void SelectSubRubric()
        {
            if (ddlSubrubroProfesional.Items.Count > 0)
            {
                int IdSubRubroProfessional = Convert.ToInt32(ddlSubrubroProfesional.SelectedValue);

                var VarClientApi = new RestClient(UrlApi);
                var request = new RestRequest("SubRubric", Method.GET);
                LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
                request.AddHeader("Authorization", "Bearer " + Usuario.Token);
                request.AddParameter("id", IdSubRubroProfessional);
                request.RequestFormat = RestSharp.DataFormat.Json;

                var response = VarClientApi.Execute(request);
                var SubRubricSelect = GetContent<SubRubricViewModel>(response);


                if (response.IsSuccessful && SubRubricSelect != null)
                {
                    _SubRubricProfessional = SubRubricSelect;
                    Session.Add("_SubRubricProfessional", _SubRubricProfessional);
                }
            }
        }

        protected void ddlCondicionIVAProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectCategoryIVA();
        }

        /// <summary>
        /// Applies the same fetch-and-cache steps to the IVA category, stored under
        /// "_CategoryIVAProfessional".
        /// </summary>
        private void SelectCategoryIVA()
        {
            if (ddlCondicionIVAProfesional.Items.Count > 0)
            {
                int IdCategoryIVAProfessional = Convert.ToInt32(ddlCondicionIVAProfesional.SelectedValue);

                var VarClientApi = new RestClient(UrlApi);
                var request = new RestRequest("CategoryIVA", Method.GET);
                LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
                request.AddHeader("Authorization", "Bearer " + Usuario.Token);
                request.AddParameter("id", IdCategoryIVAProfessional);
                request.RequestFormat = RestSharp.DataFormat.Json;

                var response = VarClientApi.Execute(request);
                var CategoryIvaSelect = GetContent<CategoryIVAViewModel>(response);


                if (response.IsSuccessful && CategoryIvaSelect != null)
                {
                    _CategoryIVAProfessional = CategoryIvaSelect;
                    Session.Add("_CategoryIVAProfessional", _CategoryIVAProfessional);
                   
                }
            }
        }

        protected void ddlLocalidadProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectLocality();
        }

        /// <summary>
        /// Applies the same fetch-and-cache steps to the locality, stored under "_Locality" so
        /// Page_Load restores it on the next postback.
        /// </summary>
        private void SelectLocality()
        {
            if (ddlLocalidadProfesional.Items.Count > 0)
            {
                int IdLocality = Convert.ToInt32(ddlLocalidadProfesional.SelectedValue);

                var VarClientApi = new RestClient(UrlApi);
                var request = new RestRequest("Locality", Method.GET);
                LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];
                request.AddHeader("Authorization", "Bearer " + Usuario.Token);

                request.AddParameter("id", IdLocality);
                request.RequestFormat = RestSharp.DataFormat.Json;

                var response = VarClientApi.Execute(request);
                var LocalitySelect = GetContent<LocalityViewModel>(response);


                if (response.IsSuccessful && LocalitySelect != null)
                {
                    _Locality = LocalitySelect;
                    Session.Add("_Locality", _Locality);
                }
            }
        }
        /// <summary>
        /// Only rebinds the localities of the new province, with the first one selected. It does
        /// not fetch or cache a locality.
        /// </summary>
        protected void ddlProvinciaProfesional_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadLocalities();
        }

        #endregion
    }
}
