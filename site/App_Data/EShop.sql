-- Schema and seed rows of the site's SQLite database, EShop.db, which the start script creates.
CREATE TABLE tbl_Categories (Cat_Id INTEGER PRIMARY KEY, Cat_Name TEXT NOT NULL);
CREATE TABLE tbl_Products (Prod_Id INTEGER PRIMARY KEY, Prod_Name TEXT NOT NULL, Prod_Desc TEXT, Prod_Price INTEGER, Cat_Id INTEGER);
CREATE TABLE Categories (categoryID INTEGER PRIMARY KEY, categoryTitle TEXT NOT NULL);
CREATE TABLE Products (ProductID INTEGER PRIMARY KEY, category INTEGER);
CREATE TABLE product (id INTEGER PRIMARY KEY, name TEXT NOT NULL, price INTEGER);
CREATE TABLE Roles (Rolename TEXT NOT NULL, ApplicationName TEXT NOT NULL);
CREATE TABLE UsersInRoles (Username TEXT NOT NULL, Rolename TEXT NOT NULL, ApplicationName TEXT NOT NULL);

INSERT INTO tbl_Categories VALUES (1, 'Mugs'), (2, 'Caps'), (3, 'Bags');
INSERT INTO tbl_Products VALUES (1, 'Tea Mug', 'White mug', 8, 1), (2, 'Baseball Cap', 'Blue cap', 15, 2), (3, 'Coffee Mug', 'Black mug', 9, 1);
INSERT INTO Categories VALUES (1, 'Mugs'), (2, 'Caps'), (3, 'Bags');
INSERT INTO Products VALUES (1, 1), (2, 2), (3, 1);
INSERT INTO product VALUES (1, 'Tea Mug', 8), (2, 'Baseball Cap', 15), (3, 'Coffee Mug', 9);
INSERT INTO Roles VALUES ('Admin', '/');
INSERT INTO UsersInRoles VALUES ('admin@example.com', 'Admin', '/');
