<%@ Page Title="Publicaciones" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="Publicacion.aspx.cs" Inherits="Vos_Podes.Pages.Publicacion" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Publicaciones</h2>
    <img id="imgnew" runat="server" alt="+ Nueva publicación" title="Nueva publicación" style="cursor:pointer" onclick="ShowPopup();" />
    <div>
        Rubro <asp:DropDownList ID="ddlRubroProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRubroProfesional_SelectedIndexChanged" />
        SubRubro <asp:DropDownList ID="ddlSubrubroProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubrubroProfesional_SelectedIndexChanged" />
        Provincia <asp:DropDownList ID="ddlProvincia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProvincia_SelectedIndexChanged" />
        Localidad <asp:DropDownList ID="Localidad" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Localidad_SelectedIndexChanged" />
        <asp:Button ID="btnBuscaar" runat="server" Text="Buscar" OnClick="btnBuscaar_Click" />
    </div>
    <asp:GridView ID="gvPublicaciones" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" EmptyDataText="No hay publicaciones">
        <Columns>
            <asp:BoundField DataField="DateCreate" HeaderText="Fecha" DataFormatString="{0:d}" />
            <asp:BoundField DataField="Title" HeaderText="Título" />
            <asp:BoundField DataField="Descripcion" HeaderText="Detalle" />
        </Columns>
    </asp:GridView>
    <div id="pnlpopup" style="display:none">
        <h3>Nueva publicación</h3>
        Título <input type="text" id="txtTituloModal" runat="server" /><br />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                Provincia <asp:DropDownList ID="ddlProvinciaModal" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProvinciaModal_SelectedIndexChanged" />
                Localidad <asp:DropDownList ID="ddlLocalidadModal" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLocalidadModal_SelectedIndexChanged" /><br />
                Rubro <asp:DropDownList ID="ddlRubricModal" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRubricModal_SelectedIndexChanged" />
                SubRubro <asp:DropDownList ID="ddlSubRubricModal" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubRubricModal_SelectedIndexChanged" />
            </ContentTemplate>
        </asp:UpdatePanel>
        Detalle <textarea id="txtDetalleModal" runat="server" rows="4" cols="40"></textarea><br />
        <asp:Button ID="CrearPublicacion" runat="server" Text="Publicar" OnClick="CrearPublicacion_Click" />
        <input type="button" value="Cancelar" onclick="HidePopup();" />
    </div>
</asp:Content>
