namespace Vos_Podes.Pages
{
    public partial class PagoRealizado
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
