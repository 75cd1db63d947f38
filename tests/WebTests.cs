/*
 * Calls AccountController and EmployeeController actions as if inside a web request, against the
 * test database, and checks both the results returned and what was stored. InRequest builds an
 * HttpContext over a dummy request and makes it HttpContext.Current, which forms authentication
 * reads. SignedIn creates a membership user and names them as the request's user, so the edit and
 * delete tests can expect UpdatedBy to hold that user's provider key.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using ProjectDirector.Controllers;
using ProjectDirector.Domain.Entities;
using ProjectDirector.ViewModels;
using Xunit;

namespace ProjectDirector.Tests
{
    public class WebTests
    {
        /// <summary>
        /// Gives the controller a request, signed in as the given user when one is named.
        /// </summary>
        static T InRequest<T>(T controller, string user = null) where T : Controller
        {
            // Gives the AppDomain the physical and virtual application root that ASP.NET otherwise
            // gets from its host, so the request and context below can be built in a test runner.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            var http = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            if (user != null)
                http.User = new GenericPrincipal(new GenericIdentity(user), null);
            HttpContext.Current = http;
            var request = new RequestContext(new HttpContextWrapper(http), new RouteData());
            controller.ControllerContext = new ControllerContext(request, controller);
            // AccountController.LogOn calls Url.IsLocalUrl, so the controller needs a UrlHelper on
            // this request.
            controller.Url = new UrlHelper(request);
            return controller;
        }

        [Fact]
        public void RegisteredUserSignsInWithTheRightPasswordOnly()
        {
            Database.Fresh();
            Assert.IsType<RedirectToRouteResult>(InRequest(new AccountController()).Register("ann", "ann@example.com", "secret1"));
            Assert.IsType<RedirectToRouteResult>(InRequest(new AccountController()).LogOn("ann", "secret1", null));

            var wrong = InRequest(new AccountController());
            // A wrong password gives back the view with a model error instead of a redirect.
            Assert.IsType<ViewResult>(wrong.LogOn("ann", "secret2", null));
            Assert.False(wrong.ModelState.IsValid);
        }

        [Fact]
        public void ListPagesTwentyEmployeesAndLeavesDeletedOnesOut()
        {
            var repository = Database.Fresh();
            // With Alan deleted, 22 employees remain: 20 on page one and 2 on page two, so
            // TotalPages is ceiling of 22 / 20, which is 2.
            for (int i = 0; i < 20; i++)
                repository.AddEmployee(new Employee { UserId = Guid.NewGuid(), FirstName = "Zed" + i }, new Address());
            repository.DeleteEmployee(new Employee { UserId = Database.Alan, IsDeleted = true });

            var controller = new EmployeeController(Database.Reopen());
            var first = (EmployeeViewModel)((ViewResult)controller.List(1)).Model;
            var second = (EmployeeViewModel)((ViewResult)controller.List(2)).Model;

            Assert.Equal(20, first.Employees.Count);
            // A seeded employee, not one of the Zed rows, comes first in the list's ordering.
            Assert.Equal("Brenda", first.Employees[0].FirstName);
            Assert.Equal(2, first.PagingInfo.TotalPages);
            Assert.Equal(2, second.Employees.Count);
        }

        static EmployeeController SignedIn(out Guid key)
        {
            Database.Fresh();
            MembershipCreateStatus status;
            // The provider key is a Guid here, and it is the value the tests compare with
            // UpdatedBy.
            key = (Guid)Membership.CreateUser("ann", "secret1", "ann@example.com", null, null, true, out status).ProviderUserKey;
            return InRequest(new EmployeeController(Database.Reopen()), "ann");
        }

        static Employee Stored()
        {
            return Database.Reopen().GetEmployees().Single(x => x.UserId == Database.Alan);
        }

        [Fact]
        public void DetailsShowsTheEmployeeWithItsAddressOrNotFound()
        {
            Guid key;
            var controller = SignedIn(out key);
            var model = (EmployeeViewModel)((ViewResult)controller.Details(Database.Alan.ToString())).Model;

            Assert.Equal("Alan", model.Employee.FirstName);
            Assert.Equal("United Kingdom", model.Address.Country.Name);
            // An id with no stored employee gives a not-found result instead of a view.
            Assert.IsType<HttpNotFoundResult>(controller.Details(Guid.NewGuid().ToString()));
        }

        [Fact]
        public void EditSavesThenShowsDetailsAndAnInvalidFormComesBackWithItsLists()
        {
            Guid key;
            var controller = SignedIn(out key);
            // The model carries no address, so Edit must save the employee alone.
            var model = new EmployeeViewModel { Employee = new Employee { UserId = Database.Alan, FirstName = "Alana", StartDate = new DateTime(2011, 12, 25) } };

            Assert.Equal("Details", ((RedirectToRouteResult)controller.Edit(model)).RouteValues["action"]);
            Assert.Equal(new DateTime(2011, 12, 25), Stored().StartDate);
            Assert.Equal(key, Stored().UpdatedBy);

            // The added error makes ModelState invalid, so Edit returns the form with its Titles,
            // JobTitles and ContractTypes lists filled again.
            controller.ModelState.AddModelError("Employee.StartDate", "The StartDate field is required.");
            var form = (EmployeeViewModel)((ViewResult)controller.Edit(model)).Model;
            Assert.Equal(new[] { 4, 3, 3 }, new[] { form.Titles.Count, form.JobTitles.Count, form.ContractTypes.Count });
        }

        [Fact]
        public void EditAddressSavesThenShowsDetails()
        {
            Guid key;
            // AddressId 1 names an address already stored, so this edits that row rather than
            // adding one.
            var model = new EmployeeViewModel { Employee = new Employee { UserId = Database.Alan }, Address = new Address { AddressId = 1, Town = "Cork", CountryId = 2 } };

            Assert.Equal("Details", ((RedirectToRouteResult)SignedIn(out key).EditAddress(model)).RouteValues["action"]);
            Assert.Equal("Cork", Database.Reopen().GetAddress().Single(x => x.AddressId == 1).Town);
        }

        [Fact]
        public void DeleteMarksTheEmployeeDeletedByTheUserThenShowsTheList()
        {
            Guid key;
            // Delete reads the employee key from the "Employee.UserId" form field.
            var result = SignedIn(out key).Delete(new FormCollection { { "Employee.UserId", Database.Alan.ToString() } });

            Assert.Equal("List", result.RouteValues["action"]);
            Assert.True(Stored().IsDeleted);
            Assert.Equal(key, Stored().UpdatedBy);
        }
    }
}
