/*
 * Exports every entry of a Notes view as a contact, reading one document at a time by position
 * from the view's entry collection. Each document's item values are fetched by resource-string
 * item names and turned into local strings. Depending on exportFormat, each entry is then written
 * as a delimited text row through the logWriter field, added as a MapiContact to currentFolder, or
 * saved as its own MSG or VCF file. The fields database, exportFormat, SoftwareAs, currentItemName
 * and tempPath are read here, and currentFolder too for the folder format, so they must be set
 * before the call. The progressBar and statusLabel controls show progress as entries are
 * processed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email;
using System.IO;
using System.Reflection;
using Domino;
using System.Data.OleDb;
using System.Resources;
using System.Net.Mime;
using System.Linq;

namespace NSFtoEMLConverter
{
    public partial class ExportOptions : Form
    {
        /// <summary>
        /// Exports every entry of the named view in the chosen format. Invoke is used for every
        /// control update, so this can run off the UI thread. Failures are shown at two levels.
        /// One bad entry is skipped and the loop goes on. An error before the loop ends the
        /// export.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ExportContactsFromView(string viewName)
        {
            // This outer try covers the view lookup, the writer setup and the closing of the
            // writer after the loop. A failure in any of these shows one message and stops the
            // whole export.
            try
            {
                // Holds the number of entries the loop will visit. It is set once from the entry
                // count and never changes during the loop.
                int rowCount12 = 0;

                // The line variable is reused: first for the header, then rebuilt once for each
                // row in the text format.
                string filename = ""; string line = "";
                // The text-output path is currentItemName followed by a resource suffix. It is
                // built for every format but only opened when the text format is chosen.
                filename = currentItemName + ResourceStrings.StringTable.GetString(23702);
                // When database is null, nothing is exported, no file is opened and no message is
                // shown.
                if (database != null)
                {
                    // GetView takes the view name exactly as passed in. A failure here lands in
                    // the outer catch and ends the export.
                    NotesView notesView = database.GetView(viewName);
                    // AllEntries is read once, and VCol is used for the count, the row cap and the
                    // positional lookups inside the loop.
                    NotesViewEntryCollection VCol = notesView.AllEntries;
                    // The bar's Maximum is changed only when the view has more than 100 entries.
                    // With 250 entries Maximum becomes 250, and with 80 entries the bar keeps
                    // whatever maximum it already had.
                    if (VCol.Count > 100)
                    {
                        // Invoke runs the delegate on the thread that owns the progress bar and
                        // waits for it to finish, so Maximum is set before the loop starts
                        // reporting values.
                        progressBar.Invoke(new MethodInvoker(delegate { this.progressBar.Maximum = VCol.Count; }));
                    }
                    // The format is picked by comparing exportFormat with resource strings. The
                    // same string 23730 is compared again for each row and after the loop, so
                    // these three checks must stay in step.
                    if (exportFormat == ResourceStrings.StringTable.GetString(23730))
                    {
                        // new StreamWriter(string) creates the file or overwrites an existing one.
                        // The writer is stored in the logWriter field, which each row writes to
                        // and which is closed after the loop.
                        logWriter = new StreamWriter(filename);
                        // The header line and a newline are written once, before any row, so the
                        // file always starts with the header even when the view is empty.
                        line = ResourceStrings.StringTable.GetString(23740);
                        line += Environment.NewLine;
                        logWriter.Write(line);
                    }
                    // When SoftwareAs equals resource string 5444, the run is capped at 30
                    // entries. This check is separate from the body-prefix check below, which
                    // compares against a different resource string.
                    if (SoftwareAs == ResourceStrings.StringTable.GetString(5444))
                    {
                        // Worked example: with 45 entries rowCount12 becomes 30, and with 12
                        // entries it stays 12.
                        if (VCol.Count > 30)
                            rowCount12 = 30;
                        else
                            rowCount12 = VCol.Count;

                    }
                    else
                    {

                        // In every other case, each entry of the collection is visited.
                        rowCount12 = VCol.Count;
                    }


                    // A single delegate is created lazily and reused for every progress update.
                    // Because it captures the loop variable rowCount, each Invoke reads the
                    // current position.
                    MethodInvoker mi123 = null;
                    // Positions run from 1 through rowCount12 inclusive, and each one is passed to
                    // GetNthEntry. The same rowCount also makes file names and temp folders unique
                    // for each entry.
                    for (int rowCount = 1; rowCount <= rowCount12; rowCount++)
                    {
                        string body1;
                        // Any exception inside one entry, such as a date that DateTime.Parse
                        // rejects, drops that entry only and is shown. The progress bar is then
                        // not advanced for it.
                        try
                        {
                            // body1 is reset for each entry so that a read failure cannot carry
                            // one entry's body into the next.
                            body1 = "";


                            // A fresh status delegate is used for each entry. It is assigned only
                            // in the text and folder branches.
                            MethodInvoker statusNotesToText = null;


                            // Each entry is fetched by its position in the collection rather than
                            // by walking the collection with an iterator.
                            NotesViewEntry notesViewEntry = VCol.GetNthEntry(rowCount);

                            string nickName = "";
                            string companyName = "";
                            string jobTitle = "";
                            string department = "";
                            string postalAddress = "";
                            string comment = "";
                            string column7 = "";
                            string column8 = "";
                            string spouse = "";
                            string children = "";
                            string officePhone = "";
                            string officeFax = "";
                            string carPhone = "";
                            string officePhone2 = "";
                            string homePhone = "";
                            string homeFax = "";
                            string webSite = "";
                            string officeZip = "";
                            string officeCountry = "";
                            string homeZip = "";
                            string homeCountry = "";
                            string birthday = "";
                            string emailDisplayName = "";
                            string emailAddress = "";
                            string fullName = "";
                            string column26 = "";
                            string ttyPhone = "";
                            string column28 = "";
                            string column29 = "";
                            string pager = "";
                            string anniversary = "";
                            string column32 = "";
                            string column33 = "";
                            string column34 = "";
                            string column35 = "";
                            string initials = "";
                            string surname = "";
                            string column38 = "";
                            string officeStreet = "";
                            string officeCity = "";
                            string officeState = "";
                            string homeStreet = "";
                            string homeCity = "";
                            string homeState = "";
                            string firstName = "";
                            string middleInitial = "";
                            string lastName = "";
                            string homeAddress = "";
                            string column49 = "";
                            string column50 = "";
                            string otherAddress = "";
                            string officeAddress = "";
                            string column53 = "";

                            // The document behind the entry is the source of every item read and
                            // of every attachment extracted below.
                            NotesDocument Document = notesViewEntry.Document;
                            if (notesViewEntry != null)
                            {
                                // If any GetItemValue or GetItemText call throws, reading stops
                                // silently. Fields read before the failure keep their values, the
                                // rest stay empty, and the entry is still exported with them.
                                try
                                {
                                    // The body comes from its own item, read before all the other
                                    // fields.
                                    body1 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12616)));
                                    // Unless SoftwareAs equals resource string 11018,
                                    // demoContenetText is put in front of the body. As a result,
                                    // body1 is non-empty later even when the body item is empty,
                                    // unless that prefix is itself empty.
                                    if (SoftwareAs != ResourceStrings.StringTable.GetString(11018))
                                    {
                                        body1 = demoContenetText + body1;
                                    }
                                    // Each field follows the same pattern: an item is looked up by
                                    // a resource-string name and converted by GetItemText. The
                                    // order of these reads only matters if one of them fails.
                                    nickName = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12676)));
                                    companyName = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12698)));
                                    jobTitle = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12724)));
                                    department = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12744)));
                                    postalAddress = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12418)));
                                    comment = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12768)));
                                    column7 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12786)));
                                    column8 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12808)));
                                    spouse = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12826)));
                                    children = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12842)));
                                    officePhone = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12862)));
                                    officeFax = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12900)));
                                    carPhone = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12944)));
                                    officePhone2 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(12978)));
                                    homePhone = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13008)));
                                    homeFax = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13034)));
                                    webSite = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13074)));
                                    officeZip = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13092)));
                                    officeCountry = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13114)));
                                    homeZip = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13144)));
                                    homeCountry = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13154)));
                                    birthday = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13172)));
                                    emailDisplayName = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13192)));
                                    emailAddress = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13204)));
                                    fullName = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13230)));
                                    column26 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13250)));
                                    ttyPhone = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13284)));
                                    column28 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13308)));
                                    column29 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13332)));
                                    pager = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13356)));
                                    anniversary = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13378)));
                                    column32 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13404)));
                                    column33 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13438)));
                                    column34 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13462)));
                                    column35 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13486)));
                                    initials = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13520)));
                                    surname = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13534)));
                                    column38 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13550)));
                                    officeStreet = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13574)));
                                    officeCity = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13616)));
                                    officeState = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13640)));
                                    homeStreet = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13666)));
                                    homeCity = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13696)));
                                    homeState = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13708)));
                                    firstName = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13722)));
                                    middleInitial = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13744)));
                                    lastName = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13774)));
                                    homeAddress = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13794)));
                                    column49 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13820)));
                                    column50 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13846)));
                                    otherAddress = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13888)));
                                    officeAddress = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13922)));
                                    column53 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13956)));

                                    // When the first item for column53 gives an empty or null
                                    // value, a second item name is tried. Whatever that second
                                    // read returns is kept.
                                    if (column53 == "" || column53 == null)
                                    {

                                        column53 = GetItemText(Document.GetItemValue(ResourceStrings.StringTable.GetString(13986)));
                                    }

                                }
                                catch (Exception ex) { }
                            }

                            // The text format uses only the string fields. Attachments and the
                            // MapiContact mapping below play no part in it.
                            if (exportFormat == ResourceStrings.StringTable.GetString(23730))
                            {


                                // The row is each field wrapped by one resource string at both
                                // ends and joined by another; the wrapping string is doubled
                                // inside a field. The order here fixes the column order and must
                                // match the header written before the loop.
                                string quote = ResourceStrings.StringTable.GetString(25178);
                                // Worked example with wrapping string Q and separator S: the
                                // fields x and yQz become QxQSQyQQzQ. All 53 fields are always
                                // written, empty ones as QQ, so every row has the same number of
                                // columns.
                                line = quote + string.Join(ResourceStrings.StringTable.GetString(25184), new string[] { nickName, companyName, jobTitle, department, postalAddress, comment, column7, column8, spouse, children, officePhone, officeFax, carPhone, officePhone2, homePhone, homeFax, webSite, officeZip, officeCountry, homeZip, homeCountry, birthday, emailDisplayName, emailAddress, fullName, column26, ttyPhone, column28, column29, pager, anniversary, column32, column33, column34, column35, initials, surname, column38, officeStreet, officeCity, officeState, homeStreet, homeCity, homeState, firstName, middleInitial, lastName, homeAddress, column49, column50, otherAddress, officeAddress, column53 }.Select(value => value.Replace(quote, quote + quote))) + quote;


                                // Each row ends with Environment.NewLine, matching the header
                                // line.
                                line += Environment.NewLine;
                                logWriter.Write(line);

                                // The status label shows fullName, which is empty when the
                                // document has no such item.
                                statusNotesToText = delegate { this.statusLabel.Text = fullName; };
                                statusLabel.Invoke(statusNotesToText);
                            }
                            else if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                            {
                                // This folder branch builds a new MapiContact for each entry and
                                // differs from the MSG and VCF branches only in how names are set
                                // and in where the contact goes.
                                MapiContact mapiContact1 = new MapiContact();

                                // Each assignment is skipped when its field is empty, so the
                                // contact keeps its default for that property. Where two fields
                                // target the same property, the later assignment wins.
                                if (nickName != "")
                                    mapiContact1.NameInfo.Nickname = nickName;
                                if (companyName != "")
                                    mapiContact1.ProfessionalInfo.CompanyName = companyName;
                                if (jobTitle != "")
                                    mapiContact1.ProfessionalInfo.Title = jobTitle;
                                if (department != "")
                                    mapiContact1.ProfessionalInfo.DepartmentName = department;
                                // postalAddress goes into the home address text, but homeAddress
                                // overwrites it further down whenever homeAddress is non-empty.
                                if (postalAddress != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Address = postalAddress;
                                // comment becomes the body only until body1 is applied near the
                                // end. Because of the prefix, body1 usually wins.
                                if (comment != "")
                                    mapiContact1.Body = comment;
                                if (spouse != "")
                                    mapiContact1.PersonalInfo.SpouseName = spouse;
                                // The children list is split on commas with no trimming. For
                                // example, "Ann, Bob" gives "Ann" and " Bob".
                                if (children != "")
                                    mapiContact1.PersonalInfo.Children = children.Split(',');
                                if (officePhone != "")
                                    mapiContact1.Telephones.BusinessTelephoneNumber = officePhone;
                                if (officeFax != "")
                                    mapiContact1.ElectronicAddresses.BusinessFax.FaxNumber = officeFax;
                                if (carPhone != "")
                                    mapiContact1.Telephones.CarTelephoneNumber = carPhone;
                                if (officePhone2 != "")
                                    mapiContact1.Telephones.Business2TelephoneNumber = officePhone2;
                                if (homePhone != "")
                                    mapiContact1.Telephones.HomeTelephoneNumber = homePhone;
                                if (homeFax != "")
                                    mapiContact1.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                if (webSite != "")
                                    mapiContact1.PersonalInfo.PersonalHomePage = webSite;
                                if (officeZip != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.PostalCode = officeZip;
                                if (officeCountry != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.Country = officeCountry;
                                if (homeZip != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.PostalCode = homeZip;
                                if (homeCountry != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                // DateTime.Parse uses the current culture. A birthday it cannot
                                // read throws, and the per-entry catch then drops the whole
                                // contact.
                                if (birthday != "")
                                    mapiContact1.Events.Birthday = DateTime.Parse(birthday);
                                if (emailDisplayName != "")
                                    mapiContact1.ElectronicAddresses.Email1.DisplayName = emailDisplayName;
                                if (emailAddress != "")
                                    mapiContact1.ElectronicAddresses.Email1.EmailAddress = emailAddress;
                                // These given-name, initials and surname assignments are made on
                                // the NameInfo that is replaced further down.
                                if (firstName != "")
                                    mapiContact1.NameInfo.GivenName = firstName;
                                if (middleInitial != "")
                                    mapiContact1.NameInfo.Initials = middleInitial;
                                if (lastName != "")
                                    mapiContact1.NameInfo.Surname = lastName;

                                // When fullName is present it becomes the given name. Otherwise
                                // display name, file-under and given name are composed from first
                                // and last names.
                                if (fullName != "")
                                {
                                    mapiContact1.NameInfo.GivenName = fullName;
                                }
                                else
                                {
                                    // Worked example: with first name Ann and last name Lee, all
                                    // three properties become Ann, then the 10984 separator, then
                                    // Lee.
                                    mapiContact1.NameInfo.GivenName = firstName + ResourceStrings.StringTable.GetString(10984) + lastName;
                                    mapiContact1.NameInfo.DisplayName = firstName + ResourceStrings.StringTable.GetString(10984) + lastName;
                                    mapiContact1.NameInfo.FileUnder = firstName + ResourceStrings.StringTable.GetString(10984) + lastName;
                                    // When first and last names are both empty, the composed value
                                    // is the separator alone. This comparison catches that case
                                    // and falls back to the company name.
                                    if (mapiContact1.NameInfo.GivenName == ResourceStrings.StringTable.GetString(10984))
                                    {
                                        mapiContact1.NameInfo.GivenName = companyName;
                                        mapiContact1.NameInfo.DisplayName = companyName;
                                        mapiContact1.NameInfo.FileUnder = companyName;
                                    }
                                }
                                // When no name parts exist, companyName is used as the first name.
                                // It only affects the rebuilt name set below, since the text
                                // branch has already finished.
                                if (firstName == "" && middleInitial == "" && lastName == "")
                                {
                                    firstName = companyName;
                                }
                                // This replaces the whole name set with first, middle and last
                                // names. Nickname, display name and file-under are carried into
                                // it, and so is a full name as given name. Initials and surname
                                // may be set again just below.
                                MapiContactNamePropertySet names = mapiContact1.NameInfo;
                                mapiContact1.NameInfo = new MapiContactNamePropertySet(firstName, middleInitial, lastName);
                                mapiContact1.NameInfo.Nickname = names.Nickname;
                                mapiContact1.NameInfo.DisplayName = names.DisplayName;
                                mapiContact1.NameInfo.FileUnder = names.FileUnder;
                                // Worked example: with fullName set, the rebuilt set takes the
                                // first, middle and last names, and then GivenName is overwritten
                                // with fullName. With fullName empty, GivenName is whatever
                                // firstName holds, possibly the company name.
                                if (fullName != "")
                                    mapiContact1.NameInfo.GivenName = fullName;

                                // The remaining assignments act on the rebuilt name set. A
                                // non-empty initials or surname replaces the middle initial or
                                // last name passed to its constructor.
                                if (ttyPhone != "")
                                    mapiContact1.Telephones.TtyTddPhoneNumber = ttyPhone;
                                if (pager != "")
                                    mapiContact1.Telephones.PagerTelephoneNumber = pager;
                                if (anniversary != "")
                                    mapiContact1.Events.WeddingAnniversary = DateTime.Parse(anniversary);
                                if (initials != "")
                                    mapiContact1.NameInfo.Initials = initials;
                                if (surname != "")
                                    mapiContact1.NameInfo.Surname = surname;
                                if (officeStreet != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.Street = officeStreet;
                                if (officeCity != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.City = officeCity;
                                if (officeState != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.StateOrProvince = officeState;
                                if (homeStreet != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                if (homeCity != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.City = homeCity;
                                if (homeState != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                // A non-empty homeAddress overwrites the postalAddress written to
                                // the same property above.
                                if (homeAddress != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                if (otherAddress != "")
                                    mapiContact1.PhysicalAddresses.OtherAddress.Address = otherAddress;
                                if (officeAddress != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.Address = officeAddress;

                                // body1 overwrites the comment placed in Body earlier. Because of
                                // the prefix added above, it is usually non-empty.
                                if (body1 != "")
                                    mapiContact1.Body = body1;

                                //Attachment
                                if (Document.HasEmbedded)
                                {
                                    // Only items whose name equals resource string 12550 are
                                    // treated as attachments. From each such item, only the first
                                    // value o[0] is used as the attachment name.
                                    object[] items = (object[])Document.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        if (item.Name.Equals(ResourceStrings.StringTable.GetString(12550)))
                                        {
                                            Object[] o = (Object[])item.Values;
                                            // Each entry gets its own folder under tempPath, named
                                            // by rowCount, so same-named attachments from
                                            // different entries do not overwrite each other.
                                            string pathappend = tempPath + rowCount.ToString();
                                            System.IO.Directory.CreateDirectory(pathappend);
                                            // Path.GetFileName drops any directory part of the
                                            // stored name, so the file always lands in the entry's
                                            // folder. For example, x/y.pdf is saved as y.pdf.
                                            string path12 = pathappend + ResourceStrings.StringTable.GetString(12570) + Path.GetFileName(o[0].ToString());
                                            // Extraction is outside the inner try. If it throws,
                                            // the per-entry catch drops the contact before it is
                                            // added or saved.
                                            Document.GetAttachment(o[0].ToString()).ExtractFile(path12);
                                            try
                                            {
                                                // If reading the extracted file fails, that
                                                // attachment is skipped and the contact is still
                                                // added. The full extracted path is passed as the
                                                // attachment name, and the temp file is not deleted
                                                // here.
                                                byte[] file = File.ReadAllBytes(path12);
                                                mapiContact1.Attachments.Add(path12, file);
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                // The contact is added to currentFolder, which must already be set
                                // when this format is chosen.
                                currentFolder.AddMapiMessageItem(mapiContact1);
                                statusNotesToText = delegate { this.statusLabel.Text = fullName; };
                                statusLabel.Invoke(statusNotesToText);

                            }
                            else if (exportFormat == ResourceStrings.StringTable.GetString(23680))
                            {

                                // The file name comes from fullName, or from firstName when
                                // fullName is empty, and is then passed through
                                // RemoveSpecialCharacters. If both are empty, only the rowCount
                                // suffix tells the files apart.
                                string fileName = fullName; if (fileName == "") { fileName = firstName; } fileName = RemoveSpecialCharacters(fileName);
                                // Worked example: for the seventh entry with full name Ann Lee,
                                // the path is currentItemName, the 12570 separator, Ann Lee, the
                                // 10990 separator, 7, and then the 23690 extension.
                                string msgpath = currentItemName + ResourceStrings.StringTable.GetString(12570) + fileName + ResourceStrings.StringTable.GetString(10990) + rowCount.ToString() + ResourceStrings.StringTable.GetString(23690);
                                // Over 250 characters, the name part is cut to its first 50
                                // characters, and rowCount keeps the path unique. The shortened
                                // path is not measured again.
                                if (msgpath.Length > 250)
                                {
                                    msgpath = currentItemName + ResourceStrings.StringTable.GetString(12570) + fileName.Substring(0, Math.Min(50, fileName.Length)) + ResourceStrings.StringTable.GetString(10990) + rowCount.ToString() + ResourceStrings.StringTable.GetString(23690);
                                }
                                // The MSG branch does not rebuild the name set, so name parts are
                                // simply assigned in order. Its field mapping is repeated line for
                                // line in the VCF branch, so a change to one should be matched in
                                // the other.
                                MapiContact mapiContact1 = new MapiContact();

                                if (nickName != "")
                                    mapiContact1.NameInfo.Nickname = nickName;
                                if (companyName != "")
                                    mapiContact1.ProfessionalInfo.CompanyName = companyName;
                                if (jobTitle != "")
                                    mapiContact1.ProfessionalInfo.Title = jobTitle;
                                if (department != "")
                                    mapiContact1.ProfessionalInfo.DepartmentName = department;
                                if (postalAddress != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Address = postalAddress;
                                if (comment != "")
                                    mapiContact1.Body = comment;
                                if (spouse != "")
                                    mapiContact1.PersonalInfo.SpouseName = spouse;
                                if (children != "")
                                    mapiContact1.PersonalInfo.Children = children.Split(',');
                                if (officePhone != "")
                                    mapiContact1.Telephones.BusinessTelephoneNumber = officePhone;
                                if (officeFax != "")
                                    mapiContact1.ElectronicAddresses.BusinessFax.FaxNumber = officeFax;
                                if (carPhone != "")
                                    mapiContact1.Telephones.CarTelephoneNumber = carPhone;
                                if (officePhone2 != "")
                                    mapiContact1.Telephones.Business2TelephoneNumber = officePhone2;
                                if (homePhone != "")
                                    mapiContact1.Telephones.HomeTelephoneNumber = homePhone;
                                if (homeFax != "")
                                    mapiContact1.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                if (webSite != "")
                                    mapiContact1.PersonalInfo.PersonalHomePage = webSite;
                                if (officeZip != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.PostalCode = officeZip;
                                if (officeCountry != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.Country = officeCountry;
                                if (homeZip != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.PostalCode = homeZip;
                                if (homeCountry != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                if (birthday != "")
                                    mapiContact1.Events.Birthday = DateTime.Parse(birthday);
                                if (emailDisplayName != "")
                                    mapiContact1.ElectronicAddresses.Email1.DisplayName = emailDisplayName;
                                if (emailAddress != "")
                                    mapiContact1.ElectronicAddresses.Email1.EmailAddress = emailAddress;
                                // fullName is set as the given name here, but a non-empty
                                // firstName replaces it further down.
                                if (fullName != "")
                                    mapiContact1.NameInfo.GivenName = fullName;
                                if (ttyPhone != "")
                                    mapiContact1.Telephones.TtyTddPhoneNumber = ttyPhone;
                                if (pager != "")
                                    mapiContact1.Telephones.PagerTelephoneNumber = pager;
                                if (anniversary != "")
                                    mapiContact1.Events.WeddingAnniversary = DateTime.Parse(anniversary);
                                if (initials != "")
                                    mapiContact1.NameInfo.Initials = initials;
                                if (surname != "")
                                    mapiContact1.NameInfo.Surname = surname;
                                if (officeStreet != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.Street = officeStreet;
                                if (officeCity != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.City = officeCity;
                                if (officeState != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.StateOrProvince = officeState;
                                if (homeStreet != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                if (homeCity != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.City = homeCity;
                                if (homeState != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                // Worked example: with fullName Ann Lee and firstName Ann, the
                                // given name ends up as Ann. A non-empty middleInitial and
                                // lastName likewise overwrite initials and surname.
                                if (firstName != "")
                                    mapiContact1.NameInfo.GivenName = firstName;
                                if (middleInitial != "")
                                    mapiContact1.NameInfo.Initials = middleInitial;
                                if (lastName != "")
                                    mapiContact1.NameInfo.Surname = lastName;
                                // A non-empty homeAddress overwrites the postalAddress written to
                                // the same home address property earlier in this branch.
                                if (homeAddress != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                if (otherAddress != "")
                                    mapiContact1.PhysicalAddresses.OtherAddress.Address = otherAddress;
                                if (officeAddress != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.Address = officeAddress;
                                // body1 comes last and replaces comment in Body whenever it is
                                // non-empty.
                                if (body1 != "")
                                    mapiContact1.Body = body1;

                                //Attachment
                                if (Document.HasEmbedded)
                                {
                                    object[] items = (object[])Document.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        if (item.Name.Equals(ResourceStrings.StringTable.GetString(12550)))
                                        {
                                            Object[] o = (Object[])item.Values;
                                            string pathappend = tempPath + rowCount.ToString();
                                            System.IO.Directory.CreateDirectory(pathappend);
                                            string path12 = pathappend + ResourceStrings.StringTable.GetString(12570) + Path.GetFileName(o[0].ToString());
                                            Document.GetAttachment(o[0].ToString()).ExtractFile(path12);
                                            try
                                            {
                                                byte[] file = File.ReadAllBytes(path12);
                                                mapiContact1.Attachments.Add(path12, file);

                                            }
                                            catch { }
                                        }
                                    }
                                }

                                // The contact is written only after every field and attachment is
                                // set. Any exception thrown before this point means no file is
                                // created for the entry.
                                mapiContact1.Save(msgpath, ContactSaveFormat.Msg);
                                statusLabel.Invoke(new MethodInvoker(delegate { this.statusLabel.Text = msgpath; }));
                            }
                            else if (exportFormat == ResourceStrings.StringTable.GetString(25194))
                            {

                                // The VCF path is built the same way as the MSG path, using
                                // extension resource 25204 instead. Exporting the same entry in
                                // both formats gives names that differ only in the extension.
                                string fileName = fullName; if (fileName == "") { fileName = firstName; } fileName = RemoveSpecialCharacters(fileName);
                                string msgpath = currentItemName + ResourceStrings.StringTable.GetString(12570) + fileName + ResourceStrings.StringTable.GetString(10990) + rowCount.ToString() + ResourceStrings.StringTable.GetString(25204);
                                if (msgpath.Length > 250)
                                {
                                    msgpath = currentItemName + ResourceStrings.StringTable.GetString(12570) + fileName.Substring(0, Math.Min(50, fileName.Length)) + ResourceStrings.StringTable.GetString(10990) + rowCount.ToString() + ResourceStrings.StringTable.GetString(25204);
                                }
                                // The mapping below repeats the MSG branch, including its override
                                // order for addresses, names and the body.
                                MapiContact mapiContact1 = new MapiContact();

                                if (nickName != "")
                                    mapiContact1.NameInfo.Nickname = nickName;
                                if (companyName != "")
                                    mapiContact1.ProfessionalInfo.CompanyName = companyName;
                                if (jobTitle != "")
                                    mapiContact1.ProfessionalInfo.Title = jobTitle;
                                if (department != "")
                                    mapiContact1.ProfessionalInfo.DepartmentName = department;
                                if (postalAddress != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Address = postalAddress;
                                if (comment != "")
                                    mapiContact1.Body = comment;
                                if (spouse != "")
                                    mapiContact1.PersonalInfo.SpouseName = spouse;
                                if (children != "")
                                    mapiContact1.PersonalInfo.Children = children.Split(',');
                                if (officePhone != "")
                                    mapiContact1.Telephones.BusinessTelephoneNumber = officePhone;
                                if (officeFax != "")
                                    mapiContact1.ElectronicAddresses.BusinessFax.FaxNumber = officeFax;
                                if (carPhone != "")
                                    mapiContact1.Telephones.CarTelephoneNumber = carPhone;
                                if (officePhone2 != "")
                                    mapiContact1.Telephones.Business2TelephoneNumber = officePhone2;
                                if (homePhone != "")
                                    mapiContact1.Telephones.HomeTelephoneNumber = homePhone;
                                if (homeFax != "")
                                    mapiContact1.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                if (webSite != "")
                                    mapiContact1.PersonalInfo.PersonalHomePage = webSite;
                                if (officeZip != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.PostalCode = officeZip;
                                if (officeCountry != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.Country = officeCountry;
                                if (homeZip != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.PostalCode = homeZip;
                                if (homeCountry != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                if (birthday != "")
                                    mapiContact1.Events.Birthday = DateTime.Parse(birthday);
                                if (emailDisplayName != "")
                                    mapiContact1.ElectronicAddresses.Email1.DisplayName = emailDisplayName;
                                if (emailAddress != "")
                                    mapiContact1.ElectronicAddresses.Email1.EmailAddress = emailAddress;
                                if (fullName != "")
                                    mapiContact1.NameInfo.GivenName = fullName;
                                if (ttyPhone != "")
                                    mapiContact1.Telephones.TtyTddPhoneNumber = ttyPhone;
                                if (pager != "")
                                    mapiContact1.Telephones.PagerTelephoneNumber = pager;
                                if (anniversary != "")
                                    mapiContact1.Events.WeddingAnniversary = DateTime.Parse(anniversary);
                                if (initials != "")
                                    mapiContact1.NameInfo.Initials = initials;
                                if (surname != "")
                                    mapiContact1.NameInfo.Surname = surname;
                                if (officeStreet != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.Street = officeStreet;
                                if (officeCity != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.City = officeCity;
                                if (officeState != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.StateOrProvince = officeState;
                                if (homeStreet != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                if (homeCity != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.City = homeCity;
                                if (homeState != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                if (firstName != "")
                                    mapiContact1.NameInfo.GivenName = firstName;
                                if (middleInitial != "")
                                    mapiContact1.NameInfo.Initials = middleInitial;
                                if (lastName != "")
                                    mapiContact1.NameInfo.Surname = lastName;
                                if (homeAddress != "")
                                    mapiContact1.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                if (otherAddress != "")
                                    mapiContact1.PhysicalAddresses.OtherAddress.Address = otherAddress;
                                if (officeAddress != "")
                                    mapiContact1.PhysicalAddresses.WorkAddress.Address = officeAddress;
                                if (body1 != "")
                                    mapiContact1.Body = body1;

                                //Attachment
                                if (Document.HasEmbedded)
                                {
                                    object[] items = (object[])Document.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        if (item.Name.Equals(ResourceStrings.StringTable.GetString(12550)))
                                        {
                                            Object[] o = (Object[])item.Values;
                                            string pathappend = tempPath + rowCount.ToString();
                                            System.IO.Directory.CreateDirectory(pathappend);
                                            string path12 = pathappend + ResourceStrings.StringTable.GetString(12570) + Path.GetFileName(o[0].ToString());
                                            Document.GetAttachment(o[0].ToString()).ExtractFile(path12);
                                            try
                                            {
                                                byte[] file = File.ReadAllBytes(path12);
                                                mapiContact1.Attachments.Add(path12, file);

                                            }
                                            catch { }
                                        }
                                    }
                                }

                                // Only the save format differs from the MSG branch. The status
                                // label then shows the written path.
                                mapiContact1.Save(msgpath, ContactSaveFormat.Vcf);
                                statusLabel.Invoke(new MethodInvoker(delegate { this.statusLabel.Text = msgpath; }));
                            }

                            // The null check makes the progress delegate get created only on the
                            // first entry that reaches this point.
                            if (mi123 == null)
                            {
                                mi123 = delegate { this.progressBar.Value = rowCount; };
                            }
                            // The bar is advanced only after an entry finishes without an
                            // exception. Since Invoke waits for the UI thread, the value shown is
                            // this entry's rowCount.
                            this.progressBar.Invoke(mi123);
                        }
                        catch (Exception ex)
                        {
                            // MessageBox.Show blocks until the message is dismissed, so the loop
                            // pauses on each failing entry before moving on.
                            MessageBox.Show(ex.Message);
                        }
                    }


                    // The writer is closed only in the text format, the one format in which it was
                    // opened.
                    if (exportFormat == ResourceStrings.StringTable.GetString(23730))
                    {
                        logWriter.Close();
                    }
                }

            }
            catch (Exception error)
            {
                // This catch handles errors from the view lookup, the writer setup and the
                // writer's Close. Entries processed before the error stay exported.
                MessageBox.Show(error.Message);
            }
        }
    }

}
