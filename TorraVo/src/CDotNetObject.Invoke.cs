using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TorraVo
{
    public partial class CDotNetObject
    {
        /// <summary>
        /// Code for a member call that failed: an unknown member, arguments that do not convert,
        /// or an exception thrown by the member.
        /// </summary>
        private const int InvokeError = 0x38f2;

        /// <summary>
        /// Calls a member of the target: the first cell of pParams names it and the others are its
        /// arguments. A proxy made with GetType calls the type's static members. The result goes
        /// into pReturn; a failure reaches the host through ReportError.
        /// </summary>
        unsafe public int Invoke(DskParam* pParams, DskParam* pReturn)
        {
            try
            {
                Convert converter = new Convert(this.CreateJomInstance);
                string memberName = (string) converter.FromDskParam(Convert.ParamAt(pParams, 0), typeof(string));
                Type type = this.m_object as Type;
                if (type != null)
                {
                    return this.InvokeMethod(type, null, memberName, converter, pParams, pReturn);
                }
                return this.InvokeMethod(this.m_object, memberName, converter, pParams, pReturn);
            }
            catch (Exception exception)
            {
                return this.ReportError(exception, InvokeError, null, null);
            }
        }

        /// <summary>
        /// Finds the public member by name and argument count (a method whose parameters the
        /// arguments convert to, one that takes each argument as it is first; else a property or
        /// field, read with no argument, written with one) and calls it on the target, or on the
        /// type itself when target is null. Out and ref values go back into their argument cells.
        /// </summary>
        unsafe private int InvokeMethod(Type targetType, object target, string memberName, Convert converter, DskParam* pParams, DskParam* pReturn)
        {
            try
            {
                int count = Convert.ParamCount(pParams) - 1;
                BindingFlags flags = BindingFlags.Public | BindingFlags.Static | (target == null ? 0 : BindingFlags.Instance);
                // Each cell is read once; every overload, property or field converts the value read.
                object[] given = new object[count];
                for (int i = 0; i < count; i++)
                {
                    given[i] = converter.FromDskParam(Convert.ParamAt(pParams, i + 1), typeof(object));
                }
                Exception conversionError = null;
                IEnumerable<MethodInfo> methods = targetType.GetMethods(flags)
                    .Where(m => m.Name == memberName && m.GetParameters().Length == count && !m.ContainsGenericParameters)
                    .OrderBy(m => TakesAsIs(m.GetParameters(), given) ? 0 : 1);
                foreach (MethodInfo method in methods)
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    object[] args = new object[count];
                    try
                    {
                        for (int i = 0; i < count; i++)
                        {
                            Type type = ArgumentType(parameters[i]);
                            args[i] = parameters[i].IsOut && parameters[i].ParameterType.IsByRef
                                ? (type.IsValueType ? Activator.CreateInstance(type) : null)
                                : converter.ChangeType(given[i], type, Convert.ParamAt(pParams, i + 1)->format);
                        }
                    }
                    catch (DataConversionException exception)
                    {
                        conversionError = exception;
                        continue;
                    }
                    object result = method.Invoke(target, args);
                    for (int i = 0; i < count; i++)
                    {
                        if (parameters[i].ParameterType.IsByRef)
                        {
                            converter.ToDskParam(args[i], Convert.ParamAt(pParams, i + 1));
                        }
                    }
                    return converter.ToDskParam(result, pReturn);
                }

                PropertyInfo property = targetType.GetProperties(flags)
                    .FirstOrDefault(p => p.Name == memberName && p.GetIndexParameters().Length == 0);
                if (property != null && count == 0 && property.CanRead)
                {
                    return converter.ToDskParam(property.GetValue(target, null), pReturn);
                }
                if (property != null && count == 1 && property.CanWrite)
                {
                    property.SetValue(target, converter.ChangeType(given[0], property.PropertyType, Convert.ParamAt(pParams, 1)->format), null);
                    return converter.ToDskParam(null, pReturn);
                }
                FieldInfo field = targetType.GetField(memberName, flags);
                if (field != null && count == 0)
                {
                    return converter.ToDskParam(field.GetValue(target), pReturn);
                }
                // A read-only or constant field is only read.
                if (field != null && count == 1 && !field.IsInitOnly && !field.IsLiteral)
                {
                    field.SetValue(target, converter.ChangeType(given[0], field.FieldType, Convert.ParamAt(pParams, 1)->format));
                    return converter.ToDskParam(null, pReturn);
                }
                throw conversionError ?? new MissingMemberException(string.Format(
                    "{0} has no public member {1} taking {2} argument(s).", targetType.FullName, memberName, count));
            }
            catch (TargetInvocationException exception)
            {
                return this.ReportError(exception.InnerException, InvokeError, memberName, null);
            }
            catch (Exception exception)
            {
                return this.ReportError(exception, InvokeError, memberName, null);
            }
        }

        /// <summary>
        /// The type a parameter's value has: a by-ref parameter is matched on its element type.
        /// </summary>
        private static Type ArgumentType(ParameterInfo parameter)
        {
            return parameter.ParameterType.IsByRef ? parameter.ParameterType.GetElementType() : parameter.ParameterType;
        }

        /// <summary>
        /// True when each parameter takes its argument's own value as it is, with no conversion.
        /// </summary>
        private static bool TakesAsIs(ParameterInfo[] parameters, object[] given)
        {
            for (int i = 0; i < given.Length; i++)
            {
                Type type = ArgumentType(parameters[i]);
                if (given[i] == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(given[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the names of the target type's events, one a line (CRLF between them).
        /// </summary>
        unsafe public int ImplementedEvents(DskParam* pParams, DskParam* pReturn)
        {
            try
            {
                Type type = this.m_object as Type ?? this.m_object.GetType();
                string names = string.Join("\r\n", type.GetEvents().Select(e => e.Name));
                return new Convert(null).ToDskParam(names, pReturn);
            }
            catch (Exception exception)
            {
                return this.ReportError(exception, InvokeError, null, null);
            }
        }

        /// <summary>
        /// Hands an error to the host (its code, message and item, in three cells) and returns the
        /// code given. The message is the exception's, else pDetail.
        /// </summary>
        unsafe public int ReportError(Exception exception, int jadeError, string pItem, string pDetail)
        {
            Convert converter = new Convert(null);
            DskParam* cells = stackalloc DskParam[3];
            DskParam list = new DskParam { format = DskParam.ParamList, length = 3, body = (IntPtr) cells };
            DskParam ret = new DskParam();
            converter.ToDskParam(jadeError, &cells[0]);
            converter.ToDskParam(exception?.Message ?? pDetail ?? "", &cells[1]);
            converter.ToDskParam(pItem ?? "", &cells[2]);
            try
            {
                this.CallBack(DskHost.Error, &list, &ret, pItem, null);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(cells[1].body);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(cells[2].body);
            }
            return jadeError;
        }

        /// <summary>
        /// Asks the host for a new instance to stand for a .NET object it has no oid for.
        /// </summary>
        unsafe internal ManagedShortOid CreateJomInstance(object obj)
        {
            DskParam ret = new DskParam();
            int result = this.CallBack(DskHost.CreateInstance, null, &ret, obj.GetType().FullName, null);
            if (result != 0 || ret.format != DskParam.Object)
            {
                throw new DataConversionException(string.Format("The host made no instance for a {0}.", obj.GetType()));
            }
            return new ManagedShortOid(&ret.oid);
        }
    }
}
