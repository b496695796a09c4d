/*
 * Sums a sequence of objects of one class into a new instance of that class, using reflection over
 * the class's public writable properties. Sum, or a configurator from Configure, passes the items
 * to UntypedSum, which creates the result from the first item's runtime type. fillActions then
 * turns each property into actions stored in an Actions pair. First-actions copy enums and strings
 * from the first item and create nested objects, arrays and lists. Sum-actions add numbers, OR
 * booleans and recurse into nested values for every item. A Cfg holds the set of property types to
 * skip and is passed through every level of recursion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DB.ReportSum
{
    /// <summary>
    /// Статический класс-помощник для суммирования объектов с поддержкой IList и Массивов.
    /// Для суммирования используется метод Sum(IEnumerable{T}), для настройки - метод Configure().
    ///     Значения прочих структурных типов (например, DateTime) игнорируются (Вам нужно вручную их суммировать, т.е. присваивать)
    /// </summary>
    public static class Summator
    {
        /// <summary>
        /// Внутренний класс для конфигурации сложения.
        /// </summary>
        private class Cfg : ICfg
        {
            /// <summary>
            /// Список игрорируемых типов.
            /// </summary>
            private readonly HashSet<Type> ignoredTypes = new HashSet<Type>();

            #region ICfg Members

            /// <summary>
            /// Проигнорировать тип.
            /// </summary>
            /// <typeparam name="T">Игнорируемый тип.</typeparam>
            /// <returns>Конфигурацию.</returns>
            public ICfg Ignore<T>()
            {
                // Each call adds to the same set and returns this configurator, so calls chain,
                // e.g. Configure().Ignore<DateTime>().Sum(items); a type added twice is kept once.
                ignoredTypes.Add(typeof (T));
                return this;
            }

            /// <summary>
            /// Суммировать.
            /// </summary>
            /// <typeparam name="T">Тип объекта, который нужно суммировать.</typeparam>
            /// <param name="src">Объект.</param>
            /// <returns>Результат суммирования.</returns>
            public T Sum<T>(IEnumerable<T> src)
            {
                // This configurator's ignored set applies to the whole object graph, including
                // nested objects and array or list elements.
                return (T) Summator.UntypedSum(src, this);
            }

            #endregion

            /// <summary>
            /// Реализация для конфигуратора.
            /// </summary>
            /// <param name="result">Список действий сложения.</param>
            /// <param name="prop">PropertyInfo класса складываемого объекта.</param>
            /// <param name="accessor">Метод получения объекта.</param>
            /// <param name="get">Метод получения значения.</param>
            /// <param name="set">Метод установки значения.</param>
            /// <returns>Возвращает <code>true</code>, если тип свойства игнорируется.</returns>
            internal bool PreProcess(Actions result, PropertyInfo prop, Func<object, object> accessor,
                                     Func<object, object> get, Action<object, object> set)
            {
                // A property is skipped only when its declared type equals an ignored type
                // exactly; types derived from an ignored type are not matched.
                return ignoredTypes.Contains(prop.PropertyType);
            }
        }

        /// <summary>
        /// Two lists of actions, each taking the result object and a source item. Sum runs
        /// FirstActions once with the first item, then runs SumActions with every item, the first
        /// included.
        /// </summary>
        internal class Actions
        {
            /// <summary>
            /// Actions that fold each item into the result: integer and decimal additions, boolean
            /// OR, and sums into nested objects, arrays and lists.
            /// </summary>
            public readonly List<Action<object, object>> SumActions
                = new List<Action<object, object>>();

            /// <summary>
            /// Actions run with the first item: copies of enums and strings, and creation of nested
            /// objects, arrays and lists in the result.
            /// </summary>
            public readonly List<Action<object, object>> FirstActions
                = new List<Action<object, object>>();

            /// <summary>
            /// Добаляет в список действий действия, полученные рекурсивно.
            /// </summary>
            /// <param name="recursed">Набор действий.</param>
            public void Append(Actions recursed)
            {
                // Actions built for a nested array or list are merged into this level, so Sum can
                // run everything in one flat pass.
                SumActions.AddRange(recursed.SumActions);
                FirstActions.AddRange(recursed.FirstActions);
            }
        }

        /// <summary>
        /// The public face of Cfg returned by Configure; Ignore calls can be chained before the
        /// closing Sum.
        /// </summary>
        public interface ICfg
        {
            /// <summary>
            /// Проигнорировать тип T.
            /// </summary>
            /// <typeparam name="T">Тип, который нужно проигнорировать.</typeparam>
            /// <returns>Конфигуратор.</returns>
            ICfg Ignore<T>();

            /// <summary>
            /// Посчитать сумму объектов.
            /// </summary>
            /// <typeparam name="T">Тип суммируемого объекта.</typeparam>
            /// <param name="src">Суммируемый объект.</param>
            /// <returns>Результат.</returns>
            T Sum<T>(IEnumerable<T> src);
        }

        /// <summary>
        /// Конфигурировать сложение. В остальных случаях для сложения используйте метод Sum.
        /// </summary>
        /// <returns>Конфигуратор.</returns>
        public static ICfg Configure()
        {
            // A fresh configurator each time, so ignored types never carry over between
            // configurations or into the plain Sum.
            return new Cfg();
        }

        /// <summary>
        /// Суммирует объекты.
        /// </summary>
        /// <typeparam name="T">Тип суммируемых объектов.</typeparam>
        /// <param name="src">Суммируемые объекты.</param>
        /// <returns>Результат.</returns>
        public static T Sum<T>(IEnumerable<T> src)
        {
            // A null sequence is reported as ArgumentException; an empty one fails in UntypedSum
            // with the same exception type.
            if (src == null)
                throw new ArgumentException("test");
            // The cast holds because the result is created from the first item's runtime type,
            // which is T or derives from or implements it.
            return (T)UntypedSum(src, new Cfg());
        }

        /// <summary>
        /// The sequence is enumerated several times (Any, First, then ToArray in Sum), so it must
        /// yield the same items on each pass.
        /// </summary>
        private static object UntypedSum(IEnumerable src, Cfg cfg)
        {
            var objs = src.Cast<object>();
            if (!objs.Any())
                throw new ArgumentException("test", "");
            // The first item's runtime type decides which properties are summed. Every item must
            // be of this type or derive from it, because its PropertyInfo objects are used on all
            // of them. A null first item makes GetType throw NullReferenceException.
            Type type = objs.First().GetType();

            //конструируем новый объект, для хранения кумулятивного результата
            object result = Activator.CreateInstance(type);

            // Activator.CreateInstance needs a public parameterless constructor; the values that
            // constructor leaves in the new object are the starting point the sums add to.
            return Sum(src, result, type, cfg);
        }

        /// <summary>
        /// Собственно метод, который производит сложение.
        /// </summary>
        /// <param name="src">Список объектов для суммирования.</param>
        /// <param name="result">Результат.</param>
        /// <param name="type">Класс объектов суммируемого списка.</param>
        /// <param name="cfg">Конфигурация.</param>
        /// <returns>Сумма элементов списка.</returns>
        private static object Sum(IEnumerable src, object result, Type type, Cfg cfg)
        {
            // Identity accessor: at the top level, the actions read and write the result and item
            // objects themselves.
            Actions actions = fillActions(a => a, type, cfg);

            // Materialized once, so the first item and the summing loop see the same objects.
            var objs = src.Cast<object>().ToArray();
            var first = objs.First();
            // Seeding runs before the sums, so nested objects, arrays and lists already exist in
            // the result when the sum-actions add into them.
            foreach (var firstAction in actions.FirstActions)
                firstAction(result, first);

            // The first item is added here too: for int values 3, 4, 5 and a result starting at 0,
            // the total is 12.
            foreach (var o in objs)
            {
                foreach (var sumAction in actions.SumActions)
                {
                    sumAction(result, o);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the actions for the public writable properties of type. accessor maps a root
        /// object (result or item) to the object whose properties are read at this level, so nested
        /// levels compose getters back to the root. Property types reachable from type must not
        /// lead back to a type already being expanded: there is no cycle check, and the recursion
        /// would not end.
        /// </summary>
        private static Actions fillActions(Func<object,object> accessor, Type type, Cfg cfg)
        {
            var actions = new Actions();
            foreach (var prop in type.GetProperties())
            {
                //если свойство только для чтения - пропускаем его
                if (!prop.CanWrite)
                {
                    continue;
                }

                Type itemType;
                
                // Per-property delegates, created at most once each by the ?? assignments below.
                Action<object, object> boolAdder = null;
                Action<object, object> enumSetter = null;
                Action<object, object> strSetter = null;
                Func<object, object> objGetter = null;

                // A one-element loop: each continue ends the handling of the current property and
                // moves on to the next.
                foreach (var property in new[] { prop })
                {
                    
                    // set and get act on the object reached through accessor, not on the root
                    // object.
                    var set = (Action<object, object>) ((o, value) => property.SetValue(o, value, null));
                    var get = (Func<object, object>) (o => property.GetValue(o, null));
                    var propertyType = prop.PropertyType;

                    // Ignored types get no actions at all, so the result keeps whatever its
                    // constructor set for them.
                    if (cfg.PreProcess(actions, prop, accessor, get, set))
                        continue;
                    //для bool выполняем логическое или
                    if (typeof (bool) == propertyType)
                    {
                        // Logical OR across all items, with the result's starting value included:
                        // false, true, false gives true.
                        actions.SumActions.Add(boolAdder ?? (boolAdder = (r, a) => set(accessor(r),
                                                                            Convert.ToBoolean(get(accessor(r))) ||
                                                                            Convert.ToBoolean((get(accessor(a)))))));
                        continue;
                    }
                    //для энумов просто присваиваем значение
                    if (propertyType.IsEnum)
                    {
                        // Enum values are copied from the first item only; later items' values are
                        // not read.
                        actions.FirstActions.Add(enumSetter ??
                                                (enumSetter =
                                                 (r, a) => set(accessor(r), get(accessor(a)))));
                        continue;
                    }

                    //для всех целочисленных типов (см. метод IsInteger)
                    //выполняем арифметическое сложение.
                    if (IsInteger(propertyType))
                    {
                        // Integer types are added as Int64 and converted back. For example, short
                        // 30000 plus 10000 gives 40000, which ChangeType to Int16 rejects with
                        // OverflowException. A UInt64 above Int64.MaxValue already fails in
                        // ToInt64.
                        actions.SumActions.Add(makeIntegerAdder(property.PropertyType, accessor, get, set));
                        continue;
                    }

                    if (IsDecimal(propertyType))
                    {
                        // Single, Double and Decimal are added as decimal and converted back; a
                        // double NaN, infinity or value beyond decimal range makes ToDecimal throw
                        // OverflowException.
                        actions.SumActions.Add(makeDecimalAdder(property.PropertyType, accessor, get, set));
                        continue;
                    }

                    //строки просто присваиваем
                    if (IsString(propertyType))
                    {
                        // Strings are copied from the first item only, never concatenated.
                        actions.FirstActions.Add(strSetter
                                                ?? (strSetter = (r, a) => set(accessor(r), get(accessor(a)))));
                        continue;
                    }

                    //Не является ValueType
                    if (!propertyType.IsValueType)
                    {
                        //Если массив - создаем новый с таким же числом элементов и рекурсивно 
                        //заполняем новыми объектами.

                        if (propertyType.IsArray)
                        {
                            // Arrays of any element type go through makeArrayActions; nothing
                            // follows in this branch, so no continue is needed.
                            itemType = propertyType.GetElementType();
                            actions.Append(makeArrayActions(itemType, accessor, get, set, cfg));
                        }
                        else
                        {
                            // A generic property whose definition passes the check below, such as
                            // one declared IList<X> or List<X>, is rebuilt as a List<X>; other
                            // generic types fall through to the nested-object path.
                            if (propertyType.IsGenericType)
                            {
                                //если это IList - нужно создать лист такноого же размера и рекурсивно заполнить его значениями
                                if (propertyType.GetGenericTypeDefinition().IsAssignableFrom(typeof(IList<>)) ||
                                    propertyType.GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>)))
                                {
                                    // The element type is the list's first generic argument.
                                    itemType = propertyType.GetGenericArguments()[0];

                                    actions.Append(makeIListActions(itemType, accessor, get, set, cfg));
                                    continue;
                                }
                            }
                            //Иначе - заполняем рекурсивно
                            if (objGetter == null)
                                objGetter = o => get(accessor(o));
                            // Nested properties get a getter composed from this level's accessor,
                            // so their actions still take the root result and item and reach down
                            // to the nested object.
                            Actions recursed = fillActions(objGetter, propertyType, cfg);
                            // A nested object is created from the first item that has a non-null
                            // value there. The sum step then skips any item whose value is null.
                            Action<object, object> seed = (r, a) =>
                                                         {
                                                             object value = get(accessor(a));
                                                             if (value != null)
                                                             {
                                                                 set(accessor(r), Activator.CreateInstance(propertyType));
                                                                 // The nested object created above is of the
                                                                 // property's declared type, not the source value's
                                                                 // runtime type, so that type needs a public
                                                                 // parameterless constructor.
                                                                 foreach (var recAction in recursed.FirstActions)
                                                                     recAction(r, a);
                                                             }
                                                         };
                            actions.FirstActions.Add(seed);
                            // Example, assuming a new nested object starts at zero: items holding
                            // null, {3} and {4} give {7}, because the second item seeds the result
                            // and is then added.
                            actions.SumActions.Add((r, a) =>
                                                       {
                                                           if (get(accessor(r)) == null) seed(r, a);
                                                           object value1 = get(accessor(r));
                                                           object value2 = get(accessor(a));

                                                           if (value2 != null && value1 != null)
                                                               foreach (var recAction in recursed.SumActions)
                                                                   recAction(r, a);
                                                       }
                                );
                        }
                    }
                }
            }
            // Value-type properties not matched above, such as DateTime, char, nullable numbers
            // (their TypeCode is Object) or other structs, got no actions and keep the result's
            // initial value.
            return actions;
        }

        /// <summary>
        /// Returns a first-action that creates the result array and a sum-action that adds element
        /// by element. elementActions come from fillActions with an identity accessor, so they act
        /// on the array elements directly, through the element type's writable properties only.
        /// </summary>
        private static Actions makeArrayActions(Type elementType, Func<object, object> accessor, Func<object, object> get,
                                                Action<object, object> set, Cfg cfg)
        {
            var resultActions = new Actions();
            var elementActions = fillActions(a => a, elementType, cfg);
            Action<object, object> seed = (r, a) =>
                                          {
                                              // The result array has the length of the first
                                              // item's array. Only the positions a later item
                                              // also has are added; extra elements in a longer
                                              // one are ignored. A null array (a report without
                                              // the table) adds nothing.
                                              var src = (Array)get(accessor(a));
                                              if (src == null) return;
                                              var dest = Array.CreateInstance(elementType, src.Length);
                                              set(accessor(r), dest);
                                              for (int i = 0; i < dest.Length; i++)
                                              {
                                                  // Each result element is a new instance of the
                                                  // element type, filled by the element first-actions
                                                  // from the matching source element.
                                                  dest.SetValue(Activator.CreateInstance(elementType), i);
                                                  foreach (var action in elementActions.FirstActions)
                                                      action(dest.GetValue(i), src.GetValue(i));
                                              }
                                          };
            resultActions.FirstActions.Add(seed);

            resultActions.SumActions.Add((r, a) =>
                                          {
                                              var src = (Array)get(accessor(a));
                                              if (src == null) return;
                                              // When the first item had no array, the first later
                                              // item that has one seeds the result here and is
                                              // then added in the loop below.
                                              if (get(accessor(r)) == null) seed(r, a);
                                              var dest = (Array)get(accessor(r));
                                              // For example, a result of length 3 and an item of
                                              // length 5 add positions 0 to 2.
                                              for (int i = 0; i < dest.Length && i < src.Length; i++)
                                              {
                                                  foreach (var action in elementActions.SumActions)
                                                      action(dest.GetValue(i), src.GetValue(i));
                                              }
                                          });
            return resultActions;
        }

        /// <summary>
        /// Same scheme as makeArrayActions, for a property holding a list; the source is read
        /// through the non-generic IList.
        /// </summary>
        private static Actions makeIListActions(Type elementType, Func<object, object> accessor, Func<object, object> get,
                                                Action<object, object> set, Cfg cfg)
        {
            var resultActions = new Actions();
            var elementActions = fillActions(a => a, elementType, cfg);
            Action<object, object> seed = (r, a) =>
                                          {
                                              var src = (IList)get(accessor(a));
                                              // The result is always a List<T>, whatever list type
                                              // the source holds. A null list (a report without
                                              // the table) adds nothing.
                                              if (src == null) return;
                                              // The property must accept a List<elementType>, or
                                              // PropertyInfo.SetValue throws.
                                              var dest = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));

                                              set(accessor(r), dest);
                                              // The result's length follows the first list's
                                              // Count; each slot gets a new element seeded from
                                              // the matching source element.
                                              for (int i = 0; i < src.Count; i++)
                                              {
                                                  dest.Add(Activator.CreateInstance(elementType));
                                                  foreach (var action in elementActions.FirstActions)
                                                      action(dest[i], src[i]);
                                              }
                                          };
            resultActions.FirstActions.Add(seed);

            resultActions.SumActions.Add((r, a) =>
                                          {
                                              var src = (IList)get(accessor(a));
                                              if (src == null) return;
                                              // When the first item had no list, the first later
                                              // item that has one seeds the result and is then
                                              // added.
                                              if (get(accessor(r)) == null) seed(r, a);
                                              var dest = (IList)get(accessor(r));

                                              // The shorter of the two counts: a result of 3
                                              // elements and an item with 2 add positions 0 and 1
                                              // only.
                                              int max = src.Count < dest.Count ? src.Count : dest.Count;
                                              for (var i = 0; i < max; i++)
                                              {
                                                  foreach (var action in elementActions.SumActions)
                                                      action(dest[i], src[i]);
                                              }
                                          });
            return resultActions;
        }

        /// <summary>
        /// Sum-action for an integer property: reads both values through accessor, adds them as
        /// Int64 and stores the sum converted to the property's type.
        /// </summary>
        private static Action<object, object> makeIntegerAdder(Type type, Func<object, object> accessor,
                                                               Func<object, object> get, Action<object, object> set)
        {
            return (r, a) => set(accessor(r),
                                 Convert.ChangeType((Convert.ToInt64(get(accessor(r))) +
                                 Convert.ToInt64(get(accessor(a)))), type));
                                 
        }

        /// <summary>
        /// Same as makeIntegerAdder, with decimal as the intermediate type.
        /// </summary>
        private static Action<object, object> makeDecimalAdder(Type type, Func<object, object> accessor,
                                                       Func<object, object> get, Action<object, object> set)
        {
            return (r, a) => set(accessor(r),
                                 Convert.ChangeType((Convert.ToDecimal(get(accessor(r))) +
                                 Convert.ToDecimal(get(accessor(a)))), type));

        }

        /// <summary>
        /// The TypeCode is String only for System.String.
        /// </summary>
        private static bool IsString(Type type)
        {
            return new[] {TypeCode.String}.Contains(Type.GetTypeCode(type));
        }

        /// <summary>
        /// Signed and unsigned integers of 8 to 64 bits; char and bool have their own TypeCodes and
        /// are not included.
        /// </summary>
        private static bool IsInteger(Type propertyType)
        {
            return new[]
                       {
                           TypeCode.Int16, TypeCode.Int32, TypeCode.Int64, TypeCode.Byte, TypeCode.UInt16,
                           TypeCode.UInt32, TypeCode.UInt64, TypeCode.SByte
                       }
                .Contains(Type.GetTypeCode(propertyType));
        }

        /// <summary>
        /// Floating-point and decimal types, all of them summed through decimal.
        /// </summary>
        private static bool IsDecimal(Type propertyType)
        {
            return new[]
                       {
                           TypeCode.Double, TypeCode.Single, TypeCode.Decimal
                       }
                .Contains(Type.GetTypeCode(propertyType));
        }
    }
}
