/*
 * Serializable link row tying a note id to a book id.
 */
using System;

namespace CapstoneProjectAEReader.Entities.Models
{
    [Serializable]
    public class NoteDetail
    {
        public int Noteid { get; set; }
        public int Bookid { get; set; }
    }
}
