using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ViewModels.ViewModels;
using System.Web.Configuration;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using System.Net;
using RestSharp;
using System.Net.Http;
using Newtonsoft.Json;

namespace Vos_Podes
{
	public partial class GestionarClientes : System.Web.UI.Page
	{
		/// <summary>
		/// Loads the grid only on the first request; on postbacks the GridView rebuilds itself from
		/// view state, so reloading here would rebind before RowCommand reads DataKeys.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				CargarDatos();
			}
		}

		private void CargarDatos()
		{
			try
			{
				//RestClient me devuelve una lista de ClientViewModel
				LoginViewModel _model;
				// Session["LoginViewModel"] must be set before this page is reached; if it is
				// missing, reading its Token throws and the catch shows the generic message.
				_model = (LoginViewModel)Session["LoginViewModel"];
				//
				var client = new RestClient(UrlApi);
				
				var request = new RestRequest("client", Method.GET);
				
				request.AddHeader("Authorization", "Bearer " + _model.Token);

				
				IRestResponse response = client.Execute(request);
				//deserializo el objeto response, en este caso esta en formato JSON, sino lo encuentra lo devuelve en  nulo
				List<ClientViewModel> Vm = GetContent<List<ClientViewModel>>(response);
				//limpio la datasource por las dudas
				gvClientes.DataSource = null;
				//binding
				gvClientes.DataSource = Vm;
				gvClientes.DataBind();


			}
			catch (Exception e)
			{
				// Any failure here, whether a network error, bad JSON or missing session, ends up
				// as this one message and the grid keeps its previous contents.
				MostrarMensaje("Error al recuperar los clientes");
			}

		}

		/// <summary>
		/// CommandArgument is taken as a row index into DataKeys, so the GridView must declare the
		/// id column in DataKeyNames and pass the row index as the argument.
		/// </summary>
		protected void gvClientes_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			//creo un int con el command argument
			try
			{

				//CommandArgument contiene el indice de la fila
				int index = Convert.ToInt32(e.CommandArgument);
				//recupero del datakey el valor del id
				int id = Convert.ToInt32(gvClientes.DataKeys[index].Value);
				if (e.CommandName == "Editar")
				{
					// The id is kept in the hidden field so that Save, which runs on a later
					// postback, knows which client the popup is editing.
					idhidden.Value = id.ToString();

					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append("<script language=JavaScript> ShowPopup(); </script>\n");
					this.Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowPopup", sb.ToString());
				}
				if (e.CommandName == "DeleteCliente")
				{
					//RestClient
					var client = new RestClient(UrlApi);
					var request = new RestRequest("client", Method.DELETE);
					//Recupero el token del session
					LoginViewModel _model;
					_model = (LoginViewModel)Session["LoginViewModel"];
			
					request.AddHeader("Authorization", "Bearer " + _model.Token);
					//parametro id de la fila a eliminar
					request.AddParameter("id", id);

					IRestResponse response = client.Execute(request);
					// On success the grid is reloaded so the deleted row disappears; on failure
					// the grid is left as it was.
					if (response.IsSuccessful)
					{
						MostrarMensaje("El Cliente fue eliminado");
						CargarDatos();
					}
					else
					{
						MostrarMensaje("Error al eliminar el Cliente");
					}

				}
			}
			catch (Exception ex)
			{
				MostrarMensaje("Error: " + ex.Message);
			}
		}

		/// <summary>
		/// Every field is converted before any request is sent, so an empty or badly formatted DNI,
		/// birth date or hidden id is answered with a message and nothing reaches the API.
		/// </summary>
		protected void Save(object sender, EventArgs e)
		{
			try
			{

				ClientViewModel _Model = new ClientViewModel();
				_Model.Name = txtNombre.Text;
				_Model.Email = txtCorreo.Text;
				_Model.DNI = Convert.ToInt32(txtDNI.Text);
				_Model.Address = txtDomicilio.Text;
				_Model.DayOfBorn = Convert.ToDateTime(txtFechaNacimiento.Text);
				_Model.Telephone = txtTelefono.Text;
				//obtengo el id del hidden del gv 
				_Model.Id = Convert.ToInt32(idhidden.Value);
				var json = JsonConvert.SerializeObject(_Model);

				var client = new RestClient(UrlApi);

				var request = new RestRequest("client", Method.PUT);
				LoginViewModel _model;
				_model = (LoginViewModel)Session["LoginViewModel"];

				request.AddHeader("Authorization", "Bearer " + _model.Token);
				request.AddParameter("application/json; charset=utf-8", json, ParameterType.RequestBody);

				request.RequestFormat = DataFormat.Json;
				IRestResponse response = client.Execute(request);
				if (response.IsSuccessful)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append("<script language=JavaScript> HidePopup(); </script>\n");
					// The popup is hidden and the grid is reloaded only when the PUT succeeds; on
					// failure the popup stays open with the typed values.
					this.Page.ClientScript.RegisterStartupScript(this.GetType(), "HidePopup", sb.ToString());
					CargarDatos();
					MostrarMensaje("Cliente guardado con exito!");
				}
				else
				{
					// Every unsuccessful response is shown as a duplicate-name error, whatever status
					// the API actually returned.
					MostrarMensaje("Ya existe un cliente con ese nombre, cambielo!");
				}
			}
			catch (Exception ex)
			{
				MostrarMensaje("Error: " + ex.Message);
			}
		}

		private void MostrarMensaje(string Mensaje)
		{
			// JavaScriptStringEncode escapes quotes and line breaks, so an exception message
			// cannot end the alert string early.
			string script = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";
			// All messages share the key "alerta", so when several are raised in one request only
			// the first is registered.
			ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
		}

		private static T GetContent<T>(IRestResponse response)
		{
			return JsonConvert.DeserializeObject<T>(response.Content);
		}
		/// <summary>
		/// Read when the page object is built; a missing "UrlApi" setting throws on every request
		/// to this page.
		/// </summary>
		private String UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();
	}
}
