/*
 * Captures an exception as the five string fields of an error object: Type, Code, Description,
 * Details and Level. Code and Level are fixed values. The other three come from the innermost
 * exception in the InnerException chain. AmfNetException is a serializable Exception subclass with
 * the three usual constructors.
 */
using System;

namespace Fuel.AmfNet
{
    internal class AmfError
    {
        internal AmfError(Exception ex)
        {
            // For example, an exception wrapping a FormatException yields that FormatException's
            // message, stack trace and type name System.FormatException. A null ex throws
            // NullReferenceException here.
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            _details = ex.StackTrace;
            _description = ex.Message;
            _type = ex.GetType().FullName;
        }

        public string Type
        {
            get
            {
                return _type;
            }
        }

        public string Code
        {
            get
            {
                return _code;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public string Details
        {
            get
            {
                return _details;
            }
        }

        public string Level
        {
            get
            {
                return _level;
            }
        }

        private string _details;
        private string _description;
        /// <summary>
        /// Level and Code have no setters, so every AmfError reports these same two values.
        /// </summary>
        private string _level = "error";
        private string _type;
        private string _code = "SERVER.PROCESSING";
    }

    [global::System.Serializable()]
    public class AmfNetException : Exception
    {
        public AmfNetException() : base() { }
        public AmfNetException(string message) : base(message) { }
        public AmfNetException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
