<%@ Page Title="Iniciar Sesión" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="../LogIn.aspx.cs" Inherits="Vos_Podes.Login" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Iniciar Sesión</h2>
    <p>Correo: <input type="text" id="txtUserName" runat="server" /></p>
    <p>Contraseña: <input type="password" id="txtContraseña" runat="server" /></p>
    <p><asp:Button ID="btnIngresar" runat="server" Text="Ingresar" OnClick="btnIngresar_Click" /></p>
    <p><asp:LinkButton ID="lnkOlvidoContraseña" runat="server" OnClick="OlvidoContraseña_Click">¿Olvidó su contraseña?</asp:LinkButton></p>
    <h3>Registrarse</h3>
    <p>
        <asp:CheckBox ID="ckClient" runat="server" Text="Como cliente" />
        <asp:CheckBox ID="chProessional" runat="server" Text="Como profesional" />
        <asp:Button ID="btnRegistrar" runat="server" Text="Registrarse" OnClick="btnRegistrar_Click" />
    </p>
</asp:Content>
