/*
 * Holds one file attached to a client: the owning client id, file id and name, raw bytes and file
 * type.
 */
using System;

namespace ObsaLia.Models.MasterModels
{
    public class ClientAttach
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int FileId { get; set; }
        public required string FileName { get; set; }
        public byte[] AttachFile { get; set; }
        public string FileType { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
