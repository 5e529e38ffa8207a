/*
 * Lists the logged-in professional's publications and lets the user narrow them by subcategory and
 * locality, chosen from four chained drop-down lists filled from the REST API at UrlApi. On the
 * first request the grid is bound unfiltered and provinces and rubrics are loaded, each cascading
 * into its child list. The selected subcategory and locality are then fetched as full objects.
 * Those filter objects are kept in Session because page fields start empty on every request.
 * Page_Load restores them on postbacks before any change handler or button click runs, and
 * btnBuscaar_Click queries publications with the two stored ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ViewModels.ViewModels;
using RestSharp;
using Newtonsoft.Json;
using System.Web.Configuration;


namespace Vos_Podes.Pages
{
    public class MisPublicaciones : System.Web.UI.Page
    {
        protected DropDownList ddlCategoria;
        protected DropDownList ddlSubCategoria;
        protected DropDownList ddlProvincia;
        protected DropDownList ddlLocalidad;
        protected Button btnBuscaar;
        protected GridView gvMisPublicaciones;

        private string UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();
        private ProfessionalViewModel _Professional;
        private SubRubricViewModel _SubRubricProfessional;
        private LocalityViewModel _Locality;

        /// <summary>
        /// Filter objects for the current selections. They are set only by SelectSubRubric and
        /// SelectLocality after a successful lookup, and read by btnBuscaar_Click.
        /// </summary>
        private SubRubricViewModel _SubRubricFiltro;
        private LocalityViewModel _LocalityFiltro;
        protected void Page_Load(object sender, EventArgs e)
        {

            // Order matters here: LoadProvinces and LoadRubrics must bind the lists before
            // SelectSubRubric and SelectLocality read their selected values.
            if (!Page.IsPostBack)
            {
                CargarDatos();

                LoadProvinces();
                LoadRubrics();

                SelectSubRubric();
                SelectLocality();

            }

            else
            {
                // Page_Load runs before control events, so these values are restored first, and a
                // change handler later in the same request may replace the filters.
                _Professional = (ProfessionalViewModel)Session["_Professional"];
                _SubRubricProfessional = (SubRubricViewModel)Session["_SubRubricProfessional"];
                _Locality = (LocalityViewModel)Session["_Locality"];

                _SubRubricFiltro = (SubRubricViewModel)Session["_SubRubricFiltro"];
                _LocalityFiltro = (LocalityViewModel)Session["_LocalityFiltro"];
            }




        }

        /// <summary>
        /// Looks up the locality chosen in ddlLocalidad and, when the API returns it, stores it as
        /// the locality filter in both the field and Session. If the call fails, the filter
        /// restored from Session stays in effect.
        /// </summary>
        private void SelectLocality()
        {
            // Runs only if the list has items (a failed or empty load leaves none) and its values
            // are whole numbers.
            if (ddlLocalidad.Items.Count > 0 && ddlLocalidad.SelectedValue != "-1")
            {
                // The value is the locality Id bound through DataValueField in LoadLocalities. For
                // example, "12" becomes 12 and is sent as Locality?id=12.
                int localityId = Convert.ToInt32(ddlLocalidad.SelectedValue);

                var client = new RestSharp.RestClient(UrlApi);
                var request = new RestRequest("Locality")
                {
                    Method = Method.GET
                };
                request.AddParameter("id", localityId);
                request.RequestFormat = DataFormat.Json;


                var response = client.Execute(request);

                var locality = GetContent<LocalityViewModel>(response);

                if (response.IsSuccessful && locality != null)
                {
                    _LocalityFiltro = locality;
                    // Session.Add replaces any earlier value under the same key, so only the
                    // latest selection is kept.
                    Session.Add("_LocalityFiltro", _LocalityFiltro);
                }
            }

            

            
        }
        /// <summary>
        /// Follows the same pattern as SelectLocality for the subcategory: a successful lookup of
        /// the selected Id becomes the subcategory filter in the field and in Session, and
        /// otherwise the old filter is kept.
        /// </summary>
        private void SelectSubRubric()
        {
            if (ddlSubCategoria.Items.Count > 0 && ddlSubCategoria.SelectedValue != "-1")
            {
                int subRubricId = Convert.ToInt32(ddlSubCategoria.SelectedValue);

                var client = new RestSharp.RestClient(UrlApi);
                // This uses the same SubRubric resource as LoadSubRubrics. The two requests differ
                // only in the extra Rubric parameter that LoadSubRubrics adds.
                var request = new RestRequest("SubRubric")
                {
                    Method = Method.GET
                };
                request.AddParameter("id", subRubricId);

                request.RequestFormat = DataFormat.Json;


                var response = client.Execute(request);

                var subRubric = GetContent<SubRubricViewModel>(response);

                if (response.IsSuccessful && subRubric != null)
                {
                    _SubRubricFiltro = subRubric;
                    Session.Add("_SubRubricFiltro", _SubRubricFiltro);
                }
            }
            
        }
        /// <summary>
        /// Fills ddlCategoria from Rubric and, when at least one rubric came back, loads the
        /// subcategories of the rubric now selected. A failure is reported as an alert and leaves
        /// the list as it was.
        /// </summary>
        private void LoadRubrics()
        {
            try
            {


                var client = new RestSharp.RestClient(UrlApi);
                var request = new RestRequest("Rubric")
                {
                    Method = Method.GET
                };


                var response = client.Execute(request);

                var list = GetContent<List<RubricViewModel>>(response);
                if (response.IsSuccessful)
                {
                    if (list.Count > 0)
                    {
                        ddlCategoria.DataSource = null;

                        ddlCategoria.DataTextField = "Name";
                        ddlCategoria.DataValueField = "Id";
                        ddlCategoria.DataSource = list;
                        ddlCategoria.DataBind();

                        // Right after DataBind no item has been chosen, so
                        // ddlCategoria.SelectedValue is the first rubric's Id, and its
                        // subcategories are the ones loaded.
                        LoadSubRubrics();
                    }
                }

            }
            catch
            {
                MostrarMensaje("Ocurrio un error al cargar las categorias");
            }
        }
        /// <summary>
        /// Fills ddlSubCategoria with the subcategories of the rubric in ddlCategoria. For example,
        /// with rubric 3 selected the GET goes to SubRubric?id=3&amp;Rubric=Rubrics. On a failed or
        /// empty answer the list keeps its old items, which may belong to the previously selected
        /// rubric.
        /// </summary>
        private void LoadSubRubrics()
        {
            try
            {

                string rubricId = ddlCategoria.SelectedValue;

                var client = new RestSharp.RestClient(UrlApi);

                var request = new RestRequest("SubRubric")
                {
                    Method = Method.GET
                };
                request.AddParameter("id", rubricId);
                request.AddParameter("Rubric", "Rubrics");

                request.RequestFormat = DataFormat.Json;


                var response = client.Execute(request);


                var list = GetContent<List<SubRubricViewModel>>(response);

                if (response.IsSuccessful && list.Count > 0)
                {
                    ddlSubCategoria.DataTextField = "Name";
                    ddlSubCategoria.DataValueField = "Id";
                    ddlSubCategoria.DataSource = null;
                    ddlSubCategoria.DataSource = list;
                    ddlSubCategoria.DataBind();
                }

            }
            catch (Exception)
            {
                MostrarMensaje("Ocurrio un error al cargar las subcategorias");
            }
        }

        /// <summary>
        /// Fills ddlProvincia, then loads the localities of the first province in the same way
        /// LoadRubrics cascades into subcategories.
        /// </summary>
        private void LoadProvinces()
        {
            try
            {


                var client = new RestSharp.RestClient(UrlApi);
                var request = new RestRequest("Province")
                {
                    Method = Method.GET
                };


                var response = client.Execute(request);

                var list = GetContent<List<ProvinceViewModel>>(response);
                if (response.IsSuccessful)
                {
                    if (list.Count > 0)
                    {
                        ddlProvincia.DataTextField = "Name";
                        ddlProvincia.DataValueField = "Id";
                        ddlProvincia.DataSource = null;
                        ddlProvincia.DataSource = list;
                        ddlProvincia.DataBind();

                        LoadLocalities();
                    }
                }

            }
            catch
            {
                MostrarMensaje("Ocurrio un error al cargar las provincias");
            }
        }
        /// <summary>
        /// Fills ddlLocalidad with the localities of the province selected in ddlProvincia, sending
        /// the province Id plus Province=Province, e.g. Locality?id=2&amp;Province=Province.
        /// SelectLocality calls the same resource with id alone.
        /// </summary>
        private void LoadLocalities()
        {
            try
            {

                string provinceId = ddlProvincia.SelectedValue;

                var client = new RestSharp.RestClient(UrlApi);

                var request = new RestRequest("Locality")
                {
                    Method = Method.GET
                };
                request.AddParameter("id", provinceId);
                request.AddParameter("Province", "Province");

                request.RequestFormat = DataFormat.Json;


                var response = client.Execute(request);


                var list = GetContent<List<LocalityViewModel>>(response);

                if (response.IsSuccessful && list.Count > 0)
                {
                    ddlLocalidad.DataTextField = "Name";
                    ddlLocalidad.DataValueField = "Id";
                    ddlLocalidad.DataSource = null;
                    ddlLocalidad.DataSource = list;
                    ddlLocalidad.DataBind();
                }

            }
            catch
            {
                MostrarMensaje("Ocurrio un error al cargar las localidades");
            }
        }

        /// <summary>
        /// Binds the logged-in professional's publications newest first by DateCreate, passing 0
        /// for both idLocality and idSubRubric. When the list is empty or the call fails, the grid
        /// is bound to null so it renders with no rows.
        /// </summary>
        private void CargarDatos()
        {
            try
            {
                LoginViewModel login = (LoginViewModel)Session["LoginViewModel"];

                var client = new RestSharp.RestClient(UrlApi);
                var request = new RestRequest("Publishes")
                {
                    Method = Method.GET
                };
                request.AddHeader("Authorization", "Bearer " + login.Token);
                request.AddParameter("idProfessional", login.Id);

                request.AddParameter("idLocality", 0);
                request.AddParameter("idSubRubric", 0);

                var response = client.Execute(request);

                var publishes = GetContent<List<PublishViewModel>>(response);
                if (publishes.Count > 0 && response.IsSuccessful)
                {
                    gvMisPublicaciones.DataSource = null;
                    gvMisPublicaciones.DataSource = publishes.OrderByDescending(x => x.DateCreate);
                    gvMisPublicaciones.DataBind();
                }
                else
                {
                    gvMisPublicaciones.DataSource = null;
                    gvMisPublicaciones.DataBind();
                }

            }
            catch (Exception ex)
            {
                MostrarMensaje("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Rebinding the subcategories resets their selection to the first item, so the subcategory
        /// filter is then fetched for that item.
        /// </summary>
        protected void ddlCategoria_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadSubRubrics();
            SelectSubRubric();
        }

        protected void ddlSubCategoria_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectSubRubric();
        }

        /// <summary>
        /// The location lists follow the same chain: the new province's localities are bound, and
        /// the first one becomes the locality filter.
        /// </summary>
        protected void ddlProvincia_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadLocalities();
            SelectLocality();
        }

        protected void ddlLocalidad_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectLocality();
        }

        /// <summary>
        /// Searches with the two stored filter objects, not with the lists' current selections, so
        /// it relies on Page_Load having restored them from Session. If either filter was never
        /// set, reading its Id throws and the catch shows the generic message.
        /// </summary>
        protected void btnBuscaar_Click(object sender, EventArgs e)
        {
            try
            {
                LoginViewModel login = (LoginViewModel)Session["LoginViewModel"];

                var client = new RestSharp.RestClient(UrlApi);
                var request = new RestRequest("Publishes")
                {
                    Method = Method.GET
                };
                request.AddHeader("Authorization", "Bearer " + login.Token);

                request.AddParameter("idProfessional", login.Id);

                request.AddParameter("idLocality", _LocalityFiltro.Id);
                request.AddParameter("idSubRubric", _SubRubricFiltro.Id);

                var response = client.Execute(request);

                var publishes = GetContent<List<PublishViewModel>>(response);
                // Unlike CargarDatos, the result is bound in the order the API returns it. A body
                // that deserializes to null leaves the grid as it was.
                if (publishes != null)
                {
                    if (publishes.Count > 0 && response.IsSuccessful)
                    {
                        gvMisPublicaciones.DataSource = null;
                        gvMisPublicaciones.DataSource = publishes;
                        gvMisPublicaciones.DataBind();
                    }
                    else
                    {
                        gvMisPublicaciones.DataSource = null;
                        gvMisPublicaciones.DataBind();
                    }
                }


            }
            catch
            {
                MostrarMensaje("Disculpe, ocurrio un error al recuperar sus publicaciones");
            }
        }

        /// <summary>
        /// Deserializes the raw response body without looking at the status code, so each caller
        /// checks IsSuccessful itself.
        /// </summary>
        static T GetContent<T>(IRestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        private void MostrarMensaje(string Mensaje)
        {
            // The message is escaped so its quotes stay inside the alert string. Every call on the
            // page registers under the same key "alerta".
            string script = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";
            System.Web.UI.ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "alerta", script, false);
        }
    }
}
