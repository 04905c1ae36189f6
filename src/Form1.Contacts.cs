/*
 * Reads every entry of a named Notes view in the open database and turns each contact document
 * into a MailLinkList row, which is added both to the form's mailLinks list and to the MailList
 * control. ExportContacts walks the view's entries by position, reads a fixed set of document
 * items through GetItemText using item names taken from ResourceStrings.StringTable, and copies
 * the values onto a new MailLinkList. The form fields database, mailLinks, currentLink, MailList
 * and progressBar are the shared state: mailLinks is replaced at the start of a run and
 * currentLink always holds the row most recently built. The loop stops after at most 1000 entries.
 * A failure on one entry skips that entry, and a failure outside the loop is shown in a message
 * box.
 */
namespace NSFtoEMLConverter
{
    using Aspose.Email;
    using Domino;
    using Welbelix;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Management;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Loads the contacts of view viewName into mailLinks and the MailList control. Rows are
        /// numbered from 1 in view order. If the form has no open database, it only resets
        /// mailLinks and returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportContacts(string viewName)
        {
            // The Notes handles are declared before the try so one set of variables serves every
            // pass of the loop; entry is reassigned on each pass.
            NotesViewEntryCollection entrys;
            NotesViewEntry entry;
            NotesView view;
            try
            {
                // A non-empty list is swapped for a new empty one, so each call starts with no
                // rows from an earlier export. An already empty list is kept as it is.
                if (this.mailLinks.Count > 0)
                {
                    this.mailLinks = new List<MailLinkList>();
                }
                // With no open database, nothing is read and the method ends with mailLinks empty.
                if (this.database != null)
                {
                    // If GetView or AllEntries throws, for example for a missing view, the outer
                    // catch shows the exception message and no rows are added.
                    view = this.database.GetView(viewName);
                    entrys = view.AllEntries;
                    // The bar's Maximum is matched to the entry count only for views with more
                    // than 100 entries. For smaller views, Maximum keeps whatever value it already
                    // had.
                    if (entrys.Count > 100)
                    {
                        this.progressBar.Maximum = entrys.Count;
                    }
                    // The index runs from 1 to Count because GetNthEntry takes 1-based positions.
                    // The same i becomes the row's itemno and the progress bar value.
                    for (int i = 1; i <= entrys.Count; i++)
                    {
                        // This check is true for the first time when i is 1001. Rows 1 to 1000 are
                        // already in mailLinks and on screen when the message appears, and break
                        // then ends the loop, so entries beyond 1000 are never read.
                        if (i > 0x3e8)
                        {
                            MessageBox.Show(ResourceStrings.StringTable.GetString(12238), ResourceStrings.StringTable.GetString(12348));
                            break;
                        }
                        // body and plainBody are declared outside the per-entry try, so each entry
                        // starts with fresh empty strings. plainBody is never filled from the
                        // document, so every row gets an empty plainbody.
                        string body = "";
                        string plainBody = "";
                        // This try wraps a single entry. Any exception while fetching, mapping or
                        // displaying it is swallowed, no row is added for that entry, and the loop
                        // goes on with i + 1.
                        try
                        {
                            entry = entrys.GetNthEntry(i);
                            // Every field starts as an empty string, so any item that cannot be
                            // read still yields "" rather than null when it is copied to the row.
                            string shortName = "";
                            string companyName = "";
                            string jobTitle = "";
                            string department = "";
                            string location = "";
                            string comment = "";
                            string assistant = "";
                            string manager = "";
                            string spouse = "";
                            string children = "";
                            string officePhoneNumber = "";
                            string officeFAXPhoneNumber = "";
                            string cellPhoneNumber = "";
                            string phoneNumber_6 = "";
                            string phoneNumber = "";
                            string homeFAXPhoneNumber = "";
                            string webSite = "";
                            string officeZIP = "";
                            string officeCountry = "";
                            string zip = "";
                            string country = "";
                            string birthday = "";
                            string form = "";
                            string homeAddress = "";
                            string fullName = "";
                            string areaCodeFromLoc = "";
                            string miscPhone1 = "";
                            string miscPhone2 = "";
                            string miscPhone3 = "";
                            string persPager = "";
                            string anniversary = "";
                            string altFullNameSort = "";
                            string mailDomain = "";
                            string mailSystem = "";
                            string nameDisplayPref = "";
                            string title = "";
                            string suffix = "";
                            string categories = "";
                            string officeStreetAddress = "";
                            string officeCity = "";
                            string officeState = "";
                            string streetAddress = "";
                            string city = "";
                            string state = "";
                            string firstName = "";
                            string middleInitial = "";
                            string lastName = "";
                            string mailAddress = "";
                            string altFullName = "";
                            string altFullNameLanguage = "";
                            string internetAddress = "";
                            string businessAddress = "";
                            string dates = "";
                            // A null entry is not skipped. The fields keep their empty values and
                            // a row with itemno i and blank contact data is still added below.
                            if (entry != null)
                            {
                                // This try covers all the item reads. If one GetItemValue or
                                // GetItemText call throws, the fields read before it keep their
                                // values, the rest stay "", and the row is still built and added.
                                try
                                {
                                    NotesDocument document = entry.Document;
                                    // Each contact field comes from one document item whose name
                                    // is stored in the resource string table under the numeric key
                                    // shown. Each value is passed through GetItemText and stored
                                    // as a string.
                                    body = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12616)));
                                    shortName = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12676)));
                                    companyName = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12698)));
                                    jobTitle = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12724)));
                                    department = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12744)));
                                    location = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12418)));
                                    comment = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12768)));
                                    assistant = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12786)));
                                    manager = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12808)));
                                    spouse = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12826)));
                                    children = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12842)));
                                    officePhoneNumber = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12862)));
                                    officeFAXPhoneNumber = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12900)));
                                    cellPhoneNumber = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12944)));
                                    phoneNumber_6 = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(12978)));
                                    phoneNumber = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13008)));
                                    homeFAXPhoneNumber = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13034)));
                                    webSite = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13074)));
                                    officeZIP = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13092)));
                                    officeCountry = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13114)));
                                    zip = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13144)));
                                    country = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13154)));
                                    birthday = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13172)));
                                    form = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13192)));
                                    homeAddress = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13204)));
                                    fullName = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13230)));
                                    areaCodeFromLoc = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13250)));
                                    miscPhone1 = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13284)));
                                    miscPhone2 = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13308)));
                                    miscPhone3 = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13332)));
                                    persPager = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13356)));
                                    anniversary = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13378)));
                                    altFullNameSort = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13404)));
                                    mailDomain = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13438)));
                                    mailSystem = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13462)));
                                    nameDisplayPref = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13486)));
                                    title = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13520)));
                                    suffix = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13534)));
                                    categories = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13550)));
                                    officeStreetAddress = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13574)));
                                    officeCity = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13616)));
                                    officeState = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13640)));
                                    streetAddress = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13666)));
                                    city = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13696)));
                                    state = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13708)));
                                    firstName = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13722)));
                                    middleInitial = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13744)));
                                    lastName = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13774)));
                                    mailAddress = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13794)));
                                    altFullName = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13820)));
                                    altFullNameLanguage = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13846)));
                                    internetAddress = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13888)));
                                    businessAddress = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13922)));
                                    dates = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13956)));
                                    // If the first date item gives an empty or null string, a
                                    // second item is read instead. The row's dates therefore comes
                                    // from whichever of the two has text, with the first one
                                    // taking priority.
                                    if (dates == "" || dates == null)
                                    {
                                        dates = GetItemText(document.GetItemValue(ResourceStrings.StringTable.GetString(13986)));
                                    }
                                    string attachmentNames = "";
                                    // Only documents that report embedded objects are scanned.
                                    // Each item whose name matches the resource name contributes
                                    // its first value followed by the separator string, so two
                                    // matching items give value1, separator, value2, separator.
                                    if (document.HasEmbedded)
                                    {
                                        foreach (NotesItem item in (object[])document.Items)
                                        {
                                            if (item.Name.Equals(ResourceStrings.StringTable.GetString(12550)))
                                            {
                                                // values[0] assumes the matching item has at least
                                                // one value. An empty array throws here, and the
                                                // catch below drops the rest of this document's
                                                // reads.
                                                object[] values = (object[])item.Values;
                                                attachmentNames = attachmentNames + values[0].ToString() + ResourceStrings.StringTable.GetString(12564);
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // Clears the entry reference once its data has been copied into
                            // locals. Only the plain string values are used from here on.
                            entry = null;
                            // A fresh MailLinkList is created for every entry and stored in the
                            // shared currentLink field. Objects already in mailLinks are therefore
                            // never overwritten by later entries, and currentLink always points at
                            // the row being added in this pass.
                            this.currentLink = new MailLinkList();
                            this.currentLink.itemno = i;
                            // The sender column falls back to the first name when there is no full
                            // name. For example, fullName "" with a non-empty firstName sets from
                            // to firstName, while a non-empty fullName always wins. If both are
                            // empty, from is "".
                            if (fullName == "")
                            {
                                this.currentLink.from = firstName;
                            }
                            else
                            {
                                this.currentLink.from = fullName;
                            }
                            // The row is marked with a fixed item-type string from the resource
                            // table. The same value is assigned again just before the row is
                            // added.
                            this.currentLink.item_type = ResourceStrings.StringTable.GetString(382);
                            // The company name fills the subject column and is also copied into
                            // CompanyName just below.
                            this.currentLink.subject = companyName;
                            // From here to the last field the values are copied across one for
                            // one, so each MailLinkList property holds exactly what was read from
                            // the item of the same meaning.
                            this.currentLink.ShortName = shortName;
                            this.currentLink.CompanyName = companyName;
                            this.currentLink.JobTitle = jobTitle;
                            this.currentLink.Department = department;
                            this.currentLink.Location = location;
                            this.currentLink.Comment = comment;
                            this.currentLink.Assistant = assistant;
                            this.currentLink.Manager = manager;
                            this.currentLink.Spouse = spouse;
                            this.currentLink.Children = children;
                            this.currentLink.OfficePhoneNumber = officePhoneNumber;
                            this.currentLink.OfficeFAXPhoneNumber = officeFAXPhoneNumber;
                            this.currentLink.CellPhoneNumber = cellPhoneNumber;
                            this.currentLink.PhoneNumber_6 = phoneNumber_6;
                            this.currentLink.PhoneNumber = phoneNumber;
                            this.currentLink.HomeFAXPhoneNumber = homeFAXPhoneNumber;
                            this.currentLink.WebSite = webSite;
                            this.currentLink.OfficeZIP = officeZIP;
                            this.currentLink.OfficeCountry = officeCountry;
                            this.currentLink.Zip = zip;
                            this.currentLink.country = country;
                            this.currentLink.Birthday = birthday;
                            this.currentLink.Form = form;
                            this.currentLink.HomeAddress = homeAddress;
                            this.currentLink.FullName = fullName;
                            this.currentLink.AreaCodeFromLoc = areaCodeFromLoc;
                            this.currentLink.MiscPhone1 = miscPhone1;
                            this.currentLink.MiscPhone2 = miscPhone2;
                            this.currentLink.MiscPhone3 = miscPhone3;
                            this.currentLink.PersPager = persPager;
                            this.currentLink.Anniversary = anniversary;
                            this.currentLink.AltFullNameSort = altFullNameSort;
                            this.currentLink.MailDomain = mailDomain;
                            this.currentLink.MailSystem = mailSystem;
                            this.currentLink.NameDisplayPref = nameDisplayPref;
                            this.currentLink.Title = title;
                            this.currentLink.Suffix = suffix;
                            this.currentLink.Categories = categories;
                            this.currentLink.OfficeStreetAddress = officeStreetAddress;
                            this.currentLink.OfficeCity = officeCity;
                            this.currentLink.OfficeState = officeState;
                            this.currentLink.StreetAddress = streetAddress;
                            this.currentLink.City = city;
                            this.currentLink.State = state;
                            this.currentLink.FirstName = firstName;
                            this.currentLink.MiddleInitial = middleInitial;
                            this.currentLink.LastName = lastName;
                            this.currentLink.MailAddress = mailAddress;
                            this.currentLink.AltFullName = altFullName;
                            this.currentLink.AltFullNameLanguage = altFullNameLanguage;
                            this.currentLink.InternetAddress = internetAddress;
                            this.currentLink.BusinessAddress = businessAddress;
                            this.currentLink.body = body;
                            this.currentLink.plainbody = plainBody;
                            this.currentLink.dates = dates;
                            this.currentLink.item_type = ResourceStrings.StringTable.GetString(382);
                            // The attachment column gets a fixed resource string for every
                            // contact. The names gathered from embedded items are not used for it.
                            this.currentLink.attachment = ResourceStrings.StringTable.GetString(12576);
                            // The row goes into mailLinks before it is shown, so the list and the
                            // control stay in the same order.
                            this.mailLinks.Add(this.currentLink);
                            // If the export runs on a thread other than the one that owns
                            // MailList, the call is marshalled to the UI thread through Invoke
                            // with AddMailLinkRow. Invoke blocks until that call returns, so
                            // currentLink still refers to this row while the UI thread handles it.
                            // On the UI thread itself, the row is added directly with AddObject.
                            if (this.MailList.InvokeRequired)
                            {
                                this.MailList.Invoke(new MethodInvoker(this.AddMailLinkRow));
                            }
                            else
                            {
                                this.MailList.AddObject(this.currentLink);
                            }
                            // Progress is updated only after a row has been added successfully, so
                            // an entry that failed leaves the bar at its previous value.
                            this.progressBar.Value = i;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Reached for failures outside the per-entry handling, such as reading the view or
                // its entries. The message shows the exception's text, and rows added before the
                // failure stay in mailLinks and MailList.
                MessageBox.Show(exception.Message.ToString());
            }
        }
    }
}
