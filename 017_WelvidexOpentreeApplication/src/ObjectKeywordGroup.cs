/*
 * A named, ordered group of ObjectKeyword entries with a description and Expanded flag; the
 * keyword list starts empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class ObjectKeywordGroup
    {
        public long Id { get; set; }

        public string Alias { get; set; }

        public string Description { get; set; }

        public bool Expanded { get; set; }

        public long Sequence { get; set; }

        public List<ObjectKeyword> Keywords { get; set; } = new List<ObjectKeyword>();
    }
}
