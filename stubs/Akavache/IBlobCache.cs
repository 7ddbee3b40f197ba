// Stand-in for the Akavache package (not served by any registry here): a key-value cache of
// objects. The package's object methods (extension methods there) are members here; each returns
// an observable that has already done its work, as the package's do.
using System;
using System.Collections.Generic;
using System.Reactive;

namespace Akavache
{
    public interface IBlobCache
    {
        IObservable<Unit> InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null);

        /// <summary>Fails with KeyNotFoundException when the key is missing or expired.</summary>
        IObservable<T> GetObject<T>(string key);

        /// <summary>Every unexpired object that was inserted as a T.</summary>
        IObservable<IEnumerable<T>> GetAllObjects<T>();

        IObservable<Unit> Invalidate(string key);

        IObservable<Unit> InvalidateAll();

        IObservable<Unit> InvalidateAllObjects<T>();
    }
}
