/*
 * Serializable ebook record.
 */
using System;
using System.Collections.Generic;

namespace CapstoneProjectAEReader.Entities.Models
{
    [Serializable]
    public class Ebook
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        /// <summary>
        /// Group holds the group names, and GroupInText is their comma-joined copy, which callers
        /// rebuild whenever Group changes.
        /// </summary>
        public List<string> Group { get; set; } = new List<string>();
        public string GroupInText { get; set; }
        public string ImportDate { get; set; }
    }
}
