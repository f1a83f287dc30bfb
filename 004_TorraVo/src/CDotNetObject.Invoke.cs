using System;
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
        /// arguments convert to; else a property, read with no argument, written with one) and
        /// calls it on the target, or on the type itself when target is null.
        /// </summary>
        unsafe private int InvokeMethod(Type targetType, object target, string memberName, Convert converter, DskParam* pParams, DskParam* pReturn)
        {
            try
            {
                int count = Convert.ParamCount(pParams) - 1;
                BindingFlags flags = BindingFlags.Public | BindingFlags.Static | (target == null ? 0 : BindingFlags.Instance);
                Exception conversionError = null;
                foreach (MethodInfo method in targetType.GetMethods(flags))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.Name != memberName || parameters.Length != count || method.ContainsGenericParameters)
                    {
                        continue;
                    }
                    object[] args = new object[count];
                    try
                    {
                        for (int i = 0; i < count; i++)
                        {
                            args[i] = converter.FromDskParam(Convert.ParamAt(pParams, i + 1), parameters[i].ParameterType);
                        }
                    }
                    catch (DataConversionException exception)
                    {
                        conversionError = exception;
                        continue;
                    }
                    return converter.ToDskParam(method.Invoke(target, args), pReturn);
                }

                PropertyInfo property = targetType.GetProperties(flags)
                    .FirstOrDefault(p => p.Name == memberName && p.GetIndexParameters().Length == 0);
                if (property != null && count == 0 && property.CanRead)
                {
                    return converter.ToDskParam(property.GetValue(target, null), pReturn);
                }
                if (property != null && count == 1 && property.CanWrite)
                {
                    property.SetValue(target, converter.FromDskParam(Convert.ParamAt(pParams, 1), property.PropertyType), null);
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
