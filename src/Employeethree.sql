CREATE TABLE Employee_Details (UserId INTEGER PRIMARY KEY, UserName TEXT, City TEXT, Designation TEXT);
