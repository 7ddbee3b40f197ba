using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fendelor.Repository.Database
{
    /// <summary>
    /// The key-value cache that LocalDatabase keeps.
    /// </summary>
    public interface ILocalDatabase
    {
        Task InsertObjectAsync<T>(string key, T entity, DateTimeOffset? expiry);
        Task<T> GetObjectAsync<T>(string key);
        Task<IEnumerable<T>> GetAllObjects<T>();
        Task<bool> ClearAllAsync();
        Task<bool> RemoveObjectAsync(string key);
        Task<bool> RemoveAllObjectsOfTypeAsync<T>();
        void Dispose();
    }
}
