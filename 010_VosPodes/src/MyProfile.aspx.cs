/*
 * Shows the signed-in user's profile and lets them edit it through a REST API, using the
 * LoginViewModel kept in Session for the email, role and bearer token. On the first request
 * CargarDatos fetches either the professional or the client record according to the role and fills
 * the read-only controls. It then hands the record to CargarEditarProfesional or
 * CargarEditarUsuario, which fill the edit form and store the record in Session. The save handlers
 * copy the form values onto that Session record and PUT it as JSON. The IVA category chosen in the
 * drop-down reaches the professional save through Session["category"].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ViewModels.ViewModels;
using System.Web.Configuration;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using RestSharp;

namespace Vos_Podes
{
	public partial class MyProfile : System.Web.UI.Page
	{
		/// <summary>
		/// Filled only on postbacks, from Session; the save handlers read Session directly rather
		/// than these fields.
		/// </summary>
		private ProfessionalViewModel professionalViewModel;
		private ClientViewModel clientViewModel;
		/// <summary>
		/// Read from the UrlApi app setting when the page instance is created; a missing key makes
		/// ToString throw during construction.
		/// </summary>
		private String UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// Both panels start hidden so that only the one matching the role, and only once
				// its record has loaded, becomes visible; a role that matches neither branch shows
				// nothing.
				PanelProfessional.Visible = false;
				PanelUsuario.Visible = false;

				CargarDatos();
			}
			else
			{
				// Page fields do not survive between requests, so on postback they are restored
				// from the copies the two edit loaders put in Session.
				professionalViewModel = (ProfessionalViewModel)Session["professionalViewModel"];
				clientViewModel = (ClientViewModel)Session["clientViewModel"];
			}
		}

		/// <summary>
		/// The body is deserialized whatever the HTTP status, so an error body that is not valid
		/// JSON for T throws into the caller's catch.
		/// </summary>
		private static T GetContent<T>(IRestResponse response)
		{
			return JsonConvert.DeserializeObject<T>(response.Content);
		}

		private void MostrarMensaje(string Mensaje)
		{
			// Each call uses the same key and type, and a startup script with a repeated key is
			// registered only once, so only the first message in a request appears.
			string script = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";
			ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
		}

		private void CargarDatos()
		{
			try
			{

				LoginViewModel _model;
				_model = (LoginViewModel)Session["LoginViewModel"];
				// "Professional/Client" users get only the professional view, and the client
				// branch runs only for exactly "Client". A missing session model throws here and
				// ends in the error alert.
				if (_model.rol.Name == "Professional" || _model.rol.Name == "Professional/Client")
				{
					var clientF = new RestClient(UrlApi);
					var requestF = new RestRequest("Professional", Method.GET);
					requestF.AddHeader("Authorization", "Bearer " + _model.Token);
					// For a GET request RestSharp sends this parameter in the query string.
					requestF.AddParameter("Email", _model.Email);
					requestF.RequestFormat = DataFormat.Json;
					IRestResponse responseF = clientF.Execute(requestF);
					// A JSON null body leaves UsuarioF null, so the panel stays hidden and no
					// message is shown.
					ProfessionalViewModel UsuarioF = GetContent<ProfessionalViewModel>(responseF);
					if (UsuarioF != null)
					{
						// Passing false locks the read-only panel; edits go through the separate
						// form that CargarEditarProfesional fills.
						DisableCtrlProfesional(false);
						PanelProfessional.Visible = true;
						nameUser.InnerText = UsuarioF.Name;
						txtCorreoProfesional.Text = UsuarioF.Email;
						txtDNIProfessional.Text = UsuarioF.DNI.ToString();
						txtAdressProfessional.Text = UsuarioF.Address;
						txtMatriculaProfesional.Text = UsuarioF.License.ToString();
						txtFechaNaciminetoProfesional.Text = UsuarioF.DayOfBorn.ToString("dd/MM/yyyy");
						txtHorarioLaboralProfesional.Text = UsuarioF.WorkHour;
						// Locality, CategoryIVA and SubRubric must be non-null; a missing one
						// throws, and the catch reports an error even though earlier fields are
						// already filled.
						txtLocalidadProfesional.Text = UsuarioF.Locality.Name;
						txtCondicionIVAProfesional.Text = UsuarioF.CategoryIVA.Name;
						txtSubrubroProfesional.Text = UsuarioF.SubRubric.Name;
						txtReferenciasLaboralesProfesional.InnerText = UsuarioF.References;
						txtObservacionesProfesional.InnerText = UsuarioF.Presentation;
						txtServiciosProfesional.InnerText = UsuarioF.Service;
						txtTelefonoProfesional.Text = UsuarioF.Telephone;
						txtInstagramProfesional.Text = UsuarioF.Instagram;
						txtFacebookProfesional.Text = UsuarioF.Facebook;
						txtNroWhastappProfesional.Text = UsuarioF.NroWhastapp;
						if (UsuarioF.SecureLife)
						{
							SeguroVideProfesionalSI.Checked = true;
						}
						else
						{
							SeguroVideProfesionalNO.Checked = true;
						}

						CargarEditarProfesional(UsuarioF);
					}
				}
				else if (_model.rol.Name == "Client")
				{
					//Metodo http Client
					var client = new RestClient(UrlApi);
					var request = new RestRequest("Client", Method.GET);
					request.AddHeader("Authorization", "Bearer " + _model.Token);
					request.AddParameter("Email", _model.Email);
					request.RequestFormat = DataFormat.Json;
					IRestResponse response = client.Execute(request);
					ClientViewModel Usuario = GetContent<ClientViewModel>(response);
					if (Usuario != null)
					{

						PanelUsuario.Visible = true;

						// Photo must not be null: Count() throws on null.
						if (Usuario.Photo.Count() > 0)
						{
							// The bytes are embedded as a data URI whose MIME type is always
							// image/gif, whatever format the stored bytes are in.
							string ConvertedImgClient = Convert.ToBase64String(Usuario.Photo);
							string imgClient = string.Format("data:image/gif;base64,{0}", ConvertedImgClient);
							ImgClientProfile.Src = imgClient;
						}
						
						nameUser.InnerText = Usuario.Name;
						txtClientCorreo.Text = Usuario.Email;
						txtClientDNI.Text = Usuario.DNI.ToString();
						txtClientFechaNacimiento.Text = Usuario.DayOfBorn.ToString("dd/MM/yyyy");
						txtClientDireccion.Text = Usuario.Address;
						txtClientLocalidad.Text = Usuario.Locality.Name;
						txtClientTel.Text = Usuario.Telephone;

						CargarEditarUsuario(Usuario);

					}
				}
			}
			catch (Exception e)
			{
				this.MostrarMensaje("Error Professional: " + e.Message);
			}
		}

		/// <summary>
		/// The argument is the enabled state. WebControls take it through Enabled, while the HTML
		/// text areas and radio inputs use Disabled, which is why those lines negate it.
		/// </summary>
		private void DisableCtrlProfesional(Boolean estado)
		{
			//panel profesional datos
			txtCorreoProfesional.Enabled = estado;
			txtDNIProfessional.Enabled = estado;
			txtAdressProfessional.Enabled = estado;
			txtMatriculaProfesional.Enabled = estado;
			txtFechaNaciminetoProfesional.Enabled = estado;
			txtHorarioLaboralProfesional.Enabled = estado;
			txtLocalidadProfesional.Enabled = estado;
			txtCondicionIVAProfesional.Enabled = estado;
			txtSubrubroProfesional.Enabled = estado;
			txtReferenciasLaboralesProfesional.Disabled = !estado;
			txtObservacionesProfesional.Disabled = !estado;
			txtServiciosProfesional.Disabled = !estado;
			txtTelefonoProfesional.Enabled = estado;
			txtInstagramProfesional.Enabled = estado;
			txtFacebookProfesional.Enabled = estado;
			txtNroWhastappProfesional.Enabled = estado;
			SeguroVideProfesionalNO.Disabled = !estado;
			SeguroVideProfesionalSI.Disabled = !estado;
		}

		/// <summary>
		/// Clears the edit inputs, then refills them from the record. The Session.Add comes before
		/// the fills, so the record is stored even if a later line throws, for example on a null
		/// Locality; Add replaces any earlier value under the key.
		/// </summary>
		private void CargarEditarUsuario(ClientViewModel usu)
		{
			try
			{
				//Limpio la ctrl
				txtEditClientEncabezado.InnerText = "";
				this.txtEditClientName.Value = "";
				this.txtEditClientTelefono.Value = "";
				this.txtEditClientAddress.Value = "";
				this.txtEditClientLocalidad.Value = "";
				this.txtEditClientFecha.Value = "";
				Session.Add("clientViewModel", usu);
				//TRAIGO LOS DATOS 
				txtEditClientEncabezado.InnerText = usu.Email + " - " + usu.DNI.ToString();
				this.txtEditClientName.Value = usu.Name;
				this.txtEditClientTelefono.Value = usu.Telephone;
				this.txtEditClientAddress.Value = usu.Address;
				this.txtEditClientLocalidad.Value = usu.Locality.Name;
				// The date is written as dd/MM/yyyy but read back by Convert.ToDateTime using the
				// current culture. Under a month-first culture 05/03/1990 would come back as May
				// 3rd, and 25/03/1990 would throw.
				this.txtEditClientFecha.Value = usu.DayOfBorn.ToString("dd/MM/yyyy");

			}
			catch
			{
				this.MostrarMensaje("Disculpe, ocurrio un error.");
			}
		}


		/// <summary>
		/// Follows the same clear, store and fill order as CargarEditarUsuario, so the Session copy
		/// exists before any field can fail.
		/// </summary>
		private void CargarEditarProfesional(ProfessionalViewModel professional)
		{
			try
			{
				//Limpio la ctrl
				txtEncabezadoProfesional.InnerText = "";
				this.txtNombreProfesional.Value = "";
				this.txtApellidoProfesional.Value = "";
				this.txtDniProfesional.Value = "";
				txtFechaNacimientoProfesional.Text = "";
				this.txtTelefonoProfesionalEd.Value = "";
				this.txtDireccionProfesional.Value = "";
				this.txtNroMatriculaPRo.Value = "";
				// A SelectedIndex of -1 clears the selection; only the IVA list is filled below
				// with the user's own value.
				this.ddlCondicionIVAProEdit.SelectedIndex = -1;
				this.ddlSubrubroProEdit.SelectedIndex = -1;
				this.ddlRubroProEdit.SelectedIndex = -1;
				this.ddlLocalidadProEdit.SelectedIndex = -1;
				this.ddlProvinciaProEdit.SelectedIndex = -1;
				txtHorarioPRoEdit.Value = "";
				SeguroVidaProfEditSI.Checked = false;
				SeguroVidaProfEditNO.Checked = false;
				txtNroWhatsaProEdi.Value = "";
				txtInstaProEdit.Value = "";
				txtFaceProEdit.Value = "";
				txtRefLaboral.Value = "";
				txtObserva.Value = "";
				txtServicios.Value = "";
				Session.Add("professionalViewModel", professional);

				//TRAIGO LOS DATOS 
				txtEncabezadoProfesional.InnerText = professional.Email + " - " + professional.DNI.ToString();
				// Name is stored as "Apellido, Nombre"; GuardarProfesional_Click joins the two back.
				this.txtNombreProfesional.Value = professional.Name.Split(',')[1];
				// "Apellido,Nombre" splits into two parts. A name without a comma has no index 1,
				// so the line above throws, the catch shows the generic error and the remaining
				// inputs stay empty. A space after the comma is kept at the start of the first
				// name.
				this.txtApellidoProfesional.Value = professional.Name.Split(',')[0];
				this.txtDniProfesional.Value = professional.DNI.ToString();
				txtFechaNacimientoProfesional.Text = professional.DayOfBorn.ToString("dd/MM/yyyy");
				this.txtTelefonoProfesionalEd.Value = professional.Telephone;
				this.txtDireccionProfesional.Value = professional.Address;
				this.txtNroMatriculaPRo.Value = professional.License;

				this.txtHorarioPRoEdit.Value = professional.WorkHour;

				if (professional.SecureLife)
				{
					SeguroVidaProfEditSI.Checked = true;
				}
				else
				{
					SeguroVidaProfEditNO.Checked = true;
				}

				txtNroWhatsaProEdi.Value = professional.NroWhastapp;
				txtInstaProEdit.Value = professional.Instagram;
				txtFaceProEdit.Value = professional.Facebook;
				txtRefLaboral.Value = professional.References;
				txtObserva.Value = professional.Presentation;
				txtServicios.Value = professional.Service;
				// After the list is bound and its value set, SelectCategoryIVA stores the matching
				// category in Session, so a save made without touching the list still has a
				// category.
				LoadCategoryIVAEdit();
				ddlCondicionIVAProEdit.SelectedValue = professional.idCategoryIVA.ToString();
				SelectCategoryIVA();

			}
			catch
			{
				this.MostrarMensaje("Disculpe, ocurrio un error.");
			}
		}


		/// <summary>
		/// Copies the edit inputs onto the Session record and PUTs it. Fields absent from the form,
		/// such as Email or Locality, go back as they were loaded. Only success produces a message;
		/// a failed status or a false answer shows none.
		/// </summary>
		protected void GuardarProfesional_Click(object sender, EventArgs e)
		{
			try
			{
				LoginViewModel _model;
				_model = (LoginViewModel)Session["LoginViewModel"];
				var professional = (ProfessionalViewModel)Session["professionalViewModel"];
				//Modifico y Guardo el ProfessionalViewModel en la BD
				professional.Name = txtApellidoProfesional.Value + "," + txtNombreProfesional.Value;
				professional.DNI = Convert.ToInt32(txtDniProfesional.Value);
				professional.DayOfBorn = Convert.ToDateTime(txtFechaNacimientoProfesional.Text);
				professional.Telephone = txtTelefonoProfesionalEd.Value;
				professional.Address = txtDireccionProfesional.Value;
				professional.License = txtNroMatriculaPRo.Value;
				professional.WorkHour = txtHorarioPRoEdit.Value;
				professional.SecureLife = SeguroVidaProfEditSI.Checked;
				professional.NroWhastapp = txtNroWhatsaProEdi.Value;
				professional.Instagram = txtInstaProEdit.Value;
				professional.Facebook = txtFaceProEdit.Value;
				professional.References = txtRefLaboral.Value;
				professional.Presentation = txtObserva.Value;
				professional.Service = txtServicios.Value;
				// Set by SelectCategoryIVA; if it was never set, the cast yields null, .Id throws,
				// and the catch reports the error.
				professional.idCategoryIVA = ((CategoryIVAViewModel)Session["category"]).Id;

				var json = JsonConvert.SerializeObject(professional);
				var RclientRest = new RestClient(UrlApi);
				var Rrequest = new RestRequest("Professional", Method.PUT);
				Rrequest.AddHeader("Authorization", "Bearer " + _model.Token);
				Rrequest.AddParameter("application/json; charset=utf-8", json, ParameterType.RequestBody);
				Rrequest.RequestFormat = DataFormat.Json;

				IRestResponse Rresponse = RclientRest.Execute(Rrequest);
				// Like the client save, this expects a bare JSON boolean in the body.
				bool professionalUpdated = GetContent<bool>(Rresponse);

				if (Rresponse.IsSuccessful && professionalUpdated)
				{
					this.MostrarMensaje("OK");
				}
			}
			catch (Exception ex)
			{
				this.MostrarMensaje("Disculpe, ocurrio un error.");
			}

		}

		protected void SelectIVAProfesional_ServerChange(object sender, EventArgs e)
		{
		}

		protected void GuardarCliente_Click(object sender, EventArgs e)
		{
			try
			{

				LoginViewModel _model;
				_model = (LoginViewModel)Session["LoginViewModel"];
				// Only name, telephone, address, locality name and birth date change; Email, DNI
				// and Photo are sent back as loaded. The locality edit renames the nested object
				// rather than choosing another locality.
				var client = (ClientViewModel)Session["clientViewModel"];
				//Modifico y Guardo el ClientViewModel en la BD
				client.Name = txtEditClientName.Value;
				client.Telephone = txtEditClientTelefono.Value;
				client.Address = txtEditClientAddress.Value;
				client.Locality.Name = txtEditClientLocalidad.Value;
				client.DayOfBorn = Convert.ToDateTime(txtEditClientFecha.Value);

				var json = JsonConvert.SerializeObject(client);
				var RclientRest = new RestClient(UrlApi);
				var Rrequest = new RestRequest("Client", Method.PUT);
				Rrequest.AddHeader("Authorization", "Bearer " + _model.Token);
				Rrequest.AddParameter("application/json; charset=utf-8", json, ParameterType.RequestBody);
				Rrequest.RequestFormat = DataFormat.Json;


				IRestResponse Rresponse = RclientRest.Execute(Rrequest);
				// The API is expected to answer with a bare JSON boolean; any other body throws on
				// deserialization and the catch says so.
				bool clientUpdated = GetContent<bool>(Rresponse);

				// The user only sees "OK" when both the status and the returned flag say it worked;
				// an exception (e.g. a date that does not parse) shows an error.
				if (Rresponse.IsSuccessful && clientUpdated)
				{
					this.MostrarMensaje("OK");
				}


			}
			catch (Exception ex)
			{
				this.MostrarMensaje("Disculpe, ocurrio un error.");
			}
		}
		/// <summary>
		/// Sends no Authorization header. The list is rebound only when the call succeeds with at
		/// least one item; otherwise it keeps its current items. Deserialization runs before the
		/// status check, so a body that is not valid JSON throws to the caller's catch.
		/// </summary>
		private void LoadCategoryIVAEdit()
		{

			//Traigo del Api 
			var client = new RestClient(UrlApi);

			var request = new RestRequest("CategoryIVA", Method.GET);
			IRestResponse response = client.Execute(request);
			List<CategoryIVAViewModel> Vm = GetContent<List<CategoryIVAViewModel>>(response);


			//binding
			if (response.IsSuccessful)
			{
				if (Vm.Count > 0)
				{
					ddlCondicionIVAProEdit.DataTextField = "Name";
					ddlCondicionIVAProEdit.DataValueField = "Id";
					//limpio la datasource por las dudas
					ddlCondicionIVAProEdit.DataSource = null;
					ddlCondicionIVAProEdit.DataSource = Vm;
					ddlCondicionIVAProEdit.DataBind();

				}
			}
		}

		protected void SelectIVAProfesional_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		protected void btnPagoMensual_Click1(object sender, EventArgs e)
		{
			// Only the chosen plan name is recorded, under "PagoAbono"; nothing on this page reads
			// it back.
			Session.Add("PagoAbono", "PagoMensual");
		}

		protected void btnPagoSemestral_Click1(object sender, EventArgs e)
		{
			Session.Add("PagoAbono", "PagoSemestral");
		}

		protected void btnPagoAnual_Click1(object sender, EventArgs e)
		{
			Session.Add("PagoAbono", "PagoAnual");
		}

		protected void ddlProvinciaProEdit_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		protected void ddlLocalidadProEdit_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		protected void ddlCondicionIVAProEdit_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Each change of selection fetches the chosen category again, so Session["category"]
			// follows the list.
			SelectCategoryIVA();
		}
		/// <summary>
		/// If the call fails or returns null, Session["category"] keeps its previous value.
		/// </summary>
		private void SelectCategoryIVA()
		{
			// The items, unlike DataSource, are kept across postbacks in view state.
			if (ddlCondicionIVAProEdit.Items.Count > 0)
			{
				// The selected value is the Id bound through DataValueField; an item bound with Id
				// 3 yields 3 here.
				Int32 idSelected = Convert.ToInt32(ddlCondicionIVAProEdit.SelectedValue);
				var Vclient = new RestClient(UrlApi);
				var Vrequest = new RestRequest("CategoryIVA", Method.GET);
				Vrequest.AddParameter("id", idSelected);
				Vrequest.RequestFormat = DataFormat.Json;

				IRestResponse Vresponse = Vclient.Execute(Vrequest);
				CategoryIVAViewModel VcategoryIVaModelRest = GetContent<CategoryIVAViewModel>(Vresponse);

				if (Vresponse.IsSuccessful && VcategoryIVaModelRest != null)
				{
					//guardo la categoria obtenida en session
					Session.Add("category", VcategoryIVaModelRest);
				}

			}
		}

		protected void ddlRubroProEdit_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		protected void ddlSubrubroProEdit_SelectedIndexChanged(object sender, EventArgs e)
		{

		}
	}
}
