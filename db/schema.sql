-- The database that src/Web.config's DBName names, the login of src/CDBUtil.cs, and the menu comments.
CREATE DATABASE IF NOT EXISTS pos CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'posuser'@'localhost' IDENTIFIED BY 'posuser';
GRANT SELECT, INSERT, UPDATE ON pos.* TO 'posuser'@'localhost';

CREATE TABLE IF NOT EXISTS pos.menucomment (
    MenuCommentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ProductLevelID INT NOT NULL DEFAULT 0,
    MenuCommentName_0 VARCHAR(255) NOT NULL DEFAULT '',
    MenuCommentName_1 VARCHAR(255) NOT NULL DEFAULT '',
    MenuCommentName_2 VARCHAR(255) NOT NULL DEFAULT '',
    MenuCommentName_3 VARCHAR(255) NOT NULL DEFAULT '',
    MenuCommentOrdering INT NOT NULL DEFAULT 0,
    UpdateDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
