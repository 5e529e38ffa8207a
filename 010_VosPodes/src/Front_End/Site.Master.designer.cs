namespace Front_End
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnAdministrator;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnMenuRubric;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnMenuSubRubric;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnMenuClient;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnMenuProfessional;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnMenuBuscarProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnMenuPublicacion;
        protected global::System.Web.UI.Timer Timer1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Notificaciones;
        protected global::System.Web.UI.WebControls.Button noti;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl btnIniciarSesion;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnBienvenido;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl btnMenuMisPublicaciones;
        protected global::System.Web.UI.WebControls.LinkButton btnCerrarSesion;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
