/*
 * Lists subrubros from a REST API in the gvSubRubros grid and lets the user add a subrubro under a
 * chosen rubro or delete one. The first load binds the grid and hides the form. The New button
 * fetches the rubros to fill the ddlRubros dropdown and keeps that list in Session["_Rubrics"] for
 * later postbacks. Save posts the new name with the selected rubro's Id, and a grid command
 * deletes a subrubro by key. Both write calls use the bearer token from Session["LoginViewModel"],
 * and a successful write reloads the grid.
 */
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
    public partial class GestionarSubRubros : System.Web.UI.Page
    {
        /// <summary>
        /// The rubros bound to ddlRubros. They are restored from Session on postbacks because page
        /// fields don't survive between requests.
        /// </summary>
        List<RubricViewModel> _Rubrics;
        RubricViewModel _rubric;

        /// <summary>
        /// Read when the page instance is created. It is the base address of every RestClient in
        /// this page.
        /// </summary>
        private string UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid is loaded only on the first request. Postbacks only restore the cached
            // fields.
            if (!Page.IsPostBack)
            {
                CargarDatos();
            }
            else
            {
                _Rubrics = (List<RubricViewModel>)Session["_Rubrics"];
                _rubric = (RubricViewModel)Session["_rubric"];
            }
        }


        private void CargarDatos()
        {
            CargarGrilla();
            VerNuevo(false);
        }

        /// <summary>
        /// The status code is not checked here. Whatever the body deserializes to is bound, and a
        /// body that is not a subrubro list throws and ends in the alert.
        /// </summary>
        private void CargarGrilla()
        {
            try
            {
                var client = new RestClient(UrlApi);
                var request = new RestRequest("SubRubric", Method.GET);

                IRestResponse response = client.Execute(request);

                List<SubRubricViewModel> SRubrics = GetContent<List<SubRubricViewModel>>(response);

                gvSubRubros.DataSource = null;
                gvSubRubros.DataSource = SRubrics;
                gvSubRubros.DataBind();
            }
            catch
            {
                MostrarMensaje("Error al recuperar los clientes");
            }
        }

        private static T GetContent<T>(IRestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        /// <summary>
        /// Also toggles the rubro dropdown and its label. Opening the form clears the name, so each
        /// new entry starts blank.
        /// </summary>
        private void VerNuevo(bool ver)
        {
            this.txtNombre.Visible = ver;
            this.txtNuevo.Visible = ver;
            this.btnGuardar.Visible = ver;
            this.lblNombre.Visible = ver;
            this.btnCancelar.Visible = ver;
            this.ddlRubros.Visible = ver;
            this.lblTodos.Visible = ver;
            if (ver)
                txtNombre.Text = string.Empty;
        }

        /// <summary>
        /// Fetches the rubros again on every click. Text comes from Name and Value from Id, so
        /// SelectedValue later gives the rubro Id. The form is shown even when the dropdown was not
        /// rebound.
        /// </summary>
        protected void btnNuevo_Click(object sender, EventArgs e)
        {
            var client = new RestClient(UrlApi);
            var request = new RestRequest("Rubric", Method.GET);

            IRestResponse response = client.Execute(request);

            List<RubricViewModel> Rubrics = GetContent<List<RubricViewModel>>(response);

            if (response.IsSuccessful && Rubrics.Count > 0)
            {
                _Rubrics = Rubrics;
                ddlRubros.DataSource = null;
                // Cached in Session so the postbacks that follow can restore _Rubrics.
                Session.Add("_Rubrics", _Rubrics);
                ddlRubros.DataSource = _Rubrics;
                ddlRubros.DataTextField = "Name";
                ddlRubros.DataValueField = "Id";
                ddlRubros.DataBind();
            }
            VerNuevo(true);
        }

        protected void btnGuardar_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtNombre.Text != "")
                {
                    SubRubricViewModel newsubrubric = new SubRubricViewModel();
                    newsubrubric.Name = txtNombre.Text;
                    // Takes the Id bound as the dropdown value. For example, a selected value of
                    // "3" gives IdRubric 3. An empty dropdown yields "" and Convert.ToInt32 throws
                    // a FormatException, which the catch turns into the generic error.
                    newsubrubric.IdRubric = Convert.ToInt32(ddlRubros.SelectedValue);

                    var JsonSubRubric = JsonConvert.SerializeObject(newsubrubric);
                    var client = new RestClient(UrlApi);
                    var request = new RestRequest("SubRubric", Method.POST);
                    request.AddHeader("Authorization", "Bearer " + ((LoginViewModel)Session["LoginViewModel"]).Token);

                    request.AddParameter("application/json; charset=utf-8", JsonSubRubric, ParameterType.RequestBody);
                    request.RequestFormat = DataFormat.Json;

                    IRestResponse response = client.Execute(request);
                    if (response.IsSuccessful)
                    {
                        MostrarMensaje("Agregado correctamente!");
                        VerNuevo(false);
                        CargarGrilla();
                    }
                    else
                    {
                        // Every non-success status is reported as a duplicate name.
                        MostrarMensaje("Subrubro existente, pruebe con otro nombre!!");

                    }
                }
                else
                {
                    MostrarMensaje("Por favor ingrese el nombre del Subrubro!");
                }
            }
            catch (Exception)
            {
                MostrarMensaje("Ocurrio un error, no se pudo registrar el Subrubro!");
            }
        }

        protected void gvSubRubros_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {

                // CommandArgument is the row index, and DataKeys turns it into the subrubro key.
                // This runs before the command name is checked, so any grid command needs a valid
                // row index.
                int id = Convert.ToInt32(gvSubRubros.DataKeys[Convert.ToInt32(e.CommandArgument)].Value);
                // Delete is the only grid command this page handles. Other command names do
                // nothing.
                if (e.CommandName == "DeleteSubRubro")
                {
                    var client = new RestClient(UrlApi);

                    var request = new RestRequest("SubRubric", Method.DELETE);
                    request.AddHeader("Authorization", "Bearer " + ((LoginViewModel)Session["LoginViewModel"]).Token);
                    request.AddParameter("id", id);

                    IRestResponse response = client.Execute(request);

                    if (response.IsSuccessful)
                    {
                        MostrarMensaje("Eliminado correctamente!");
                        CargarGrilla();
                    }
                    else
                    {
                        MostrarMensaje("Ocurrio un error, no se pudo eliminar el Subrubro!");
                    }
                }
            }
            catch (Exception)
            {
                MostrarMensaje("Ocurrio un error, no se pudo eliminar el Subrubro!");
            }
        }

        /// <summary>
        /// Every alert uses the key "alerta". Only the first one registered in a response reaches
        /// the browser.
        /// </summary>
        private void MostrarMensaje(string Mensaje)
        {
            string script = "<script type='text/javascript'>alert('" + Mensaje + "');</script>";

            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
        }

        /// <summary>
        /// Hides the form and empties the name box. The dropdown keeps its items until the next New
        /// click rebinds them.
        /// </summary>
        protected void btnCancelar_Click(object sender, EventArgs e)
        {
            VerNuevo(false);
            this.txtNombre.Text = "";
        }

        protected void ddlRubros_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
