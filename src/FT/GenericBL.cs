/*
 * Defines the result object that data calls return, holding a success flag, rows and error
 * messages, and reads one appSettings value.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;

namespace FT.GenericBL
{
    public class GenericResponse
    {
        /// <summary>
        /// Stays false unless the call that fills the response succeeds.
        /// </summary>
        public bool ResponseStatus;
        public DataSet ResponseDataset = new DataSet();
        public List<string> Messages = new List<string>();
    }

    public static class GenericConfigManager
    {
        public static readonly string EXCEPTION_STACKTRACE_STATUS = ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"];
    }
}
