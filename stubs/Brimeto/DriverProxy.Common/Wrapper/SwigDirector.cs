// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: the check the SWIG
// director classes of the Brimeto.Ssi.DriverProxy.* projects make before they route a native callback to a C# override.
using System;
using System.Reflection;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper
{
    public static class SwigDirector
    {
        /// <summary>
        /// True when the instance's class, a subclass of <paramref name="directorType"/>, declares the method with
        /// these parameter types: that is, when the method is overridden below the director class itself.
        /// </summary>
        public static bool DerivedClassHasMethod(object instance, Type directorType, string methodName, Type[] methodTypes)
        {
            MethodInfo method = instance.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, methodTypes, null);
            return method != null && method.DeclaringType != directorType && directorType.IsAssignableFrom(method.DeclaringType);
        }
    }
}
