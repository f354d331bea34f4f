/*
 * Serializable group record pairing a numeric id with its name.
 */
using System;

namespace CapstoneProjectAEReader.Entities.Models
{
    [Serializable]
    public class EbookGroup
    {
        public int Groupid { get; set; }
        public string Groupname { get; set; }
    }
}
