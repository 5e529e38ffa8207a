namespace Vos_Podes
{
	public partial class GestionarClientes
	{
		protected global::System.Web.UI.WebControls.GridView gvClientes;
		protected global::System.Web.UI.WebControls.Panel pnlpopup;
		protected global::System.Web.UI.WebControls.HiddenField idhidden;
		protected global::System.Web.UI.WebControls.Label lblUsuario;
		protected global::System.Web.UI.WebControls.TextBox txtCorreo;
		protected global::System.Web.UI.WebControls.Label Label14;
		protected global::System.Web.UI.WebControls.TextBox txtDNI;
		protected global::System.Web.UI.WebControls.Label Label2;
		protected global::System.Web.UI.WebControls.TextBox txtTelefono;
		protected global::System.Web.UI.WebControls.Label Label4;
		protected global::System.Web.UI.WebControls.TextBox txtFechaNacimiento;
		protected global::System.Web.UI.WebControls.Label Label3;
		protected global::System.Web.UI.WebControls.TextBox txtDomicilio;
		protected global::System.Web.UI.WebControls.Label Label1;
		protected global::System.Web.UI.WebControls.TextBox txtNombre;
		protected global::System.Web.UI.WebControls.Button btnSave;
		protected global::System.Web.UI.WebControls.Button btnCancel;
	}
}
