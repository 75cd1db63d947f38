-- ProjectDirector database: the tables that the entities map, the membership provider's Users
-- table, the lookup rows and sample employees. SQL Server type names; SQLite keeps them as declared.
CREATE TABLE Country (CountryId int PRIMARY KEY, Name nvarchar(50));
CREATE TABLE JobTitle (JobTitleId int PRIMARY KEY, Name nvarchar(50));
CREATE TABLE ContractType (ContractTypeId int PRIMARY KEY, Name nvarchar(50));
CREATE TABLE BusinessType (BusinessTypeId int PRIMARY KEY, Name nvarchar(50));
CREATE TABLE Title (TitleId int PRIMARY KEY, Name nvarchar(10));
CREATE TABLE Address (AddressId INTEGER PRIMARY KEY AUTOINCREMENT, Address1 nvarchar(100), Address2 nvarchar(100),
  Town nvarchar(50), PostalCode nvarchar(10), CountryId int);
CREATE TABLE Employee (UserId uniqueidentifier PRIMARY KEY, TitleId int, FirstName nvarchar(50), LastName nvarchar(50),
  StartDate datetime, FinishDate datetime, JobTitleId int, ContractTypeId int, WorkPhone nvarchar(20), WorkEmail nvarchar(100),
  MobilePhone nvarchar(20), PrivateEmail nvarchar(100), AddressId int, IsDeleted bit, UpdatedBy uniqueidentifier, DateUpdated datetime);
CREATE TABLE Customer (CustomerId INTEGER PRIMARY KEY AUTOINCREMENT, CompanyName nvarchar(100), BusinessTypeId int,
  Telephone nvarchar(20), Email nvarchar(100), FaxNumber nvarchar(20), WebSite nvarchar(100), AddressId int, IsDeleted bit,
  UpdatedBy uniqueidentifier, DateUpdated datetime);
CREATE TABLE Contact (ContactId INTEGER PRIMARY KEY AUTOINCREMENT, CustomerId int, Name nvarchar(100));
CREATE TABLE Users (pId uniqueidentifier PRIMARY KEY, Username nvarchar(255), ApplicationName nvarchar(255), Email nvarchar(128),
  Comment nvarchar(255), Password nvarchar(128), PasswordQuestion nvarchar(255), PasswordAnswer nvarchar(255), IsApproved bit,
  LastActivityDate datetime, LastLoginDate datetime, LastPasswordChangedDate datetime, CreationDate datetime, IsLockedOut bit,
  LastLockedOutDate datetime, FailedPasswordAttemptCount int, FailedPasswordAttemptWindowStart datetime,
  FailedPasswordAnswerAttemptCount int, FailedPasswordAnswerAttemptWindowStart datetime);

INSERT INTO Country VALUES (1, 'United Kingdom'), (2, 'Ireland'), (3, 'France');
INSERT INTO JobTitle VALUES (1, 'Project Manager'), (2, 'Developer'), (3, 'Analyst');
INSERT INTO ContractType VALUES (1, 'Permanent'), (2, 'Fixed Term'), (3, 'Contractor');
INSERT INTO BusinessType VALUES (1, 'Retail'), (2, 'Manufacturing'), (3, 'Services');
INSERT INTO Title VALUES (1, 'Mr'), (2, 'Mrs'), (3, 'Ms'), (4, 'Dr');
INSERT INTO Address VALUES (1, '1 High Street', '', 'London', 'EC1A 1AA', 1), (2, '2 Quay Road', '', 'Dublin', 'D02', 2),
  (3, '3 Rue Neuve', '', 'Paris', '75001', 3);
INSERT INTO Employee VALUES
  ('2c3b7a0e-0f5e-4d4a-9a51-5f0e1c3b7a01', 1, 'Alan', 'Baker', '2010-03-01 00:00:00', NULL, 1, 1, '020 7946 0001', 'alan@example.com',
   '07700 900001', NULL, 1, NULL, '00000000-0000-0000-0000-000000000000', '2010-03-01 00:00:00'),
  ('2c3b7a0e-0f5e-4d4a-9a51-5f0e1c3b7a02', 3, 'Brenda', 'Carter', '2011-06-15 00:00:00', NULL, 2, 2, '020 7946 0002', 'brenda@example.com',
   '07700 900002', NULL, 2, NULL, '00000000-0000-0000-0000-000000000000', '2011-06-15 00:00:00'),
  ('2c3b7a0e-0f5e-4d4a-9a51-5f0e1c3b7a03', 4, 'Colin', 'Dawson', '2012-09-03 00:00:00', NULL, 3, 3, '020 7946 0003', 'colin@example.com',
   '07700 900003', NULL, 3, NULL, '00000000-0000-0000-0000-000000000000', '2012-09-03 00:00:00');
