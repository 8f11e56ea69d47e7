/*
 * Holds one lazily created shared ProxyGenerator whose options pair Castle's AllMethodsHook with
 * InterceptorSelector. Every proxyable method is therefore considered, and the selector decides
 * per method which interceptors run. The two factory methods either wrap an existing instance or
 * build a new proxied one, falling back to an operation-log interceptor when the interceptor array
 * is null.
 */
using System;
using Castle.DynamicProxy;

namespace Keyboard.Core.DynamicProxy
{
    public class ProxyContainer
    {
        private static readonly Lazy<ProxyContainer> _lazy = new Lazy<ProxyContainer>(() => new ProxyContainer());

        public static ProxyContainer Instance => _lazy.Value;

        private ProxyGenerator _generator;
        private ProxyGenerationOptions _generationOptions;
        private BaseProxyInterceptor _operationLogInterceptor;

        public ProxyContainer()
        {
            _generator = new ProxyGenerator();
            _generationOptions = new ProxyGenerationOptions { Hook = new AllMethodsHook(), Selector = new InterceptorSelector() };
            _operationLogInterceptor = new OperationLogInterceptor();
        }

        public TClass CreateClassProxyWithTarget<TClass>(TClass classInstance, params BaseProxyInterceptor[] interceptors) where TClass : class
        {
            // Only an explicit null reaches the fallback; calling with no interceptors gives an
            // empty params array, which is passed on unchanged.
            if (interceptors == null) interceptors = new BaseProxyInterceptor[] { _operationLogInterceptor };
            return _generator.CreateClassProxyWithTarget(classInstance, _generationOptions, interceptors);
        }

        public TClass CreateClassProxy<TClass>(BaseProxyInterceptor[] interceptors, params object[] constructorArguments) where TClass : class
        {
            if (interceptors == null) interceptors = new BaseProxyInterceptor[] { _operationLogInterceptor };
            // With no constructor arguments, the generic overload uses the parameterless
            // constructor.
            if (constructorArguments == null || constructorArguments.Length == 0)
            {
                return _generator.CreateClassProxy<TClass>(_generationOptions, interceptors);
            }
            else
            {
                return (TClass)_generator.CreateClassProxy(typeof(TClass), null, _generationOptions, constructorArguments, interceptors);
            }
        }
    }
}
