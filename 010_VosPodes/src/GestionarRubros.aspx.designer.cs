namespace Vos_Podes
{
    public partial class GestionarRubros
    {
        protected global::System.Web.UI.WebControls.GridView gvRubros;
        protected global::System.Web.UI.WebControls.Label txtNuevo;
        protected global::System.Web.UI.WebControls.Label lblNombre;
        protected global::System.Web.UI.WebControls.TextBox txtNombre;
        protected global::System.Web.UI.WebControls.Button btnGuardar;
        protected global::System.Web.UI.WebControls.Button btnCancelar;
    }
}
