/*
 * A SQLite row that describes a range of temporary tags by prefix, suffix, numeric bounds and
 * digit length for one temporary tag type; the database assigns Id on insert.
 */
using SQLite;
using System.Linq.Expressions;

namespace TelviNix.Mobile.Models
{
    [Table("TemporaryTagRanges")]
    public class TemporaryTagRange
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public int LowerBoundary { get; set; }
        public int UpperBoundary { get; set; }
        public int NumericLength { get; set; }
        public TemporaryTagType TagType { get; set; }
    }
}
