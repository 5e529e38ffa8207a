namespace Vos_Podes
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUserName;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtContraseña;
        protected global::System.Web.UI.WebControls.CheckBox ckClient;
        protected global::System.Web.UI.WebControls.CheckBox chProessional;
    }
}
