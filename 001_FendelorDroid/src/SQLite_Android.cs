/*
 * Opens Fendelor.db3 in the app's data folder through sqlite-net on every call and makes sure the
 * DashboardReminder table exists. GetDashboard then reads all reminders, and SaveDashBoard inserts
 * one; each disposes its connection with a using block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite;
using Syvidor.Model;

namespace Fendelor.Droid
{
    /// <summary>
    /// The device's database: Fendelor.db3 in the app's data folder, through sqlite-net.
    /// </summary>
    public class SQLite_Android : Fendelor.Interface.ISQLite
    {
        public SQLiteConnection dbConnection()
        {
            var connection = new SQLiteConnection(Path.Combine(Xamarin.Forms.Forms.DataDirectory, "Fendelor.db3"));
            // CreateTable only adds the table when it is missing, so opening again keeps the rows
            // already saved.
            connection.CreateTable<DashboardReminder>();
            return connection;
        }

        public List<DashboardReminder> GetDashboard()
        {
            using (var connection = dbConnection())
            {
                return connection.Table<DashboardReminder>().ToList();
            }
        }

        public bool SaveDashBoard(DashboardReminder dashboard)
        {
            using (var connection = dbConnection())
            {
                // Insert returns the number of rows added, so true means exactly one row was
                // written.
                return connection.Insert(dashboard) == 1;
            }
        }
    }
}
