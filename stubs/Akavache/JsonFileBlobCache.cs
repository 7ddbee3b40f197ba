// Stand-in for the Akavache package (not served by any registry here): a cache whose entries
// (key, the inserted type's full name, the object as JSON, expiry) are kept in one JSON file. The
// file is read on every call and rewritten on every change.
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Akavache
{
    internal class JsonFileBlobCache : IBlobCache
    {
        readonly object locker = new object();
        readonly string name;

        internal JsonFileBlobCache(string name)
        {
            this.name = name;
        }

        internal string FileName
        {
            get { return "akavache-" + BlobCache.ApplicationName + "-" + name + ".json"; }
        }

        public IObservable<Unit> InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            return Change(entries => entries[key] = new Entry
            {
                TypeName = typeof(T).FullName,
                Value = value == null ? JValue.CreateNull() : JToken.FromObject(value),
                Expires = absoluteExpiration
            });
        }

        public IObservable<T> GetObject<T>(string key)
        {
            try
            {
                Entry entry;
                lock (locker)
                {
                    Load().TryGetValue(key, out entry);
                }
                if (entry == null || entry.IsExpired)
                {
                    throw new KeyNotFoundException("The given key '" + key + "' was not present in the cache.");
                }
                return Observable.Return(entry.ValueAs<T>());
            }
            catch (Exception ex)
            {
                return Observable.Throw<T>(ex);
            }
        }

        public IObservable<IEnumerable<T>> GetAllObjects<T>()
        {
            try
            {
                List<Entry> entries;
                lock (locker)
                {
                    entries = Load().Values.ToList();
                }
                List<T> objects = entries
                    .Where(e => e.TypeName == typeof(T).FullName && !e.IsExpired)
                    .Select(e => e.ValueAs<T>())
                    .ToList();
                return Observable.Return<IEnumerable<T>>(objects);
            }
            catch (Exception ex)
            {
                return Observable.Throw<IEnumerable<T>>(ex);
            }
        }

        public IObservable<Unit> Invalidate(string key)
        {
            return Change(entries => entries.Remove(key));
        }

        public IObservable<Unit> InvalidateAll()
        {
            return Change(entries => entries.Clear());
        }

        public IObservable<Unit> InvalidateAllObjects<T>()
        {
            return Change(entries =>
            {
                foreach (string key in entries.Where(e => e.Value.TypeName == typeof(T).FullName).Select(e => e.Key).ToList())
                {
                    entries.Remove(key);
                }
            });
        }

        internal void WaitIdle()
        {
            lock (locker)
            {
            }
        }

        IObservable<Unit> Change(Action<Dictionary<string, Entry>> change)
        {
            try
            {
                lock (locker)
                {
                    Dictionary<string, Entry> entries = Load();
                    change(entries);
                    DataFolder.Write(FileName, entries);
                }
                return Observable.Return(Unit.Default);
            }
            catch (Exception ex)
            {
                return Observable.Throw<Unit>(ex);
            }
        }

        Dictionary<string, Entry> Load()
        {
            // Date-like strings inside stored objects stay strings until ToObject gives them a type.
            return DataFolder.Read<Dictionary<string, Entry>>(FileName) ?? new Dictionary<string, Entry>();
        }

        class Entry
        {
            public string TypeName { get; set; }

            public JToken Value { get; set; }

            public DateTimeOffset? Expires { get; set; }

            [JsonIgnore]
            public bool IsExpired
            {
                get { return Expires.HasValue && Expires.Value <= DateTimeOffset.Now; }
            }

            public T ValueAs<T>()
            {
                return Value == null ? default(T) : Value.ToObject<T>();
            }
        }
    }
}
