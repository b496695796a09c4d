/*
 * BLToolkit object factory that returns a ReportJob whose CalculatedReport and WorkPeriod are new
 * empty objects, so nested values can be mapped into them.
 */
using BLToolkit.Reflection;
using DB.Objects;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace DB.Objects
{
    public class ReportJobFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            var reportJob = new ReportJob();
            reportJob.CalculatedReport = new CalculatedReport();
            reportJob.WorkPeriod = new Period();
            return reportJob;
        }
    }
}
