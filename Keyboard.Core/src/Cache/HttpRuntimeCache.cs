/*
 * Wraps the process-wide HttpRuntime.Cache behind ICacheService. The HttpRuntimeCache singleton
 * forwards each call to a per-type singleton HttpRuntimeCacheHelper<V>, which does the inserts,
 * lookups and removals. Entries use absolute expiration only, counted from the moment of
 * insertion. Keys are passed through unchanged, so one key names a single entry whatever V is used
 * to reach it.
 */
using SqlSugar;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace Keyboard.Core.Cache
{
    public class HttpRuntimeCache : ICacheService
    {
        private static Lazy<HttpRuntimeCache> _lazyInstance = new Lazy<HttpRuntimeCache>(() => new HttpRuntimeCache());

        public HttpRuntimeCache()
        {
        }

        public static HttpRuntimeCache Instance => _lazyInstance.Value;

        public void Add<V>(string key, V value)
        {
            HttpRuntimeCacheHelper<V>.Instance.Add(key, value);
        }

        public void Add<V>(string key, V value, int cacheDurationInSeconds)
        {
            HttpRuntimeCacheHelper<V>.Instance.Add(key, value, cacheDurationInSeconds);
        }

        public bool ContainsKey<V>(string key)
        {
            return HttpRuntimeCacheHelper<V>.Instance.ContainsKey(key);
        }

        public V Get<V>(string key)
        {
            return HttpRuntimeCacheHelper<V>.Instance.Get(key);
        }

        public IEnumerable<string> GetAllKey<V>()
        {
            return HttpRuntimeCacheHelper<V>.Instance.GetAllKey();
        }

        /// <summary>
        /// Reads through the cache: on a miss it runs create on the caller's thread and stores the
        /// result. The default of int.MaxValue seconds puts expiry about 68 years ahead, so the
        /// entry in effect never expires.
        /// </summary>
        public V GetOrCreate<V>(string cacheKey, Func<V> create, int cacheDurationInSeconds = int.MaxValue)
        {
            var instance = HttpRuntimeCacheHelper<V>.Instance;
            if (instance.ContainsKey(cacheKey))
            {
                return instance[cacheKey];
            }
            else
            {
                var result = create();
                instance.Add(cacheKey, result, cacheDurationInSeconds);
                return result;
            }
        }

        public void Remove<V>(string key)
        {
            HttpRuntimeCacheHelper<V>.Instance.Remove(key);
        }
    }
    /// <summary>
    /// One instance exists per TV, held in the static field of each closed generic type. Reads cast
    /// the stored object to TV, so reading an entry stored as another type throws
    /// InvalidCastException.
    /// </summary>
    internal class HttpRuntimeCacheHelper<TV>
    {
        private static Lazy<HttpRuntimeCacheHelper<TV>> _lazyInstance = new Lazy<HttpRuntimeCacheHelper<TV>>(() => new HttpRuntimeCacheHelper<TV>());

        public static HttpRuntimeCacheHelper<TV> Instance => _lazyInstance.Value;

        private HttpRuntimeCacheHelper()
        {
        }
        public TV this[string key] => (TV)HttpRuntime.Cache[CreateKey(key)];

        public bool ContainsKey(string key)
        {
            return (HttpRuntime.Cache[CreateKey(key)] != null);
        }
        public TV Get(string key)
        {
            return (TV)HttpRuntime.Cache.Get(CreateKey(key));
        }
        public void Add(string key, TV value)
        {
            // The default lifetime is 1200 seconds, that is 20 minutes from insertion.
            Add(key, value, 1200);
        }
        public void Add(string key, TV value, int cacheDurationInSeconds)
        {
            Add(key, value, cacheDurationInSeconds, CacheItemPriority.Normal);
        }
        public void Add(string key, TV value, int cacheDurationInSeconds, CacheItemPriority priority)
        {
            var newkey = CreateKey(key);

            // Insert replaces any entry already under the key. The expiry is fixed at DateTime.Now
            // plus the given seconds with NoSlidingExpiration, so reads do not extend the
            // lifetime.
            HttpRuntime.Cache.Insert(newkey, value, null, DateTime.Now.AddSeconds(cacheDurationInSeconds), System.Web.Caching.Cache.NoSlidingExpiration, priority, null);
        }
        public void Add(string key, TV value, int cacheDurationInSeconds, CacheDependency dependency, CacheItemPriority priority)
        {
            var newkey = CreateKey(key);
            HttpRuntime.Cache.Insert(newkey, value, dependency, DateTime.Now.AddSeconds(cacheDurationInSeconds), System.Web.Caching.Cache.NoSlidingExpiration, priority, null);
        }

        public void Remove(string key)
        {
            HttpRuntime.Cache.Remove(CreateKey(key));
        }

        /// <summary>
        /// Removes every entry in HttpRuntime.Cache, not only those stored through this type. Keys
        /// are copied into a list first, so the cache is not changed while it is being enumerated.
        /// </summary>
        public void RemoveAll()
        {
            var cache = HttpRuntime.Cache;
            var cacheEnum = cache.GetEnumerator();
            ArrayList al = new ArrayList();
            while (cacheEnum.MoveNext())
            {
                al.Add(cacheEnum.Key);
            }
            foreach (string key in al)
            {
                cache.Remove(key);
            }
        }
        /// <summary>
        /// Takes a ToList snapshot of the matching keys before removing them, for the same reason
        /// as RemoveAll.
        /// </summary>
        public void RemoveAll(Func<string, bool> removeExpression)
        {
            var cache = HttpRuntime.Cache;
            var allKey = this.GetAllKey();
            var removeKeyList = allKey.Where(removeExpression).ToList();
            foreach (var key in removeKeyList)
            {
                HttpRuntime.Cache.Remove(key);
            }
        }
        /// <summary>
        /// Lazily yields the keys of all cache entries, whatever their value type, as the caller
        /// iterates.
        /// </summary>
        public IEnumerable<string> GetAllKey()
        {
            var cache = HttpRuntime.Cache;
            var CacheEnum = cache.GetEnumerator();
            while (CacheEnum.MoveNext())
            {
                yield return CacheEnum.Key.ToString();
            }
        }
        /// <summary>
        /// Identity mapping: no prefix or type tag is added to keys.
        /// </summary>
        private string CreateKey(string key)
        {
            return key;
        }
    }
}
