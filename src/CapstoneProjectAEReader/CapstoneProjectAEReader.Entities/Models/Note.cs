/*
 * Serializable note record: a numeric id and the note text.
 */
using System;

namespace CapstoneProjectAEReader.Entities.Models
{
    [Serializable]
    public class Note
    {
        public int NoteId { get; set; }
        public string NoteContent { get; set; }
    }
}
