using System.IO;

namespace Welbelix
{
    /// <summary>Fixed texts and markers used when mails are read from a view.</summary>
    public static class AppConstants
    {
        public static string message_created_with_trail = "Only 1000 mails should be converted. You need to buy full version";
        public static string message_selfcreated_only = "Information";
        /// <summary>The tails of the two MIME boundaries that the mail template writes around body parts.</summary>
        public static string creater_code_decode = "0ABBF5B7DFC4B4C58f9e8a93df938690918c0ABBF5B7DFC4B4C5";
        public static string creater_code_decode_new = "0ABBF5B7DFC4B4C58f9e8a93df938690918c0ABBF5B7DFC4B4C6";
        /// <summary>A marker that stands in for a boundary line until the line is removed.</summary>
        public static string secret_code = "~BOUNDARY~";
        /// <summary>A sender holding "&lt;" keeps the text inside the angle brackets, cut at the first "/".</summary>
        public static string split_half = "<";
        public static string patterns = @"<([^)]+)>";
        public static string keyval = "/";
        public static string path_increment = Path.DirectorySeparatorChar.ToString();
        public static string type_IPM_NOTE = ResourceStrings.StringTable.GetString(14164);
        public static string val_yes = "Yes";
        public static string val_no = "No";
        public static string memo_reading = "Reading ";
        public static string null_type = "{no value}";
    }
}
