/*
 * Lists, creates, renames and deletes rubros through a REST API whose base address comes from the
 * UrlApi app setting, and shows them in the gvRubros grid. The first load fetches and binds the
 * list and hides the edit form. After that, the page runs on postbacks. The text of btnGuardar
 * works as a mode flag: "Guardar" means create, and "Modificar" means update. The rubro being
 * edited travels between requests in Session["rubric"], and write calls send the bearer token from
 * Session["LoginViewModel"]. Results and errors are shown as browser alerts via MostrarMensaje.
 */
using Utilities;
using ViewModels.ViewModels;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RestSharp;
using Newtonsoft.Json;
using System.Web.Configuration;

namespace Vos_Podes
{
    public partial class GestionarRubros : System.Web.UI.Page
    {
        /// <summary>
        /// The rubro being edited. A new page instance is built for each request, so this is
        /// restored from Session["rubric"] on every postback.
        /// </summary>
        private RubricViewModel rubric;

        /// <summary>
        /// Read when the page instance is created. It is the base address of every RestClient built
        /// below.
        /// </summary>
        private string UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is fetched only on the first request. Postbacks skip the reload and the
            // form reset so they don't undo what the user has opened.
            if (!Page.IsPostBack)
            {
                CargarDatos();
                VerNuevo(false);
            }
            else
            {
                rubric = (RubricViewModel)Session["rubric"];
            }
        }

