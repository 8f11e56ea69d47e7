using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Keyboard.Core.Json
{
    /// <summary>
    /// Json Serialize Extensions
    /// </summary>
    public static class JsonSerializeExtensions
    {
        static JsonSerializeExtensions()
        {
            // Setting the global default settings affects every JsonConvert call in the process.
            // It takes effect only once this class's static constructor has run.
            JsonConvert.DefaultSettings = () =>
            {
                return new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
                    DateFormatString = "yyyy-MM-dd HH:mm:ss fff",
                    ObjectCreationHandling = ObjectCreationHandling.Replace,
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                    Formatting = Formatting.Indented,
                };
            };
        }
        /// <summary>
        /// Serialize
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Serialize(this object value)
        {
            return value == null ? null : JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// 序列化复制一个新对象
        /// 限制对象必须带有无参构造函数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T SerializingClone<T>(this T source)
        {
            if (source == null) return default;
            var value = Serialize(source);
            // The clone only keeps what JSON can carry. Members that are ignored or not serialized
            // come back at their default values.
            return Deserialize<T>(value);
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T Deserialize<T>(this string value)
        {
            // Null, empty or whitespace input returns default(T) instead of throwing.
            return string.IsNullOrWhiteSpace(value) ? default : JsonConvert.DeserializeObject<T>(value);
        }

        /// <summary>
        /// IsDictionary
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsDictionary(Type type)
        {
            if (!type.IsGenericType) return false;

            var genericTypeDefinition = type.GetGenericTypeDefinition();
            // Matches only Dictionary<,> and IDictionary<,> definitions exactly. Other generic
            // dictionaries such as ConcurrentDictionary<,> return false.
            return genericTypeDefinition.IsAssignableFrom(typeof(Dictionary<,>)) ||
                   genericTypeDefinition.IsAssignableFrom(typeof(IDictionary<,>));
        }

        /// <summary>
        /// 反序列化为多级字典
        /// </summary>
        public static IDictionary<string, object> DeserializeToDictionary(this string value)
        {
            var dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(value);
            return DeserializeData(dict);
        }

        /// <summary>
        /// DeserializeData
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static Dictionary<string, object> DeserializeData(JObject data)
        {
            var values = data.ToObject<Dictionary<string, object>>();
            return DeserializeData(values);
        }

        /// <summary>
        /// DeserializeData
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static Dictionary<string, object> DeserializeData(Dictionary<string, object> data)
        {
            foreach (var key in data.Keys.ToArray())
            {
                var value = data[key];
                // Nested objects become Dictionary<string, object> and arrays become lists, so the
                // result has no JToken values left at any depth.
                if (value is JObject jObject) data[key] = DeserializeData(jObject);
                if (value is JArray jArray) data[key] = DeserializeData(jArray);
            }
            return data;
        }

        /// <summary>
        /// DeserializeData
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static List<object> DeserializeData(JArray data)
        {
            var values = new List<object>();
            foreach (var item in data)
            {
                if (item is JObject jObject)
                {
                    values.Add(DeserializeData(jObject));
                }
                if (item is JArray jArray)
                {
                    // Nested arrays stay lists inside the outer list, and scalar array items keep
                    // their values.
                    values.Add(DeserializeData(jArray));
                }
                if (item is JValue jValue) values.Add(jValue.Value);
            }
            return values;
        }

        /// <summary>
        /// Converts the specified object instance and all of its properties to a <see cref="Dictionary{TKey,TValue}"/> with string keys and object values.
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source">The source object to be converted into a <see cref="Dictionary{TKey,TValue}"/> with string keys and object values.</param>
        /// <returns>The specified object converted into a <see cref="Dictionary{TKey,TValue}"/> with string keys and object values.</returns>
        public static IDictionary<string, object> ToDictionary<TSource>(this TSource source) where TSource : class, new()
        {
            if (source == null)
                ThrowExceptionWhenSourceArgumentIsNull();

            var dictionary = new Dictionary<string, object>();
            AddToDictionary(source, dictionary);
            return dictionary;
        }

        /// <summary>
        /// AddToDictionary
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dictionary"></param>
        private static void AddToDictionary(object source, Dictionary<string, object> dictionary)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(source))
            {
                AddPropertyToDictionary(property, source, dictionary);
            }
        }

        /// <summary>
        /// AddPropertyToDictionary
        /// </summary>
        /// <param name="property"></param>
        /// <param name="source"></param>
        /// <param name="dictionary"></param>
        private static void AddPropertyToDictionary(PropertyDescriptor property, object source, Dictionary<string, object> dictionary)
        {
            var propertyValue = property.GetValue(source);
            var propertyName = property.Name;
            var propertyType = property.PropertyType;
            // Strings are sealed, so they are copied as they are, like value types.
            if (propertyType.IsValueType || propertyType.IsPrimitive || propertyType.IsSealed)
            {
                dictionary.Add(propertyName, propertyValue);
                return;
            }
            if (propertyType.IsGenericType)
            {
                // Items of value types and sealed types such as strings are copied as they are,
                // like the properties above; a null collection is written as an empty list.
                var enume = (propertyValue as System.Collections.IEnumerable)?.Cast<object>() ?? new List<object>();
                var arrayDic = new List<object>();
                foreach (var item in enume)
                {
                    if (item == null || item.GetType().IsValueType || item.GetType().IsSealed)
                    {
                        arrayDic.Add(item);
                        continue;
                    }
                    var itemDic = new Dictionary<string, object>();
                    AddToDictionary(item, itemDic);
                    arrayDic.Add(itemDic);
                }
                dictionary.Add(propertyName, arrayDic);
                return;
            }
            if (propertyType.IsClass)
            {
                var valueDic = new Dictionary<string, object>();
                // A null reference value reaches TypeDescriptor.GetProperties(null), which throws.
                AddToDictionary(propertyValue, valueDic);
                dictionary.Add(propertyName, valueDic);
            }
        }

        /// <summary>
        /// IsOfType
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool IsOfType<T>(object value)
        {
            return value is T;
        }

        /// <summary>
        /// ThrowExceptionWhenSourceArgumentIsNull
        /// </summary>
        private static void ThrowExceptionWhenSourceArgumentIsNull()
        {
            throw new ArgumentNullException("source", "Unable to convert object to a dictionary. The source object is null.");
        }
    }
}
