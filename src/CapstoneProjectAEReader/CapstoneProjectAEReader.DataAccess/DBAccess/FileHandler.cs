/*
 * Stores the DTO as one object graph in a file using BinaryFormatter and reads it back, repairing
 * a missing recent-read list on load.
 */
using CapstoneProjectAEReader.Entities.Models;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CapstoneProjectAEReader.DataAccess.DBAccess
{
    public class FileHandler
    {
        public void WriteFile(string fileName, DTO dto)
        {
            // OpenOrCreate creates the file if it is missing.
            Stream stream = File.Open(fileName, FileMode.OpenOrCreate);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, dto);
            stream.Close();
        }

        public DTO ReadFile(string fileName)
        {
            // FileMode.Open throws FileNotFoundException when the file does not exist, so a first
            // run needs the file created beforehand.
            Stream stream = File.Open(fileName, FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            DTO dto =  (DTO)formatter.Deserialize(stream);
            stream.Close();
            //Them vao de khi user dang dung ma update app thi AppData khong bi loi
            if(dto.SettingDetail.RecentRead == null)
            {
                // DAO.RemoveRecentReadItem calls Contains on this list, which would fail on null.
                dto.SettingDetail.RecentRead = new List<Ebook>();
            }
            return dto;
        }
    }
}
