/*
 * xUnit tests for the data-access object, each starting from an empty DTO. They check id
 * assignment, lookups, searches, edits and deletes for ebooks, groups, notes, note links,
 * bookmarks and settings. Tests that reload DataFile expect the DAO to write the file when data
 * changes.
 */
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using System;
using System.Linq;
using Xunit;

namespace CapstoneProjectAEReader.Tests
{
    public class DAOTests
    {
        private static readonly string DataFile = Utilities.GetCurrentLocation() + "\\AeReaderData\\AeAppData.dat";

        /// <summary>
        /// Builds an ebook with an optional import date and groups, keeping GroupInText in step
        /// with Group; with no groups GroupInText is an empty join.
        /// </summary>
        private static Ebook Book(string title, string author, string date = "2020-01-15", params string[] groups)
        {
            var book = new Ebook { Title = title, Author = author, ImportDate = date };
            book.Group.AddRange(groups);
            book.GroupInText = Utilities.ReturnGroupInText(book.Group);
            return book;
        }

        [Fact]
        public void SaveAndLoad()
        {
            var dao = new DAO(new DTO());
            dao.InsertEbook(Book("Dune", "Herbert"));
            dao.InsertEbook(Book("Emma", "Austen"));
            dao.InsertEbookGroup(new EbookGroup { Groupname = "SF" });
            dao.InsertNote(new Note { NoteContent = "spice" });
            // Reading the file right after the inserts expects each change to have saved the whole
            // DTO, with MaxEbookId at 2 after two books.
            var dto = new FileHandler().ReadFile(DataFile);
            Assert.Equal(new[] { "Dune", "Emma" }, dto.Ebooks.Select(e => e.Title));
            Assert.Equal("SF", dto.EbookGroup.Single().Groupname);
            Assert.Equal("spice", dto.Note.Single().NoteContent);
            Assert.Equal(2, dto.SettingDetail.MaxEbookId);

            // A null RecentRead saved through the static CommitData is expected to come back as an
            // empty list, not null.
            dto.SettingDetail.RecentRead = null;
            DAO.CommitData(dto);
            Assert.Empty(new FileHandler().ReadFile(DataFile).SettingDetail.RecentRead);
        }

        [Fact]
        public void AddEbooks()
        {
            var dao = new DAO(new DTO());
            // Ids start at 1 and rise by one per insert.
            Assert.Equal(1, dao.InsertEbook(Book("Dune", "Herbert")));
            var emma = Book("Emma", "Austen");
            Assert.Equal(2, dao.InsertEbook(emma));
            // An ebook counts as existing only when both title and author match, so Dune by Austen
            // is not found.
            Assert.True(dao.CheckEbookExist(Book("Dune", "Herbert")));
            Assert.False(dao.CheckEbookExist(Book("Dune", "Austen")));
            Assert.True(dao.CheckEbookExistByTitle("Emma"));
            Assert.False(dao.CheckEbookExistByTitle("Ulysses"));

            // After deleting id 2 the next book gets 3, so ids come from the stored maximum, not
            // the list length.
            dao.DeleteEbook(emma);
            Assert.Equal(3, dao.InsertEbook(Book("Ulysses", "Joyce")));
        }

        [Fact]
        public void FindEbooks()
        {
            var dao = new DAO(new DTO());
            dao.InsertEbook(Book("Dune", "Frank Herbert", "2020-01-15"));
            dao.InsertEbook(Book("Dune Messiah", "Frank Herbert", "2021-06-01"));
            dao.InsertEbook(Book("Emma", "Jane Austen", "2019-03-03"));
            // SelectEbook needs the exact title and author pair and returns null when none
            // matches.
            Assert.Equal(2, dao.SelectEbook("Dune Messiah", "Frank Herbert").Id);
            Assert.Null(dao.SelectEbook("Dune", "Jane Austen"));
            Assert.Equal("Emma", dao.GetEbookById(3).Title);
            // Author and title searches match on part of the text: "Herbert" finds both Frank
            // Herbert books and "Dune" also finds Dune Messiah.
            Assert.Equal(new[] { 1, 2 }, dao.SearchEbookByAuthor("Herbert").Select(e => e.Id));
            Assert.Equal(new[] { 1, 2 }, dao.SearchEbookByTitle("Dune").Select(e => e.Id));
            // With 2020-06-01 the result is books 1 (2020-01-15) and 3 (2019-03-03), so only books
            // imported before that date are returned; book 2 (2021-06-01) is left out.
            Assert.Equal(new[] { 1, 3 }, dao.SearchEbookByDate(new DateTime(2020, 6, 1)).Select(e => e.Id));
        }

