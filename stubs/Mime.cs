// Stand-in for the old LumiSoft.Net MIME API (Mime, MimeEntity, AddressList, MailboxAddress and
// their enums), which cannot be had here. The program calls these unqualified from its own
// namespace, so they live in NSFtoEMLConverter. Writing and reading hand on to MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace NSFtoEMLConverter
{
    public enum MediaType_enum
    {
        Text_plain,
        Text_html,
        Multipart_mixed,
        Application_octet_stream,
        Image,
        Image_jpeg,
        Image_gif,
        Image_tiff
    }

    public enum ContentDisposition_enum
    {
        Inline,
        Attachment
    }

    public enum ContentTransferEncoding_enum
    {
        Base64,
        QuotedPrintable
    }

    public class MailboxAddress
    {
        public MailboxAddress(string emailAddress) : this("", emailAddress)
        {
        }

        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName ?? "";
            EmailAddress = emailAddress ?? "";
        }

        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
    }

    public class AddressList
    {
        private readonly List<MailboxAddress> addresses = new List<MailboxAddress>();

        public int Count
        {
            get { return addresses.Count; }
        }

        public MailboxAddress this[int index]
        {
            get { return addresses[index]; }
        }

        public void Add(MailboxAddress address)
        {
            addresses.Add(address);
        }

        internal IEnumerable<MailboxAddress> All
        {
            get { return addresses; }
        }
    }

    public class MimeEntityCollection
    {
        private readonly List<MimeEntity> entities = new List<MimeEntity>();

        public MimeEntity Add()
        {
            MimeEntity entity = new MimeEntity();
            entities.Add(entity);
            return entity;
        }

        public void Remove(MimeEntity entity)
        {
            entities.Remove(entity);
        }

        internal List<MimeEntity> All
        {
            get { return entities; }
        }
    }

    public class MimeEntity
    {
        public MimeEntity()
        {
            ChildEntities = new MimeEntityCollection();
            ContentType = MediaType_enum.Text_plain;
        }

        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public DateTime Date { get; set; }
        public string Subject { get; set; }
        public MediaType_enum ContentType { get; set; }
        public ContentDisposition_enum? ContentDisposition { get; set; }
        public ContentTransferEncoding_enum ContentTransferEncoding { get; set; }
        public string ContentDisposition_FileName { get; set; }
        public MimeEntityCollection ChildEntities { get; private set; }

        /// <summary>The decoded content.</summary>
        public byte[] Data { get; set; }

        /// <summary>The content in its transfer encoding.</summary>
        public byte[] DataEncoded { get; internal set; }

        public string DataText
        {
            get { return Data == null ? null : Encoding.UTF8.GetString(Data); }
            set { Data = value == null ? null : Encoding.UTF8.GetBytes(value); }
        }

        public void DataFromFile(string path)
        {
            Data = File.ReadAllBytes(path);
        }

        internal bool IsAttachment
        {
            get
            {
                return ContentType != MediaType_enum.Multipart_mixed
                    && (ContentDisposition == ContentDisposition_enum.Attachment || ContentDisposition_FileName != null);
            }
        }

        internal IEnumerable<MimeEntity> WithDescendants()
        {
            yield return this;
            foreach (MimeEntity child in ChildEntities.All)
            {
                foreach (MimeEntity entity in child.WithDescendants())
                {
                    yield return entity;
                }
            }
        }
    }

    public class Mime
    {
        public Mime()
        {
            MainEntity = new MimeEntity();
        }

        public MimeEntity MainEntity { get; private set; }

        /// <summary>Every entity of the message in tree order, the main entity first.</summary>
        public MimeEntity[] MimeEntities
        {
            get { return MainEntity.WithDescendants().ToArray(); }
        }

        public MimeEntity[] Attachments
        {
            get { return MimeEntities.Where(e => e.IsAttachment).ToArray(); }
        }

        public string BodyHtml
        {
            get { return BodyOf(MediaType_enum.Text_html); }
        }

        public string BodyText
        {
            get { return BodyOf(MediaType_enum.Text_plain); }
        }

        private string BodyOf(MediaType_enum type)
        {
            MimeEntity body = MimeEntities.FirstOrDefault(e => e.ContentType == type && !e.IsAttachment);
            return body == null ? null : body.DataText;
        }

        public static Mime Parse(string path)
        {
            MimeKit.MimeMessage message = MimeKit.MimeMessage.Load(path);
            Mime mime = new Mime();
            mime.MainEntity = MimeKitBridge.FromMimeKit(message.Body);
            mime.MainEntity.From = MimeKitBridge.FromMimeKit(message.From);
            mime.MainEntity.To = MimeKitBridge.FromMimeKit(message.To);
            mime.MainEntity.Cc = MimeKitBridge.FromMimeKit(message.Cc);
            mime.MainEntity.Bcc = MimeKitBridge.FromMimeKit(message.Bcc);
            mime.MainEntity.Subject = message.Subject;
            if (message.Headers.Contains(MimeKit.HeaderId.Date))
            {
                mime.MainEntity.Date = message.Date.LocalDateTime;
            }
            return mime;
        }

        public void ToFile(string path)
        {
            MimeKit.MimeMessage message = new MimeKit.MimeMessage();
            MimeKitBridge.AddTo(message.From, MainEntity.From);
            MimeKitBridge.AddTo(message.To, MainEntity.To);
            MimeKitBridge.AddTo(message.Cc, MainEntity.Cc);
            MimeKitBridge.AddTo(message.Bcc, MainEntity.Bcc);
            message.Subject = MainEntity.Subject ?? "";
            if (MainEntity.Date != default(DateTime))
            {
                message.Date = new DateTimeOffset(MainEntity.Date);
            }
            message.Body = MimeKitBridge.ToMimeKit(MainEntity);
            message.WriteTo(path);
        }
    }

    /// <summary>Turns entities and addresses into MimeKit's and back.</summary>
    internal static class MimeKitBridge
    {
        private static readonly Dictionary<MediaType_enum, string> types = new Dictionary<MediaType_enum, string>
        {
            { MediaType_enum.Text_plain, "text/plain" },
            { MediaType_enum.Text_html, "text/html" },
            { MediaType_enum.Multipart_mixed, "multipart/mixed" },
            { MediaType_enum.Application_octet_stream, "application/octet-stream" },
            { MediaType_enum.Image_jpeg, "image/jpeg" },
            { MediaType_enum.Image_gif, "image/gif" },
            { MediaType_enum.Image_tiff, "image/tiff" }
        };

        internal static MimeKit.MimeEntity ToMimeKit(MimeEntity entity)
        {
            if (entity.ContentType == MediaType_enum.Multipart_mixed)
            {
                MimeKit.Multipart multipart = new MimeKit.Multipart("mixed");
                foreach (MimeEntity child in entity.ChildEntities.All)
                {
                    multipart.Add(ToMimeKit(child));
                }
                return multipart;
            }
            string mimeType;
            if (!types.TryGetValue(entity.ContentType, out mimeType))
            {
                mimeType = MimeKit.MimeTypes.GetMimeType(entity.ContentDisposition_FileName ?? "");
            }
            string[] parts = mimeType.Split('/');
            MimeKit.MimePart part = new MimeKit.MimePart(parts[0], parts[1]);
            if (part.ContentType.IsMimeType("text", "*"))
            {
                part.ContentType.Charset = "utf-8";
            }
            part.Content = new MimeKit.MimeContent(new MemoryStream(entity.Data ?? new byte[0]));
            part.ContentTransferEncoding = entity.ContentTransferEncoding == ContentTransferEncoding_enum.Base64
                ? MimeKit.ContentEncoding.Base64 : MimeKit.ContentEncoding.QuotedPrintable;
            if (entity.ContentDisposition != null)
            {
                part.ContentDisposition = new MimeKit.ContentDisposition(
                    entity.ContentDisposition == ContentDisposition_enum.Attachment ? "attachment" : "inline");
            }
            if (entity.ContentDisposition_FileName != null)
            {
                part.FileName = entity.ContentDisposition_FileName;
            }
            return part;
        }

        internal static MimeEntity FromMimeKit(MimeKit.MimeEntity source)
        {
            MimeEntity entity = new MimeEntity();
            MimeKit.Multipart multipart = source as MimeKit.Multipart;
            if (multipart != null)
            {
                entity.ContentType = MediaType_enum.Multipart_mixed;
                foreach (MimeKit.MimeEntity child in multipart)
                {
                    entity.ChildEntities.All.Add(FromMimeKit(child));
                }
                return entity;
            }
            string mimeType = source.ContentType.MimeType.ToLowerInvariant();
            MediaType_enum? known = types.Where(t => t.Value == mimeType).Select(t => (MediaType_enum?)t.Key).FirstOrDefault();
            entity.ContentType = known ?? (source.ContentType.MediaType.Equals("image", StringComparison.OrdinalIgnoreCase)
                ? MediaType_enum.Image : MediaType_enum.Application_octet_stream);
            if (source.ContentDisposition != null)
            {
                entity.ContentDisposition = source.ContentDisposition.IsAttachment ? ContentDisposition_enum.Attachment : ContentDisposition_enum.Inline;
            }
            MimeKit.MimePart part = source as MimeKit.MimePart;
            if (part != null && part.Content != null)
            {
                entity.ContentDisposition_FileName = part.FileName;
                MimeKit.TextPart text = part as MimeKit.TextPart;
                MemoryStream decoded = new MemoryStream();
                part.Content.DecodeTo(decoded);
                entity.Data = text != null ? Encoding.UTF8.GetBytes(text.Text) : decoded.ToArray();
                MemoryStream encoded = new MemoryStream();
                part.Content.WriteTo(encoded);
                entity.DataEncoded = encoded.ToArray();
            }
            return entity;
        }

        internal static AddressList FromMimeKit(MimeKit.InternetAddressList list)
        {
            if (list.Count == 0)
            {
                return null;
            }
            AddressList addresses = new AddressList();
            foreach (MimeKit.MailboxAddress mailbox in list.Mailboxes)
            {
                addresses.Add(new MailboxAddress(mailbox.Name ?? "", mailbox.Address));
            }
            return addresses;
        }

        internal static void AddTo(MimeKit.InternetAddressList target, AddressList source)
        {
            if (source == null)
            {
                return;
            }
            foreach (MailboxAddress address in source.All)
            {
                target.Add(new MimeKit.MailboxAddress(address.DisplayName, address.EmailAddress));
            }
        }
    }
}
