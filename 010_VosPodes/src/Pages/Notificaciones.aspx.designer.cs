namespace Vos_Podes.Pages
{
    public partial class Notificaciones
    {
        protected global::System.Web.UI.WebControls.GridView gvNotificaciones;
    }
}
