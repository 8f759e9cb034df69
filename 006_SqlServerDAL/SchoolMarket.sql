-- SchoolMarket database schema for SQL Server (T-SQL), used by 006_SqlServerDAL.
-- Run it in an empty database named SchoolMarket. Batches are separated by GO lines.
-- Price and Quantity are FLOAT so a price entered as 2.5 reads back as 2.5 (DAL_SellMgr builds
-- its stock keys from the price text).

CREATE TABLE [User](
    [Id] INT IDENTITY(1,1) PRIMARY KEY,
    [UserLoginName] NVARCHAR(10) NOT NULL,
    [UserLoginPsw] VARCHAR(20) COLLATE Chinese_PRC_CS_AS NOT NULL,
    [LastLoginTime] DATETIME NOT NULL
);
GO

CREATE TABLE [UserInfo](
    [UserId] INT PRIMARY KEY,
    [Name] NVARCHAR(10) NULL,
    [Sex] TINYINT NOT NULL,
    [Telphone] VARCHAR(20) NULL,
    [PrincipalId] INT NOT NULL DEFAULT 0,
    [PermissionLevel] TINYINT NULL,
    [QQ] VARCHAR(15) NULL,
    [CreateTime] DATETIME NOT NULL,
    [email] NVARCHAR(30) NULL,
    [Addr] NVARCHAR(50) NULL
);
GO

CREATE TABLE [SellerData](
    [Id] INT IDENTITY(1,1) PRIMARY KEY,
    [SellerCode] VARCHAR(20) NOT NULL,
    [SellerName] NVARCHAR(20) NOT NULL,
    [Remark] TEXT NULL
);
GO

CREATE TABLE [GoodsData](
    [Id] INT IDENTITY(1,1) PRIMARY KEY,
    [GoodsCode] VARCHAR(20) NOT NULL,
    [GoodsName] NVARCHAR(20) NOT NULL,
    [Remark] TEXT NULL
);
GO

CREATE TABLE [StoreData](
    [Id] INT IDENTITY(1,1) PRIMARY KEY,
    [StoreCode] VARCHAR(20) NOT NULL,
    [StoreName] NVARCHAR(20) NOT NULL,
    [Remark] TEXT NULL
);
GO

CREATE TABLE [CardData](
    [Id] INT IDENTITY(1,1) PRIMARY KEY,
    [CardCode] VARCHAR(20) NOT NULL,
    [CardholderName] NVARCHAR(20) NOT NULL,
    [Remark] TEXT NULL
);
GO

CREATE TABLE [GoodsStoreData](
    [Id] INT IDENTITY(1,1) PRIMARY KEY,
    [GoodsCode] VARCHAR(20) NOT NULL,
    [StoreCode] VARCHAR(20) NOT NULL,
    [Price] FLOAT NOT NULL,
    [Quantity] FLOAT NOT NULL DEFAULT 0
);
GO

CREATE TABLE [PurchaseBill](
    [BillNo] VARCHAR(30) PRIMARY KEY,
    [BillDate] DATE NOT NULL,
    [StoreId] VARCHAR(20) NULL,
    [UserId] INT NULL,
    [AssessorId] VARCHAR(20) NULL,
    [TotalAmount] DECIMAL(18,2) NULL,
    [Remark] TEXT NULL
);
GO

CREATE TABLE [PurchaseBillSub](
    [RowId] INT IDENTITY(1,1) PRIMARY KEY,
    [BillNo] VARCHAR(30) NOT NULL,
    [GoodsCode] VARCHAR(20) NOT NULL,
    [StoreCode] VARCHAR(20) NULL,
    [Price] FLOAT NOT NULL,
    [Quantity] FLOAT NOT NULL,
    [SellerCode] VARCHAR(20) NULL,
    [CreateDate] DATE NULL,
    [Remark] TEXT NULL
);
GO

CREATE TABLE [SellBill](
    [BillNo] VARCHAR(30) PRIMARY KEY,
    [BillDate] DATE NOT NULL,
    [SellUserId] INT NULL,
    [CardId] VARCHAR(20) NULL,
    [AssessorId] VARCHAR(20) NULL,
    [TotalAmount] DECIMAL(18,2) NULL,
    [Remark] TEXT NULL
);
GO

CREATE TABLE [SellBillSub](
    [RowId] INT IDENTITY(1,1) PRIMARY KEY,
    [BillNo] VARCHAR(30) NOT NULL,
    [GoodsCode] VARCHAR(20) NOT NULL,
    [StoreCode] VARCHAR(20) NOT NULL,
    [Price] FLOAT NOT NULL,
    [Quantity] FLOAT NOT NULL,
    [Remark] TEXT NULL
);
GO

-- Sign-in: @tag 1 signed in (@id and the previous @lastTime set, LastLoginTime moved to now),
-- 2 no such login name, 3 wrong password.
CREATE PROCEDURE [PROC_UserLOGIN]
    @userName NVARCHAR(10),
    @userPsw VARCHAR(20),
    @tag TINYINT OUTPUT,
    @id INT OUTPUT,
    @lastTime DATETIME OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @tag = 2;
    IF EXISTS (SELECT 1 FROM [User] WHERE [UserLoginName] = @userName)
    BEGIN
        SET @tag = 3;
        IF EXISTS (SELECT 1 FROM [User] WHERE [UserLoginName] = @userName AND [UserLoginPsw] = @userPsw)
        BEGIN
            SET @id = (SELECT MIN([Id]) FROM [User] WHERE [UserLoginName] = @userName AND [UserLoginPsw] = @userPsw);
            SET @lastTime = (SELECT [LastLoginTime] FROM [User] WHERE [Id] = @id);
            UPDATE [User] SET [LastLoginTime] = GETDATE() WHERE [Id] = @id;
            SET @tag = 1;
        END
    END
END
GO

-- The administrator account (login admin / admin).
INSERT INTO [User]([UserLoginName],[UserLoginPsw],[LastLoginTime]) VALUES (N'admin', 'admin', GETDATE());
INSERT INTO [UserInfo]([UserId],[Name],[Sex],[PrincipalId],[PermissionLevel],[CreateTime])
    SELECT [Id], N'管理员', 1, 0, 3, GETDATE() FROM [User] WHERE [UserLoginName] = N'admin';
GO
