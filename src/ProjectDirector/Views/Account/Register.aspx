<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<html>
<head><title>Register</title></head>
<body>
    <h1>Register</h1>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <p>User name <%= Html.TextBox("userName") %></p>
        <p>Email <%= Html.TextBox("email") %></p>
        <p>Password <%= Html.Password("password") %></p>
        <input type="submit" value="Register" />
    <% } %>
</body>
</html>
