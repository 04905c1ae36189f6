using System.Collections.Generic;

namespace NSFtoEMLConverter
{
    /// <summary>
    /// One row of the mail list: a mail, meeting or contact read from a Notes view. The list's
    /// columns read these fields by name.
    /// </summary>
    public class MailLinkList
    {
        public int itemno;
        public List<AttachmentList> List_Attachment;
        public string from;
        public string to;
        public string cc;
        public string bcc;
        public string subject;
        public string body;
        public string plainbody;
        public string dates;
        public string startdate;
        public string enddate;
        public string startdate_timezone;
        public string enddate_timezone;
        public string locations;
        public string item_type;
        public string attachment;
        public string ShortName;
        public string CompanyName;
        public string JobTitle;
        public string Department;
        public string Location;
        public string Comment;
        public string Assistant;
        public string Manager;
        public string Spouse;
        public string Children;
        public string OfficePhoneNumber;
        public string OfficeFAXPhoneNumber;
        public string CellPhoneNumber;
        public string PhoneNumber_6;
        public string PhoneNumber;
        public string HomeFAXPhoneNumber;
        public string WebSite;
        public string OfficeZIP;
        public string OfficeCountry;
        public string Zip;
        public string country;
        public string Birthday;
        public string Form;
        public string HomeAddress;
        public string FullName;
        public string AreaCodeFromLoc;
        public string MiscPhone1;
        public string MiscPhone2;
        public string MiscPhone3;
        public string PersPager;
        public string Anniversary;
        public string AltFullNameSort;
        public string MailDomain;
        public string MailSystem;
        public string NameDisplayPref;
        public string Title;
        public string Suffix;
        public string Categories;
        public string OfficeStreetAddress;
        public string OfficeCity;
        public string OfficeState;
        public string StreetAddress;
        public string City;
        public string State;
        public string FirstName;
        public string MiddleInitial;
        public string LastName;
        public string MailAddress;
        public string AltFullName;
        public string AltFullNameLanguage;
        public string InternetAddress;
        public string BusinessAddress;
    }

    /// <summary>An attachment of a row: its stored name and where it was extracted to.</summary>
    public class AttachmentList
    {
        public string fileName;
        public string filepath;
    }
}
