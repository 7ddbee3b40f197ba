using Fendelor.Models;
using Fendelor.Repository.Database;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fendelor.Services
{
    /// <summary>
    /// The property entries kept in the local store under "PropertyEntries".
    /// </summary>
    public class PropertyService
    {
        public static PropertyService Instance { get; } = new PropertyService();

        /// <summary>
        /// An empty list when the store holds no entries.
        /// </summary>
        public async Task<List<PropertyModel>> GetEntries_()
        {
            List<PropertyModel> entries = await new LocalDatabase().GetObjectAsync<List<PropertyModel>>("PropertyEntries");
            return entries ?? new List<PropertyModel>();
        }
    }
}
