namespace Vos_Podes
{
    public partial class Registro
    {
        protected global::System.Web.UI.WebControls.Panel PanelUsuario;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtCorreoClient;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtNombreClient;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtApellidoClient;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDNIClient;
        protected global::System.Web.UI.WebControls.TextBox txtFechaNacimientoClient;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtTelefonoClient;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtNroWhatsappClient;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDomicilioClient;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton DomicilioPublicoClientSI;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton DomicilioPublicoClientNO;
        protected global::System.Web.UI.WebControls.DropDownList ddlProvinciasClient;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocalidadesClient;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtContraseñaClient;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtContraseñaConfirmClient;
        protected global::System.Web.UI.WebControls.FileUpload FilePerfilCliente;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadDniCliente;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox CheckboxTyCCLient;
        protected global::System.Web.UI.WebControls.Panel PanelProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtCorreoProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtNombreProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtApellidoProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDNIProfessional;
        protected global::System.Web.UI.WebControls.TextBox txtFechaNaciminetoProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtTelefonoProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAdressProfessional;
        protected global::System.Web.UI.WebControls.DropDownList ddlProvinciaProfesional;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocalidadProfesional;
        protected global::System.Web.UI.WebControls.DropDownList ddlCondicionIVAProfesional;
        protected global::System.Web.UI.WebControls.DropDownList ddlRubroProfesional;
        protected global::System.Web.UI.WebControls.DropDownList ddlSubrubroProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtMatriculaProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtHorarioLaboralProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton SeguroVideProfesionalSI;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton SeguroVideProfesionalNO;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtNroWhastappProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtInstagramProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFacebookProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtPassProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtPassConfirProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtReferenciasLaboralesProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtObservacionesProfesional;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtServiciosProfesional;
        protected global::System.Web.UI.WebControls.FileUpload PhotoProfileProfes;
        protected global::System.Web.UI.WebControls.FileUpload FileDNIProfessional;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox invalidTycProfe;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea idServiciosModal;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea idObservacionModal;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea idRefLaboralModal;
        protected global::System.Web.UI.HtmlControls.HtmlInputText EmailLocality;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea MessageLocality;
        protected global::System.Web.UI.HtmlControls.HtmlInputText EmailSubRubric;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea MessageSubRubric;
    }
}
