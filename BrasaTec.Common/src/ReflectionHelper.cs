using System;
using System.Linq;
using System.Reflection;

namespace BrasaTec.Common
{
    internal static class ReflectionHelper
    {
        /// <summary>
        /// InvokeMethod, GetField and GetProperty only state the intended operation here. With
        /// FlattenHierarchy, inherited public and protected static members are found, but inherited
        /// private members are not.
        /// </summary>
        internal const BindingFlags MethodBindingFlags =
                BindingFlags.Instance |
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.NonPublic |
                BindingFlags.FlattenHierarchy |
                BindingFlags.InvokeMethod;

        internal const BindingFlags FieldBindingFlags =
                BindingFlags.Instance |
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.NonPublic |
                BindingFlags.FlattenHierarchy |
                BindingFlags.GetField;

        internal const BindingFlags PropertyBindingFlags =
                BindingFlags.Instance |
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.NonPublic |
                BindingFlags.FlattenHierarchy |
                BindingFlags.GetProperty;

        /// <summary>
        /// Extension method for invoking a method in Target object.
        /// </summary>
        /// <typeparam name="T">Target type</typeparam>
        /// <param name="obj">Target object</param>
        /// <param name="methodName">Name of the method</param>
        /// <returns>Returns outcome of invocated method.</returns>
        public static object InvokeMethod<T>(this T obj, string methodName, params object[] args)
        {
            // Uses the static type T, not the runtime type. A derived object passed as its base
            // type searches the base.
            Type t = typeof(T);
            // Looks only at methods declared directly on T, with no inherited ones. Overloads of
            // the same name make this throw AmbiguousMatchException.
            MethodInfo method = t.GetTypeInfo().GetDeclaredMethod(methodName);
            if (method == null) throw new ArgumentException("Unable to get method to invoke");
            object retval = method.Invoke(obj, args);
            return retval;
        }

        /// <summary>
        /// Extension method for invoking a method in Target object.
        /// </summary>
        /// <param name="target">Target object</param>
        /// <param name="methodName">Name of the method</param>
        /// <returns>Returns outcome of invocated method.</returns>
        public static object InvokeMethod(this object target, string methodName, params object[] parameters)
        {
            // Matches the method on the runtime argument types. A null argument throws a
            // NullReferenceException here, and declared parameters of a base or interface type may
            // still match through the binder.
            Type[] types = parameters.Select(i => i.GetType()).ToArray();
            var method = GetMethodInfo(target, methodName, types);
            if (method == null) throw new ArgumentException("Unable to get method to invoke");
            object retval = method.Invoke(target, parameters);
            return retval;
        }

        /// <summary>
        /// Extension method for invoking a method in Target object with specific parameters.
        /// </summary>
        /// <typeparam name="T">Target type</typeparam>
        /// <param name="obj">Target object</param>
        /// <param name="methodName">Name of the method</param>
        /// <param name="types">The types of the parameters</param>
        /// <param name="args">The parameters</param>
        /// <returns>Returns outcome of invocated method.</returns>
        public static object InvokeMethod<T>(this T obj, string methodName, Type[] types, params object[] args)
        {
            Type t = typeof(T);
            // The explicit types array picks one overload, so null arguments can be passed in args
            // here.
            var method = t.GetTypeInfo().GetMethod(methodName, MethodBindingFlags, null, types, null);
            if (method == null) throw new ArgumentException("Unable to get method to invoke");
            object retval = method.Invoke(obj, args);
            return retval;
        }

        /// <summary>
        /// Extension method for invoking a method in Target object with specific parameters.
        /// </summary>
        /// <param name="target">Target object</param>
        /// <param name="methodName">Name of the method</param>
        /// <param name="types">The types of the parameters</param>
        /// <param name="parameters">The parameters</param>
        /// <returns>Returns outcome of invocated method.</returns>
        public static object InvokeMethod(this object target, string methodName, Type[] types, params object[] parameters)
        {
            MethodInfo method = GetMethodInfo(target, methodName, types);
            if (method == null) throw new ArgumentException("Unable to get method to invoke");
            object retval = method.Invoke(target, parameters);
            return retval;
        }

