namespace Vos_Podes
{
    public partial class GestionarSubRubros
    {
        protected global::System.Web.UI.WebControls.GridView gvSubRubros;
        protected global::System.Web.UI.WebControls.Label txtNuevo;
        protected global::System.Web.UI.WebControls.Label lblNombre;
        protected global::System.Web.UI.WebControls.TextBox txtNombre;
        protected global::System.Web.UI.WebControls.Label lblTodos;
        protected global::System.Web.UI.WebControls.DropDownList ddlRubros;
        protected global::System.Web.UI.WebControls.Button btnGuardar;
        protected global::System.Web.UI.WebControls.Button btnCancelar;
    }
}
