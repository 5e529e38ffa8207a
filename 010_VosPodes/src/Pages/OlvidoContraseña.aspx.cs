/*
 * Page class OlvidoContraseña, whose Page_Load is empty, so it does no server-side work on any
 * request.
 */
using RestSharp;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Vos_Podes.Pages
{
    public class OlvidoContraseña : System.Web.UI.Page
    {
        #region Load Data
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
