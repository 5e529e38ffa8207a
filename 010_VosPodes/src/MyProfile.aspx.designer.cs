namespace Vos_Podes
{
	public partial class MyProfile
	{
		protected global::System.Web.UI.WebControls.Panel PanelProfessional;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl nameUser;
		protected global::System.Web.UI.WebControls.TextBox txtCorreoProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtDNIProfessional;
		protected global::System.Web.UI.WebControls.TextBox txtFechaNaciminetoProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtTelefonoProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtAdressProfessional;
		protected global::System.Web.UI.WebControls.TextBox txtLocalidadProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtCondicionIVAProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtMatriculaProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtFacebookProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtInstagramProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtSubrubroProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtHorarioLaboralProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton SeguroVideProfesionalSI;
		protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton SeguroVideProfesionalNO;
		protected global::System.Web.UI.WebControls.TextBox txtNroWhastappProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlTextArea txtReferenciasLaboralesProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlTextArea txtObservacionesProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlTextArea txtServiciosProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlTable PanelUsuario;
		protected global::System.Web.UI.HtmlControls.HtmlImage ImgClientProfile;
		protected global::System.Web.UI.WebControls.Label txtClientDNI;
		protected global::System.Web.UI.WebControls.Label txtClientCorreo;
		protected global::System.Web.UI.WebControls.Label txtClientFechaNacimiento;
		protected global::System.Web.UI.WebControls.Label txtClientLocalidad;
		protected global::System.Web.UI.WebControls.Label txtClientDireccion;
		protected global::System.Web.UI.WebControls.Image ImaClientTel;
		protected global::System.Web.UI.WebControls.Label txtClientTel;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtEncabezadoProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtNombreProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtApellidoProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtDniProfesional;
		protected global::System.Web.UI.WebControls.TextBox txtFechaNacimientoProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtTelefonoProfesionalEd;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtDireccionProfesional;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtNroMatriculaPRo;
		protected global::System.Web.UI.WebControls.DropDownList ddlCondicionIVAProEdit;
		protected global::System.Web.UI.WebControls.DropDownList ddlRubroProEdit;
		protected global::System.Web.UI.WebControls.DropDownList ddlSubrubroProEdit;
		protected global::System.Web.UI.WebControls.DropDownList ddlProvinciaProEdit;
		protected global::System.Web.UI.WebControls.DropDownList ddlLocalidadProEdit;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtHorarioPRoEdit;
		protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton SeguroVidaProfEditSI;
		protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton SeguroVidaProfEditNO;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtNroWhatsaProEdi;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtInstaProEdit;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtFaceProEdit;
		protected global::System.Web.UI.HtmlControls.HtmlTextArea txtRefLaboral;
		protected global::System.Web.UI.HtmlControls.HtmlTextArea txtObserva;
		protected global::System.Web.UI.HtmlControls.HtmlTextArea txtServicios;
		protected global::System.Web.UI.WebControls.FileUpload PhotoProfileProfes;
		protected global::System.Web.UI.WebControls.FileUpload FileDNIProfessional;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtEditClientEncabezado;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtEditClientName;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtEditClientTelefono;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtEditClientAddress;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtEditClientLocalidad;
		protected global::System.Web.UI.HtmlControls.HtmlInputText txtEditClientFecha;
	}
}
