/*
 * Console front end for the Employee_Details table. Main first dumps every row, then shows a
 * one-letter menu and runs at most one insert, update or delete based on the typed letter. Finally
 * it calls Capture.ChangeCapture to print the captured changes. Each record method opens its own
 * connection, prompts on the console, runs one parameterized statement and prints any exception
 * instead of throwing. Because of that, Main reaches the change-capture step for every choice
 * except 'e'.
 */
using System;
using System.Linq;
using GigaSpaces.Core;
using GigaSpaces.Core.Metadata;
using System.Data.SqlClient;

namespace DeltaServer
{
    class Program
    {
        static void Main(string[] args)
        {
            Program p = new Program();
            string str;
            ISpaceProxy space = GigaSpacesFactory.FindSpace("/./myDataGrid");
            string connectionString;
            SqlConnection cnn;

            connectionString = @"Data Source=Hp;Initial Catalog=Employeethree;Integrated Security=True";
            cnn = new SqlConnection(connectionString);
            cnn.Open();
            SqlCommand sqlCommand = new SqlCommand("Select [UserId],[UserName],[City],[Designation] from [dbo].[Employee_Details]", cnn);
            SqlDataReader sqlDr = sqlCommand.ExecuteReader();
            // The SELECT names four columns, so each row prints as four consecutive lines: id,
            // name, city, designation.
            int fieldCount = sqlDr.FieldCount;
            while (sqlDr.Read())
            {
                for (int j = 0; j < fieldCount; j++)
                {
                    Console.WriteLine(sqlDr.GetValue(j));
                }
            }
            // The connection is closed before the menu; each record method opens a separate one.
            cnn.Close();
            
            Console.WriteLine("--------------------------\n");
            Console.WriteLine("Database interaction operations\n----------------------------\n");
            Console.WriteLine("Press 'i' to insert data\n");
            Console.WriteLine("Press 'u' to update data\n");
            Console.WriteLine("Press 'd' to delet data\n");
            Console.WriteLine("Press 'e' to exit\n");
            Console.WriteLine("\n======================================\n");
            // ReadLine returns null at end of input; null matches no case, so it acts like any
            // unrecognised key and goes straight to change capture.
            str = Console.ReadLine();
            Console.WriteLine(str);
            // Matching is exact and case-sensitive: "I" or " i" matches nothing and falls through.
            switch (str)
            {
                case "i":
                    Console.WriteLine("Insert");
                    p.insertrecord();
                    break;
                
                case "u":
                    Console.WriteLine("Update");
                    p.updaterecord();
                    break;

                case "d":
                    Console.WriteLine("Delete");
                    p.deleterecord();
                    break;

                case "e":
                    // Exit ends the process here, so this is the only choice that skips the
                    // change-capture call below.
                    Environment.Exit(0);
                    break;
            }
            // Runs after the chosen operation, so a change just made may or may not appear yet,
            // depending on when change data capture has recorded it.
            new Capture().ChangeCapture();
        }
        /// <summary>
        /// Inserts one row from three typed values; UserId is left out of the column list, so its
        /// value comes from the table's own definition.
        /// </summary>
        public void insertrecord()
        {
            try
            {
                string connectionString;

                connectionString = @"Data Source=Hp;Initial Catalog=Employeethree;Integrated Security=True";
                using SqlConnection cnn = new SqlConnection(connectionString);
                cnn.Open();

                Console.WriteLine("Enter UsrName: \n");
                string UserName = Console.ReadLine();

                Console.WriteLine("Enter City: \n");
                string City = Console.ReadLine();

                Console.WriteLine("Enter Designation: \n");
                string Designation = Console.ReadLine();

                SqlCommand sqlCommand = new SqlCommand("insert into Employee_Details(UserName,City,Designation) values(@UserName,@City,@Designation)", cnn);
                // The null-coalescing turns an end-of-input null into an empty string, because
                // AddWithValue with a null value leaves the parameter unsupplied and the command
                // fails.
                sqlCommand.Parameters.AddWithValue("@UserName", UserName ?? string.Empty);
                sqlCommand.Parameters.AddWithValue("@City", City ?? string.Empty);
                sqlCommand.Parameters.AddWithValue("@Designation", Designation ?? string.Empty);
                sqlCommand.ExecuteNonQuery();
                
                cnn.Close();


            }
            catch (System.Exception ex)
            {
                // Any failure, from opening the connection through the insert, is printed in full
                // and swallowed, so Main continues.
                Console.WriteLine("{0} Exception caught.", ex);

            }
        }
        /// <summary>
        /// Overwrites City and Designation for the row whose UserId matches; UserName stays
        /// unchanged, and no match means zero rows change with no message, since ExecuteNonQuery's
        /// count is discarded.
        /// </summary>
        public void updaterecord()
        {
            try
            {
                string connectionString;

                connectionString = @"Data Source=Hp;Initial Catalog=Employeethree;Integrated Security=True";
                using SqlConnection cnn = new SqlConnection(connectionString);
                cnn.Open();

                Console.WriteLine("Enter UserId: \n");
                string UserId = Console.ReadLine();

                Console.WriteLine("Enter City: \n");
                string City = Console.ReadLine();

                Console.WriteLine("Enter Designation: \n");
                string Designation = Console.ReadLine();

                SqlCommand sqlCommand = new SqlCommand("update Employee_Details set City =@City,Designation=@Designation where UserId=@UserId", cnn);
                sqlCommand.Parameters.AddWithValue("@City", City ?? string.Empty);
                sqlCommand.Parameters.AddWithValue("@Designation", Designation ?? string.Empty);
                // The id goes in as the typed string and SQL Server converts it when comparing
                // with UserId: "7" targets row 7, while "abc" fails conversion and lands in the
                // catch.
                sqlCommand.Parameters.AddWithValue("@UserId", UserId);
                sqlCommand.ExecuteNonQuery();

                cnn.Close();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("{0} Exception caught.", ex);

            }
        }
        /// <summary>
        /// Deletes the row whose UserId equals the typed value, using the same string-to-id
        /// conversion as updaterecord; an id that matches nothing deletes nothing and prints
        /// nothing.
        /// </summary>
        public void deleterecord()
        {
            try
            {
                string connectionString;

                connectionString = @"Data Source=Hp;Initial Catalog=Employeethree;Integrated Security=True";
                using SqlConnection cnn = new SqlConnection(connectionString);
                cnn.Open();

                Console.WriteLine("Enter UserId to delete: \n");
                string UserId = Console.ReadLine();

                SqlCommand sqlCommand = new SqlCommand("delete from Employee_Details where UserId=@UserId", cnn);
                sqlCommand.Parameters.AddWithValue("@UserId", UserId);
                sqlCommand.ExecuteNonQuery();

                cnn.Close();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("{0} Exception caught.", ex);

            }

        }
       
    }
}
