/*
 * Keeps a process-wide table from class id to type, which JsonAbstractClassConverter.ReadJson uses
 * to turn a $ClassId back into a type. Init scans the assemblies already loaded into the current
 * AppDomain that carry AssemblyJsonSerializeAttribute. It registers each of their classes marked
 * with JsonSerializeFlagAttribute, and it has to run before any polymorphic read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Keyboard.Core.Json
{
    /// <summary>
    /// JsonConvert Type Manager
    /// </summary>
    public static class JsonConvertTypeManager
    {

        /// <summary>
        /// JsonSerialize Types
        /// </summary>
        private static Dictionary<string, Type> _jsonSerializeTypes = new Dictionary<string, Type>();

        /// <summary>
        /// TryGet SerializeType
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="classType"></param>
        /// <returns></returns>
        public static bool TryGetSerializeType(string classId, out Type classType)
        {
            // Keys are matched exactly as stored, that is the ToString form of each ClassId.
            return _jsonSerializeTypes.TryGetValue(classId, out classType);
        }

        /// <summary>
        /// Init
        /// </summary>
        public static void Init()
        {
            try
            {
                // Only assemblies loaded at this moment are scanned; an assembly loaded later adds
                // no ids.
                var jsonSerializeAssemblys = AppDomain.CurrentDomain.GetAssemblies()
                  .Where(x => x.GetCustomAttribute(typeof(AssemblyJsonSerializeAttribute)) != null);
                foreach (var assembly in jsonSerializeAssemblys)
                {
                    RegisterJsonSerializeTypes(assembly);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error("Cache JsonSerializeType Error!", ex);
                throw;
            }
        }

        /// <summary>
        /// RegisterJsonSerializeTypes By Assembly
        /// </summary>
        /// <param name="assembly"></param>
        private static void RegisterJsonSerializeTypes(Assembly assembly)
        {
            if (assembly == null) return;
            var assemblyTypes = assembly.GetTypes()
                .Where(x => x.IsClass && x.GetCustomAttribute(typeof(JsonSerializeFlagAttribute)) != null);
            foreach (var itemType in assemblyTypes)
            {
                var attrClassId = itemType.GetCustomAttribute<JsonSerializeFlagAttribute>();
                var typeName = attrClassId.ClassId.ToString();
                // Each id may belong to one class only. A second class with the same id aborts
                // registration with an ArgumentException, and a second call to Init fails the same
                // way because it meets its own earlier entries.
                if (_jsonSerializeTypes.ContainsKey(typeName))
                {
                    var errorInfo = typeName + " is duplicated, Type " + itemType.FullName;
                    LoggerHelper.Error(errorInfo);
                    throw new ArgumentException(errorInfo);
                }
                _jsonSerializeTypes.Add(typeName, itemType);
            }
        }
    }
}
