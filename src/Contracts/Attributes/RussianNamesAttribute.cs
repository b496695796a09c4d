using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Attributes
{
    /// <summary>
    /// Русские названия класса, свойства или члена перечисления: первое - имя, остальные - его
    /// формы (описание, падежи, шаблоны); пропущенные формы передаются как null.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class RussianNamesAttribute : Attribute
    {
        public RussianNamesAttribute(params string[] names)
        {
            Names = names;
        }

        public string[] Names { get; private set; }

        public string Name
        {
            get { return Names.Length > 0 ? Names[0] : null; }
        }
    }
}
