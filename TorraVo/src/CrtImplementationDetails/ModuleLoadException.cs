/*
 * Defines exception types for module load failures: a base type with message and inner-exception
 * constructors, a subclass that also carries a nested exception raised after the primary one, and
 * a type with no extra state. Each type has a serialization constructor so it can be rebuilt from
 * SerializationInfo.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Runtime.Serialization;

namespace CrtImplementationDetails
{
	[Serializable]
	internal class ModuleLoadException : System.Exception
	{
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		protected ModuleLoadException(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{
		}

		public ModuleLoadException(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		public ModuleLoadException(string message) 
			: base(message)
		{
		}
	}

	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// The placeholders are type name, message, inner exception text and nested exception text,
		/// in the order of the array built in ToString.
		/// </summary>
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
		private System.Exception m_NestedException;

		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
			// Reads the key that GetObjectData writes, so a serialization round trip keeps the
			// nested exception.
			NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
		}

		public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : 
			base(message, innerException)
		{
			NestedException = nestedException;
		}

		public System.Exception NestedException
		{
			get
			{
				return m_NestedException;
			}

			set
			{
				m_NestedException = value;
			}
		}

		public override string ToString()
		{
			// A null inner or nested exception becomes an empty string, so the format always gets
			// four non-null arguments; with no nested exception, the nested section between its
			// markers is empty.
			string innerToString = (InnerException == null) ? string.Empty : InnerException.ToString();
			string nestedToString = (NestedException == null) ? string.Empty : NestedException.ToString();
			return string.Format(formatString, new object[] { GetType(), Message == null ? string.Empty : Message, innerToString == null ? string.Empty : innerToString, nestedToString == null ? string.Empty : nestedToString });
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Written after the base data under the key the deserializing constructor reads back.
			info.AddValue("NestedException", NestedException, typeof(System.Exception));
		}
	}

	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException : System.Exception
	{
		public OpenMPWithMultipleAppdomainsException()
		{
		}

		protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}
}
