namespace Vos_Podes.Pages
{
    public partial class Publicacion
    {
        protected global::System.Web.UI.HtmlControls.HtmlImage imgnew;

        protected global::System.Web.UI.WebControls.DropDownList ddlRubroProfesional;

        protected global::System.Web.UI.WebControls.DropDownList ddlSubrubroProfesional;

        protected global::System.Web.UI.WebControls.DropDownList ddlProvincia;

        protected global::System.Web.UI.WebControls.DropDownList Localidad;

        protected global::System.Web.UI.WebControls.Button btnBuscaar;

        protected global::System.Web.UI.WebControls.GridView gvPublicaciones;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtTituloModal;

        protected global::System.Web.UI.WebControls.DropDownList ddlProvinciaModal;

        protected global::System.Web.UI.WebControls.DropDownList ddlLocalidadModal;

        protected global::System.Web.UI.WebControls.DropDownList ddlRubricModal;

        protected global::System.Web.UI.WebControls.DropDownList ddlSubRubricModal;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtDetalleModal;
    }
}
