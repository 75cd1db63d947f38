/*
 * Serves the employee screens: a paged list, a details page, edit forms for an employee and for
 * their address, and a soft delete, all behind Authorize. Each action reads from or writes through
 * the injected repository and builds an EmployeeViewModel for its view. Employees are looked up by
 * comparing their UserId string with the id from the route or form. Post actions redirect to
 * Details or List when the repository reports at least one changed row. Otherwise they log through
 * DiagnosticLog and show the form again.
 */
using ProjectDirector.Domain.Abstracts;
using ProjectDirector.Domain.Concretes;
using ProjectDirector.Web.Models;
using ProjectDirector.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using ProjectDirector.Domain.Entities;

namespace ProjectDirector.Controllers
{
    public class EmployeeController : Controller
    {
        IProjectDirectorRepository repository = null;
        /// <summary>
        /// Rows per list page; it is also passed to PagingInfo, so the page links match the slice
        /// taken in List.
        /// </summary>
        int PageSize = 20;
       
        public EmployeeController(IProjectDirectorRepository _repository)
        {
            repository = _repository;
        }

        [Authorize]
        public ActionResult List([DefaultValue(1)] int page)
        {
            // Only rows whose IsDeleted is still null are listed. The whole sorted list is
            // materialised so TotalItems can count it.
            List<Employee> employees = repository.GetEmployees().Where(x=>x.IsDeleted == null).OrderBy(x => x.FirstName).ToList();

            // Page 3 with PageSize 20 skips 40 rows and shows rows 41 to 60. A page past the end
            // yields an empty slice with the same TotalItems.
            EmployeeViewModel model = new EmployeeViewModel
            {
                Employees = employees.Skip((page - 1) * PageSize).Take(PageSize).ToList(),
                PagingInfo = new PagingInfo
                {
                    CurrentPage = page,
                    ItemsPerPage = PageSize,
                    TotalItems = employees.Count()
                },
            };

            return View(model);
        }

        [Authorize]
        public ActionResult Details(string id)
        {
            // The route id is compared with UserId.ToString(), so it must be written in that same
            // form; SingleOrDefault throws if two employees match.
            Employee employee = repository.GetEmployees().SingleOrDefault(x => x.UserId.ToString() == id);
            if (employee == null)
                return HttpNotFound();
            // The address is found through the employee's AddressId and may be null when no
            // address row matches.
            EmployeeViewModel model = new EmployeeViewModel
            {
                Employee = employee,
                Address = repository.GetAddress().SingleOrDefault(x=>x.AddressId == employee.AddressId)
            };
            return View(model);
        }

        [Authorize]
        public ActionResult Edit(string id)
        {
            EmployeeViewModel model = FillEmployeeViewModelForUpdate(id);
            if (model.Employee == null)
                return HttpNotFound();
            return View(model);
        }

        /// <summary>
        /// Loads the employee plus the title, job title and contract type lists that the edit form
        /// offers as choices; Employee is null when no id matches.
        /// </summary>
        private EmployeeViewModel FillEmployeeViewModelForUpdate(string id)
        {
            return new EmployeeViewModel
            {
                Employee = repository.GetEmployees().SingleOrDefault(x => x.UserId.ToString() == id),
                Titles = repository.GetTitles(),
                JobTitles = repository.GetJobTitles(),
                ContractTypes = repository.GetContractTypes()
            };
        }

