using System;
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
            string folder = Environment.GetEnvironmentVariable("FENDELOR_DATA_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fendelor");
            }
            Directory.CreateDirectory(folder);
            var connection = new SQLiteConnection(Path.Combine(folder, "Fendelor.db3"));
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
                return connection.Insert(dashboard) == 1;
            }
        }
    }
}
