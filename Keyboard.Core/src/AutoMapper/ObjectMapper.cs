/*
 * Builds one global AutoMapper configuration from the profiles of every already-loaded assembly
 * that carries AssemblyAutoMapperAttribute, and offers static Map helpers on top of it. Init must
 * run before any Map call. Type pairs that have no profile are still mapped, through maps created
 * the first time they are used.
 */
using AutoMapper;
using System;
using System.Linq;
using System.Reflection;

namespace Keyboard.Core.AutoMapper
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyAutoMapperAttribute : Attribute
    {
        public AssemblyAutoMapperAttribute(string id)
        {
            AssemblyId = id;
        }
        public string AssemblyId { get;set;}
    }
    public class ObjectMapper
    {
        public static void Init()
        {
            ///获取所有程序集
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(x => x.GetCustomAttribute(typeof(AssemblyAutoMapperAttribute)) != null).ToList();
            ///自动加载程序集,并配置 :全局无需配置无 ForMember(x=>x.AEntityBid,opt=>opt.Ignore())
            Mapper.Initialize(cfg => {
                cfg.AddProfiles(assemblies);
                cfg.CreateMissingTypeMaps = true;
                cfg.ValidateInlineMaps = false;
                // Only properties whose getter is public or internal are mapped; IsAssembly is
                // true for internal accessors.
                cfg.ShouldMapProperty = pi => pi.GetMethod != null && (pi.GetMethod.IsPublic || pi.GetMethod.IsAssembly);
            });
        }

        public static TDestination Map<TSource, TDestination>(TSource source)
        {
            return Mapper.Map<TSource, TDestination>(source, ConfigureMissingMap);
        }

        public static TDestination Map<TDestination>(object source)
        {
            return Mapper.Map<TDestination>(source);
        }
        /// <summary>
        /// Passed to every typed Map call so the inline map is built with no member-list check, and
        /// destination members with no match are simply left unset.
        /// </summary>
        private static void ConfigureMissingMap<TSource, TDest>(IMappingOperationOptions<TSource, TDest> opt)
        {
            opt.ConfigureMap(MemberList.None);
        }
    }
}
