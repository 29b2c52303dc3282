CREATE TABLE Employee_Details (UserId INTEGER PRIMARY KEY, UserName TEXT, City TEXT, Designation TEXT);
CREATE TABLE dbo_Employee_Details_CT ([__$operation] INT, UserId INT, UserName TEXT, City TEXT, Designation TEXT);
CREATE TRIGGER Employee_Details_Delete AFTER DELETE ON Employee_Details
BEGIN
    INSERT INTO dbo_Employee_Details_CT VALUES (1, OLD.UserId, OLD.UserName, OLD.City, OLD.Designation);
END;
CREATE TRIGGER Employee_Details_Insert AFTER INSERT ON Employee_Details
BEGIN
    INSERT INTO dbo_Employee_Details_CT VALUES (2, NEW.UserId, NEW.UserName, NEW.City, NEW.Designation);
END;
CREATE TRIGGER Employee_Details_Update AFTER UPDATE ON Employee_Details
BEGIN
    INSERT INTO dbo_Employee_Details_CT VALUES (3, OLD.UserId, OLD.UserName, OLD.City, OLD.Designation);
    INSERT INTO dbo_Employee_Details_CT VALUES (4, NEW.UserId, NEW.UserName, NEW.City, NEW.Designation);
END;
