using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.WorkerAge
{
    /// <summary>
    /// Строка отчета о возрастном составе работников: число работников по возрасту.
    /// </summary>
    [Serializable]
    public class WorkerAgeLine
    {
        public WorkerAgeLine()
        {
        }

        public WorkerAgeLine(int number, string name)
        {
            Number = number;
            Name = name;
        }

        public int Number { get; set; }
        public string Name { get; set; }
        public int Younger25 { get; set; }
        public int Age2530 { get; set; }
        public int Age3140 { get; set; }
        public int Age4150 { get; set; }
        public int Age5155 { get; set; }
        public int Age5560 { get; set; }
        public int Age6165 { get; set; }
        public int Elder65 { get; set; }
        /// <summary>
        /// Share of all workers, in per cent, as text. Set only on the lines of table 2.
        /// </summary>
        public string Percent { get; set; }

        /// <summary>
        /// Every worker falls into exactly one age band, so this is the number of workers on
        /// the line.
        /// </summary>
        public int Total
        {
            get
            {
                return Younger25 + Age2530 + Age3140 + Age4150 + Age5155 + Age5560 + Age6165 + Elder65;
            }
        }
    }
}
