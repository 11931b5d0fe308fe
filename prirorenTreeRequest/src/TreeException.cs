using System;
using System.Web;
using System.Web.Security;

namespace priroren.Tree.Request
{
    /// <summary>
    /// 此类为组织树的异常类，继承于系统异常类
    /// </summary>
    public class TreeException : ApplicationException
    {
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorState
        {
            // The error code is stored in Exception.HResult, so ErrorState and HResult are always
            // the same value.
            get { return this.HResult; }
            set { this.HResult = value; }
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrMessage
        {
            get { return this.Message; }
        }
        /// <summary>
        /// 错误资源
        /// </summary>
        public string ErrSource
        {
            get { return this.Source; }
            set { this.Source = value; }
        }
        /// <summary>
        /// 构造函数，为类设置缺省值
        /// </summary>
        public TreeException()
        {
            // Code 0 here, and the message is the base class default text.
            this.HResult = 0;
        }
        /// <summary>
        /// 构造函数， 重载，可自定义错误码和错误信息
        /// </summary>
        /// <param name="ErrorState">错误码</param>
        /// <param name="ErrorMessage">错误信息</param>
        public TreeException(int ErrorState, string ErrorMessage) : base(ErrorMessage)
        {
            this.HResult = ErrorState;
        }
        /// <summary>
        /// 构造函数， 重载，可自定义错误码，错误信息和错误资源
        /// </summary>
        /// <param name="ErrorState">错误码</param>
        /// <param name="ErrorMessage">错误信息</param>
        /// <param name="ErrorSource">错误资源</param>
        public TreeException(int ErrorState, string ErrorMessage, string ErrorSource)
            : base(ErrorMessage)
        {
            this.HResult = ErrorState;
            // Setting Source replaces the name the runtime would otherwise report for the throwing
            // assembly.
            this.Source = ErrorSource;
        }
    }
}
