<%@ Page Inherits="System.Web.Mvc.ViewPage<ProjectDirector.ViewModels.EmployeeViewModel>" %>
<% var e = Model.Employee; var a = Model.Address; %>
<html>
<head><title>Employee</title></head>
<body>
    <p><%= Html.ActionLink("Employees", "List") %></p>
    <h1><%: e.FirstName %> <%: e.LastName %></h1>
    <p>From <%= string.Format("{0:dd/MM/yyyy}", e.StartDate) %> to <%= string.Format("{0:dd/MM/yyyy}", e.FinishDate) %></p>
    <p>Work: <%: e.WorkPhone %> <%: e.WorkEmail %>. Private: <%: e.MobilePhone %> <%: e.PrivateEmail %></p>
    <p><%: a.Address1 %>, <%: a.Address2 %>, <%: a.Town %>, <%: a.PostalCode %>, <%: a.Country.Name %></p>
    <p><%= Html.ActionLink("Edit", "Edit", new { id = e.UserId }) %> <%= Html.ActionLink("Edit address", "EditAddress", new { id = e.AddressId }) %></p>
    <% using (Html.BeginForm("Delete", "Employee")) { %>
        <%= Html.Hidden("Employee.UserId", e.UserId) %>
        <input type="submit" value="Delete" />
    <% } %>
</body>
</html>
