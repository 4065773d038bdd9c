/*
 * Gives this namespace an internal, sealed subclass of DbException that it can create and throw,
 * with every constructor passing its arguments straight to the matching base constructor.
 */
using System;

namespace Crestron.SimplSharp.CrestronData
{
    internal sealed class DbExceptionImpl:DbException
    {
        public DbExceptionImpl()
        {
        }

        public DbExceptionImpl(string message)
            : base(message)
        {
        }

        public DbExceptionImpl(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Passes the error code to the base constructor along with the message.
        /// </summary>
        public DbExceptionImpl(string message, int errorCode)
            : base(message, errorCode)
        {
        }
    }
}
