/*
 * Recovers the .NET object held inside a Java object wrapper by reading its "Instance" property
 * through reflection.
 */
using System.Reflection;

namespace MelteRex.Droid
{
    /// <summary>
    /// Javaオブジェクトの変換ヘルパー。
    /// </summary>
    public static class ObjectTypeHelper
    {
        /// <summary>
        /// Javaオブジェクトを保持している.NETオブジェクトに変換。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T Cast<T>(this Java.Lang.Object obj) where T : class
        {
            PropertyInfo property = obj.GetType().GetProperty("Instance");
            if (property != null)
            {
                // Returns null when Instance holds something that is not a T. When there is no
                // Instance property, default(T) is null because T is a class.
                return property.GetValue(obj, null) as T;
            }

            return default(T);
        }
    }
}
