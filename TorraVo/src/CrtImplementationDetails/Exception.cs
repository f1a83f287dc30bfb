using System;


namespace CrtImplementationDetails
{
	/// <summary>
	/// Inside this namespace an unqualified Exception means this class rather than
	/// System.Exception.
	/// </summary>
	[Serializable]
	internal class Exception : System.Exception
	{
		protected Exception(
System.Runtime.Serialization.SerializationInfo info,
System.Runtime.Serialization.StreamingContext context)
: base(info, context)
		{
		}
		public Exception(string message, System.Exception innerException)
			: base(message, innerException) { }
		public Exception(string message)
			: base(message) { }
	}
}
