-- 商品管理页的数据库:表结构与示例数据
CREATE TABLE Admins (AdminName varchar(50) PRIMARY KEY, LoginToken varchar(64), Permissions text);
CREATE TABLE Users (UserID int PRIMARY KEY, UserName varchar(50));
CREATE TABLE UserStores (UserID int PRIMARY KEY, StoreName varchar(100));
CREATE TABLE Contents (GeneralID serial PRIMARY KEY, Title varchar(200), Inputer varchar(50), TableName varchar(50));
CREATE TABLE Models (ModelID int PRIMARY KEY, ItemName varchar(50));
CREATE TABLE Nodes (NodeID int PRIMARY KEY, ParentID int NOT NULL DEFAULT 0, ContentModel varchar(100), NodeName varchar(50));
-- ProductType: 1 团购, 2 竞拍, 其他为普通销售; 各标志 1 为是, 0 为否
CREATE TABLE Products (ID serial PRIMARY KEY, UserID int NOT NULL, NodeID int NOT NULL, ProductName varchar(200) NOT NULL,
  Proinfo text, Brand varchar(100), Thumbnails varchar(200), MarketPrice numeric(10, 2) NOT NULL DEFAULT 0, ProductType int NOT NULL DEFAULT 0,
  Sales int NOT NULL DEFAULT 0, IsHot int NOT NULL DEFAULT 0, IsNew int NOT NULL DEFAULT 0, IsBest int NOT NULL DEFAULT 0, IsTrue int NOT NULL DEFAULT 0,
  Preset int NOT NULL DEFAULT 0, Wholesale int NOT NULL DEFAULT 0, Stock int NOT NULL DEFAULT 0, StockDown int NOT NULL DEFAULT 0, Sold int NOT NULL DEFAULT 0);

INSERT INTO Admins VALUES ('admin', 'a7f3c9e1', 'StoreStyleAdd,ProductManage'), ('editor', 'b2d4e6f8', 'ContentManage');
INSERT INTO Users VALUES (1, 'alice'), (2, 'bob'), (3, 'carol');
INSERT INTO UserStores VALUES (1, '爱丽丝小店'), (2, '鲍勃杂货铺');
INSERT INTO Contents (Title, Inputer, TableName) VALUES ('爱丽丝商城', 'alice', 'ZL_Store_Reg'), ('鲍勃的文章', 'bob', 'ZL_C_Article');
INSERT INTO Models VALUES (1, '商品'), (2, '团购商品');
INSERT INTO Nodes VALUES (1, 0, '1,2', '食品'), (2, 1, '2', '团购'), (3, 0, NULL, '饮品');
-- 栏目 1: ID 1-6; 栏目 2 (栏目 1 的子栏目): ID 7-9; 栏目 3: ID 10
INSERT INTO Products (UserID, NodeID, ProductName, Proinfo, Brand, Thumbnails, MarketPrice, ProductType, Sales, IsHot, IsNew, IsBest, IsTrue, Preset, Wholesale, Stock, StockDown, Sold) VALUES
  (1, 1, '红富士苹果', '新鲜水果', '果园', 'red apple.jpg', 12.50, 0, 1, 1, 1, 0, 1, 0, 0, 20, 5, 5),
  (2, 1, '团购大米', '东北大米', '黑土地', 'UploadFiles/rice.png', 88, 1, 0, 0, 0, 1, 1, 1, 1, 3, 5, 0),
  (3, 1, '古董花瓶', '竞拍珍品', '景德镇', '', 1000, 2, 1, 0, 0, 0, 0, 0, 0, 0, 0, 2),
  (1, 1, '运动鞋', '轻便透气', 'Acme', 'http://img.example/shoe.gif', 299.9, 0, 1, 0, 1, 1, 1, 0, 0, 50, 10, 0),
  (2, 1, '雨衣', '防水面料', '晴天', 'raincoat.bmp', 35, 0, 0, 0, 0, 0, 1, 0, 1, 8, 2, 0),
  (1, 1, '笔记本', '纸质文具', '文心', NULL, 6, 0, 1, 0, 0, 0, 1, 0, 0, 10, 1, 1),
  (1, 2, '苹果礼盒', '防水包装', 'Acme', NULL, 66, 1, 1, 1, 1, 1, 1, 1, 1, 0, 5, 9),
  (2, 2, '团购水杯', '玻璃杯', 'Acme', NULL, 15, 2, 1, 1, 1, 1, 1, 1, 1, 0, 5, 9),
  (3, 2, '竞拍字画', '名家手笔', 'Acme', NULL, 500, 1, 1, 1, 1, 1, 1, 1, 1, 0, 5, 9),
  (1, 3, '苹果汁', '防水瓶装', 'Acme', NULL, 9, 1, 1, 1, 1, 1, 1, 1, 1, 0, 5, 9);
