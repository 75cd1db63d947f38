using System;
using System.IO;
using System.Linq;
using ProjectDirector.Domain.Entities;
using Xunit;

namespace ProjectDirector.Tests
{
    public class RepositoryTests
    {
        static readonly Guid Alan = new Guid("2c3b7a0e-0f5e-4d4a-9a51-5f0e1c3b7a01");

        static Employee NewEmployee()
        {
            return new Employee { UserId = Guid.NewGuid(), TitleId = 2, FirstName = "Dora", LastName = "Evans",
                StartDate = new DateTime(2020, 1, 6), JobTitleId = 2, ContractTypeId = 1, DateUpdated = DateTime.Now };
        }

        static Address NewAddress()
        {
            return new Address { Address1 = "5 Mill Lane", Town = "Leeds", PostalCode = "LS1 1AA", CountryId = 1 };
        }

        static Customer NewCustomer()
        {
            return new Customer { CompanyName = "Acme", BusinessTypeId = 1, Telephone = "0113 496 0000", Email = "info@acme.example",
                DateUpdated = DateTime.Now };
        }

        [Fact]
        public void AddEmployeeStoresTheAddressAndTheEmployeePointingAtIt()
        {
            var employee = NewEmployee();
            Assert.Equal(1, Database.Fresh().AddEmployee(employee, NewAddress()));

            var repository = Database.Reopen();
            var stored = repository.GetEmployees().Single(x => x.UserId == employee.UserId);
            Assert.Equal("Dora", stored.FirstName);
            Assert.Equal(new DateTime(2020, 1, 6), stored.StartDate);
            Assert.Equal("Leeds", repository.GetAddress().Single(x => x.AddressId == stored.AddressId).Town);
        }

        [Fact]
        public void UpdateEmployeeChangesTheFieldsAndKeepsTheFinishDateWhenNoneIsGiven()
        {
            var repository = Database.Fresh();
            var finish = NewEmployee();
            finish.UserId = Alan;
            finish.FinishDate = new DateTime(2021, 12, 31);
            repository.UpdateEmployee(finish);

            var employee = NewEmployee();
            employee.UserId = Alan;
            Assert.Equal(1, Database.Reopen().UpdateEmployee(employee));

            var stored = Database.Reopen().GetEmployees().Single(x => x.UserId == Alan);
            Assert.Equal("Evans", stored.LastName);
            Assert.Equal(2, stored.TitleId);
            Assert.Equal(new DateTime(2021, 12, 31), stored.FinishDate);
        }

        [Fact]
        public void UpdateAddressChangesTheAddress()
        {
            var address = NewAddress();
            address.AddressId = 2;
            Assert.Equal(1, Database.Fresh().UpdateAddress(address));

            var stored = Database.Reopen().GetAddress().Single(x => x.AddressId == 2);
            Assert.Equal("5 Mill Lane", stored.Address1);
            Assert.Equal(1, stored.CountryId);
        }

        [Fact]
        public void DeleteEmployeeKeepsTheRowMarkedDeleted()
        {
            var by = Guid.NewGuid();
            Assert.Equal(1, Database.Fresh().DeleteEmployee(new Employee { UserId = Alan, IsDeleted = true, UpdatedBy = by }));

            var stored = Database.Reopen().GetEmployees().Single(x => x.UserId == Alan);
            Assert.True(stored.IsDeleted);
            Assert.Equal(by, stored.UpdatedBy);
        }

        [Fact]
        public void AddCustomerStoresTheAddressAndTheCustomerPointingAtIt()
        {
            var customer = NewCustomer();
            Assert.Equal(1, Database.Fresh().AddCustomer(customer, NewAddress()));

            var repository = Database.Reopen();
            var stored = repository.GetCustomers().Single(x => x.CustomerId == customer.CustomerId);
            Assert.Equal("Acme", stored.CompanyName);
            Assert.Equal("Leeds", repository.GetAddress().Single(x => x.AddressId == stored.AddressId).Town);
        }