        [HttpPost, Authorize]
        public ActionResult Edit(EmployeeViewModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // A fresh Employee is built from the posted fields plus audit values:
                    // UpdatedBy is the signed-in user's membership key cast to Guid, and
                    // DateUpdated is the server's local time.
                    Employee employee = new Employee
                    {
                        UserId = model.Employee.UserId,
                        TitleId = model.Employee.TitleId,
                        FirstName = model.Employee.FirstName,
                        LastName = model.Employee.LastName,
                        StartDate = model.Employee.StartDate,
                        JobTitleId = model.Employee.JobTitleId,
                        ContractTypeId = model.Employee.ContractTypeId,
                        WorkPhone = model.Employee.WorkPhone,
                        WorkEmail = model.Employee.WorkEmail,
                        MobilePhone = model.Employee.MobilePhone,
                        PrivateEmail = model.Employee.PrivateEmail,
                        UpdatedBy = (Guid)System.Web.Security.Membership.GetUser(User.Identity.Name).ProviderUserKey,
                        DateUpdated = System.DateTime.Now

                    };
                    // FinishDate is copied only when posted, so an empty field leaves the new
                    // object's default in place.
                    if (model.Employee.FinishDate != null)
                        employee.FinishDate = model.Employee.FinishDate;

                    // A count above zero means the repository saved the row; zero falls through to
                    // the reload at the end.
                    if (repository.UpdateEmployee(employee) > 0)
                    {
                        return RedirectToAction("Details",new { id = model.Employee.UserId.ToString()});
                    }
                }
                else
                {
                    // Validation errors are logged, and the form is rebuilt from the stored
                    // employee and the lookup lists.
                    ModelStateError("Edit");
                    return View(FillEmployeeViewModelForUpdate(model.Employee.UserId.ToString()));
                }
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }
            // Reached after an exception or a zero update count: the GET Edit reloads the stored
            // employee, or returns 404 if it no longer exists.
            return Edit(model.Employee.UserId.ToString());
        }

        [Authorize]
        public ActionResult EditAddress(int id)
        {
            EmployeeViewModel model = FillAddressModel(id);
            if (model.Employee == null)
                return HttpNotFound();
            return View(model);
        }

        /// <summary>
        /// Here id is an AddressId: the employee is found by the address they point to, and the
        /// country list fills the form's choices.
        /// </summary>
        private EmployeeViewModel FillAddressModel(int id)
        {
            return new EmployeeViewModel
            {
                Employee = repository.GetEmployees().SingleOrDefault(x => x.AddressId == id),
                Address = repository.GetAddress().SingleOrDefault(x=>x.AddressId == id),
                Countries = repository.GetCountries()
            };
        }

        [HttpPost,Authorize]
        public ActionResult EditAddress(EmployeeViewModel model)
        {
            try
            {
                // Only the address fields are saved; the posted Employee supplies just the UserId
                // for the redirect.
                Address address = new Address
                {
                    AddressId = model.Address.AddressId,
                    Address1 = model.Address.Address1,
                    Address2 = model.Address.Address2,
                    Town = model.Address.Town,
                    PostalCode = model.Address.PostalCode,
                    CountryId = model.Address.CountryId
                };

                if (repository.UpdateAddress(address) > 0)
                {
                    return RedirectToAction("Details",new{id = model.Employee.UserId.ToString()});
                }
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex); 
            }
            
            // After an exception or a zero count, the form is rebuilt from stored data for the
            // same AddressId.
            return View(FillAddressModel(model.Address.AddressId));
        }

        [HttpPost, Authorize]
        public RedirectToRouteResult Delete(FormCollection form)
        {
            Employee employee = null;
            // An empty form skips the lookup and leaves employee null, so the final check sends
            // the user to List.
            if (form.Count > 0)
            { 
                // The id arrives in the form field named Employee.UserId and is matched by string,
                // as in Details.
                string id = form["Employee.UserId"].ToString();
                employee = repository.GetEmployees().SingleOrDefault(x => x.UserId.ToString() == id);
                if (employee == null)
                    return RedirectToAction("List");
                // The row is flagged rather than removed, which drops it from List because
                // IsDeleted is no longer null.
                employee.IsDeleted = true;
                employee.UpdatedBy = (Guid)System.Web.Security.Membership.GetUser(User.Identity.Name).ProviderUserKey;
                employee.DateUpdated = DateTime.Now;
                if (repository.DeleteEmployee(employee) > 0)
                { 
                    return RedirectToAction("List");
                }
            }
            if (employee == null)
                return RedirectToAction("List");
            // The delete was not saved, so the user goes back to the employee's details.
            return RedirectToAction("Details",new{id = employee.UserId.ToString()});
        }

        /// <summary>
        /// Gathers every ModelState error into one text block tagged with the action name, and logs
        /// it only when at least one error exists.
        /// </summary>
        private void ModelStateError(string actionName)
        {
            // Failures while building or logging the message are caught and logged, so they never
            // escape into the calling action.
            try
            {
                StringBuilder sb = new StringBuilder();
            
            foreach (var modelState in ViewData.ModelState.Values)
            {
                foreach (var error in modelState.Errors)
                {
                    sb.AppendLine("Error Source: " + actionName);
                    sb.AppendLine("Exception: " + error.ErrorMessage);
                    sb.AppendLine("Exception: " + error.Exception + Environment.NewLine);
                }
            }
            if(sb.Length > 0)
                DiagnosticLog.LogModelError(sb.ToString());
            }

            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }
        }
    }
}
