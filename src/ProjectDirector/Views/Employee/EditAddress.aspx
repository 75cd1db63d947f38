<%@ Page Inherits="System.Web.Mvc.ViewPage<ProjectDirector.ViewModels.EmployeeViewModel>" %>
<% var a = Model.Address; %>
<html>
<head><title>Edit address</title></head>
<body>
    <h1>Edit address</h1>
    <% using (Html.BeginForm()) { %>
        <%= Html.Hidden("Address.AddressId", a.AddressId) %>
        <%= Html.Hidden("Employee.UserId", Model.Employee.UserId) %>
        <p>Address <%= Html.TextBox("Address.Address1", a.Address1) %> <%= Html.TextBox("Address.Address2", a.Address2) %></p>
        <p>Town <%= Html.TextBox("Address.Town", a.Town) %></p>
        <p>Postal code <%= Html.TextBox("Address.PostalCode", a.PostalCode) %></p>
        <p>Country <%= Html.DropDownList("Address.CountryId", new SelectList(Model.Countries, "CountryId", "Name", a.CountryId)) %></p>
        <input type="submit" value="Save" />
    <% } %>
</body>
</html>
