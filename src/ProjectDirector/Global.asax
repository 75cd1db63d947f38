<%@ Application Inherits="ProjectDirector.MvcApplication" Language="C#" %>
