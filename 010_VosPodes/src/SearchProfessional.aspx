<%@ Page Title="Buscar Profesional" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="SearchProfessional.aspx.cs" Inherits="Vos_Podes.SearchProfessional" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Buscar Profesional</h2>
    <table id="tableProffesional" runat="server">
        <tr><td>Rubro</td><td><input type="text" id="filterCategory" runat="server" /></td></tr>
        <tr><td>SubRubro</td><td><input type="text" id="filterSubcategory" runat="server" /></td></tr>
        <tr>
            <td><asp:CheckBox ID="chkDinamic1" runat="server" AutoPostBack="true" OnCheckedChanged="ChkDinamic1_CheckedChanged" /></td>
            <td><select id="selectdinamic1" runat="server">
                    <option>Name</option><option>Address</option><option>WorkHour</option><option>Presentation</option>
                    <option>Service</option><option>References</option><option>License</option>
                </select>
                <input type="text" id="txtdinamic1" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:CheckBox ID="chkDinamic2" runat="server" AutoPostBack="true" OnCheckedChanged="ChkDinamic2_CheckedChanged" /></td>
            <td><select id="selectdinamic2" runat="server">
                    <option>Name</option><option>Address</option><option>WorkHour</option><option>Presentation</option>
                    <option>Service</option><option>References</option><option>License</option>
                </select>
                <input type="text" id="txtdinamic2" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:CheckBox ID="chkDinamic3" runat="server" AutoPostBack="true" OnCheckedChanged="ChkDinamic3_CheckedChanged" /></td>
            <td><select id="selectdinamic3" runat="server">
                    <option>Name</option><option>Address</option><option>WorkHour</option><option>Presentation</option>
                    <option>Service</option><option>References</option><option>License</option>
                </select>
                <input type="text" id="txtdinamic3" runat="server" /></td>
        </tr>
    </table>
    <asp:Button ID="btnBuscar" runat="server" Text="Buscar" OnClick="BuscarProfesional_Click" />
    <asp:GridView ID="gvProfessinals" runat="server" AutoGenerateColumns="false" DataKeyNames="Id"
        OnRowCommand="gvProfessinals_RowCommand" OnRowEditing="gvProfessinals_RowEditing" OnRowUpdated="gvProfessinals_RowUpdated">
        <Columns>
            <asp:BoundField DataField="Name" HeaderText="Nombre" />
            <asp:BoundField DataField="WorkHour" HeaderText="Horario" />
            <asp:BoundField DataField="Service" HeaderText="Servicios" />
            <asp:BoundField DataField="Presentation" HeaderText="Presentación" />
            <asp:BoundField DataField="Telephone" HeaderText="Teléfono" />
            <asp:ButtonField CommandName="Edit" Text="Contactar" />
        </Columns>
    </asp:GridView>
</asp:Content>
