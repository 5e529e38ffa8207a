<%@ Page Title="Profesionales" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="ManageProfessionals.aspx.cs" Inherits="Vos_Podes.Pages.ManageProfessionals" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Profesionales</h2>
    <asp:GridView ID="gvProfessinals" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" OnRowCommand="gvProfessinals_RowCommand"
        OnRowEditing="gvProfessinals_RowEditing" OnRowDeleting="gvProfessinals_RowDeleting">
        <Columns>
            <asp:BoundField DataField="Id" HeaderText="Id" />
            <asp:BoundField DataField="Name" HeaderText="Nombre" />
            <asp:BoundField DataField="Email" HeaderText="Correo" />
            <asp:BoundField DataField="Telephone" HeaderText="Teléfono" />
            <asp:BoundField DataField="WorkHour" HeaderText="Horario" />
            <asp:ButtonField CommandName="Edit" Text="Ver / Editar" />
            <asp:ButtonField CommandName="Delete" Text="Eliminar" />
        </Columns>
    </asp:GridView>
    <asp:Panel ID="pnlpopup" runat="server" style="display:none">
        <asp:HiddenField ID="idhidden" runat="server" />
        <asp:UpdatePanel ID="upPopup" runat="server"><ContentTemplate>
        <table id="tableProffesional" runat="server">
            <tr><td><asp:Label ID="Label8" runat="server" Text="Correo" /></td><td><asp:TextBox ID="txtCorreoProfesional" runat="server" /></td>
                <td><asp:Label ID="lblNombre" runat="server" Text="Rubro" /></td>
                <td><asp:DropDownList ID="ddlRubroProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRubroProfesional_SelectedIndexChanged" /></td></tr>
            <tr><td><asp:Label ID="Label3" runat="server" Text="Teléfono" /></td><td><asp:TextBox ID="txtTelefonoProfesional" runat="server" /></td>
                <td><asp:Label ID="Label17" runat="server" Text="SubRubro" /></td>
                <td><asp:DropDownList ID="ddlSubrubroProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubrubroProfesional_SelectedIndexChanged" /></td></tr>
            <tr><td><asp:Label ID="Label10" runat="server" Text="Nombre" /></td><td><asp:TextBox ID="txtNombreProfesional" runat="server" /></td>
                <td><asp:Label ID="Label11" runat="server" Text="Apellido" /></td><td><asp:TextBox ID="txtApellidoProfesional" runat="server" /></td></tr>
            <tr><td><asp:Label ID="Label1" runat="server" Text="Instagram" /></td><td><asp:TextBox ID="txtInstagramProfesional" runat="server" /></td>
                <td><asp:Label ID="Label2" runat="server" Text="Facebook" /></td><td><asp:TextBox ID="txtFacebookProfesional" runat="server" /></td></tr>
            <tr><td><asp:Label ID="Label18" runat="server" Text="Condición IVA" /></td>
                <td><asp:DropDownList ID="ddlCondicionIVAProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCondicionIVAProfesional_SelectedIndexChanged" /></td>
                <td><asp:Label ID="Label28" runat="server" Text="DNI" /></td><td><asp:TextBox ID="txtDNIProfessional" runat="server" /></td></tr>
            <tr><td><asp:Label ID="Label20" runat="server" Text="Provincia" /></td>
                <td><asp:DropDownList ID="ddlProvinciaProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProvinciaProfesional_SelectedIndexChanged" /></td>
                <td><asp:Label ID="Label21" runat="server" Text="Localidad" /></td>
                <td><asp:DropDownList ID="ddlLocalidadProfesional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLocalidadProfesional_SelectedIndexChanged" /></td></tr>
            <tr><td><asp:Label ID="Label27" runat="server" Text="Horario laboral" /></td><td><asp:TextBox ID="txtHorarioLaboralProfesional" runat="server" /></td>
                <td><asp:Label ID="Label19" runat="server" Text="Fecha de nacimiento" /></td><td><asp:TextBox ID="txtFechaNaciminetoProfesional" runat="server" /></td></tr>
            <tr><td><asp:Label ID="Label24" runat="server" Text="Matrícula" /></td><td><asp:TextBox ID="txtMatriculaProfesional" runat="server" /></td>
                <td><asp:Label ID="Label22" runat="server" Text="Referencias laborales" /></td><td><asp:TextBox ID="txtReferenciasLaboralesProfesional" runat="server" /></td></tr>
            <tr><td><asp:Label ID="Label26" runat="server" Text="Observaciones" /></td><td><asp:TextBox ID="txtObservacionesProfesional" runat="server" TextMode="MultiLine" /></td>
                <td><asp:Label ID="Label25" runat="server" Text="Servicios" /></td><td><asp:TextBox ID="txtServiciosProfesional" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Label ID="Label23" runat="server" Text="Seguro de vida" /></td>
                <td colspan="3"><asp:CheckBox ID="SeguroVideProfesionalSI" runat="server" Text="SI" /> <asp:CheckBox ID="SeguroVideProfesionalNO" runat="server" Text="NO" /></td></tr>
        </table>
        </ContentTemplate></asp:UpdatePanel>
        <asp:Button ID="btnSave" runat="server" Text="Guardar" OnClick="Save" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancelar" OnClientClick="HidePopup(); return false;" />
    </asp:Panel>
</asp:Content>
