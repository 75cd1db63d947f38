/*
 * Checks ProjectDirectorRepository against a freshly built database, writing through one
 * repository and reading back through another from Database.Reopen so results come from the file.
 * Each write is expected to return 1 on success and 0 when its input is null, its row is missing
 * or the save fails. The last test checks that a failed save appends to App_Data/Error.log only if
 * that file already exists.
 */
using System;
using System.IO;
using System.Linq;
using ProjectDirector.Domain.Entities;
using Xunit;

namespace ProjectDirector.Tests
{
    public class RepositoryTests
    {
        static Employee NewEmployee(Guid id)
        {
            return new Employee { UserId = id, TitleId = 2, FirstName = "Dora", StartDate = new DateTime(2020, 1, 6) };
        }

        static Address NewAddress(int id = 0)
        {
            // An id of 0 leaves the key for the database to generate; a given id names an existing
            // row to update.
            return new Address { AddressId = id, Address1 = "5 Mill Lane", Town = "Leeds", CountryId = 2 };
        }

        [Fact]
        public void AddEmployeeStoresTheAddressAndTheEmployeePointingAtIt()
        {
            var employee = NewEmployee(Guid.NewGuid());
            // The reads below expect the stored employee's AddressId to lead to the new Leeds
            // address.
            Assert.Equal(1, Database.Fresh().AddEmployee(employee, NewAddress()));

            var repository = Database.Reopen();
            var stored = repository.GetEmployees().Single(x => x.UserId == employee.UserId);
            Assert.Equal(new DateTime(2020, 1, 6), stored.StartDate);
            Assert.Equal("Leeds", repository.GetAddress().Single(x => x.AddressId == stored.AddressId).Town);
        }

        [Fact]
        public void UpdateEmployeeKeepsTheFinishDateWhenNoneIsGiven()
        {
            var finished = NewEmployee(Database.Alan);
            finished.FinishDate = new DateTime(2021, 12, 31);
            // Alan already exists, so this update only gives him a finish date first.
            Database.Fresh().UpdateEmployee(finished);

            // This update passes a null finish date; the checks below expect FirstName to be
            // overwritten but the earlier finish date kept.
            Assert.Equal(1, Database.Reopen().UpdateEmployee(NewEmployee(Database.Alan)));

            var stored = Database.Reopen().GetEmployees().Single(x => x.UserId == Database.Alan);
            Assert.Equal("Dora", stored.FirstName);
            Assert.Equal(new DateTime(2021, 12, 31), stored.FinishDate);
        }

        [Fact]
        public void CustomerIsAddedUpdatedWithNotApplicableForEmptyFieldsAndSoftDeleted()
        {
            var customer = new Customer { CompanyName = "Acme", Email = "info@acme.example" };
            var address = NewAddress();
            // The lines below rely on AddCustomer filling the generated CustomerId and AddressId
            // back into the objects passed in.
            Assert.Equal(1, Database.Fresh().AddCustomer(customer, address));

            var changed = new Customer { CustomerId = customer.CustomerId, Email = "", WebSite = "acme.example" };
            Assert.Equal(1, Database.Reopen().UpdateCustomer(changed, NewAddress(address.AddressId)));
            var stored = Database.Reopen().GetCustomers().Single();
            Assert.Equal(address.AddressId, stored.AddressId);
            // An empty Email and a never-set FaxNumber are both stored as "N/A", while a filled
            // WebSite is kept.
            Assert.Equal(new[] { "N/A", "N/A", "acme.example" }, new[] { stored.Email, stored.FaxNumber, stored.WebSite });

            // Deleting only marks the row, which GetCustomers still returns with IsDeleted true.
            Assert.Equal(1, Database.Reopen().DeleteCustomer(new Customer { CustomerId = customer.CustomerId, IsDeleted = true }));
            Assert.True(Database.Reopen().GetCustomers().Single().IsDeleted);
        }

        [Fact]
        public void ContactsAndLookupsAreRead()
        {
            var repository = Database.Fresh();
            // A contact for another customer, so the query for customer 3 must filter it out.
            repository.AddContact(new Contact { CustomerId = 7, Name = "Eve" });
            Assert.Equal(1, repository.AddContact(new Contact { CustomerId = 3, Name = "Fay" }));

            repository = Database.Reopen();
            Assert.Equal("Fay", repository.GetContactsByCustomer(3).Single().Name);
            Assert.Empty(repository.GetContactsByCustomer(4));
            // Index lookups depend on the order in which the schema's seeded lookup rows come
            // back.
            Assert.Equal("Ireland", repository.GetCountries()[1].Name);
            Assert.Equal(new[] { 3, 3, 3 }, new[] { repository.GetJobTitles().Count, repository.GetContractTypes().Count, repository.GetBusinessTypes().Count });
            Assert.Equal("Dr", repository.GetTitles()[3].Name);
        }

        [Fact]
        public void MissingInputOrRowReturnsZero()
        {
            var repository = Database.Fresh();

            // Null inputs and unknown keys must each give 0 rather than throw.
            Assert.Equal(0, repository.AddEmployee(NewEmployee(Guid.NewGuid()), null));
            Assert.Equal(0, repository.AddCustomer(new Customer(), null));
            Assert.Equal(0, repository.AddContact(null));
            Assert.Equal(0, repository.UpdateEmployee(NewEmployee(Guid.NewGuid())));
            Assert.Equal(0, repository.UpdateAddress(NewAddress(99)));
            Assert.Equal(0, repository.DeleteEmployee(null));
            Assert.Equal(0, repository.DeleteCustomer(new Customer { CustomerId = 99 }));
        }

        [Fact]
        public void FailureIsLoggedOnlyWhenTheLogFileExists()
        {
            File.Delete("App_Data/Error.log");
            // Alan's key is already taken, so this save fails and returns 0.
            Assert.Equal(0, Database.Fresh().AddEmployee(NewEmployee(Database.Alan), NewAddress()));
            Assert.False(File.Exists("App_Data/Error.log"));

            File.WriteAllText("App_Data/Error.log", "earlier\n");
            Assert.Equal(0, Database.Fresh().AddEmployee(NewEmployee(Database.Alan), NewAddress()));
            // The entry must follow the earlier text, so the log is appended to, not overwritten.
            Assert.Matches("^earlier\nError Log - Date and Time of exception: ", File.ReadAllText("App_Data/Error.log"));
        }
    }
}
