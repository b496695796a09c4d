using System;
using System.Collections.Generic;
using Contracts.Attributes;
using Contracts.QueryDesigner;
using NHibernate.Engine;

namespace DB.Services.Impl
{
    /// <summary>
    /// The classes the query designer offers: every mapped class with a Russian name.
    /// </summary>
    public class QueryDesignerService : IQueryDesignerService
    {
        public ISessionFactoryImplementor SessionFactory { private get; set; }

        /// <summary>
        /// Name is the class's first Russian name; Aliases are the class name and, second, the
        /// mapped entity name that QueryDao imports Name as.
        /// </summary>
        public ClassSchema GetClassSchema()
        {
            var classes = new List<ClassMetadata>();
            foreach (var metadata in SessionFactory.GetAllClassMetadata().Values)
            {
                var mappedClass = metadata.MappedClass;
                if (mappedClass == null)
                    continue;
                var russianNames = (RussianNamesAttribute) Attribute.GetCustomAttribute(mappedClass, typeof (RussianNamesAttribute), false);
                if (russianNames == null || string.IsNullOrEmpty(russianNames.Name))
                    continue;
                classes.Add(new ClassMetadata
                                {
                                    Name = russianNames.Name,
                                    Aliases = new[] { mappedClass.Name, metadata.EntityName }
                                });
            }
            return new ClassSchema { Classes = classes };
        }
    }
}
