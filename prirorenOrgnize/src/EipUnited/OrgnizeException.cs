/*
 * Defines an exception that carries a numeric error code by storing it in the base HResult, and
 * exposes the message and source under other names.
 */
namespace priroren.Orgnize.EipUnited
{
	#region 引入名称空间
	using System;
	#endregion

	public class OrgnizeException : System.ApplicationException
	{
		public int ErrorState
		{
			get { return HResult; }
			set { HResult = value; }
		}

		public string ErrMessage
		{
			get { return Message; }
		}

		public string ErrSource
		{
			get { return Source; }
			set { Source = value; }
		}

		///	<summary>
		///	异常构造函数
		///	</summary>
		public OrgnizeException()
		{
			HResult = 0;
		}

		/// <summary>
		/// The code passed here becomes HResult, which ErrorState then reads and writes; the
		/// parameterless form sets it to 0.
		/// </summary>
		public OrgnizeException( int ErrorState, string ErrorMessage ) : base( ErrorMessage )
		{
			HResult = ErrorState;
		}

		public OrgnizeException( int ErrorState, string ErrorMessage, string ErrorSource ) : base( ErrorMessage )
		{
			HResult = ErrorState;
			Source = ErrorSource;
		}
	}
}