        [Fact]
        public void EditAndDeleteEbooks()
        {
            var dao = new DAO(new DTO());
            dao.InsertEbook(Book("Dune", "Herbert"));
            dao.InsertEbook(Book("Emma", "Austen"));
            var edited = Book("Dune", "Frank Herbert");
            edited.Id = 1;
            // UpdateEbook is expected to replace the stored book that has the same Id with the
            // passed instance itself.
            dao.UpdateEbook(edited);
            Assert.Same(edited, dao.GetEbookById(1));
            dao.DeleteEbook(edited);
            Assert.Equal("Emma", dao.Dto.Ebooks.Single().Title);
        }

        [Fact]
        public void Groups()
        {
            var dao = new DAO(new DTO());
            Assert.Equal(1, dao.InsertEbookGroup(new EbookGroup { Groupname = "SF" }));
            Assert.Equal(2, dao.InsertEbookGroup(new EbookGroup { Groupname = "Classic" }));
            Assert.True(dao.CheckEbookGroupExist("SF"));
            Assert.False(dao.CheckEbookGroupExist("Poetry"));
            var sf = dao.SelectEbookGroup("SF");
            // Dune is in both groups and Emma only in Classic, so SF has one member and Classic
            // lists both books in insertion order.
            var dune = Book("Dune", "Herbert", "2020-01-15", "SF", "Classic");
            dao.InsertEbook(dune);
            dao.InsertEbook(Book("Emma", "Austen", "2020-01-15", "Classic"));
            Assert.Equal(1, dao.CountMembers(sf));
            Assert.Equal(new[] { "Dune", "Emma" }, dao.GetEbookOfGroup(dao.SelectEbookGroup("Classic")).Select(e => e.Title));
            Assert.Equal("Dune", dao.SelectEbookOfGroup("SF").Single().Title);
            // Removing a group from a book also rebuilds its GroupInText from the remaining names.
            dao.RemoveGroupOfEbook(dune, sf);
            Assert.Equal(new[] { "Classic" }, dune.Group);
            Assert.Equal("Classic", dune.GroupInText);
        }

        [Fact]
        public void RenameAndDeleteGroups()
        {
            var dao = new DAO(new DTO());
            dao.InsertEbookGroup(new EbookGroup { Groupname = "SF" });
            dao.InsertEbookGroup(new EbookGroup { Groupname = "Classic" });
            var dune = Book("Dune", "Herbert", "2020-01-15", "SF", "Classic");
            var solaris = Book("Solaris", "Lem", "2020-01-15", "SF");
            dao.InsertEbook(dune);
            dao.InsertEbook(solaris);
            // Renaming group 1 rewrites its name in every member book; the new name lands after
            // the existing ones, giving "Classic,Sci-Fi" for Dune.
            dao.UpdateEbookGroup(new EbookGroup { Groupid = 1, Groupname = "Sci-Fi" });
            Assert.Equal("Classic,Sci-Fi", dune.GroupInText);
            Assert.Equal(new[] { "Sci-Fi" }, solaris.Group);
            Assert.Equal("Sci-Fi", solaris.GroupInText);

            // Deleting a group strips it from its member books; a book left with no group falls
            // back to "UnGroup".
            dao.DeleteEbookGroup(dao.SelectEbookGroup("Sci-Fi"));
            Assert.Equal("Classic", dune.GroupInText);
            Assert.Equal("UnGroup", solaris.GroupInText);
            Assert.Equal("Classic", dao.Dto.EbookGroup.Single().Groupname);
        }

