<%@ Page Title="Notificaciones" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="Notificaciones.aspx.cs" Inherits="Vos_Podes.Pages.Notificaciones" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Notificaciones</h2>
    <asp:GridView ID="gvNotificaciones" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" EmptyDataText="No tiene notificaciones">
        <Columns>
            <asp:BoundField DataField="NombreCliente" HeaderText="Solicitado por" />
            <asp:BoundField DataField="EmailProfessional" HeaderText="Profesional" />
            <asp:BoundField DataField="EstadoContacto" HeaderText="Estado" />
        </Columns>
    </asp:GridView>
</asp:Content>
