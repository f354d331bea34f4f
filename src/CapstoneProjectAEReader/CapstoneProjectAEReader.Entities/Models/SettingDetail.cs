/*
 * Serializable settings: the highest ids handed out so far and the list of recently read ebooks.
 */
using System;
using System.Collections.Generic;

namespace CapstoneProjectAEReader.Entities.Models
{
    [Serializable]
    public class SettingDetail
    {
        public int MaxEbookId { get; set; }
        public int MaxEbookGroupId { get; set; }
        public int MaxNoteId { get; set; }
        public List<Ebook> RecentRead { get; set; } = new List<Ebook>();
    }
}
