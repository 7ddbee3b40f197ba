/*
 * Stores objects on the device through the Akavache blob cache, in the per-user store. The
 * constructor sets the cache application name before initializing the cache. The insert, get and
 * remove methods then all go through the same store. Each method catches its own exceptions: reads
 * then return a default value, and removes or clears return false.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Akavache;
using Xamarin.Forms;

namespace Fendelor.Repository.Database
{
    public class LocalDatabase : ILocalDatabase
    {
        #region DB Initialization 

        /// <summary>
        /// Returns the shared BlobCache.UserAccount store on each access; the class keeps no cache
        /// instance of its own.
        /// </summary>
        internal IBlobCache _dbInstance {
            get
            {
                return BlobCache.UserAccount;
            }
        }

        public LocalDatabase()
        {
            try
            {
                // Set before EnsureInitialized so the cache is set up under this application name;
                // any failure here is swallowed.
                BlobCache.ApplicationName = "gymand";
                BlobCache.EnsureInitialized();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Other Methods

        #region DB Insert 
        public async Task InsertObjectAsync<T>(string key, T entity, DateTimeOffset? expiry)
        {
            try
            {
                var time = DateTime.Now;
                // The expiry passed in is replaced, so each inserted entry expires 30 days after
                // the moment of insertion.
                expiry = time.AddDays(30);
                await _dbInstance.InsertObject(key, entity, expiry);
            }
            catch (Exception ex)
            {
                ShowDebugErrorMessage(ex, entity, "InsertObjectAsync");
            }
        }
        #endregion

        #region Get DB Object
        public async Task<T> GetObjectAsync<T>(string key)
        {
            // A missing key or failed read leaves this default, so callers get null for reference
            // types and zero or false for value types.
            var entity = default(T);

            try
            {
                entity = await _dbInstance.GetObject<T>(key);
            }
            catch (Exception ex)
            {
                ShowDebugErrorMessage(ex, entity, "GetObjectAsync");
            }

            return entity;
        }
        #endregion

        #region Get All objects
        public async Task<IEnumerable<T>> GetAllObjects<T>()
        {
            // Stays null if the read throws, so callers must handle a null sequence as well as an
            // empty one.
            IEnumerable<T> Entities = null;

            try
            {
                Entities = await _dbInstance.GetAllObjects<T>();
            }
            catch (Exception ex)
            {
                ShowDebugErrorMessage(ex, Entities, "GetAllObjects");
            }

            return Entities;
        }
        #endregion

        #region DB Status Managemnet
        /// <summary>
        /// Invalidates every entry in the user store and reports success as true, or false if the
        /// cache threw.
        /// </summary>
        public async Task<bool> ClearAllAsync()
        {
            try
            {
                await _dbInstance.InvalidateAll();
                return true;
            }
            catch (Exception ex)
            {
                ShowDebugErrorMessage(ex, null, "ClearAllAsync");
                return false;
            }
        }
        #endregion

        #region Remove DB Method
        public async Task<bool> RemoveObjectAsync(string key)
        {
            try
            {
                await _dbInstance.Invalidate(key);
                return true;
            }
            catch (Exception ex)
            {
                ShowDebugErrorMessage(ex, null, "RemoveObjectAsync");
                return false;
            }
        }

        /// <summary>
        /// Removes only the entries stored as type T, leaving other types in place.
        /// </summary>
        public async Task<bool> RemoveAllObjectsOfTypeAsync<T>()
        {
            try
            {
                await _dbInstance.InvalidateAllObjects<T>();
                return true;
            }
            catch (Exception ex)
            {
                ShowDebugErrorMessage(ex, null, "RemoveAllObjectsOfTypeAsync");
                return false;
            }
        }
        #endregion

        #region Error Handler
        void ShowDebugErrorMessage(Exception ex, object entity, [CallerMemberName] string caller = "")
        {
        }
        #endregion

        public void Dispose()
        {
            // Blocks the calling thread until the cache has flushed and shut down.
            BlobCache.Shutdown().Wait();
        }

        #endregion
    }
}
