/*
 * Serializable root object holding every stored collection plus the settings. The example loads
 * one from the data file, or starts with an empty one, and wraps it in the data-access object.
 */
using System;
using System.Collections.Generic;

namespace CapstoneProjectAEReader.Entities.Models
{
    [Serializable]
    public class DTO
    {
        public List<Ebook> Ebooks { get; set; } = new List<Ebook>();
        public List<EbookGroup> EbookGroup { get; set; } = new List<EbookGroup>();
        public List<NoteDetail> NoteDetail { get; set; } = new List<NoteDetail>();
        public List<Note> Note { get; set; } = new List<Note>();
        public List<Bookmark> Bookmark { get; set; } = new List<Bookmark>();
        public SettingDetail SettingDetail { get; set; } = new SettingDetail();
    }
}
