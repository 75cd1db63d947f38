/*
 * Reads and writes lookup tables, employees, customers, addresses and contacts through one LINQ to
 * SQL DataContext. The context is created in the constructor and shared by every method, so
 * pending inserts and tracked edits stay on it between calls. Each write method catches any
 * exception, logs it with DiagnosticLog and returns 0, and it returns 1 only after its change is
 * submitted. Adds save the address first to get its key, updates copy fields onto the loaded row,
 * and deletes only set a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProjectDirector.Domain.Abstracts;
using ProjectDirector.Domain.Entities;

namespace ProjectDirector.Domain.Concretes
{
    public partial class ProjectDirectorRepository : IProjectDirectorRepository
    {
        /// <summary>
        /// Every entity returned by this context stays tracked by it, which is why the update
        /// methods can assign fields on a loaded row and then just submit.
        /// </summary>
        private ProjectDirectorModelDataContext ctx = null;

        public ProjectDirectorRepository(string connection)
        {
            ctx = new ProjectDirectorModelDataContext(connection);
        }

        #region IProjectDirectorRepository Members

        /// <summary>
        /// ToList runs the query now, so later changes to the table do not show up in the returned
        /// list.
        /// </summary>
        public List<Country> GetCountries()
        {
            return ctx.Countries.ToList();
        }

        public List<JobTitle> GetJobTitles()
        {
            return ctx.JobTitles.ToList();
        }

        public List<ContractType> GetContractTypes()
        {
            return ctx.ContractTypes.ToList();
        }

        public List<BusinessType> GetBusinessTypes()
        {
            return ctx.BusinessTypes.ToList();
        }

        public List<Title> GetTitles()
        {
            return ctx.Titles.ToList();
        }

        /// <summary>
        /// AsQueryable hands back a deferred query: filters the caller adds become SQL and run only
        /// on enumeration, against this repository's context, so the repository must still be in
        /// use then.
        /// </summary>
        public IQueryable<Employee> GetEmployees()
        {
            return ctx.Employees.AsQueryable();
        }

        public IQueryable<Address> GetAddress()
        {
            return ctx.Addresses.AsQueryable();
        }

        public IQueryable<Customer> GetCustomers()
        {            
            return ctx.Customers.AsQueryable();
        }        
       
        /// <summary>
        /// Returns 1 only when both rows were submitted; a null address or employee, an AddressId
        /// not above 0, or any exception gives 0.
        /// </summary>
        public int AddEmployee(Employee employee, Address address)
        {
            try
            {
                //insert into Address
                if (address != null)
                {
                    ctx.Addresses.InsertOnSubmit(address);
                    // Submitting before the employee is added is what the key check below depends
                    // on; it expects SubmitChanges to have filled in AddressId.
                    SaveChanges();

                    //insert into Employee
                    if (address.AddressId > 0)
                    {
                        if (employee != null)
                        {
                            // Links the employee to the address just saved: if the address got
                            // AddressId 42, the new employee row stores AddressId 42.
                            employee.AddressId = address.AddressId;
                            ctx.Employees.InsertOnSubmit(employee);
                            SaveChanges();

                            return 1;
                        }
                    } 
                }   
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }
            return 0;
        }

        /// <summary>
        /// Same two-step flow as AddEmployee: the address is submitted first, then the customer
        /// takes its AddressId and is submitted separately.
        /// </summary>
        public int AddCustomer(Customer customer, Address address)
        {
            try
            {
                //insert into Address
                if (address != null)
                {
                    ctx.Addresses.InsertOnSubmit(address);
                    SaveChanges();

                    //insert into Customer
                    if (address.AddressId > 0)
                    {
                        if (customer != null)
                        {
                            customer.AddressId = address.AddressId;
                            ctx.Customers.InsertOnSubmit(customer);
                            SaveChanges();

                            return 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }

            return 0;
        }

        public int UpdateEmployee(Employee employee)
        {
            try
            {
                if (employee != null)
                {
                    // SingleOrDefault returns null when no row has this UserId, which leads to 0,
                    // and throws when several do, which is caught and also gives 0.
                    var query = ctx.Employees.SingleOrDefault(x => x.UserId == employee.UserId);

                    if (query != null)
                    {
                        query.TitleId = employee.TitleId;
                        query.FirstName = employee.FirstName;
                        query.LastName = employee.LastName;
                        query.StartDate = employee.StartDate;

                        // This method can set a finish date but not clear it: a null FinishDate in
                        // the input leaves the stored value as it was.
                        if (employee.FinishDate.HasValue)
                            query.FinishDate = employee.FinishDate.Value;

                        query.JobTitleId = employee.JobTitleId;
                        query.ContractTypeId = employee.ContractTypeId;
                        query.WorkPhone = employee.WorkPhone;
                        query.WorkEmail = employee.WorkEmail;
                        query.MobilePhone = employee.MobilePhone;
                        query.PrivateEmail = employee.PrivateEmail;
                        query.UpdatedBy = employee.UpdatedBy;
                        query.DateUpdated = employee.DateUpdated;
                        
                        SaveChanges();

                        return 1;
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }
            return 0;
        }

        public int UpdateAddress(Address address)
        {
            try
            {
                if (address != null)
                {
                    // Only the five address fields below are copied, so every other column on the
                    // stored row keeps its value.
                    var query = ctx.Addresses.SingleOrDefault(x => x.AddressId == address.AddressId);

                    if (query != null)
                    {
                        query.Address1 = address.Address1;
                        query.Address2 = address.Address2;
                        query.Town = address.Town;
                        query.PostalCode = address.PostalCode;
                        query.CountryId = address.CountryId;

                        SaveChanges();

                        return 1;
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }
            return 0;
        }

        /// <summary>
        /// A soft delete: the row stays and only IsDeleted plus the audit fields are copied, so
        /// passing IsDeleted false here restores the employee.
        /// </summary>
        public int DeleteEmployee(Employee employee)
        {
            try
            {
                if (employee != null)
                {
                    var query = ctx.Employees.SingleOrDefault(x => x.UserId == employee.UserId);

                    if (query != null)
                    {
                        query.IsDeleted = employee.IsDeleted;
                        query.UpdatedBy = employee.UpdatedBy;
                        query.DateUpdated = employee.DateUpdated;

                        SaveChanges();

                        return 1;
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }
            return 0;
        }

        public int DeleteCustomer(Customer _customer)
        {
            try
            {
                if (_customer != null)
                {
                    var query = ctx.Customers.SingleOrDefault(x => x.CustomerId == _customer.CustomerId);

                    if (query != null)
                    {
                        query.IsDeleted = _customer.IsDeleted;
                        query.UpdatedBy = _customer.UpdatedBy;
                        query.DateUpdated = _customer.DateUpdated;

                        SaveChanges();

                        return 1;
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }
            return 0;
        }

        /// <summary>
        /// Needs both arguments; each row is looked up and submitted on its own, so the customer
        /// change is already saved if the address is missing. A found address with no matching
        /// customer is still updated but gives 0.
        /// </summary>
        public int UpdateCustomer(Customer _customer, Address _address)
        {            
            try
            {
                if (_customer != null && _address != null)
                {
                    var query_customer = ctx.Customers.SingleOrDefault(x => x.CustomerId == _customer.CustomerId);

                    if (query_customer != null)
                    {
                        query_customer.CompanyName = _customer.CompanyName;
                        query_customer.BusinessTypeId = _customer.BusinessTypeId;
                        query_customer.Telephone = _customer.Telephone;
                        // Null or empty values are stored as the text N/A, e.g. an Email of ""
                        // becomes "N/A"; FaxNumber and WebSite follow the same rule.
                        query_customer.Email = string.IsNullOrEmpty(_customer.Email) ? "N/A" : _customer.Email;
                        query_customer.FaxNumber = string.IsNullOrEmpty(_customer.FaxNumber) ? "N/A" : _customer.FaxNumber;
                        query_customer.WebSite = string.IsNullOrEmpty(_customer.WebSite) ? "N/A" : _customer.WebSite;
                        query_customer.UpdatedBy = _customer.UpdatedBy;
                        query_customer.DateUpdated = _customer.DateUpdated;

                        SaveChanges();
                    }

                    var query_address = ctx.Addresses.SingleOrDefault(x => x.AddressId == _address.AddressId);

                    if (query_address != null)
                    {
                        query_address.Address1 = _address.Address1;
                        query_address.Address2 = _address.Address2;
                        query_address.Town = _address.Town;
                        query_address.PostalCode = _address.PostalCode;
                        query_address.CountryId = _address.CountryId;

                        SaveChanges();

                        if (query_customer != null)
                            return 1;
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }

            return 0;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Every write goes through here, so each call submits all changes pending on the shared
        /// context, not only those made by the calling method.
        /// </summary>
        private void SaveChanges()
        {
            ctx.SubmitChanges();
        }

        #endregion

        #region IProjectDirectorRepository Members

        /// <summary>
        /// The filter runs in the database and the result is materialized; an id with no contacts
        /// gives an empty list.
        /// </summary>
        public List<Contact> GetContactsByCustomer(int id)
        {
            return ctx.Contacts.Where(x => x.CustomerId == id).ToList();
        }

        /// <summary>
        /// The contact is inserted as given, with no check of its CustomerId; 1 after submitting, 0
        /// for null input or when the submit throws.
        /// </summary>
        public int AddContact(Contact contact)
        {
            try
            {
                if (contact != null)
                {
                    ctx.Contacts.InsertOnSubmit(contact);
                    SaveChanges();

                    return 1;
                }
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(ex);
            }
            return 0;
        }

        #endregion
    }
}