        /// <summary>
        /// Deserializes the response body as T without looking at the status code, so callers check
        /// IsSuccessful themselves.
        /// </summary>
        private static T GetContent<T>(IRestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        /// <summary>
        /// Shows or hides all the edit-form controls together. It is called with false after a save
        /// or a cancel, and with true when New or Edit opens the form.
        /// </summary>
        private void VerNuevo(Boolean visto)
        {
            this.txtNombre.Visible = visto;
            this.txtNuevo.Visible = visto;
            this.lblNombre.Visible = visto;
            this.btnGuardar.Visible = visto;
            this.btnCancelar.Visible = visto;
        }

        private void CargarDatos()
        {

            this.CargarRubros();

        }

        /// <summary>
        /// The GET carries no Authorization header. The grid is rebound only when the call succeeds
        /// and the body parses to a list, so a failed call leaves the grid unchanged.
        /// </summary>
        private void CargarRubros()
        {
            try
            {
                var client = new RestClient(UrlApi);
                var request = new RestRequest("Rubric", Method.GET);

                IRestResponse response = client.Execute(request);

                List<RubricViewModel> Rubrics = GetContent<List<RubricViewModel>>(response);
                if (response.IsSuccessful && Rubrics != null)
                {
                    gvRubros.DataSource = null;
                    gvRubros.DataSource = Rubrics;
                    gvRubros.DataBind();
                }
            }
            catch (Exception)
            {
                MostrarMensaje("Error al recuperar los clientes");
            }
        }

        /// <summary>
        /// Puts the form in create mode. The text "Guardar" is what btnGuardar_Click checks, while
        /// txtNuevo only labels the form. The name box is not cleared here.
        /// </summary>
        protected void btnNuevo_Click(object sender, EventArgs e)
        {
            btnGuardar.Text = "Guardar";
            this.txtNuevo.Text = "Nuevo";
            this.txtNombre.Enabled = true;
            VerNuevo(true);
        }

        protected void btnGuardar_Click(object sender, EventArgs e)
        {
            try
            {
                // Picks the operation from the mode text set by btnNuevo_Click or by the grid's
                // EditRubro command. Any other text does nothing.
                if (btnGuardar.Text == "Guardar")
                {
                    //Agarrar los campos de la página y fijarse que no estén vacíos
                    if (txtNombre.Text != "")
                    {
                        RubricViewModel newrubric = new RubricViewModel();
                        newrubric.Name = txtNombre.Text;

                        var JsonRubric = JsonConvert.SerializeObject(newrubric);
                        var client = new RestClient(UrlApi);
                        var request = new RestRequest("Rubric", Method.POST);
                        // If no login is stored in Session, the cast yields null and reading Token
                        // throws. The outer catch then shows the generic error.
                        request.AddHeader("Authorization", "Bearer " + ((LoginViewModel)Session["LoginViewModel"]).Token);

                        request.AddParameter("application/json; charset=utf-8", JsonRubric, ParameterType.RequestBody);
                        request.RequestFormat = DataFormat.Json;

                        IRestResponse response = client.Execute(request);

                        if (response.IsSuccessful)
                        {
                            MostrarMensaje("Agregado correctamente");

                            VerNuevo(false);

                            CargarRubros();
                        }
                        else
                        {
                            // Every non-success status, not only a duplicate name, ends in this
                            // message.
                            MostrarMensaje("El rubro ya existe");
                        }
                    }
                    else
                    {
                        // This branch is reached only when the name box is empty.
                        MostrarMensaje("Ocurrio un error, no se pudo registrar el Rubro!");

                    }
                }
                else if (btnGuardar.Text == "Modificar")
                {
                    // Re-reads the rubro loaded by the EditRubro command, so the PUT body keeps
                    // its Id and other fields and only Name changes.
                    rubric = (RubricViewModel)Session["rubric"];

                    rubric.Name = txtNombre.Text;

                    var JsonRubric = JsonConvert.SerializeObject(rubric);
                    var client = new RestClient(UrlApi);
                    var request = new RestRequest("Rubric", Method.PUT);
                    request.AddHeader("Authorization", "Bearer " + ((LoginViewModel)Session["LoginViewModel"]).Token);

                    request.AddParameter("application/json; charset=utf-8", JsonRubric, ParameterType.RequestBody);
                    request.RequestFormat = DataFormat.Json;

                    IRestResponse response = client.Execute(request);

                    if (response.IsSuccessful)
                    {
                        MostrarMensaje("Modificado correctamente");

                        VerNuevo(false);

                        CargarRubros();
                    }
                    else
                    {
                        MostrarMensaje("Ya existe un rubro con eso nombre, cambielo!");
                    }

                }
            }
            catch (Exception)
            {
                MostrarMensaje("Ocurrio un error, no se pudo realizar la operación el Rubro!");
            }
        }

        /// <summary>
        /// CommandArgument holds the row index within the grid's current rows. DataKeys maps that
        /// index to the rubro key. For example, a click on the third row gives "2", and DataKeys[2]
        /// gives that row's id.
        /// </summary>
        protected void gvRubros_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                int index = Convert.ToInt32(e.CommandArgument);
                string id = gvRubros.DataKeys[index].Value.ToString();
            
                var client = new RestClient(UrlApi);
                //Si el usuario quiere editar el rubro
                if (e.CommandName == "EditRubro")
                {
                    txtNuevo.Text = "Modificar";
                    // On a GET, RestSharp sends the id parameter in the query string, for example
                    // Rubric?id=5. The body is read as a single rubro.
                    var request = new RestRequest("Rubric", Method.GET);
                    request.AddParameter("id", id);
                    IRestResponse response = client.Execute(request);
                    RubricViewModel editRubrics = GetContent<RubricViewModel>(response);

                    // Session.Add replaces any earlier value under this key. The later "Modificar"
                    // postback reads it back.
                    Session.Add("rubric", editRubrics);

                    this.txtNombre.Text = editRubrics.Name;

                    btnGuardar.Text = "Modificar";

                    VerNuevo(true);

                }
                else if (e.CommandName == "DeleteRubro")
                {

                    var request = new RestRequest("Rubric", Method.DELETE);
                    request.AddHeader("Authorization", "Bearer " + ((LoginViewModel)Session["LoginViewModel"]).Token);
                    request.AddParameter("id", id);
                    IRestResponse response = client.Execute(request);
                    // The API answers a delete with a boolean body. A false result, or a failed
                    // status, is reported as the rubro still having subrubros.
                    bool deleteRubro = GetContent<bool>(response);

                    // The non-short-circuit & gives the same result as && here, because
                    // deleteRubro is already computed.
                    if (response.IsSuccessful & deleteRubro)
                    {
                        MostrarMensaje("El Rubro fue eliminado");
                        CargarRubros();
                    }
                    else
                    {
                        MostrarMensaje("No se puede eliminar el Rubro, contiene Subrubros asociados");
                    }
                }
            }
            catch (Exception)
            {
                MostrarMensaje("Ocurrio un error, no se pudo realizar la operación!");
            }
        }

        /// <summary>
        /// Wraps the text in a JavaScript alert that runs when the page loads. Every call uses the
        /// same key "alerta", and ASP.NET emits only the first script registered under a given type
        /// and key in one response, so a later message in the same request is dropped.
        /// </summary>
        private void MostrarMensaje(string Mensaje)
        {
            string script = "<script type='text/javascript'>alert('" + Mensaje + "');</script>";

            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
        }

        protected void ddlSubRubros_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only hides and clears the form. The button's mode text stays as it was until the next
        /// New or Edit sets it again.
        /// </summary>
        protected void btnCancelar_Click(object sender, EventArgs e)
        {
            VerNuevo(false);
            this.txtNombre.Text = "";
        }

        protected void ddlSubRubros_SelectedIndexChanged1(object sender, EventArgs e)
        {

        }
    }
}
