/*
 * Plain data holder pairing a preset's display text with a file number.
 */
using System;

namespace SelvaLix
{
    public class PresetViewModel
    {
        public String Number { get; set; }
        public String Title { get; set; }
        public int FileNumber { get; set; }
    }
}
