/*
 * Declares data access for countries, job titles, contract types, business types, titles,
 * employees, addresses, customers and contacts. Lookup tables come back as materialized lists,
 * while employees, addresses and customers come back as queryables. Writes report their outcome as
 * an int.
 */
using System.Linq;
using System.Collections.Generic;
using ProjectDirector.Domain.Entities;

namespace ProjectDirector.Domain.Abstracts
{
    public interface IProjectDirectorRepository
    {
        List<Country> GetCountries();

        List<JobTitle> GetJobTitles();

        List<ContractType> GetContractTypes();

        List<BusinessType> GetBusinessTypes();

        List<Title> GetTitles();

        /// <summary>
        /// Returning IQueryable lets callers add filters or paging before the query runs.
        /// </summary>
        IQueryable<Employee> GetEmployees();

        IQueryable<Address> GetAddress();

        IQueryable<Customer> GetCustomers();

        int AddCustomer(Customer customer, Address address);

        int AddEmployee(Employee employee, Address address);

        int UpdateEmployee(Employee employee);
                
        int AddContact(Contact contact);

        int UpdateAddress(Address address);

        int DeleteEmployee(Employee employee);

        int DeleteCustomer(Customer _customer);

        int UpdateCustomer(Customer _customer, Address _address);

        List<Contact> GetContactsByCustomer(int id);
    }
}
