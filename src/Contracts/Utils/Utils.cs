using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;

// ReSharper disable once CheckNamespace
namespace Contracts.Utils
{
    /// <summary>
    /// Общие вспомогательные методы: возраст, дата госотчетности, округление для отчетов, перенос
    /// данных из Dto в объекты.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Сколько строк результата показывает конструктор запросов. QueryDao reports the row
        /// counter as the task's Percent, so the cap is 100.
        /// </summary>
        public const int QueryDesignerMaxResults = 100;

        /// <summary>
        /// Полных лет на дату date: на единицу меньше разности лет, если день рождения в этом году
        /// еще не наступил. Рожденный 29 февраля в невисокосный год становится старше 1 марта.
        /// </summary>
        public static int GetAge(this DateTime? birthDate, DateTime date)
        {
            var birth = birthDate.Value;
            var age = date.Year - birth.Year;
            if (date.Month < birth.Month || date.Month == birth.Month && date.Day < birth.Day)
                age--;
            return age;
        }

        /// <summary>
        /// Дата, на которую составляются государственные статотчеты учебного года, начинающегося в
        /// году yearNumber: 20 сентября этого года.
        /// </summary>
        public static DateTime GosReportDate(int yearNumber)
        {
            return new DateTime(yearNumber, 9, 20);
        }

        /// <summary>
        /// Отбрасывает (не округляя) знаки после второго знака после запятой: 66.666 -> 66.66.
        /// Идет через decimal, чтобы 0.29 не стало 0.28 из-за двоичного представления.
        /// </summary>
        public static double Truncate(double value)
        {
            return (double) (Math.Truncate((decimal) value * 100) / 100);
        }

        /// <summary>
        /// Код пакета обновлений для показа: GUID без дефисов, заглавными буквами. Null не
        /// допускается.
        /// </summary>
        public static string GuidToCode(this string guid)
        {
            return guid.Replace("-", string.Empty).ToUpperInvariant();
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Входит ли значение в перечисленные (сравнение через Equals): "03".In("03", "04") — true.
        /// </summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        public static List<TResult> ConvertAll<T, TResult>(this IEnumerable<T> source, Func<T, TResult> converter)
        {
            return source.Select(converter).ToList();
        }

        /// <summary>
        /// Переносит в объект данные Dto через update. Без Dto возвращает null (объект убирается),
        /// без объекта создает новый.
        /// </summary>
        public static TObj UpdateObject<TObj, TDto>(TObj obj, TDto dto, Action<TObj, TDto> update)
            where TObj : class, new()
            where TDto : class
        {
            if (dto == null)
                return null;
            if (obj == null)
                obj = new TObj();
            update(obj, dto);
            return obj;
        }

        /// <summary>
        /// Обновляет значение словаря по ключу: без Dto ключ удаляется, иначе существующее значение
        /// обновляется или создается новое.
        /// </summary>
        public static void UpdateDictionary<TKey, TObj, TDto>(IDictionary<TKey, TObj> dictionary, TDto dto, TKey key,
                                                              Action<TObj, TDto> update)
            where TObj : class, new()
            where TDto : class
        {
            if (dto == null)
            {
                dictionary.Remove(key);
                return;
            }
            TObj obj;
            if (!dictionary.TryGetValue(key, out obj) || obj == null)
            {
                obj = new TObj();
                dictionary[key] = obj;
            }
            update(obj, dto);
        }

        /// <summary>
        /// Сливает коллекцию объектов со списком Dto по Id: объекты, которых нет среди Dto,
        /// удаляются; найденные по Id обновляются; для остальных Dto (новых, без сохраненного Id)
        /// создаются и добавляются новые объекты.
        /// </summary>
        public static void UpdateCollection<TObj, TDto>(IList<TObj> objects, IEnumerable<TDto> dtos,
                                                        Action<TObj, TDto> update)
            where TObj : class, IHasId, new()
            where TDto : IHasId
        {
            var dtoList = dtos.ToList();
            var matched = new List<TObj>();
            var added = new List<TObj>();
            foreach (var dto in dtoList)
            {
                var id = dto.Id;
                var obj = objects.FirstOrDefault(o => o.Id == id && !matched.Contains(o));
                if (obj == null)
                {
                    obj = new TObj();
                    added.Add(obj);
                }
                else
                {
                    matched.Add(obj);
                }
                update(obj, dto);
            }
            foreach (var obj in objects.Where(o => !matched.Contains(o)).ToList())
                objects.Remove(obj);
            foreach (var obj in added)
                objects.Add(obj);
        }
    }
}
