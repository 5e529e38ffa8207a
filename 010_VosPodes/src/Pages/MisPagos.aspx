<%@ Page Title="Mis Pagos" Language="C#" MasterPageFile="~/Front_End/Site.Master" AutoEventWireup="true" CodeBehind="MisPagos.aspx.cs" Inherits="Vos_Podes.Pages.MisPagos" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Mis Pagos</h2>
    <asp:GridView ID="gvPagos" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" EmptyDataText="No hay pagos.">
        <Columns>
            <asp:BoundField DataField="Date" HeaderText="Fecha" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:TemplateField HeaderText="Abono"><ItemTemplate><%# Eval("Subscription.Period") %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Price" HeaderText="Precio" DataFormatString="{0:0.00}" />
        </Columns>
    </asp:GridView>
</asp:Content>
