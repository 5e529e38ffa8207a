<%@ Page Title="SubRubros" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="GestionarSubRubros.aspx.cs" Inherits="Vos_Podes.GestionarSubRubros" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>SubRubros</h2>
    <asp:Button ID="btnNuevo" runat="server" Text="Nuevo" OnClick="btnNuevo_Click" />
    <asp:Label ID="txtNuevo" runat="server" Text="Nuevo" />
    <asp:Label ID="lblTodos" runat="server" Text="Rubro" />
    <asp:DropDownList ID="ddlRubros" runat="server" OnSelectedIndexChanged="ddlRubros_SelectedIndexChanged" />
    <asp:Label ID="lblNombre" runat="server" Text="Nombre" />
    <asp:TextBox ID="txtNombre" runat="server" />
    <asp:Button ID="btnGuardar" runat="server" Text="Guardar" OnClick="btnGuardar_Click" />
    <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" OnClick="btnCancelar_Click" />
    <asp:GridView ID="gvSubRubros" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" OnRowCommand="gvSubRubros_RowCommand">
        <Columns>
            <asp:BoundField DataField="Id" HeaderText="Id" />
            <asp:BoundField DataField="Name" HeaderText="Nombre" />
            <asp:BoundField DataField="IdRubric" HeaderText="Rubro" />
            <asp:ButtonField CommandName="DeleteSubRubro" Text="Eliminar" />
        </Columns>
    </asp:GridView>
</asp:Content>
