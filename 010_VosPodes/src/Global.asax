<%@ Application Codebehind="Global.asax.cs" Inherits="Vos_Podes.Global" Language="C#" %>
