/*
 * Reads reference dictionaries through the inherited NHibernate session: property types and folder
 * trees for two kinds of properties, jobs, federal study plans, study years, leaving places,
 * subclasses and award subtypes. Every public method except GetUntyped runs in a read-only
 * transaction. A folder tree is walked by fetching the root, the folder with no parent, and then
 * asking for the children of each folder in turn. The generic and type-based lookups go through
 * CheckType, which rejects any type the session factory has no mapping for before it builds a
 * criteria query.
 */
using System.Collections;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudyPlan;
using Contracts.Exceptions;
using Contracts.QueryDesigner;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Mapping;
using NHibernate.Type;
using Spring.Transaction.Interceptor;

namespace DB.Dao
{
  public class DictionaryDao : BaseDao, IDictionaryDao
  {
    [Transaction(ReadOnly = true)]
    public IList<OuPropertyTypeEx> GetOuPropertyTypes(OuPropertyFolder folder)
    {
      return
        session.CreateQuery("from OuPropertyTypeEx p where p.Folder=? order by p.OrderBy").SetParameter(0, folder).
          List<OuPropertyTypeEx>();
    }

    [Transaction(ReadOnly = true)]
    public IList<MuoPropertyTypeEx> GetMuoPropertyTypes(MuoPropertyFolder folder)
    {
      return
        session.CreateQuery("from MuoPropertyTypeEx p where p.ParentFolder=? order by p.Key").SetParameter(0, folder).
          List<MuoPropertyTypeEx>();
    }

    [Transaction(ReadOnly = true)]
    public MuoPropertyFolderEx GetRootMuoFolder()
    {
      // UniqueResult gives null when no folder lacks a parent and throws when more than one does,
      // so the tree is expected to have a single root.
      return session.CreateQuery("from MuoPropertyFolderEx pf where pf.Parent is null").UniqueResult<MuoPropertyFolderEx>();
    }

    [Transaction(ReadOnly = true)]
    public IList<MuoPropertyFolderEx> GetChildrenFolders(MuoPropertyFolder folder)
    {
      return session.CreateQuery("from MuoPropertyFolderEx pf where pf.Parent = ?").SetParameter(0, folder).List<MuoPropertyFolderEx>();
    }

    [Transaction(ReadOnly = true)]
    public OuPropertyFolderEx GetRootOuFolder()
    {
      return session.CreateQuery("from OuPropertyFolderEx opf where opf.Parent is null").UniqueResult<OuPropertyFolderEx>();
    }

    [Transaction(ReadOnly = true)]
    public IList<OuPropertyFolderEx> GetChildrenFolders(OuPropertyFolder ouPropertyFolder)
    {
      return
        session.CreateQuery("from OuPropertyFolderEx opf where opf.Parent = ?").SetParameter(0, ouPropertyFolder).
          List<OuPropertyFolderEx>();
    }

    [Transaction(ReadOnly = true)]
    public IList<Job> GetJobs()
    {
      // The query names the class by its full name DB.Objects.Job.
      return session.CreateQuery("select j from DB.Objects.Job j order by j.PositionName").List<Job>();
    }

