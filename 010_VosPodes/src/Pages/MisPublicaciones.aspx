<%@ Page Title="Mis Publicaciones" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="MisPublicaciones.aspx.cs" Inherits="Vos_Podes.Pages.MisPublicaciones" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Mis Publicaciones</h2>
    Rubro <asp:DropDownList ID="ddlCategoria" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategoria_SelectedIndexChanged" />
    SubRubro <asp:DropDownList ID="ddlSubCategoria" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubCategoria_SelectedIndexChanged" />
    Provincia <asp:DropDownList ID="ddlProvincia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProvincia_SelectedIndexChanged" />
    Localidad <asp:DropDownList ID="ddlLocalidad" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLocalidad_SelectedIndexChanged" />
    <asp:Button ID="btnBuscaar" runat="server" Text="Buscar" OnClick="btnBuscaar_Click" />
    <asp:GridView ID="gvMisPublicaciones" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" EmptyDataText="No hay publicaciones">
        <Columns>
            <asp:BoundField DataField="DateCreate" HeaderText="Fecha" DataFormatString="{0:d}" />
            <asp:BoundField DataField="Title" HeaderText="Título" />
            <asp:BoundField DataField="Descripcion" HeaderText="Detalle" />
        </Columns>
    </asp:GridView>
</asp:Content>
