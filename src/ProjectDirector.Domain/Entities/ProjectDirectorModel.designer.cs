using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ProjectDirector.Domain.Entities
{
    public partial class ProjectDirectorModelDataContext : DataContext
    {
        public ProjectDirectorModelDataContext(string connection) : base(connection) { }

        public Table<Country> Countries { get { return GetTable<Country>(); } }
        public Table<JobTitle> JobTitles { get { return GetTable<JobTitle>(); } }
        public Table<ContractType> ContractTypes { get { return GetTable<ContractType>(); } }
        public Table<BusinessType> BusinessTypes { get { return GetTable<BusinessType>(); } }
        public Table<Title> Titles { get { return GetTable<Title>(); } }
        public Table<Employee> Employees { get { return GetTable<Employee>(); } }
        public Table<Address> Addresses { get { return GetTable<Address>(); } }
        public Table<Customer> Customers { get { return GetTable<Customer>(); } }
        public Table<Contact> Contacts { get { return GetTable<Contact>(); } }
    }

    [Table(Name = "dbo.Country")]
    public partial class Country
    {
        [Column(IsPrimaryKey = true)] public int CountryId { get; set; }
        [Column] public string Name { get; set; }
    }

    [Table(Name = "dbo.JobTitle")]
    public partial class JobTitle
    {
        [Column(IsPrimaryKey = true)] public int JobTitleId { get; set; }
        [Column] public string Name { get; set; }
    }

    [Table(Name = "dbo.ContractType")]
    public partial class ContractType
    {
        [Column(IsPrimaryKey = true)] public int ContractTypeId { get; set; }
        [Column] public string Name { get; set; }
    }

    [Table(Name = "dbo.BusinessType")]
    public partial class BusinessType
    {
        [Column(IsPrimaryKey = true)] public int BusinessTypeId { get; set; }
        [Column] public string Name { get; set; }
    }

    [Table(Name = "dbo.Title")]
    public partial class Title
    {
        [Column(IsPrimaryKey = true)] public int TitleId { get; set; }
        [Column] public string Name { get; set; }
    }

    [Table(Name = "dbo.Employee")]
    public partial class Employee
    {
        [Column(IsPrimaryKey = true)] public Guid UserId { get; set; }
        [Column] public int TitleId { get; set; }
        [Column] public string FirstName { get; set; }
        [Column] public string LastName { get; set; }
        [Column] public DateTime StartDate { get; set; }
        [Column] public DateTime? FinishDate { get; set; }
        [Column] public int JobTitleId { get; set; }
        [Column] public int ContractTypeId { get; set; }
        [Column] public string WorkPhone { get; set; }
        [Column] public string WorkEmail { get; set; }
        [Column] public string MobilePhone { get; set; }
        [Column] public string PrivateEmail { get; set; }
        [Column] public int AddressId { get; set; }
        [Column] public bool? IsDeleted { get; set; }
        [Column] public Guid UpdatedBy { get; set; }
        [Column] public DateTime DateUpdated { get; set; }
    }

    [Table(Name = "dbo.Address")]
    public partial class Address
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int AddressId { get; set; }
        [Column] public string Address1 { get; set; }
        [Column] public string Address2 { get; set; }
        [Column] public string Town { get; set; }
        [Column] public string PostalCode { get; set; }
        [Column] public int CountryId { get; set; }

        private EntityRef<Country> country;
        [Association(Storage = "country", ThisKey = "CountryId", IsForeignKey = true)]
        public Country Country { get { return country.Entity; } set { country.Entity = value; } }
    }

    [Table(Name = "dbo.Customer")]
    public partial class Customer
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int CustomerId { get; set; }
        [Column] public string CompanyName { get; set; }
        [Column] public int BusinessTypeId { get; set; }
        [Column] public string Telephone { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string FaxNumber { get; set; }
        [Column] public string WebSite { get; set; }
        [Column] public int AddressId { get; set; }
        [Column] public bool? IsDeleted { get; set; }
        [Column] public Guid UpdatedBy { get; set; }
        [Column] public DateTime DateUpdated { get; set; }
    }

    [Table(Name = "dbo.Contact")]
    public partial class Contact
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ContactId { get; set; }
        [Column] public int CustomerId { get; set; }
        [Column] public string Name { get; set; }
    }
}
