<%@ Page Title="Calificar Perfil" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="CalificarPerfil.aspx.cs" Inherits="Vos_Podes.CalificarPerfil" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="PanelProfessional" runat="server">
        <h2 id="nameUser" runat="server"></h2>
        <table>
            <tr><td>Correo</td><td><asp:TextBox ID="txtCorreoProfesional" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>Teléfono</td><td><asp:TextBox ID="txtTelefonoProfesional" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>Domicilio</td><td><asp:TextBox ID="txtAdressProfessional" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>Localidad</td><td><asp:TextBox ID="txtLocalidadProfesional" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>Facebook</td><td><asp:TextBox ID="txtFacebookProfesional" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>Instagram</td><td><asp:TextBox ID="txtInstagramProfesional" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>Referencias laborales</td><td><textarea id="txtReferenciasLaboralesProfesional" runat="server" rows="2" cols="40" readonly="readonly"></textarea></td></tr>
            <tr><td>Observaciones</td><td><textarea id="txtObservacionesProfesional" runat="server" rows="2" cols="40" readonly="readonly"></textarea></td></tr>
            <tr><td>Servicios</td><td><textarea id="txtServiciosProfesional" runat="server" rows="2" cols="40" readonly="readonly"></textarea></td></tr>
        </table>
    </asp:Panel>
</asp:Content>
