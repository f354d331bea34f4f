/*
 * Static helpers for the data-file folder and an ebook's group-name text.
 */
using System;
using System.Collections.Generic;

namespace CapstoneProjectAEReader.Common.Utility
{
    public static class Utilities
    {
        public static string GetCurrentLocation()
        {
            // Trailing separators are trimmed so callers can append "\\AeReaderData\\..." without
            // doubling the separator.
            return AppContext.BaseDirectory.TrimEnd('/', '\\');
        }

        public static string ReturnGroupInText(List<string> group)
        {
            return String.Join(",", group);
        }
    }
}
