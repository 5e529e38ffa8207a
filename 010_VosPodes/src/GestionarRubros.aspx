<%@ Page Title="Rubros" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="GestionarRubros.aspx.cs" Inherits="Vos_Podes.GestionarRubros" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Rubros</h2>
    <asp:Button ID="btnNuevo" runat="server" Text="Nuevo" OnClick="btnNuevo_Click" />
    <asp:Label ID="txtNuevo" runat="server" />
    <asp:Label ID="lblNombre" runat="server" Text="Nombre" />
    <asp:TextBox ID="txtNombre" runat="server" />
    <asp:Button ID="btnGuardar" runat="server" Text="Guardar" OnClick="btnGuardar_Click" />
    <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" OnClick="btnCancelar_Click" />
    <asp:GridView ID="gvRubros" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" OnRowCommand="gvRubros_RowCommand">
        <Columns>
            <asp:BoundField DataField="Id" HeaderText="Id" />
            <asp:BoundField DataField="Name" HeaderText="Nombre" />
            <asp:ButtonField CommandName="EditRubro" Text="Editar" />
            <asp:ButtonField CommandName="DeleteRubro" Text="Eliminar" />
        </Columns>
    </asp:GridView>
</asp:Content>
