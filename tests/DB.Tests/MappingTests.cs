/*
 * Opens fresh databases and checks that the NHibernate mappings fit the created schema: every
 * mapped entity loads, and every reading DAO method that takes plain values runs without query or
 * mapping errors. The second test finds the DAOs and their methods by reflection, so new ones are
 * covered without editing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.Exceptions;
using DB.Dao;
using DB.Dao.Interfaces;
using NHibernate;
using NHibernate.Exceptions;
using Xunit;

namespace DB.Tests
{
    public class MappingTests
    {
        [Fact]
        public void EveryMappedClassLoadsFromTheCreatedSchema()
        {
            using (var container = new Container(ContainerTests.NewDatabaseFile()))
            using (var session = container.SessionFactory.OpenSession())
            {
                foreach (var entityName in container.SessionFactory.GetAllClassMetadata().Keys)
                    session.CreateCriteria(entityName).SetMaxResults(1).List();

                var classTypes = session.CreateCriteria(typeof (ClassTypeEx)).List<ClassTypeEx>();
                Assert.Equal("10", classTypes.Single(c => c.Key == ClassType.Class10).Text);

                var queue = container.Get<IUpdateQueueItemDao>();
                using (queue.InitializeDbContext())
                    queue.Save(new UpdateQueueItem { Sender = "001", EnqueueTime = new DateTime(2010, 10, 1) });
                using (queue.InitializeDbContext())
                {
                    Assert.Equal("001", queue.GetQueued().Single().Sender);
                    // Fio, from the Components namespace, is expected to be rejected when asked
                    // for as a dictionary.
                    Assert.Throws<KiasuoException>(() => container.Get<IDictionaryDao>().GetAll(typeof (Fio)));
                }
            }
        }

        /// <summary>
        /// Runs each reading DAO method whose arguments are plain values, so that every query's
        /// names must fit the mappings and the schema.
        /// </summary>
        [Fact]
        public void EveryDaoQueryFitsTheMappings()
        {
            var failures = new List<string>();
            using (var container = new Container(ContainerTests.NewDatabaseFile()))
            {
                foreach (var dao in typeof (BaseDao).Assembly.GetTypes()
                    .Where(t => t.Namespace == "DB.Dao" && t.Name.EndsWith("Dao") && typeof (BaseDao).IsAssignableFrom(t) && !t.IsAbstract)
                    .Select(t => (BaseDao) typeof (Container).GetMethod("Get").MakeGenericMethod(t).Invoke(container, null)))
                    foreach (var method in dao.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        var parameters = method.GetParameters();
                        // Methods that can't be fed plain values, or whose names start with a
                        // writing verb, are skipped, so the run only reads.
                        if (method.IsGenericMethodDefinition || !parameters.All(p => IsPlain(p.ParameterType))
                            || new[] { "Save", "Delete", "Update", "Clear", "Init", "Lock", "Create", "Migrate" }.Any(method.Name.StartsWith))
                            continue;
                        using (dao.InitializeDbContext())
                        {
                            try
                            {
                                var result = method.Invoke(dao, parameters.Select(p => Plain(p.ParameterType)).ToArray());
                                // Results are enumerated so lazily built queries run too; strings
                                // are excluded because they are enumerable as well.
                                if (result is IEnumerable && !(result is string))
                                    foreach (var item in (IEnumerable) result) { }
                            }
                            catch (TargetInvocationException e)
                            {
                                // Only query, mapping, ADO and property-access failures count; any
                                // other exception the method throws with the dummy arguments is
                                // ignored.
                                if (e.InnerException is QueryException || e.InnerException is MappingException
                                    || e.InnerException is GenericADOException || e.InnerException is PropertyAccessException)
                                    failures.Add(dao.GetType().Name + "." + method.Name + ": " + e.InnerException.GetBaseException().Message);
                            }
                        }
                    }
            }
            // All failures are reported in one message instead of stopping at the first.
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        private static bool IsPlain(Type type)
        {
            // Nullable types are judged by their underlying type, so int? counts as plain.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof (string) || type == typeof (DateTime);
        }

        private static object Plain(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof (string))
                return "x";
            // Primitives and enums get their default value, so an int gets 0 and an enum gets its
            // zero value, whether or not that value is named.
            return type == typeof (DateTime) ? new DateTime(2010, 10, 1) : Activator.CreateInstance(type);
        }
    }
}
