<%@ Application Codebehind="src/Global.asax.cs" Inherits="Api_Web.WebApiApplication" Language="C#" %>
