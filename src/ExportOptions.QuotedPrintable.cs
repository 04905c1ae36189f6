using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace NSFtoEMLConverter
{
    public partial class ExportOptions : Form
    {
        /// <summary>The split size in bytes; 0 until it is read from the size box.</summary>
        private long splitSizeInBytes;

        /// <summary>
        /// Decodes quoted-printable text: "=XX" becomes the byte XX and "=" at a line end joins the
        /// line with the next; the bytes are read as UTF-8. An "=" not followed by two hex digits
        /// stays as it is.
        /// </summary>
        private string convertQptoText(string text)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '=')
                {
                    if (i + 2 < text.Length && text[i + 1] == '\r' && text[i + 2] == '\n')
                    {
                        i += 2;
                        continue;
                    }
                    if (i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i += 1;
                        continue;
                    }
                    byte value;
                    if (i + 2 < text.Length && byte.TryParse(text.Substring(i + 1, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                    {
                        bytes.Add(value);
                        i += 2;
                        continue;
                    }
                }
                bytes.AddRange(Encoding.UTF8.GetBytes(text[i].ToString()));
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
