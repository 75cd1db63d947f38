<%@ Page Inherits="System.Web.Mvc.ViewPage<ProjectDirector.ViewModels.EmployeeViewModel>" %>
<% var e = Model.Employee; %>
<html>
<head>
    <title>Edit employee</title>
    <link rel="stylesheet" href="/node_modules/jquery-ui-dist/jquery-ui.min.css" />
    <script src="/node_modules/jquery/dist/jquery.min.js"></script>
    <script src="/node_modules/jquery-ui-dist/jquery-ui.min.js"></script>
</head>
<body>
    <h1>Edit employee</h1>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <%= Html.Hidden("Employee.UserId", e.UserId) %>
        <p>Title <%= Html.DropDownList("Employee.TitleId", new SelectList(Model.Titles, "TitleId", "Name", e.TitleId)) %></p>
        <p>First name <%= Html.TextBox("Employee.FirstName", e.FirstName) %></p>
        <p>Last name <%= Html.TextBox("Employee.LastName", e.LastName) %></p>
        <p>Job title <%= Html.DropDownList("Employee.JobTitleId", new SelectList(Model.JobTitles, "JobTitleId", "Name", e.JobTitleId)) %></p>
        <p>Contract <%= Html.DropDownList("Employee.ContractTypeId", new SelectList(Model.ContractTypes, "ContractTypeId", "Name", e.ContractTypeId)) %></p>
        <p>Start date <%= Html.DatePicker("StartDate", "Employee.StartDate", string.Format("{0:dd/MM/yyyy}", e.StartDate)) %></p>
        <p>Finish date <%= Html.DatePicker("FinishDate", "Employee.FinishDate", string.Format("{0:dd/MM/yyyy}", e.FinishDate)) %></p>
        <p>Work phone <%= Html.TextBox("Employee.WorkPhone", e.WorkPhone) %></p>
        <p>Work email <%= Html.TextBox("Employee.WorkEmail", e.WorkEmail) %></p>
        <p>Mobile phone <%= Html.TextBox("Employee.MobilePhone", e.MobilePhone) %></p>
        <p>Private email <%= Html.TextBox("Employee.PrivateEmail", e.PrivateEmail) %></p>
        <input type="submit" value="Save" />
    <% } %>
</body>
</html>
