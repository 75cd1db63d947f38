<%@ Page Inherits="System.Web.Mvc.ViewPage<ProjectDirector.ViewModels.EmployeeViewModel>" %>
<html>
<head><title>Employees</title></head>
<body>
    <p><%= Html.ActionLink("Sign out", "LogOff", "Account") %></p>
    <h1>Employees</h1>
    <table>
    <% foreach (var employee in Model.Employees) { %>
        <tr><td><%= Html.ActionLink(employee.FirstName + " " + employee.LastName, "Details", new { id = employee.UserId }) %></td></tr>
    <% } %>
    </table>
    <%= Html.PageLinks(Model.PagingInfo, page => Url.Action("List", new { page })) %>
</body>
</html>