        [Fact]
        public void Notes()
        {
            var dao = new DAO(new DTO());
            Assert.Equal(1, dao.InsertNote(new Note { NoteContent = "spice" }));
            Assert.Equal(2, dao.InsertNote(new Note { NoteContent = "sandworm" }));
            Assert.Equal(2, dao.GetNote("sandworm").NoteId);
            Assert.True(dao.CheckNoteExist("spice"));
            Assert.False(dao.CheckNoteExist("melange"));
            var edited = new Note { NoteId = 1, NoteContent = "melange" };
            dao.UpdateNote(edited);
            Assert.Same(edited, dao.GetNoteById(1));
            // SearchNote matches on part of the text: "an" occurs in both melange and sandworm.
            Assert.Equal(new[] { 1, 2 }, dao.SearchNote("an").Select(n => n.NoteId));
            dao.DeleteNote(edited);
            Assert.Equal(2, dao.Dto.Note.Single().NoteId);
        }

        [Fact]
        public void NotesOfEbooks()
        {
            var dao = new DAO(new DTO());
            dao.InsertNote(new Note { NoteContent = "spice" });
            dao.InsertNote(new Note { NoteContent = "sandworm" });
            // The pair (1,1) is inserted twice, and both rows are kept, as the counts below show.
            dao.InsertNoteDetail(new NoteDetail { Noteid = 1, Bookid = 1 });
            dao.InsertNoteDetail(new NoteDetail { Noteid = 1, Bookid = 1 });
            dao.InsertNoteDetail(new NoteDetail { Noteid = 2, Bookid = 1 });
            dao.InsertNoteDetail(new NoteDetail { Noteid = 1, Bookid = 2 });
            Assert.True(dao.CheckNoteDetailExist(2, 1));
            Assert.False(dao.CheckNoteDetailExist(2, 2));
            // A book's notes come back once each, even though note 1 is linked to book 1 twice.
            Assert.Equal(new[] { "spice", "sandworm" }, dao.GetNoteOfEbook(1).Select(n => n.NoteContent));
            // Link lookups by note id or by book id return every row, duplicates included.
            Assert.Equal(new[] { 1, 1, 2 }, dao.GetNoteDetailWithId(1).Select(d => d.Bookid));
            Assert.Equal(new[] { 1, 1, 2 }, dao.GetNoteDetailWithBookId(1).Select(d => d.Noteid));
            var edited = new NoteDetail { Noteid = 2, Bookid = 1 };
            dao.UpdateNoteDetail(edited);
            Assert.Same(edited, dao.GetNoteDetail(2, 1));
            // Deleting the edited (2,1) link leaves three of the four rows.
            dao.DeleteNoteDetail(edited);
            Assert.Null(dao.GetNoteDetail(2, 1));
            Assert.Equal(3, dao.Dto.NoteDetail.Count);
        }

        [Fact]
        public void Bookmarks()
        {
            var dao = new DAO(new DTO());
            // Bookmarks are expected to be added at the front, so ids read back as 2 then 1.
            dao.InsertBookMark(new Bookmark { Bookmarkid = 1 });
            dao.InsertBookMark(new Bookmark { Bookmarkid = 2 });
            Assert.Equal(new[] { 2, 1 }, dao.Dto.Bookmark.Select(b => b.Bookmarkid));
            var edited = new Bookmark { Bookmarkid = 1 };
            dao.UpdateBookmark(edited);
            Assert.Same(edited, dao.Dto.Bookmark[1]);
            // Deletion matches by Bookmarkid, since a fresh instance with id 2 removes the stored
            // one.
            dao.DeleteBookmark(new Bookmark { Bookmarkid = 2 });
            Assert.Same(edited, dao.Dto.Bookmark.Single());
        }

        [Fact]
        public void SettingsAndRecentReads()
        {
            var dao = new DAO(new DTO());
            var dune = Book("Dune", "Herbert");
            var emma = Book("Emma", "Austen");
            var setting = new SettingDetail { MaxEbookId = 7 };
            setting.RecentRead.AddRange(new[] { dune, emma });
            // UpdateSettingDetail replaces the settings object outright, and the reloaded file
            // shows MaxEbookId 7 after these calls.
            dao.UpdateSettingDetail(setting);
            Assert.Same(setting, dao.Dto.SettingDetail);
            dao.RemoveRecentReadItem(dune);
            Assert.Same(emma, dao.Dto.SettingDetail.RecentRead.Single());
            Assert.Equal(7, new FileHandler().ReadFile(DataFile).SettingDetail.MaxEbookId);
        }
    }
}
