/*
 * Declares alignment and format enums plus a table options class whose defaults are left number
 * alignment, an empty column list, and counting and horizontal dividers turned on.
 */
using System;
using System.Collections.Generic;

namespace Chime.Utils.ConsoleTables
{
    public enum Alignment { Left, Right }
    public enum Format { Default, MarkDown, Alternative, Minimal }

    public class ConsoleTableOptions
    {
        public Alignment NumberAlignment { get; set; } = Alignment.Left;
        public IEnumerable<string> Columns { get; set; } = new List<string>();
        public bool EnableCount { get; set; } = true;
        /// <summary>
        /// Defaults to Console.Out, so output goes to standard output unless another TextWriter is
        /// assigned.
        /// </summary>
        public System.IO.TextWriter OutputTo { get; set; } = Console.Out;
        public bool HorizontalDivider { get; set; } = true;
    }

}
