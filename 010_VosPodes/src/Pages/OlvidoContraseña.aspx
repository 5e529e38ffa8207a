<%@ Page Title="Olvidé mi contraseña" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="OlvidoContraseña.aspx.cs" Inherits="Vos_Podes.Pages.OlvidoContraseña" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>¿Olvidó su contraseña?</h2>
    <p>Escriba al administrador desde el correo con el que se registró para recuperar el acceso a su cuenta.</p>
    <p><a runat="server" href="~/Pages/Login.aspx">Volver a Iniciar Sesión</a></p>
</asp:Content>
