/*
 * Attributes that tag assemblies and classes with identifiers for JSON serialization.
 */
using System;

namespace Keyboard.Core.Json
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public class JsonSerializeFlagAttribute : Attribute
    {
        /// <summary>
        /// 类Id：如果不赋值会自动生成
        /// </summary>
        public Guid ClassId { get; set; }

        public JsonSerializeFlagAttribute()
        {
            // A fresh Guid is drawn each time the attribute instance is built, so the id is not
            // stable across runs unless a string is supplied.
            this.ClassId = Guid.NewGuid();
        }

        public JsonSerializeFlagAttribute(string guid)
        {
            // Guid.Parse throws FormatException for text that is not a valid Guid.
            this.ClassId = Guid.Parse(guid);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyJsonSerializeAttribute : Attribute
    {
        /// <summary>
        /// 程序集Id
        /// </summary>
        public string AssemblyId { get; set; }

        public AssemblyJsonSerializeAttribute(string id)
        {
            AssemblyId = id;
        }
    }
}
