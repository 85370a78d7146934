/*
 * Turns native status codes into .NET exceptions with readable text. MaestroException looks up the
 * message for a code when it is constructed, and falls back to text containing the numeric code
 * when either lookup step returns a negative status. MaestroErrorLogException also drains a native
 * error log into a string array and destroys the log handle. It then reports the log lines, joined
 * by commas and line breaks, in place of the single message.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace MaestroDllInterface
{
    public class MaestroException : ApplicationException
    {
        private int code;
        private string message;

        /// <summary>
        /// The base message is the plain code, for example "Error Code 42"; Message is overridden
        /// below, so callers normally see the looked-up text.
        /// </summary>
        public MaestroException(int code) : base(string.Format("Error Code {0}", code))
        {
            this.code = code;

            int length = 0;
            StringBuilder buffer = null;

            // Two-step lookup: read the length, then allocate length + 1 characters and fetch the
            // text. No object handle is passed.
            int result = Imports.afPtCore_GetErrorMessageLength(IntPtr.Zero, code, ref length);
            if (result >= 0)
            {
                buffer = new StringBuilder(length + 1);
                result = Imports.afPtCore_GetErrorMessage(IntPtr.Zero, code, buffer, length);
                if (result >= 0)
                {
                    message = buffer.ToString();
                }
            }
        }

        public int ErrorCode
        {
            get
            {
                return code;
            }
        }

        public override string Message
        {
            get
            {
                // message stays null if either native call failed; for example, code 42 with a
                // failed lookup reads "Maestro Error Code: 42".
                if (message != null)
                {
                    return message;
                }
                else
                {
                    return string.Format("Maestro Error Code: {0}", code);
                }
            }
        }
    }

    public class MaestroErrorLogException : MaestroException
    {
        private string[] errorLog;

        /// <summary>
        /// Collects one string per log entry, and an entry whose length query fails keeps the
        /// placeholder text "Error". If the count query fails, the list stays empty and Message
        /// falls back to the base text. The log handle is destroyed before the constructor returns,
        /// so it must not be used afterwards.
        /// </summary>
        public MaestroErrorLogException(int errorCode, IntPtr errorLogHandle) : base(errorCode)
        {
            List<string> logMessages = new List<string>();

            int numErrors = 0;
            int result = Imports.afPtCore_ErrorLog_ErrorCount_Get(errorLogHandle, ref numErrors);
            if (result >= 0)
            {
                for (int i = 0; i < numErrors; i++)
                {
                    int length = 0;
                    StringBuilder buffer = new StringBuilder("Error");

                    result = Imports.afPtCore_ErrorLog_GetErrorMessageLength(errorLogHandle, i, ref length);
                    if (result >= 0)
                    {
                        buffer = new StringBuilder(length + 1);
                        result = Imports.afPtCore_ErrorLog_GetErrorMessage(errorLogHandle, i, buffer, length);
                    }
                    logMessages.Add(buffer.ToString());
                }
            }

            Imports.afPtCore_DestroyObject(errorLogHandle);
            this.errorLog = logMessages.ToArray();
        }

        public string[] Errors
        {
            get
            {
                return errorLog;
            }
        }

        public override string Message
        {
            get
            {
                // Entries are joined with a comma, CR and LF; for example, entries A and B give
                // "A, \r\nB".
                if (errorLog.Length > 0)
                {
                    string mesage = null;
                    foreach (string logMessage in errorLog)
                    {
                        if (mesage == null)
                        {
                            mesage = logMessage;
                        }
                        else
                        {
                            mesage += ", \r\n" + logMessage;
                        }
                    }
                    return mesage;
                }
                return base.Message;
            }
        }
    }
}
