<%@ Control Language="C#" Inherits="Controls_Common_Navigation" %>
