/*
 * Read and update contract for Kladr address data, narrowed by name step by step: regions, then
 * districts in a region, then settlements in both, then streets in all three.
 */
using System.Collections.Generic;
using Contracts.DTO.Dictionaries.Kladr;

namespace DB.Dao.Interfaces
{
    public interface IKladrDao
    {
        /// <summary>
        /// Write-only property; the interface gives callers no getter.
        /// </summary>
        string DbPath { set; }

        IEnumerable<KladrRegion> GetRegions();
        IEnumerable<KladrDistrict> GetDistricts(string regionName);
        IEnumerable<KladrSettlement> GetSettlements(string regionName, string districtName);
        IEnumerable<KladrStreet> GetStreets(string regionName, string districtName, string settlementName);

        void UpdateKladr(string kladrFileName, string streetsFileName);
    }
}
