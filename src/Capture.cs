/*
 * Reads the change rows that SQL Server change data capture recorded for the Employee_Details
 * table and prints each one's user name with the kind of change to the console. ChangeCapture
 * opens its own connection and loads the whole change table into one in-memory DataTable. It then
 * filters that table three times by operation code, so all three passes read the same snapshot.
 * The nested Employee class is the shape each change row is copied into. Nothing is written back
 * to the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GigaSpaces.Core;
using GigaSpaces.Core.Metadata;
using System.Data.SqlClient;
using System.Data;

namespace DeltaServer
{
    class Capture
    {
        /// <summary>
        /// SpaceID marks Ssn as the identifier of Person objects when they are stored in a
        /// GigaSpaces space.
        /// </summary>
        public class Person
        {
            [SpaceID]
            public int? Ssn { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
        }

        /// <summary>
        /// Holds the four data columns selected from the change table; each of the three queries
        /// below fills a list of these.
        /// </summary>
        public class Employee
        {
            public int UserId { get; set; }
            public string UserName { get; set; }
            public string City { get; set; }
            public string Designation { get; set; }
        }
        public void ChangeCapture()
        {
            string connectionString;

            connectionString = @"Data Source=Hp;Initial Catalog=Employeethree;Integrated Security=True";
            using SqlConnection cnn = new SqlConnection(connectionString);
            cnn.Open();

            // No LSN range is given, so every call reports every change the table still holds,
            // including changes already printed by earlier calls.
            SqlCommand cmd = new SqlCommand("Select [__$operation],[UserId],[UserName],[City],[Designation] from [cdc].[dbo_Employee_Details_CT]", cnn);
            using SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable table = new DataTable();
            // The connection is already open, so Fill leaves it open; one round trip loads every
            // selected row.
            da.Fill(table);

            // Operation code 1 is a delete in change data capture; the anonymous projection is
            // then copied into Employee objects.
            List<Employee> deletedata = (from item in table.AsEnumerable()
                                         where item.Field<int>("__$operation") == 1
                                         select new
                                         {
                                                UserId = item.Field<int>("UserId"),
                                                UserName = item.Field<string>("UserName"),
                                                City = item.Field<string>("City"),
                                                Designation = item.Field<string>("Designation")
                                         }).ToList().Select(x => new Employee { UserId=x.UserId,UserName=x.UserName,City=x.City,Designation=x.Designation }).ToList();

            // Output is grouped by kind, not by commit order: a row inserted and later deleted
            // prints under Delete first, then under Insert.
            for (int i = 0; i < deletedata.Count; i++)
            {
                Console.WriteLine(deletedata[i].UserName);
                Console.WriteLine("Delete");
            }

            // Code 2 marks an inserted row.
            List <Employee> insertdata = (from item in table.AsEnumerable()
                                          where item.Field<int>("__$operation") == 2
                                          select new
                                          {
                                              UserId = item.Field<int>("UserId"),
                                              UserName = item.Field<string>("UserName"),
                                              City = item.Field<string>("City"),
                                              Designation = item.Field<string>("Designation")
                                          }).ToList().Select(x => new Employee { UserId = x.UserId, UserName = x.UserName, City = x.City, Designation = x.Designation }).ToList();
           
            for (int i = 0; i < insertdata.Count; i++)
            {
                Console.WriteLine(insertdata[i].UserName);
                Console.WriteLine("Insert");
            }

            // Code 4 holds a row's values after an update; code 3 holds the values before it and
            // matches none of the three filters, so each update prints once.
            List<Employee> updatedata = (from item in table.AsEnumerable()
                                         where item.Field<int>("__$operation") == 4
                                         select new
                                         {
                                             UserId = item.Field<int>("UserId"),
                                             UserName = item.Field<string>("UserName"),
                                             City = item.Field<string>("City"),
                                             Designation = item.Field<string>("Designation")
                                         }).ToList().Select(x => new Employee { UserId = x.UserId, UserName = x.UserName, City = x.City, Designation = x.Designation }).ToList();
           
            for (int i = 0; i < updatedata.Count; i++)
            {
                Console.WriteLine(updatedata[i].UserName);
                Console.WriteLine("Update");
            }
            // Should anything above throw, the using declarations dispose the adapter and the connection.
            da.Dispose();
            cnn.Close();
        }

    }


}
