/*
 * Serializable bookmark record holding only its integer identifier.
 */
using System;

namespace CapstoneProjectAEReader.Entities.Models
{
    [Serializable]
    public class Bookmark
    {
        public int Bookmarkid { get; set; }
    }
}
