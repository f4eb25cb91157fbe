using System;
using System.Data.SQLite;

namespace ProductDB
{
    /// <summary>
    /// Looks the user up by email in the users table, on the connection handed in, which must be
    /// open.
    /// </summary>
    public class public_method
    {
        /// <summary>
        /// Role 1 is the administrator, 2 may edit and delete, 3 only views. An email that is not
        /// in the table gets 3, so an unknown user can never change data.
        /// </summary>
        public int GetRole(string email, SQLiteConnection sqliteConnection)
        {
            SQLiteCommand command = new SQLiteCommand("SELECT role FROM users WHERE email = @email", sqliteConnection);
            command.Parameters.AddWithValue("@email", email);
            object result = command.ExecuteScalar();

            if (result != null && result != DBNull.Value)
            {
                return Convert.ToInt32(result);
            }
            return 3;
        }

        /// <summary>
        /// Returns the user's name, or an empty string for an email that is not in the table.
        /// </summary>
        public string GetName(string email, SQLiteConnection sqliteConnection)
        {
            SQLiteCommand command = new SQLiteCommand("SELECT name FROM users WHERE email = @email", sqliteConnection);
            command.Parameters.AddWithValue("@email", email);
            return Convert.ToString(command.ExecuteScalar());
        }
    }
}
