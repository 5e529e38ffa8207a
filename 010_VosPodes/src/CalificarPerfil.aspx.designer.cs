namespace Vos_Podes
{
    public partial class CalificarPerfil
    {
        protected global::System.Web.UI.WebControls.Panel PanelProfessional;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl nameUser;
        protected global::System.Web.UI.WebControls.TextBox txtCorreoProfesional;
        protected global::System.Web.UI.WebControls.TextBox txtTelefonoProfesional;
        protected global::System.Web.UI.WebControls.TextBox txtAdressProfessional;
        protected global::System.Web.UI.WebControls.TextBox txtLocalidadProfesional;
        protected global::System.Web.UI.WebControls.TextBox txtFacebookProfesional;
        protected global::System.Web.UI.WebControls.TextBox txtInstagramProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtReferenciasLaboralesProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtObservacionesProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtServiciosProfesional;
    }
}
