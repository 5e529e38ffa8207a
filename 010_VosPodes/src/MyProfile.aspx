<%@ Page Title="Mi Perfil" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="MyProfile.aspx.cs" Inherits="Vos_Podes.MyProfile" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2 id="nameUser" runat="server"></h2>

    <asp:Panel ID="PanelProfessional" runat="server">
        <table>
            <tr><td>Correo</td><td><asp:TextBox ID="txtCorreoProfesional" runat="server" /></td></tr>
            <tr><td>DNI</td><td><asp:TextBox ID="txtDNIProfessional" runat="server" /></td></tr>
            <tr><td>Fecha de nacimiento</td><td><asp:TextBox ID="txtFechaNaciminetoProfesional" runat="server" /></td></tr>
            <tr><td>Teléfono</td><td><asp:TextBox ID="txtTelefonoProfesional" runat="server" /></td></tr>
            <tr><td>Domicilio</td><td><asp:TextBox ID="txtAdressProfessional" runat="server" /></td></tr>
            <tr><td>Localidad</td><td><asp:TextBox ID="txtLocalidadProfesional" runat="server" /></td></tr>
            <tr><td>Condición IVA</td><td><asp:TextBox ID="txtCondicionIVAProfesional" runat="server" /></td></tr>
            <tr><td>Matrícula</td><td><asp:TextBox ID="txtMatriculaProfesional" runat="server" /></td></tr>
            <tr><td>Facebook</td><td><asp:TextBox ID="txtFacebookProfesional" runat="server" /></td></tr>
            <tr><td>Instagram</td><td><asp:TextBox ID="txtInstagramProfesional" runat="server" /></td></tr>
            <tr><td>Subrubro</td><td><asp:TextBox ID="txtSubrubroProfesional" runat="server" /></td></tr>
            <tr><td>Horario laboral</td><td><asp:TextBox ID="txtHorarioLaboralProfesional" runat="server" /></td></tr>
            <tr><td>Seguro de vida</td><td>
                <input type="radio" id="SeguroVideProfesionalSI" name="SeguroVidaProfesional" runat="server" /> Sí
                <input type="radio" id="SeguroVideProfesionalNO" name="SeguroVidaProfesional" runat="server" /> No</td></tr>
            <tr><td>Nro. Whatsapp</td><td><asp:TextBox ID="txtNroWhastappProfesional" runat="server" /></td></tr>
            <tr><td>Referencias laborales</td><td><textarea id="txtReferenciasLaboralesProfesional" runat="server" rows="2" cols="40"></textarea></td></tr>
            <tr><td>Observaciones</td><td><textarea id="txtObservacionesProfesional" runat="server" rows="2" cols="40"></textarea></td></tr>
            <tr><td>Servicios</td><td><textarea id="txtServiciosProfesional" runat="server" rows="2" cols="40"></textarea></td></tr>
        </table>

        <h3>Abono</h3>
        <asp:Button ID="btnPagoMensual" runat="server" Text="Mensual" OnClick="btnPagoMensual_Click1" />
        <asp:Button ID="btnPagoSemestral" runat="server" Text="Semestral" OnClick="btnPagoSemestral_Click1" />
        <asp:Button ID="btnPagoAnual" runat="server" Text="Anual" OnClick="btnPagoAnual_Click1" />
        <a runat="server" href="~/Pages/PagoRealizado.aspx">Pagar el abono elegido</a>

        <h3>Editar perfil</h3>
        <p id="txtEncabezadoProfesional" runat="server"></p>
        <table>
            <tr><td>Nombre</td><td><input type="text" id="txtNombreProfesional" runat="server" /></td></tr>
            <tr><td>Apellido</td><td><input type="text" id="txtApellidoProfesional" runat="server" /></td></tr>
            <tr><td>DNI</td><td><input type="text" id="txtDniProfesional" runat="server" /></td></tr>
            <tr><td>Fecha de nacimiento</td><td><asp:TextBox ID="txtFechaNacimientoProfesional" runat="server" /></td></tr>
            <tr><td>Teléfono</td><td><input type="text" id="txtTelefonoProfesionalEd" runat="server" /></td></tr>
            <tr><td>Domicilio</td><td><input type="text" id="txtDireccionProfesional" runat="server" /></td></tr>
            <tr><td>Matrícula</td><td><input type="text" id="txtNroMatriculaPRo" runat="server" /></td></tr>
            <tr><td>Condición IVA</td><td><asp:DropDownList ID="ddlCondicionIVAProEdit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCondicionIVAProEdit_SelectedIndexChanged" /></td></tr>
            <tr><td>Rubro</td><td><asp:DropDownList ID="ddlRubroProEdit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRubroProEdit_SelectedIndexChanged" /></td></tr>
            <tr><td>Subrubro</td><td><asp:DropDownList ID="ddlSubrubroProEdit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubrubroProEdit_SelectedIndexChanged" /></td></tr>
            <tr><td>Provincia</td><td><asp:DropDownList ID="ddlProvinciaProEdit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProvinciaProEdit_SelectedIndexChanged" /></td></tr>
            <tr><td>Localidad</td><td><asp:DropDownList ID="ddlLocalidadProEdit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLocalidadProEdit_SelectedIndexChanged" /></td></tr>
            <tr><td>Horario laboral</td><td><input type="text" id="txtHorarioPRoEdit" runat="server" /></td></tr>
            <tr><td>Seguro de vida</td><td>
                <input type="radio" id="SeguroVidaProfEditSI" name="SeguroVidaProfEdit" runat="server" /> Sí
                <input type="radio" id="SeguroVidaProfEditNO" name="SeguroVidaProfEdit" runat="server" /> No</td></tr>
            <tr><td>Nro. Whatsapp</td><td><input type="text" id="txtNroWhatsaProEdi" runat="server" /></td></tr>
            <tr><td>Instagram</td><td><input type="text" id="txtInstaProEdit" runat="server" /></td></tr>
            <tr><td>Facebook</td><td><input type="text" id="txtFaceProEdit" runat="server" /></td></tr>
            <tr><td>Referencias laborales</td><td><textarea id="txtRefLaboral" runat="server" rows="2" cols="40"></textarea></td></tr>
            <tr><td>Observaciones</td><td><textarea id="txtObserva" runat="server" rows="2" cols="40"></textarea></td></tr>
            <tr><td>Servicios</td><td><textarea id="txtServicios" runat="server" rows="2" cols="40"></textarea></td></tr>
            <tr><td>Foto de perfil</td><td><asp:FileUpload ID="PhotoProfileProfes" runat="server" accept="image/*" /></td></tr>
            <tr><td>Foto del DNI</td><td><asp:FileUpload ID="FileDNIProfessional" runat="server" accept="image/*" /></td></tr>
        </table>
        <asp:Button ID="btnGuardarProfesional" runat="server" Text="Guardar" OnClick="GuardarProfesional_Click" />
    </asp:Panel>

    <table id="PanelUsuario" runat="server">
        <tr>
            <td><img id="ImgClientProfile" runat="server" alt="Foto de perfil" src="" /></td>
            <td>
                DNI: <asp:Label ID="txtClientDNI" runat="server" /><br />
                Correo: <asp:Label ID="txtClientCorreo" runat="server" /><br />
                Fecha de nacimiento: <asp:Label ID="txtClientFechaNacimiento" runat="server" /><br />
                Localidad: <asp:Label ID="txtClientLocalidad" runat="server" /><br />
                Dirección: <asp:Label ID="txtClientDireccion" runat="server" /><br />
                <asp:Image ID="ImaClientTel" runat="server" AlternateText="Tel." /> <asp:Label ID="txtClientTel" runat="server" />
            </td>
        </tr>
        <tr>
            <td colspan="2">
                <h3>Editar perfil</h3>
                <p id="txtEditClientEncabezado" runat="server"></p>
                Nombre: <input type="text" id="txtEditClientName" runat="server" /><br />
                Teléfono: <input type="text" id="txtEditClientTelefono" runat="server" /><br />
                Domicilio: <input type="text" id="txtEditClientAddress" runat="server" /><br />
                Localidad: <input type="text" id="txtEditClientLocalidad" runat="server" /><br />
                Fecha de nacimiento: <input type="text" id="txtEditClientFecha" runat="server" /><br />
                <asp:Button ID="btnGuardarCliente" runat="server" Text="Guardar" OnClick="GuardarCliente_Click" />
            </td>
        </tr>
    </table>
</asp:Content>