        [Fact]
        public void UpdateCustomerStoresEmptyContactFieldsAsNotApplicable()
        {
            var customer = NewCustomer();
            var address = NewAddress();
            Database.Fresh().AddCustomer(customer, address);

            var changed = new Customer { CustomerId = customer.CustomerId, CompanyName = "Acme Ltd", Email = "", WebSite = "acme.example" };
            var moved = NewAddress();
            moved.AddressId = address.AddressId;
            moved.Town = "York";
            Assert.Equal(1, Database.Reopen().UpdateCustomer(changed, moved));

            var repository = Database.Reopen();
            var stored = repository.GetCustomers().Single();
            Assert.Equal("Acme Ltd", stored.CompanyName);
            Assert.Equal("N/A", stored.Email);
            Assert.Equal("N/A", stored.FaxNumber);
            Assert.Equal("acme.example", stored.WebSite);
            Assert.Equal("York", repository.GetAddress().Single(x => x.AddressId == address.AddressId).Town);
        }

        [Fact]
        public void DeleteCustomerKeepsTheRowMarkedDeleted()
        {
            var customer = NewCustomer();
            Database.Fresh().AddCustomer(customer, NewAddress());

            Assert.Equal(1, Database.Reopen().DeleteCustomer(new Customer { CustomerId = customer.CustomerId, IsDeleted = true }));

            Assert.True(Database.Reopen().GetCustomers().Single().IsDeleted);
        }

        [Fact]
        public void AddContactIsListedUnderItsCustomerOnly()
        {
            var repository = Database.Fresh();
            repository.AddContact(new Contact { CustomerId = 7, Name = "Someone Else" });

            Assert.Equal(1, repository.AddContact(new Contact { CustomerId = 3, Name = "Fay Green" }));

            Assert.Equal("Fay Green", Database.Reopen().GetContactsByCustomer(3).Single().Name);
            Assert.Empty(Database.Reopen().GetContactsByCustomer(4));
        }

        [Fact]
        public void LookupsReadTheirRows()
        {
            var repository = Database.Fresh();

            Assert.Equal("United Kingdom", repository.GetCountries().Single(x => x.CountryId == 1).Name);
            Assert.Contains(repository.GetJobTitles(), x => x.Name == "Developer");
            Assert.Contains(repository.GetContractTypes(), x => x.Name == "Permanent");
            Assert.Contains(repository.GetBusinessTypes(), x => x.Name == "Retail");
            Assert.Contains(repository.GetTitles(), x => x.Name == "Dr");
        }

        [Fact]
        public void MissingInputOrRowReturnsZero()
        {
            var repository = Database.Fresh();

            Assert.Equal(0, repository.AddEmployee(NewEmployee(), null));
            Assert.Equal(0, repository.AddCustomer(NewCustomer(), null));
            Assert.Equal(0, repository.AddContact(null));
            Assert.Equal(0, repository.UpdateEmployee(NewEmployee()));
            Assert.Equal(0, repository.UpdateAddress(new Address { AddressId = 99 }));
            Assert.Equal(0, repository.DeleteEmployee(null));
            Assert.Equal(0, repository.DeleteCustomer(new Customer { CustomerId = 99 }));
        }

        [Fact]
        public void FailureIsLoggedOnlyWhenTheLogFileExists()
        {
            var duplicate = NewEmployee();
            duplicate.UserId = Alan;
            File.Delete("App_Data/Error.log");
            Assert.Equal(0, Database.Fresh().AddEmployee(duplicate, NewAddress()));
            Assert.False(File.Exists("App_Data/Error.log"));

            File.WriteAllText("App_Data/Error.log", "earlier entry\n");
            Assert.Equal(0, Database.Fresh().AddEmployee(duplicate, NewAddress()));

            string log = File.ReadAllText("App_Data/Error.log");
            Assert.StartsWith("earlier entry\n", log);
            Assert.Contains("Error Log - Date and Time of exception: ", log);
        }
    }
}
