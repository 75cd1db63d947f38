/*
 * Carries either a page of employees with its paging figures, or one employee and its address,
 * along with the lookup lists a returned edit form is given.
 */
using System.Collections.Generic;
using ProjectDirector.Domain.Entities;
using ProjectDirector.Web.Models;

namespace ProjectDirector.ViewModels
{
    public class EmployeeViewModel
    {
        public List<Employee> Employees { get; set; }
        public PagingInfo PagingInfo { get; set; }
        public Employee Employee { get; set; }
        public Address Address { get; set; }
        public List<Title> Titles { get; set; }
        public List<JobTitle> JobTitles { get; set; }
        public List<ContractType> ContractTypes { get; set; }
        public List<Country> Countries { get; set; }
    }
}
