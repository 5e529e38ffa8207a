<%@ Page Title="Registro" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="../Registro.aspx.cs" Inherits="Vos_Podes.Registro" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="PanelUsuario" runat="server">
        <h2>Registro de Cliente</h2>
        <table>
            <tr><td>Correo</td><td><input type="text" id="txtCorreoClient" runat="server" /></td></tr>
            <tr><td>Nombre</td><td><input type="text" id="txtNombreClient" runat="server" /></td></tr>
            <tr><td>Apellido</td><td><input type="text" id="txtApellidoClient" runat="server" /></td></tr>
            <tr><td>DNI</td><td><input type="text" id="txtDNIClient" runat="server" /></td></tr>
            <tr><td>Fecha de nacimiento</td><td><asp:TextBox ID="txtFechaNacimientoClient" runat="server" TextMode="Date" /></td></tr>
            <tr><td>Teléfono</td><td><input type="text" id="txtTelefonoClient" runat="server" /></td></tr>
            <tr><td>Nro. Whatsapp</td><td><input type="text" id="txtNroWhatsappClient" runat="server" /></td></tr>
            <tr><td>Domicilio</td><td><input type="text" id="txtDomicilioClient" runat="server" /></td></tr>
            <tr><td>Domicilio público</td><td>
                <input type="radio" id="DomicilioPublicoClientSI" name="DomicilioPublicoClient" runat="server" /> Sí
                <input type="radio" id="DomicilioPublicoClientNO" name="DomicilioPublicoClient" runat="server" checked /> No</td></tr>
            <tr><td>Provincia</td><td><asp:DropDownList ID="ddlProvinciasClient" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProvinciaClient_SelectedIndexChanged" /></td></tr>
            <tr><td>Localidad</td><td><asp:DropDownList ID="ddlLocalidadesClient" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLocalidadesClient_SelectedIndexChanged" />
                <a href="#pedirLocalidad">¿No está su localidad?</a></td></tr>
            <tr><td>Contraseña</td><td><input type="password" id="txtContraseñaClient" runat="server" /></td></tr>
            <tr><td>Confirmar contraseña</td><td><input type="password" id="txtContraseñaConfirmClient" runat="server" /></td></tr>
            <tr><td>Foto de perfil</td><td><asp:FileUpload ID="FilePerfilCliente" runat="server" accept="image/*" /></td></tr>
            <tr><td>Foto frontal del DNI</td><td><asp:FileUpload ID="FileUploadDniCliente" runat="server" accept="image/*" /></td></tr>
            <tr><td colspan="2"><input type="checkbox" id="CheckboxTyCCLient" runat="server" /> Leí y acepto los términos y condiciones</td></tr>
        </table>
        <asp:Button ID="btnRegistrarCliente" runat="server" Text="Registrarme" OnClick="btnRegistrarCliente_Click" />
        <asp:Button ID="btnCancelarCliente" runat="server" Text="Cancelar" OnClick="btnCancelarCliente_Click" />
    </asp:Panel>

    <asp:Panel ID="PanelProfesional" runat="server">
        <h2>Registro de Profesional</h2>
        <table>
            <tr><td>Correo</td><td><input type="text" id="txtCorreoProfesional" runat="server" /></td></tr>
            <tr><td>Nombre</td><td><input type="text" id="txtNombreProfesional" runat="server" /></td></tr>
            <tr><td>Apellido</td><td><input type="text" id="txtApellidoProfesional" runat="server" /></td></tr>
            <tr><td>DNI</td><td><input type="text" id="txtDNIProfessional" runat="server" /></td></tr>
            <tr><td>Fecha de nacimiento</td><td><asp:TextBox ID="txtFechaNaciminetoProfesional" runat="server" TextMode="Date" /></td></tr>
            <tr><td>Teléfono</td><td><input type="text" id="txtTelefonoProfesional" runat="server" /></td></tr>
            <tr><td>Domicilio</td><td><input type="text" id="txtAdressProfessional" runat="server" /></td></tr>
            <tr><td>Provincia</td><td><asp:DropDownList ID="ddlProvinciaProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProvinciaProfesional_SelectedIndexChanged" /></td></tr>
            <tr><td>Localidad</td><td><asp:DropDownList ID="ddlLocalidadProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLocalidadProfesional_SelectedIndexChanged" />
                <a href="#pedirLocalidad">¿No está su localidad?</a></td></tr>
            <tr><td>Condición IVA</td><td><asp:DropDownList ID="ddlCondicionIVAProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCondicionIVAProfesional_SelectedIndexChanged" /></td></tr>
            <tr><td>Rubro</td><td><asp:DropDownList ID="ddlRubroProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRubroProfesional_SelectedIndexChanged" /></td></tr>
            <tr><td>Subrubro</td><td><asp:DropDownList ID="ddlSubrubroProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubrubroProfesional_SelectedIndexChanged" />
                <a href="#pedirSubRubro">¿No está su subrubro?</a></td></tr>
            <tr><td>Matrícula</td><td><input type="text" id="txtMatriculaProfesional" runat="server" /></td></tr>
            <tr><td>Horario laboral</td><td><input type="text" id="txtHorarioLaboralProfesional" runat="server" /></td></tr>
            <tr><td>Seguro de vida</td><td>
                <input type="radio" id="SeguroVideProfesionalSI" name="SeguroVidaProfesional" runat="server" /> Sí
                <input type="radio" id="SeguroVideProfesionalNO" name="SeguroVidaProfesional" runat="server" /> No</td></tr>
            <tr><td>Nro. Whatsapp</td><td><input type="text" id="txtNroWhastappProfesional" runat="server" /></td></tr>
            <tr><td>Instagram</td><td><input type="text" id="txtInstagramProfesional" runat="server" /></td></tr>
            <tr><td>Facebook</td><td><input type="text" id="txtFacebookProfesional" runat="server" /></td></tr>
            <tr><td>Contraseña</td><td><input type="password" id="txtPassProfesional" runat="server" /></td></tr>
            <tr><td>Confirmar contraseña</td><td><input type="password" id="txtPassConfirProfesional" runat="server" /></td></tr>
            <tr><td>Referencias laborales</td><td><textarea id="txtReferenciasLaboralesProfesional" runat="server" rows="2" cols="40"></textarea></td></tr>
            <tr><td>Observaciones</td><td><textarea id="txtObservacionesProfesional" runat="server" rows="2" cols="40"></textarea></td></tr>
            <tr><td>Servicios</td><td><textarea id="txtServiciosProfesional" runat="server" rows="2" cols="40"></textarea></td></tr>
            <tr><td>Foto de perfil</td><td><asp:FileUpload ID="PhotoProfileProfes" runat="server" accept="image/*" /></td></tr>
            <tr><td>Foto frontal del DNI</td><td><asp:FileUpload ID="FileDNIProfessional" runat="server" accept="image/*" /></td></tr>
            <tr><td colspan="2"><input type="checkbox" id="invalidTycProfe" runat="server" /> Leí y acepto los términos y condiciones</td></tr>
        </table>
        <details>
            <summary>Cargar referencias laborales</summary>
            <textarea id="idRefLaboralModal" runat="server" rows="4" cols="40"></textarea>
            <asp:Button ID="GuardarRefLabo" runat="server" Text="Guardar" OnClick="GuardarRefLabo_Click" />
        </details>
        <details>
            <summary>Cargar observaciones</summary>
            <textarea id="idObservacionModal" runat="server" rows="4" cols="40"></textarea>
            <asp:Button ID="GuardarObservaciones" runat="server" Text="Guardar" OnClick="GuardarObservaciones_Click" />
        </details>
        <details>
            <summary>Cargar servicios</summary>
            <textarea id="idServiciosModal" runat="server" rows="4" cols="40"></textarea>
            <asp:Button ID="GuardarOServicios" runat="server" Text="Guardar" OnClick="GuardarOServicios_Click" />
        </details>
        <asp:Button ID="btnRegistrarProfesional" runat="server" Text="Registrarme" OnClick="btnRegistrarProfesional_Click" />
        <asp:Button ID="btnCancelarProfesional" runat="server" Text="Cancelar" OnClick="btnCancelarProfesional_Click" />
    </asp:Panel>

    <details id="pedirLocalidad">
        <summary>Pedir al administrador una localidad nueva</summary>
        Su correo: <input type="text" id="EmailLocality" runat="server" /><br />
        Localidad y provincia: <textarea id="MessageLocality" runat="server" rows="3" cols="40"></textarea>
        <asp:Button ID="btnSendLocalityToAdmin" runat="server" Text="Enviar" OnClick="SendLocalityToAdmin_Click" />
    </details>
    <details id="pedirSubRubro">
        <summary>Pedir al administrador un subrubro nuevo</summary>
        Su correo: <input type="text" id="EmailSubRubric" runat="server" /><br />
        Rubro y subrubro: <textarea id="MessageSubRubric" runat="server" rows="3" cols="40"></textarea>
        <asp:Button ID="btnSendSubRubricToAdmin" runat="server" Text="Enviar" OnClick="SendSubRubricToAdmin_Click" />
    </details>
</asp:Content>
