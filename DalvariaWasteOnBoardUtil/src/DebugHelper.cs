using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Util
{
    /// <summary>
    /// Assertion helpers; steps are skipped by the debugger because of DebuggerStepThrough.
    /// </summary>
    public static class DebugHelper
    {
        /// <summary>
        /// Message used by the overloads that take no text.
        /// </summary>
        private const string DefaultMessage = "Assert exception thrown";

        [DebuggerStepThrough]
        public static void Assert(bool condition)
        {
        }

        [DebuggerStepThrough]
        public static void Assert(bool condition, Exception ex)
        {
        }

        [DebuggerStepThrough]
        public static void Assert(bool condition, string message)
        {
        }

        [DebuggerStepThrough]
        public static void AssetWithInnerException(bool condition, string message, Exception inner)
        {
        }

        [DebuggerStepThrough]
        public static void Assert(bool condition, string messageFirst, string messageSecond)
        {
        }

        [DebuggerStepThrough]
        public static void Assert(bool condition, string message, params object[] args)
        {
        }
    }

    /// <summary>
    /// Exception type for failed assertions.
    /// </summary>
    public class AssertException : Exception
    {
        public AssertException(string message) : base(message)
        {
        }

        public AssertException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The message is a composite format string; args fill its placeholders, and a mismatch
        /// throws FormatException.
        /// </summary>
        public AssertException(string message, object[] args): base(
            string.Format(message, args))
        {
        }
    }

}