    [Transaction(ReadOnly = true)]
    public IList<DtoFederalStudyPlan> GetFederalPlansByClassType(ClassType classType)
    {
      // Each ClassTypeInFederalPlan link to the class type yields one id and text pair, with no
      // distinct, so a plan linked more than once is returned more than once.
      return
        session.CreateQuery(@"select new DtoFederalStudyPlan(cl.FederalPlan.Id,cl.FederalPlan.Text)
                             from ClassTypeInFederalPlan cl 
                             where cl.ClassType = :classType order by cl.ClassType ").SetParameter("classType", classType)
          .List<DtoFederalStudyPlan>();
    }

    [Transaction(ReadOnly = true)]
    public IList<DtoStudyYear> GetAllStudyYears(bool asc)
    {
      // Only the literal "asc" or "desc" is put into the query text, so the flag chooses the order
      // of YearNumber and no caller text reaches the query.
      return  session.CreateQuery(string.Format(@"select new DtoStudyYear(y.Id,y.YearNumber,y.Period.BeginDate,y.Period.EndDate) 
                                         from DB.Objects.StudyYear y order by y.YearNumber {0}",asc?"asc":"desc")).List<DtoStudyYear>();
    }

    [Transaction(ReadOnly = true)]
    public IList<T> GetAll<T>() where T : BaseDtoDictionaryItem
    {
      var crit = CheckType(typeof (T));
      // Only types whose name ends in "Ex" are sorted by Key; any other type comes back in
      // whatever order the database returns.
      if (typeof (T).Name.EndsWith("Ex"))
      {
        crit.AddOrder(Order.Asc("Key"));
      }
      return crit.List<T>();
    }

    [Transaction(ReadOnly = true)]
    public IList<T> GetAllSorted<T>() where T : BaseDtoDictionaryItem
    {
      var crit = CheckType(typeof (T));

      // The sort is always on InnerId, so the mapping of T must have that property or the query
      // fails.
      crit.AddOrder(Order.Asc("InnerId"));
      
      return crit.List<T>();
    }

    [Transaction(ReadOnly = true)]
    public T GetEx<T>(System.Enum enumType)
    {
      var crit = CheckType(typeof (T));
      // The mapped Key is compared with the enum value; UniqueResult gives null for no match and
      // throws when several rows share the key.
      return crit.Add(Restrictions.Eq("Key", enumType)).UniqueResult<T>();
    }

    [Transaction(ReadOnly = true)]
    public IList<LeavingPlaceTypeEx> GetLeavingPlaceList(LeavingReasonType reason)
    {
      // Places are linked to the reason by matching lp.Key with rtp.LeavingPlaceType, so only
      // places mapped to the given reason are returned, ordered by Text.
      return
        session.CreateQuery(@"select lp from LeavingPlaceTypeEx lp, 
                                                        ReasonToPlaceType rtp
                             where rtp.LeavingReasonType = :reason 
                              and lp.Key = rtp.LeavingPlaceType order by lp.Text").SetParameter("reason", reason).
          List<LeavingPlaceTypeEx>();
    }

    [Transaction(ReadOnly = true)]
    public bool DictionaryItemExist(BaseDtoDictionaryItem item)
    {
      // The entity name is the full runtime type name of item, so that class must itself be
      // mapped; the HQL count comes back as long, and existence means an exact Text match.
      return
        (long)session.CreateQuery(string.Format("select count(item) from {0} as item " +
                                                " where item.Text = ?", item.GetType().FullName)).SetParameter(0, item.Text).
          UniqueResult() != 0;
    }

    [Transaction(ReadOnly = true)]
    public Job GetJob(long id)
    {
      // Returns null when no job has the id.
      return session.CreateQuery("from Job where Id=:id").SetParameter("id", id).UniqueResult<Job>();
    }

    public IList<DtoEnumDict> GetUntyped(System.Type type)
    {
      // The entity name is the type's short name with "Ex" appended, for example LessonType
      // becomes LessonTypeEx, and each row is projected to its Key and Text, ordered by Key.
      var query = string.Format("select new DtoEnumDict(d.Key, d.Text) from {0}Ex d order by d.Key", type.Name);
      return session.CreateQuery(query).List<DtoEnumDict>();
    }

    [Transaction(ReadOnly = true)]
    public IList<BaseDtoDictionaryItem> GetAll(System.Type type)
    {
      var crit = CheckType(type);
      return crit.List<BaseDtoDictionaryItem>();
    }

    [Transaction(ReadOnly = true)]
    public IList<BaseDtoDictionaryItem> GetAll(string typeName)
    {
      // A short name such as "Foo" is resolved as "Contracts.DTO.Dictionaries.Foo, Contracts"; a
      // name that does not resolve raises KiasuoException before any query runs.
      var type = System.Type.GetType(string.Format("Contracts.DTO.Dictionaries.{0}, Contracts", typeName));
      if (type == null)
      {
        throw new KiasuoException(string.Format("Неизвестный тип '{0}'", typeName));
      }
      var crit = CheckType(type);
      return crit.List<BaseDtoDictionaryItem>();
    }

    /// <summary>
    /// Получение подвидов по конкретному значению класса
    /// </summary>
    [Transaction(ReadOnly = true)]
    public IList<OuSubclassEx> GetSubclassList(OuClass cl)
    {
      return session.CreateQuery("from OuSubclassEx u where u.OuClass = :cl").
        SetParameter("cl", cl).List<OuSubclassEx>();
    }

    [Transaction(ReadOnly = true)]
    public IList<WorkerAwardSubType> GetAwardSubList(WorkerAwardType type)
    {
      return session.CreateQuery("from WorkerAwardSubType u where u.WorkerAwardTypeEx = :type").
        SetParameter("type", type).List<WorkerAwardSubType>();
    }

    private ICriteria CheckType(System.Type type)
    {
      ICriteria crit = null;
      // GetClassMetadata returns null for a type with no mapping, so an unknown dictionary fails
      // here with its full name rather than inside the criteria query.
      if (SessionFactory.GetClassMetadata(type) == null)
        throw new KiasuoException("Неизвестный справочник " + type.FullName);
      crit = this.session.CreateCriteria(type);
      return crit;
    }
  }
}
