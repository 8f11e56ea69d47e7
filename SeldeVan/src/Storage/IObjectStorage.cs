/*
 * Declares keyed storage that saves a value under a string key and fetches it back as a given
 * type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeldeVan.Storage
{
    public interface IObjectStorage
    {
        T Fetch<T>(string key);

        void Save<T>(string key, T data);
    }
}
