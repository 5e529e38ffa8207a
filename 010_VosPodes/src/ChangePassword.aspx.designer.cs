namespace Vos_Podes
{
    public partial class ChangePassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtPassOld;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtPassNew;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtPassConfirm;
    }
}
