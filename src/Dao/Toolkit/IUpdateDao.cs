/*
 * One part of a partial interface that exposes queryable place types and OU requisites.
 * GetPlaceType returns a query, not an entity, so the caller must still run it.
 */
using System.Linq;
using DB.Objects;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace DB.Dao.Toolkit
{
    public partial interface IUpdateDao
    {
        IQueryable<PlaceType> GetPlaceTypeList();
        IQueryable<OuRequisiteType> GetOuRequisiteTypeList();
        IQueryable<OuRequisite> GetOuRequisiteList();
        IQueryable<PlaceType> GetPlaceType(long id);
    }
}
