// Stand-in for the SqlSugar ORM (not served by any registry here): only the types and members
// Keyboard.Core's Domain and Cache files name. It opens no database.
using System;
using System.Collections.Generic;

namespace SqlSugar
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumn : Attribute
    {
        public bool IsNullable { get; set; }
        public bool IsPrimaryKey { get; set; }
    }

    public class SqlSugarClient
    {
    }

    public class SimpleClient<T> where T : class, new()
    {
    }
}

namespace SqlSugar
{
    public interface ICacheService
    {
        void Add<V>(string key, V value);
        void Add<V>(string key, V value, int cacheDurationInSeconds);
        bool ContainsKey<V>(string key);
        V Get<V>(string key);
        System.Collections.Generic.IEnumerable<string> GetAllKey<V>();
        V GetOrCreate<V>(string cacheKey, System.Func<V> create, int cacheDurationInSeconds = int.MaxValue);
        void Remove<V>(string key);
    }
}
