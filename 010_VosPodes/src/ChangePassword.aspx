<%@ Page Title="Cambiar Contraseña" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="ChangePassword.aspx.cs" Inherits="Vos_Podes.ChangePassword" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Cambiar Contraseña</h2>
    <p>Contraseña actual: <input type="password" id="txtPassOld" runat="server" /></p>
    <p>Nueva contraseña: <input type="password" id="txtPassNew" runat="server" /></p>
    <p>Confirmar nueva contraseña: <input type="password" id="txtPassConfirm" runat="server" /></p>
    <asp:Button ID="btnChangePassword" runat="server" Text="Cambiar" OnClick="ChangePassword_Click" />
</asp:Content>
