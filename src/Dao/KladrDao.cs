/*
 * Read-only lookups over a four-level hierarchy of regions, districts, settlements and streets,
 * matched by their Text names. Each lower level is found by a subquery that matches the names of
 * all its ancestors, so callers pass the full chain of names. Every list except regions is sorted
 * by Text.
 */
using System.Collections.Generic;
using Contracts.DTO.Dictionaries.Kladr;
using DB.Dao.Interfaces;
using Spring.Transaction.Interceptor;

namespace DB.Dao
{
    public class KladrDao : BaseDao, IKladrDao
    {
        [Transaction(ReadOnly = true)]
        public IList<KladrRegion> GetRegions() 
        {
            // Returns every region, in no set order.
            return session.CreateQuery("from KladrRegion").List<KladrRegion>();
        }

        [Transaction(ReadOnly = true)]
        public IList<KladrDistrict> GetDistricts(string regionName)
        {
            // Names are compared exactly. An unknown region gives an empty list, and if several
            // regions share the name, the districts of all of them are returned.
            return session
                .CreateQuery(
                    "from KladrDistrict kd where kd.RegionId in " +
                    "(select kr.Id from KladrRegion kr where kr.Text=:regionName) order by kd.Text")
                .SetParameter("regionName", regionName)
                .List<KladrDistrict>();
        }

        [Transaction(ReadOnly = true)]
        public IList<KladrSettlement> GetSettlements(string regionName, string districtName)
        {
            // The RegionId join makes the district name count only inside the named region. For
            // example, two districts with the same name in different regions are told apart.
            return session
                .CreateQuery(
                    "from KladrSettlement kse where kse.DistrictId in " + 
                    "(select kd.Id from KladrDistrict kd, KladrRegion kr " + 
                    "where kd.Text=:districtName and kr.Text=:regionName " + 
                    "and kd.RegionId=kr.Id) order by kse.Text")
                .SetParameter("regionName", regionName)
                .SetParameter("districtName", districtName)
                .List<KladrSettlement>();
        }

        [Transaction(ReadOnly = true)]
        public IList<KladrStreet> GetStreets(string regionName, string districtName, string settlementName)
        {
            // Works the same way one level deeper: the settlement, district and region names must
            // all match along their id links.
            return session
                .CreateQuery(
                    "from KladrStreet kst where kst.SettlementId in " +
                    "(select kse.Id from KladrSettlement kse, KladrDistrict kd, KladrRegion kr " +
                    "where kse.Text=:settlementName and kd.Text=:districtName " + 
                    "and kr.Text=:regionName and kse.DistrictId=kd.Id and kd.RegionId=kr.Id) order by kst.Text")
                .SetParameter("regionName", regionName)
                .SetParameter("districtName", districtName)
                .SetParameter("settlementName", settlementName)
                .List<KladrStreet>();
        }
    }
}
