using System.Collections.Generic;
using SQLite;
using Syvidor.Model;

namespace Syvidor.Interface
{
    /// <summary>
    /// The device's SQLite database, given by the platform head through DependencyService.
    /// </summary>
    public interface ISQLite
    {
        SQLiteConnection dbConnection();
        List<DashboardReminder> GetDashboard();
        bool SaveDashBoard(DashboardReminder dashboard);
    }
}

namespace Fendelor.Interface
{
    /// <summary>
    /// The same database as seen from the pages that import Fendelor.Interface.
    /// </summary>
    public interface ISQLite : Syvidor.Interface.ISQLite
    {
    }
}
