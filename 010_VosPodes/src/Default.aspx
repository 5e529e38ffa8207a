<%@ Page Title="Inicio" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h1>Vos Podes</h1>
    <p>Encontrá profesionales de tu zona o publicá tus servicios.</p>
    <p><a runat="server" href="~/Pages/Login.aspx">Ingresar o registrarse</a></p>
</asp:Content>
