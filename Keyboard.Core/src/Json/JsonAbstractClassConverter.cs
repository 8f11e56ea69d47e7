/*
 * Serializes and deserializes polymorphic object graphs with Json.NET by tagging each written
 * object with a class id and using that tag on read to pick the concrete type. On write, WriteJson
 * turns the value into a JObject, and SetSerializeClassAttrbute walks that tree alongside the live
 * object, so each nested object and array item gets the $ClassId of its own runtime type. On read,
 * ReadJson resolves $ClassId through JsonConvertTypeManager, which its Init must already have
 * filled. Without one it falls back to Json.NET's $type name or the requested type, then creates
 * the instance and lets the serializer populate it. Failures are logged through LoggerHelper and
 * rethrown.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Keyboard.Core.Json
{
    /// <summary>
    /// Json多类型继承关系序列化及反序列化Converter
    /// https://www.newtonsoft.com/json/help/html/ConvertingJSONtoAbstractClasses.htm
    /// </summary>
    public class JsonAbstractClassConverter : JsonConverter
    {
        /// <summary>
        /// 序列化类型标记
        /// </summary>
        public const string DeserializeTypeFieldName = "$ClassId";

        /// <summary>
        /// 默认序列化类型标记
        /// </summary>
        public const string DefaultDeserializeTypeFieldName = "$type";

        /// <summary>
        /// CanConvert
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public override bool CanConvert(Type objectType)
        {
            // Value types and primitives are never handled here, so structs and numbers keep the
            // serializer's own handling.
            if (objectType.IsValueType || objectType.IsPrimitive)
                return false;
            // A sealed class has no subclasses to choose between, so string and other sealed types
            // are left alone even if they carry the flag attribute, because this check comes
            // first.
            if (objectType.IsSealed) return false;

            // Abstract classes and interfaces always qualify; an open concrete class qualifies
            // only when GetCustomAttribute finds JsonSerializeFlagAttribute on it.
            return objectType.IsAbstract || objectType.IsInterface || objectType.GetCustomAttribute(typeof(JsonSerializeFlagAttribute)) != null;
        }

        /// <summary>
        /// CanWrite
        /// Gets a value indicating whether this <see cref="T:Newtonsoft.Json.JsonConverter"></see> can write JSON.
        /// </summary>
        /// <value><c>true</c> if this <see cref="T:Newtonsoft.Json.JsonConverter"></see> can write JSON; otherwise, <c>false</c>.</value>
        public override bool CanWrite => true;

        /// <summary>
        /// Gets a value indicating whether this <see cref="T:Newtonsoft.Json.JsonConverter"></see> can read JSON.
        /// </summary>
        /// <value><c>true</c> if this <see cref="T:Newtonsoft.Json.JsonConverter"></see> can read JSON; otherwise, <c>false</c>.</value>
        public override bool CanRead => true;

        /// <summary>
        /// ReadJson
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="objectType"></param>
        /// <param name="existingValue"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null becomes a null result before JObject.Load, which would fail on a token
            // that does not start an object.
            if (reader.TokenType == JsonToken.Null)
                return null;
            try
            {
                // Loading the whole object lets the type marker be found wherever it sits among
                // the properties, and the buffered JObject is replayed into the instance further
                // down.
                var jo = JObject.Load(reader);

                Type deserializeType;
                // $ClassId wins when both markers are present; $type is looked at only when
                // $ClassId is absent.
                if (!jo.TryGetValue(DeserializeTypeFieldName, out var typeID))
                {
                    if (jo.TryGetValue(DefaultDeserializeTypeFieldName, out var typeFlag))
                    {
                        // Type.GetType with throwOnError true throws when the name does not
                        // resolve, and the catch below logs and rethrows that.
                        deserializeType = Type.GetType(typeFlag.ToString(), true);
                        // The resolved type must fit the requested one; for example, a $type
                        // naming an unrelated class is refused here rather than returned as the
                        // wrong type.
                        if (!objectType.IsAssignableFrom(deserializeType))
                        {
                            var error = $"Deserialize Type<{objectType}> {DefaultDeserializeTypeFieldName}:{deserializeType} is not assignable to {objectType}";
                            LoggerHelper.Error(error);
                            throw new JsonSerializationException(error);
                        }
                    }
                    else
                    {
                        // With no marker at all, an abstract class or an interface (both report
                        // IsAbstract) cannot be created, so that is an error; a flagged concrete
                        // class is simply read as itself.
                        if (objectType.IsAbstract)
                        {
                            var error = $"Deserialize Type<{objectType}> No {DeserializeTypeFieldName} found in {jo}";
                            LoggerHelper.Error(error);
                            throw new JsonSerializationException(error);
                        }
                        deserializeType = objectType;
                    }
                }
                else
                {
                    var typeName = typeID.ToString();
                    // Looks the id up in the table that JsonConvertTypeManager.Init builds; before
                    // Init has run, every lookup misses.
                    if (!JsonConvertTypeManager.TryGetSerializeType(typeName, out deserializeType))
                    {
                        LoggerHelper.Warn($"Deserialize Type<{objectType}> {DeserializeTypeFieldName}:{typeName} not found in assembly!");
                        // An unknown id yields null with a warning instead of an exception, so
                        // that value reads as null and the rest of the document carries on.
                        return null;
                    }
                }
                // The true argument allows a non-public parameterless constructor; a type with no
                // parameterless constructor at all throws here.
                var instance = Activator.CreateInstance(deserializeType, true);
                using (var joReader = jo.CreateReader())
                {
                    // Populate fills the instance already created from the buffered object instead
                    // of deserializing again, which would select this converter for the same
                    // flagged type once more.
                    serializer.Populate(joReader, instance);
                }
                return instance;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error($"Deserialize Type<{objectType}> Error!", ex);
                throw;
            }
        }

        /// <summary>
        /// WriteJson
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            try
            {
                // JToken.FromObject converts the value with a serializer of its own, not the one
                // passed in.
                var jt = JToken.FromObject(value);
                var valueType = value.GetType();
                var keyName = valueType.FullName;
                // Values that do not become a JSON object, such as a collection, are written as
                // they are, with no class id.
                if (jt.Type != JTokenType.Object)
                {
                    jt.WriteTo(writer);
                    return;
                }
                var jo = (JObject)jt;
                // Markers are added to the token tree in place before it is written, so nested
                // objects are tagged as well.
                SetSerializeClassAttrbute(jo, value);
                jo.WriteTo(writer);
            }
            catch (Exception ex)
            {
                LoggerHelper.Error($"Serialize Type<{value?.GetType()}> Error!", ex);
                throw;
            }
        }

        /// <summary>
        /// Set Serialize ClassIds
        /// </summary>
        /// <param name="jo"></param>
        /// <param name="value"></param>
        private static void SetSerializeClassAttrbute(JObject jo, object value)
        {
            // A null member value has nothing to tag; its JSON token is left as it is.
            if (value == null)
                return;
            var valueType = value.GetType();
            var keyName = valueType.FullName;
            // Tags this level first; the loop below then descends into each object or array
            // property.
            SetSerializeClassId(jo, valueType);
            foreach (var item in jo)
            {
                var jValue = item.Value;
                var jKey = item.Key;
                switch (jValue.Type)
                {
                    case JTokenType.Object:
                        // Each JSON property name is mapped back to the live child, through the
                        // dictionary key or a property or field of that name, so the child's own
                        // runtime type decides its tag.
                        var childValue = valueType.IsDictionary()
                            ? valueType.GetDictionaryValue(value, jKey)
                            : valueType.GetPropertyOrFieldValue(value, jKey);
                        SetSerializeClassAttrbute((JObject)jValue, childValue);
                        break;
                    case JTokenType.Array:
                        var childCollection = valueType.IsDictionary()
                            ? valueType.GetDictionaryValue(value, jKey)
                            : valueType.GetPropertyOrFieldValue(value, jKey);
                        // Cast boxes the items, so collections of structs are walked as well.
                        var childItems = (childCollection as System.Collections.IEnumerable)?.Cast<object>();
                        // Children are copied to an array so that index i can be matched to the
                        // i-th item of the source collection.
                        var jChildren = jValue.Children().ToArray();
                        for (var i = 0; i < jChildren.Length; i++)
                        {
                            // Every child is counted, so the positions of the object children
                            // line up with the source collection even past nulls and values.
                            if (!(jChildren[i] is JObject arrayObj)) continue;
                            var arrayValue = childItems.ElementAt(i);
                            SetSerializeClassAttrbute(arrayObj, arrayValue);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 添加序列化数据类型全名
        /// </summary>
        /// <param name="jobj"></param>
        /// <param name="valueType"></param>
        private static void SetSerializeClassId(JObject jobj, Type valueType)
        {
            // Types without the flag attribute get no marker, so reading them back through an
            // abstract base needs $type or fails in ReadJson.
            if (jobj == null || valueType == null) return;
            var keyName = valueType.FullName;
            var attrClassId = valueType.GetCustomAttribute<JsonSerializeFlagAttribute>();
            if (attrClassId == null) return;
            // The id is written as the attribute's ClassId value; the reader looks up its ToString
            // form among the keys of JsonConvertTypeManager.
            var newProperty = new JProperty(DeserializeTypeFieldName, attrClassId.ClassId);
            // AddFirst puts $ClassId ahead of the object's other properties.
            jobj.AddFirst(newProperty);
        }
    }
}
