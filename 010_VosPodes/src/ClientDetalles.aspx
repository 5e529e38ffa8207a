<%@ Page Title="Clientes" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="ClientDetalles.aspx.cs" Inherits="Vos_Podes.GestionarClientes" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Clientes</h2>
    <asp:GridView ID="gvClientes" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" OnRowCommand="gvClientes_RowCommand">
        <Columns>
            <asp:BoundField DataField="Id" HeaderText="Id" />
            <asp:BoundField DataField="Name" HeaderText="Nombre" />
            <asp:BoundField DataField="Email" HeaderText="Correo" />
            <asp:BoundField DataField="DNI" HeaderText="DNI" />
            <asp:BoundField DataField="Address" HeaderText="Domicilio" />
            <asp:BoundField DataField="Telephone" HeaderText="Teléfono" />
            <asp:BoundField DataField="DayOfBorn" HeaderText="Fecha de nacimiento" DataFormatString="{0:d}" />
            <asp:ButtonField CommandName="Editar" Text="Editar" />
            <asp:ButtonField CommandName="DeleteCliente" Text="Eliminar" />
        </Columns>
    </asp:GridView>
    <asp:Panel ID="pnlpopup" runat="server" style="display:none">
        <asp:HiddenField ID="idhidden" runat="server" />
        <asp:Label ID="lblUsuario" runat="server" Text="Editar cliente" /><br />
        <asp:Label ID="Label14" runat="server" Text="Correo" /> <asp:TextBox ID="txtCorreo" runat="server" /><br />
        <asp:Label ID="Label1" runat="server" Text="Nombre" /> <asp:TextBox ID="txtNombre" runat="server" /><br />
        <asp:Label ID="Label2" runat="server" Text="DNI" /> <asp:TextBox ID="txtDNI" runat="server" /><br />
        <asp:Label ID="Label3" runat="server" Text="Domicilio" /> <asp:TextBox ID="txtDomicilio" runat="server" /><br />
        <asp:Label ID="Label4" runat="server" Text="Fecha de nacimiento" /> <asp:TextBox ID="txtFechaNacimiento" runat="server" /><br />
        <asp:Label ID="Label5" runat="server" Text="Teléfono" /> <asp:TextBox ID="txtTelefono" runat="server" /><br />
        <asp:Button ID="btnSave" runat="server" Text="Guardar" OnClick="Save" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancelar" OnClientClick="HidePopup(); return false;" />
    </asp:Panel>
</asp:Content>
