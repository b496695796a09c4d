using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudersPad;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports
{
    /// <summary>
    /// Ошибки и предупреждения, собранные при построении отчёта.
    /// </summary>
    [Serializable]
    public class ReportErrors : List<ReportError>
    {
        public void AddError(ReportError error)
        {
            Add(error);
        }

        public void AddError(ReportErrorType errorType, string message, DtoStudent student, DbErrorType dbErrorType)
        {
            Add(new ReportError(errorType, message, student, dbErrorType));
        }

        /// <summary>
        /// Adds the error unless an equal one (ReportError.Equals) is already in the list, so a
        /// message raised once per school or pupil is kept only once.
        /// </summary>
        public void AddErrorIfNotExist(ReportError error)
        {
            if (!Contains(error))
                Add(error);
        }
    }
}
