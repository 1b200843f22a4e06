using System;
using System.Collections.Generic;

namespace Framework.Base
{
    /// <summary>
    /// Describes one list picker popup: its items, an optional message above them and what a pick
    /// or Cancel does.
    /// </summary>
    public class ListPickerParams
    {
        /// <summary>
        /// One entry per row: Item1 is the first line, Item2 the second (hidden when empty).
        /// </summary>
        public List<Tuple<string, string>> ListItems { get; set; }
        public string MessageText { get; set; }
        /// <summary>
        /// Gets the 0-based index of the picked row.
        /// </summary>
        public Action<int> ListItemSelect { get; set; }
        public Action ListPickerCancel { get; set; }
    }
}
