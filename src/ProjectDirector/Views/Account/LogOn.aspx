<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<html>
<head><title>Sign in</title></head>
<body>
    <h1>Sign in</h1>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <p>User name <%= Html.TextBox("userName") %></p>
        <p>Password <%= Html.Password("password") %></p>
        <input type="submit" value="Sign in" />
    <% } %>
    <p><%= Html.ActionLink("Register", "Register") %></p>
</body>
</html>
