/*
 * Exception type for user-interface failures with the usual constructor set, including the
 * protected one that rebuilds it from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace SwimMeetManager.Core.Exceptions {
    public class UIException : Exception {
        public UIException() {}

        public UIException(string message) : base(message) {}

        public UIException(string message, Exception innerException) : base(message, innerException) {}

        protected UIException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
