/*
 * Defines an application exception that carries a numeric error state, a message and a source,
 * exposed through wrapper properties over the base exception's HResult, Message and Source.
 */
using System;

namespace priroren.Orgnize.Utility
{
	public class HttpUtilityException: System.ApplicationException
	{
		public int ErrorState 
		{
			get
			{
				return HResult;
			}
			set
			{
				HResult = value;
			}
		}
		public string ErrMessage
		{
			get
			{
				return Message;
			}
		}

		public string ErrSource
		{
			get
			{
				return Source;
			}
			set
			{
				Source = value;
			}
		}

		public HttpUtilityException() : base()
		{
			// The parameterless form sets the error state to 0.
			HResult=0;
		}

		public HttpUtilityException(int ErrorState,string ErrorMessage) : base(ErrorMessage)
		{
			HResult = ErrorState;
		}

		public HttpUtilityException(int ErrorState,string ErrorMessage,string ErrorSource) : base(ErrorMessage)
		{
			HResult = ErrorState;
			Source = ErrorSource;
		}
	}
}
