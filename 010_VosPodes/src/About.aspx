<%@ Page Title="Acerca de" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="About.aspx.cs" Inherits="Vos_Podes.About" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2><%: Title %>.</h2>
    <p>Vos Podes une a clientes con profesionales: buscá por rubro, subrubro y localidad, y contactalos.</p>
</asp:Content>
