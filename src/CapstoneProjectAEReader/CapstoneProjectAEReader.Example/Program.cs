/*
 * Console example that loads the saved data, or starts empty when no file exists. It can add one
 * ebook from the command-line arguments. It then prints every stored ebook as a pipe-separated
 * row.
 */
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using System;
using System.IO;

namespace CapstoneProjectAEReader.Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string filename = Utilities.GetCurrentLocation() + "\\AeReaderData\\AeAppData.dat";
            DAO dao = new DAO(File.Exists(filename) ? new FileHandler().ReadFile(filename) : new DTO());
            // The arguments are title, author and an optional group name; with fewer than two
            // arguments nothing is added.
            if (args.Length >= 2)
            {
                Ebook ebook = new Ebook { Title = args[0], Author = args[1] };
                if (dao.CheckEbookExist(ebook))
                {
                    Console.WriteLine(ebook.Title + " by " + ebook.Author + " is already there.");
                }
                else
                {
                    // A new group name is registered before the book uses it. Without a third
                    // argument the book gets the label "UnGroup", which is not created as a group.
                    if (args.Length > 2 && !dao.CheckEbookGroupExist(args[2]))
                    {
                        dao.InsertEbookGroup(new EbookGroup { Groupname = args[2] });
                    }
                    ebook.Group.Add(args.Length > 2 ? args[2] : "UnGroup");
                    ebook.GroupInText = Utilities.ReturnGroupInText(ebook.Group);
                    ebook.ImportDate = DateTime.Today.ToString("yyyy-MM-dd");
                    dao.InsertEbook(ebook);
                }
            }
            foreach (Ebook book in dao.Dto.Ebooks)
            {
                Console.WriteLine(book.Id + " | " + book.Title + " | " + book.Author + " | " + book.GroupInText + " | " + book.ImportDate);
            }
        }
    }
}
