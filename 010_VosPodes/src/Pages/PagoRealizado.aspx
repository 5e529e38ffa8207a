<%@ Page Title="Pago Realizado" Language="C#" AutoEventWireup="true" CodeBehind="PagoRealizado.aspx.cs" Inherits="Vos_Podes.Pages.PagoRealizado" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Pago Realizado - Vos Podes</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Pago realizado</h2>
        <p>Gracias, registramos el pago de su abono.</p>
        <p><a runat="server" href="~/Pages/MisPagos.aspx">Ver mis pagos</a> | <a runat="server" href="~/Default.aspx">Volver al inicio</a></p>
    </form>
</body>
</html>
