/*
 * Keeps the application's whole data set in memory as one DTO and offers lookups and edits over
 * its ebook, group, note, note-detail and bookmark lists. Reads return matches straight from those
 * lists. Each write changes a list and then calls CommitData, which serializes the entire DTO to
 * AeReaderData\AeAppData.dat under the current location through the shared FileHandler. New ebook,
 * group and note ids come from counters in SettingDetail, not from the list contents. Ebooks link
 * to groups by group-name strings, so renaming or deleting a group rewrites the Group list and
 * GroupInText of every matching ebook.
 */
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.Entities.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace CapstoneProjectAEReader.DataAccess.DBAccess
{
    public class DAO
    {
        /// <summary>
        /// Static, so one instance is shared by every DAO and by the static CommitData.
        /// </summary>
        private static FileHandler _fileHandler = new FileHandler();
        /// <summary>
        /// The constructor overwrites this initial object with the DTO passed in.
        /// </summary>
        private DTO _dto = new DTO();

        public DAO(DTO dto)
        {
            this._dto = dto;
        }

        public DTO Dto { get => _dto; set => _dto = value; }

        public static void CommitData(DTO dto)
        {
            // The full DTO is written on every commit, whatever changed.
            string filename = Utilities.GetCurrentLocation() + "\\AeReaderData\\AeAppData.dat";
            _fileHandler.WriteFile(filename, dto);
        }

        public List<Ebook> SelectEbookOfGroup(string groupName)
        {
            // Group holds group names, so this returns each ebook that lists the given name.
            return _dto.Ebooks.FindAll(e => e.Group.Contains(groupName));
        }

        public bool CheckEbookExist(Ebook temp)
        {
            // Duplicates are judged by the title and author pair, not by id.
            return _dto.Ebooks.Any(e => e.Title == temp.Title && e.Author == temp.Author);
        }

        public int InsertEbook(Ebook temp)
        {
            // The id is MaxEbookId + 1, so a deleted id is not reused while books remain: with a
            // max of 5, deleting id 5 and inserting gives 6. Once the list is empty, numbering
            // restarts at 1, even if the counter was 7.
            if (_dto.Ebooks.Count > 0)
            {
                temp.Id = _dto.SettingDetail.MaxEbookId + 1;
                _dto.SettingDetail.MaxEbookId = temp.Id;
            }
            else
            {
                temp.Id = 1;
                _dto.SettingDetail.MaxEbookId = 1;
            }
            _dto.Ebooks.Add(temp);
            CommitData(_dto);
            return temp.Id;
        }

        public bool CheckEbookExistByTitle(string title)
        {
            return _dto.Ebooks.Any(e => e.Title == title);
        }

        public Ebook SelectEbook(string title, string author)
        {
            return _dto.Ebooks.Find(e => e.Title == title && e.Author == author);
        }

        public Ebook GetEbookById(int id)
        {
            return _dto.Ebooks.Find(e => e.Id == id);
        }

        public void UpdateEbook(Ebook temp)
        {
            // If no ebook has this id, Find returns null, IndexOf gives -1 and the indexer throws
            // ArgumentOutOfRangeException before anything is committed.
            var ebook = _dto.Ebooks.Find(e => e.Id == temp.Id);
            var x = _dto.Ebooks.IndexOf(ebook);
            _dto.Ebooks[x] = temp;
            CommitData(_dto);
        }

        public void RemoveGroupOfEbook(Ebook temp, EbookGroup tempGroup)
        {
            var ebook = _dto.Ebooks.Find(e => e.Id == temp.Id);
            var x = _dto.Ebooks.IndexOf(ebook);
            // The caller's ebook object is edited and then stored in the found slot, replacing
            // whatever object was there.
            if (temp.Group.Contains(tempGroup.Groupname))
            {
                temp.Group.Remove(tempGroup.Groupname);
                temp.GroupInText = Utilities.ReturnGroupInText(temp.Group);
            }
            _dto.Ebooks[x] = temp;
            CommitData(_dto);
        }

        public void DeleteEbook(Ebook temp)
        {
            var ebook = _dto.Ebooks.Find(e => e.Id == temp.Id);
            var x = _dto.Ebooks.IndexOf(ebook);
            _dto.Ebooks.RemoveAt(x);
            CommitData(_dto);
        }

        public List<Ebook> SearchEbookByAuthor(string text)
        {
            return _dto.Ebooks.Where(x => x.Author.Contains(text)).ToList();
        }

        public List<Ebook> SearchEbookByTitle(string text)
        {
            return _dto.Ebooks.Where(x => x.Title.Contains(text)).ToList();
        }

        public List<Ebook> SearchEbookByDate(DateTime selectedTime)
        {
            // ImportDate is stored as text and parsed on every call, so text DateTime.Parse cannot
            // read throws FormatException. Only books imported strictly before selectedTime are
            // returned.
            return _dto.Ebooks.Where(x=> DateTime.Parse(x.ImportDate) < selectedTime).ToList();
        }

        public bool CheckEbookGroupExist(string groupName)
        {
            return _dto.EbookGroup.Any(e => e.Groupname == groupName);
        }

        public int InsertEbookGroup(EbookGroup temp)
        {
            if (_dto.EbookGroup.Count > 0)
            {
                // Same id scheme as InsertEbook, using MaxEbookGroupId.
                temp.Groupid = _dto.SettingDetail.MaxEbookGroupId + 1;
                _dto.SettingDetail.MaxEbookGroupId = temp.Groupid;
            }
            else
            {
                temp.Groupid = 1;
                _dto.SettingDetail.MaxEbookGroupId = 1;
            }
            _dto.EbookGroup.Add(temp);
            CommitData(_dto);
            return temp.Groupid;
        }

        public void UpdateEbookGroup(EbookGroup temp)
        {
            // tempEdit is the stored group with the old name, and temp carries the new one. Each
            // book drops the old name and gets the new name appended, so its position in that
            // book's Group can change.
            var tempEdit = _dto.EbookGroup.Find(e => e.Groupid == temp.Groupid);
            var x = _dto.EbookGroup.IndexOf(tempEdit);
            foreach (var book in _dto.Ebooks)
            {
                if (book.Group.Contains(tempEdit.Groupname))
                {
                    book.Group.Remove(tempEdit.Groupname);
                    book.Group.Add(temp.Groupname);
                    book.GroupInText = Utilities.ReturnGroupInText(book.Group);
                }
            }
            // The stored group is replaced only after the books are renamed, so tempEdit.Groupname
            // still holds the old name during the loop.
            _dto.EbookGroup[x] = temp;
            CommitData(_dto);
        }

        public void DeleteEbookGroup(EbookGroup temp)
        {
            var tempEdit = _dto.EbookGroup.Find(e => e.Groupid == temp.Groupid);
            // Books are matched by the name on the passed group, while the group itself is found
            // and removed by Groupid.
            var list = _dto.Ebooks.FindAll(e => e.Group.Contains(temp.Groupname));
            foreach(var book in list)
            {
                book.Group.Remove(temp.Groupname);
                // A book left with no group is put under "UnGroup", so its Group list is never
                // empty.
                if(book.Group.Count == 0)
                {
                    book.Group.Add("UnGroup");
                }
                // Here the text form is built by a comma join, not through
                // Utilities.ReturnGroupInText.
                book.GroupInText = String.Join(",", book.Group);
            }
            var x = _dto.EbookGroup.IndexOf(tempEdit);
            _dto.EbookGroup.RemoveAt(x);
            CommitData(_dto);
        }

        public int CountMembers(EbookGroup temp)
        {
            return _dto.Ebooks.Where(x => x.Group.Contains(temp.Groupname)).Count();
        }

        public List<Ebook> GetEbookOfGroup(EbookGroup temp)
        {
            return _dto.Ebooks.Where(x => x.Group.Contains(temp.Groupname)).ToList();
        }

        public EbookGroup SelectEbookGroup(string groupName)
        {
            return _dto.EbookGroup.Find(e => e.Groupname == groupName);
        }

        public bool CheckNoteDetailExist(int noteId, int bookId)
        {
            return _dto.NoteDetail.Any(e => e.Bookid == bookId && e.Noteid == noteId);
        }

        public NoteDetail GetNoteDetail(int noteId, int bookId)
        {
            return _dto.NoteDetail.Find(e => e.Bookid == bookId && e.Noteid == noteId);
        }

        public List<Note> GetNoteOfEbook(int bookId)
        {
            // Distinct returns a note linked to the same book several times only once. A note id
            // with no matching Note gives a null entry.
            var temp = _dto.NoteDetail.Where(e => e.Bookid == bookId).Select(e => e.Noteid).Distinct().ToList();
            return temp.Select(e=> GetNoteById(e)).ToList();
        }

        public List<NoteDetail> GetNoteDetailWithId(int noteId)
        {
            return _dto.NoteDetail.FindAll(e => e.Noteid == noteId);
        }

        public List<NoteDetail> GetNoteDetailWithBookId(int bookId)
        {
            return _dto.NoteDetail.FindAll(e => e.Bookid == bookId);
        }

        public void InsertNoteDetail(NoteDetail temp)
        {
            // No duplicate check is made; CheckNoteDetailExist can be called first.
            _dto.NoteDetail.Add(temp);
            CommitData(_dto);
        }

        public void DeleteNoteDetail(NoteDetail temp)
        {
            // A note detail is identified by its Noteid and Bookid pair, and only the first match
            // is removed.
            var noteDetail = _dto.NoteDetail.Find(e => e.Noteid == temp.Noteid && e.Bookid == temp.Bookid);
            var x = _dto.NoteDetail.IndexOf(noteDetail);
            _dto.NoteDetail.RemoveAt(x);
            CommitData(_dto);
        }

        public void UpdateNoteDetail(NoteDetail temp)
        {
            var noteDetail = _dto.NoteDetail.Find(e => e.Noteid == temp.Noteid && e.Bookid == temp.Bookid);
            var x = _dto.NoteDetail.IndexOf(noteDetail);
            _dto.NoteDetail[x] = temp;
            CommitData(_dto);
        }

        public bool CheckNoteExist(string notedWord)
        {
            return _dto.Note.Any(e => e.NoteContent == notedWord);
        }

        public Note GetNote(string text)
        {
            return _dto.Note.Find(e=> e.NoteContent == text);
        }

        public Note GetNoteById(int id)
        {
            return _dto.Note.Find(e => e.NoteId == id);
        }

        public int InsertNote(Note temp)
        {
            if (_dto.Note.Count > 0)
            {
                // Same id scheme as InsertEbook, using MaxNoteId.
                temp.NoteId = _dto.SettingDetail.MaxNoteId + 1;
                _dto.SettingDetail.MaxNoteId = temp.NoteId;
            }
            else
            {
                temp.NoteId = 1;
                _dto.SettingDetail.MaxNoteId = 1;
            }
            _dto.Note.Add(temp);
            CommitData(_dto);
            return temp.NoteId;
        }

        public void UpdateNote(Note temp)
        {
            var note = _dto.Note.Find(e => e.NoteId == temp.NoteId);
            var x = _dto.Note.IndexOf(note);
            _dto.Note[x] = temp;
            CommitData(_dto);
        }

        public void DeleteNote(Note temp)
        {
            var note = _dto.Note.Find(e => e.NoteId == temp.NoteId);
            var x = _dto.Note.IndexOf(note);
            _dto.Note.RemoveAt(x);
            CommitData(_dto);
        }

        public List<Note> SearchNote(string text)
        {
            return _dto.Note.Where(x => x.NoteContent.Contains(text)).ToList();
        }

        public void InsertBookMark(Bookmark temp)
        {
            // Inserting at index 0 keeps the newest bookmark first.
            _dto.Bookmark.Insert(0,temp);
            CommitData(_dto);
        }

        public void UpdateBookmark(Bookmark temp)
        {
            var bookmark = _dto.Bookmark.Find(e => e.Bookmarkid == temp.Bookmarkid);
            var x = _dto.Bookmark.IndexOf(bookmark);
            _dto.Bookmark[x] = temp;
            CommitData(_dto);
        }

        public void DeleteBookmark(Bookmark temp)
        {
            var bookmark = _dto.Bookmark.Find(e => e.Bookmarkid == temp.Bookmarkid);
            var x = _dto.Bookmark.IndexOf(bookmark);
            _dto.Bookmark.RemoveAt(x);
            CommitData(_dto);
        }

        public void UpdateSettingDetail(SettingDetail temp)
        {
            // The whole SettingDetail is replaced, including the Max id counters, so later inserts
            // continue from the counters in the passed object.
            _dto.SettingDetail = temp;
            CommitData(_dto);
        }

        public void RemoveRecentReadItem(Ebook temp)
        {
            // Matching uses Ebook equality as List.Contains applies it. The data is committed even
            // when nothing was removed.
            if(_dto.SettingDetail.RecentRead.Contains(temp))
            {
                _dto.SettingDetail.RecentRead.Remove(temp);
            }
            CommitData(_dto);
        }

    }
}