        /// <summary>
        /// GetField value from Target object.
        /// </summary>
        /// <param name="target">Target object</param>
        /// <param name="name">Name of the field</param>
        /// <returns>Returns value of the field.</returns>
        public static object GetFieldValue(this object target, string name)
        {
            var field = GetFieldInfo(target, name);
            // An unknown field returns "" instead of null, so callers cannot tell it apart from a
            // string field that holds "". A field holding null returns null.
            return field != null ? field.GetValue(target) : "";
        }

        public static string GetFieldType(this object target, string name)
        {
            var field = GetFieldInfo(target, name);
            return field != null ? field.FieldType.Name : "";
        }

        /// <summary>
        /// GetProperty value from Target object.
        /// </summary>
        /// <param name="target">Target object</param>
        /// <param name="name">Name of the property</param>
        /// <returns>Returns value of the property.</returns>
        public static object GetPropertyValue(this object target, string name)
        {
            var field = GetPropertyInfo(target, name);
            // An unknown property returns "" just like GetFieldValue. An indexer or a write-only
            // property makes GetValue throw.
            return field != null ? field.GetValue(target) : "";
        }

        public static string GetPropertyType(this object target, string name)
        {
            var field = GetPropertyInfo(target, name);
            return field != null ? field.PropertyType.Name : "";
        }

        /// <summary>
        /// Method of Target object.
        /// </summary>
        /// <param name="target">Target object</param>
        /// <param name="name">Name of the method</param>
        /// <returns>Returns method by the name.</returns>
        public static MethodInfo Method(object target, string name)
        {
            // Returns the first method with an exactly matching name, using a case-sensitive
            // comparison. When the name is overloaded, which overload comes back depends on
            // reflection order.
            var methods = target.GetType().GetMethods(MethodBindingFlags);

            return methods.FirstOrDefault(i => i.Name.Equals(name, StringComparison.Ordinal));
        }

        /// <summary>
        /// Set field in Target object to a specific value
        /// </summary>
        /// <param name="target">Target object</param>
        /// <param name="property">Name of the field</param>
        /// <param name="value">New value.</param>
        /// <returns>True if successful</returns>
        public static bool SetField(this object target, string property, object value)
        {
            FieldInfo p = GetFieldInfo(target, property);
            if (p != null)
            {
                try
                {
                    // A value of the wrong type throws ArgumentException. The exception is logged
                    // and then rethrown, so true means the set succeeded and false means only that
                    // the field was not found.
                    p.SetValue(target, value);
                    return true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Set property in Target object to a specific value
        /// </summary>
        /// <param name="target">Target object</param>
        /// <param name="property">Name of the property</param>
        /// <param name="value">New value.</param>
        /// <returns>True if successful</returns>
        public static bool SetProperty(this object target, string property, object value)
        {
            PropertyInfo p = GetPropertyInfo(target, property);
            if (p != null)
            {
                try
                {
                    // A read-only property or a type mismatch throws here after logging. It never
                    // returns false for those cases.
                    p.SetValue(target, value);
                    return true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }
            else
            {
                return false;
            }
        }

        private static FieldInfo GetFieldInfo(object target, string name)
        {
            return target.GetType().GetField(name, FieldBindingFlags);
        }

        private static MethodInfo GetMethodInfo(object target, string name, Type[] types)
        {
            Type t = target.GetType();
            // CallingConventions.Any matches both instance and static methods. A null types array
            // throws.
            return t.GetMethod(name, MethodBindingFlags, null, CallingConventions.Any, types, null);
        }

        private static PropertyInfo GetPropertyInfo(object target, string name)
        {
            return target.GetType().GetProperty(name, PropertyBindingFlags);
        }
    }
}
