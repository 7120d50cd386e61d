/*
 * Runs parameterized ODBC queries for a user's mail list and for subject categories, and returns
 * rows in a GenericResponse instead of throwing. GetClientInboxDetails grows its SQL one optional
 * filter at a time, and each filter adds a ? placeholder and its value in the same step. Execute
 * then binds the values by position, so the SQL and the argument list must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using FT.GenericBL;

namespace FT.TradingBL
{
    public class MyMailbox
    {
        private readonly string strConString;

        public MyMailbox(string strConString)
        {
            this.strConString = strConString;
        }

        public GenericResponse GetSubjectCategory()
        {
            return Execute("SELECT nSubCategoryId, sSubCategoryName FROM tblSubCategory ORDER BY nSubCategoryId", new List<object>());
        }

        public GenericResponse GetClientInboxDetails(int nId, string strLoginId, string strGroup, string strMode, string strFromDate, string strToDate, string strSubCategoryId)
        {
            // Mode "S" matches the user as sender and any other mode matches the user as
            // recipient. The only text spliced into the SQL is one of two fixed column names, and
            // user values go in as parameters.
            string strSql = "SELECT nID, sFrom, sTo, sSubject, dtSent FROM tblMail WHERE " + (strMode == "S" ? "sFrom" : "sTo") + " = ? AND sGroup = ?";
            List<object> lstArgs = new List<object> { strLoginId, strGroup };
            // Zero means no single-mail filter.
            if (nId != 0) { strSql += " AND nID = ?"; lstArgs.Add(nId); }
            if (!string.IsNullOrEmpty(strFromDate)) { strSql += " AND DATE(dtSent) >= ?"; lstArgs.Add(strFromDate); }
            if (!string.IsNullOrEmpty(strToDate)) { strSql += " AND DATE(dtSent) <= ?"; lstArgs.Add(strToDate); }
            // Empty or "0" means all categories. For example, "2" appends nSubCategoryId = ? and
            // binds "2".
            if (!string.IsNullOrEmpty(strSubCategoryId) && strSubCategoryId != "0") { strSql += " AND nSubCategoryId = ?"; lstArgs.Add(strSubCategoryId); }
            return Execute(strSql + " ORDER BY dtSent DESC", lstArgs);
        }

        private GenericResponse Execute(string strSql, List<object> lstArgs)
        {
            GenericResponse objResponse = new GenericResponse();
            try
            {
                using (OdbcConnection objCon = new OdbcConnection(strConString))
                using (OdbcDataAdapter objAdapter = new OdbcDataAdapter(strSql, objCon))
                {
                    // ODBC placeholders are positional, so the "?" name is ignored and the values
                    // must be added in placeholder order.
                    foreach (object objArg in lstArgs)
                        objAdapter.SelectCommand.Parameters.AddWithValue("?", objArg);
                    // Fill opens the closed connection itself and closes it again afterwards.
                    objAdapter.Fill(objResponse.ResponseDataset);
                    objResponse.ResponseStatus = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a refused connection, leaves ResponseStatus false and
                // keeps only the exception message.
                objResponse.Messages.Add(ex.Message);
            }
            return objResponse;
        }
    }
}
