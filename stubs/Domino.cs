// Stand-in for the Notes client's COM API (Domino / Interop.Domino), which cannot be had here.
// It reads the database path as a plain XML file (see README.md):
//   <database><view name="Inbox"><document><item name="Subject">Hi</item>
//   <item name="SendTo"><value>a@x.org</value><value>b@x.org</value></item>
//   <item name="Body"><mime type="multipart" subtype="mixed">
//     <mime type="text" subtype="html" encoding="Base64">PGI+SGk8L2I+</mime></mime></item>
//   <item name="$FILE" file="a.txt">aGVsbG8=</item></document></view></database>
// A Body item that holds neither <mime> nor <value>s is a rich-text item: its Values is its
// text as one string. Every other item's Values, and GetItemValue for any item, is an array.
// Only the members that the program calls are here.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public class NotesSession
    {
        public bool ConvertMime { get; set; }

        public void Initialize(string password)
        {
        }

        /// <summary>Opens the file at path; a missing or unreadable file throws with a message.</summary>
        public NotesDatabase GetDatabase(string server, string path, bool createOnFail)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("File " + path + " does not exist", path);
            }
            XDocument document;
            try
            {
                document = XDocument.Load(path);
            }
            catch (Exception ex)
            {
                throw new InvalidDataException("File " + path + " is not a Notes database: " + ex.Message);
            }
            if (document.Root == null || document.Root.Name.LocalName != "database")
            {
                throw new InvalidDataException("File " + path + " is not a Notes database");
            }
            return new NotesDatabase(document.Root);
        }
    }

    public class NotesDatabase
    {
        private readonly NotesView[] views;

        internal NotesDatabase(XElement root)
        {
            views = root.Elements("view").Select(v => new NotesView(v)).ToArray();
        }

        public object Views
        {
            get { return views.Cast<object>().ToArray(); }
        }

        /// <summary>Finds a view by its name or one of its aliases; null when there is none, as in Notes.</summary>
        public NotesView GetView(string name)
        {
            return views.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? views.FirstOrDefault(v => v.aliases.Any(a => string.Equals(a, name, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public class NotesView
    {
        internal readonly string[] aliases;
        private readonly NotesViewEntryCollection entries;

        internal NotesView(XElement view)
        {
            Name = (string)view.Attribute("name") ?? "";
            string alias = (string)view.Attribute("alias");
            aliases = string.IsNullOrEmpty(alias) ? new string[0] : alias.Split('|');
            entries = new NotesViewEntryCollection(view.Elements("document").Select(d => new NotesDocument(d)).ToArray());
        }

        public string Name { get; private set; }

        /// <summary>The aliases as an array, or "" when the view has none, as COM gives them.</summary>
        public object Aliases
        {
            get { return aliases.Length == 0 ? (object)"" : aliases.Cast<object>().ToArray(); }
        }

        public int EntryCount
        {
            get { return entries.Count; }
        }

        public NotesViewEntryCollection AllEntries
        {
            get { return entries; }
        }
    }

    public class NotesViewEntryCollection
    {
        private readonly NotesDocument[] documents;

        internal NotesViewEntryCollection(NotesDocument[] documents)
        {
            this.documents = documents;
        }

        public int Count
        {
            get { return documents.Length; }
        }

        /// <summary>Counts from 1; null past either end.</summary>
        public NotesViewEntry GetNthEntry(int n)
        {
            return n >= 1 && n <= documents.Length ? new NotesViewEntry(documents[n - 1]) : null;
        }
    }

    public class NotesViewEntry
    {
        internal NotesViewEntry(NotesDocument document)
        {
            Document = document;
        }

        public NotesDocument Document { get; private set; }
    }

    public class NotesDocument
    {
        private readonly NotesItem[] items;

        internal NotesDocument(XElement document)
        {
            items = document.Elements("item").Select(i => new NotesItem(i)).ToArray();
        }

        public object Items
        {
            get { return items.Cast<object>().ToArray(); }
        }

        public bool HasEmbedded
        {
            get { return items.Any(i => i.IsFile); }
        }

        public NotesItem GetFirstItem(string name)
        {
            return items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The item's values; a missing item gives one empty string, as in Notes.</summary>
        public object GetItemValue(string name)
        {
            NotesItem item = GetFirstItem(name);
            return item == null ? new object[] { "" } : item.ValueArray;
        }

        public NotesEmbeddedObject GetAttachment(string fileName)
        {
            NotesItem item = items.FirstOrDefault(i => i.IsFile && i.Text == fileName);
            return item == null ? null : new NotesEmbeddedObject(item.content);
        }
    }

    public class NotesItem
    {
        private readonly XElement element;
        private readonly string[] values;
        internal readonly string content;

        internal NotesItem(XElement item)
        {
            element = item;
            Name = (string)item.Attribute("name") ?? "";
            content = string.Concat(item.Nodes().OfType<XText>().Select(t => t.Value));
            string file = (string)item.Attribute("file");
            if (file != null)
            {
                values = new[] { file };
            }
            else if (item.Elements("value").Any())
            {
                values = item.Elements("value").Select(v => v.Value).ToArray();
            }
            else
            {
                values = new[] { content };
            }
        }

        internal bool IsFile
        {
            get { return string.Equals(Name, "$FILE", StringComparison.OrdinalIgnoreCase); }
        }

        public string Name { get; private set; }

        public string Text
        {
            get { return string.Join(";", values); }
        }

        /// <summary>A rich-text item's text as one string; every other item's values as an array.</summary>
        public object Values
        {
            get { return IsRichText ? (object)content : ValueArray; }
        }

        internal object[] ValueArray
        {
            get { return values.Cast<object>().ToArray(); }
        }

        /// <summary>A Body item that holds neither MIME parts nor value elements.</summary>
        private bool IsRichText
        {
            get
            {
                return string.Equals(Name, "Body", StringComparison.OrdinalIgnoreCase)
                    && element.Element("mime") == null && !element.Elements("value").Any();
            }
        }

        public NotesMIMEEntity GetMIMEEntity()
        {
            XElement mime = element.Element("mime");
            return mime == null ? null : new NotesMIMEEntity(mime);
        }
    }

    public class NotesEmbeddedObject
    {
        private readonly string base64;

        internal NotesEmbeddedObject(string base64)
        {
            this.base64 = base64;
        }

        public void ExtractFile(string path)
        {
            File.WriteAllBytes(path, Convert.FromBase64String(base64));
        }
    }

    public class NotesMIMEEntity
    {
        private readonly XElement element;

        internal NotesMIMEEntity(XElement mime)
        {
            element = mime;
        }

        public string ContentType
        {
            get { return (string)element.Attribute("type") ?? "text"; }
        }

        public string ContentSubType
        {
            get { return (string)element.Attribute("subtype") ?? "plain"; }
        }

        /// <summary>The part's own text as stored, still in its transfer encoding.</summary>
        public string ContentAsText
        {
            get { return string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value)); }
        }

        public string Encoding
        {
            get { return (string)element.Attribute("encoding") ?? ""; }
        }

        public string Headers
        {
            get
            {
                string headers = "Content-Type: " + ContentType + "/" + ContentSubType;
                return Encoding == "" ? headers : headers + "\r\nContent-Transfer-Encoding: " + Encoding;
            }
        }

        public NotesMIMEEntity GetFirstChildEntity()
        {
            return Wrap(element.Element("mime"));
        }

        public NotesMIMEEntity GetNextSibling()
        {
            return Wrap(element.ElementsAfterSelf("mime").FirstOrDefault());
        }

        public NotesMIMEEntity GetParentEntity()
        {
            return element.Parent != null && element.Parent.Name.LocalName == "mime" ? new NotesMIMEEntity(element.Parent) : null;
        }

        private static NotesMIMEEntity Wrap(XElement mime)
        {
            return mime == null ? null : new NotesMIMEEntity(mime);
        }
    }
}
