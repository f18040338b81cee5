<%-- Mono's FormsAuthentication sends a sign-in without a ReturnUrl here instead of to defaultUrl: open the default view. --%>
<%@ Page Language="C#" %>
<% com.syvoto.controllers.NavigationController.OpenView(com.syvoto.configuration.CruxConfigurationManager.GetApplicationDefaultView()); %>
