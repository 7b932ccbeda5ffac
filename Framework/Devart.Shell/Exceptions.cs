using System;

namespace Devart.Shell
{
	/// <summary>
	/// An error whose message is meant for the user as it is (no stack, no report).
	/// </summary>
	public class MessageException : Exception
	{
		public MessageException(string message)
			: base(message)
		{
		}

		public MessageException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	/// <summary>
	/// The object asked for does not exist (any more).
	/// </summary>
	public class NotExistedException : MessageException
	{
		public NotExistedException(string objectName)
			: base(string.Format("The object {0} does not exist.", objectName))
		{
			ObjectName = objectName;
		}

		public string ObjectName { get; }
	}

	/// <summary>
	/// Named properties of an object that may or may not support them.
	/// </summary>
	public interface IPropertyProvider
	{
		bool IsPropertySupported(string name);

		object GetProperty(string name);

		void SetProperty(string name, object value);
	}
}
