-- An example seed for the stand-in server: two databases with a few tables and a view.
CREATE DATABASE Sales
GO
USE Sales
GO
CREATE TABLE dbo.Customers (
  CustomerId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Customers PRIMARY KEY,
  Name nvarchar(100) NOT NULL,
  Email nvarchar(200) NULL CONSTRAINT UQ_Customers_Email UNIQUE
)
GO
CREATE TABLE dbo.Orders (
  OrderId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Orders PRIMARY KEY,
  CustomerId int NOT NULL CONSTRAINT FK_Orders_Customers REFERENCES dbo.Customers (CustomerId),
  OrderDate datetime NOT NULL CONSTRAINT DF_Orders_OrderDate DEFAULT (getdate()),
  Amount decimal(10, 2) NOT NULL CONSTRAINT CK_Orders_Amount CHECK (Amount >= 0)
)
GO
CREATE INDEX IX_Orders_OrderDate ON dbo.Orders (OrderDate) INCLUDE (Amount)
GO
CREATE VIEW dbo.CustomerOrders AS
SELECT c.Name, o.OrderDate, o.Amount FROM dbo.Customers c JOIN dbo.Orders o ON o.CustomerId = c.CustomerId
GO
INSERT INTO dbo.Customers (Name, Email) VALUES (N'Contoso', N'sales@contoso.example'), (N'Fabrikam', NULL)
GO
CREATE DATABASE Inventory
GO
USE Inventory
GO
CREATE TABLE dbo.Products (
  ProductId int NOT NULL CONSTRAINT PK_Products PRIMARY KEY,
  Name nvarchar(50) NOT NULL,
  Price money NULL
)
GO
