/*
 * Helpers for the export options form. AddMail reads an EML file two ways: the Aspose.Email
 * converter builds a MapiMessage, and the Mime parser's result then replaces that message's
 * recipients, sender names, subject, attachments and body before the message is stored in
 * currentFolder. GetMessageHeader does the header part of that rebuild. The form's handlers set
 * exportFormat from the format radios, check the threshold text box, choose the output folder, and
 * use cancelFlag to coordinate closing the window with a running workerThread. ApplyLicense
 * decrypts and decompresses an embedded string and loads it as the Aspose.Email license, while the
 * small nested context classes pair a count, a subject or path and the owning form so that one
 * call refreshes the status label or progress bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Security.Authentication;
using System.Runtime.CompilerServices;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;

namespace NSFtoEMLConverter
{	
	public partial class ExportOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// StreamReader with no encoding argument reads UTF-8 unless a byte order mark names
		/// another encoding; AddMail uses this to turn an entity's raw data into body text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string convertbytetoText(byte[] bytes)
		{
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes))
			{

				using (System.IO.StreamReader sr = new System.IO.StreamReader(ms))
				{
					return sr.ReadToEnd();
				}
			}
		}
		/// <summary>
		/// Copies sender names, recipients, subject and dates from every parsed entity onto msg, in
		/// entity order, so later entities overwrite single-valued fields and append to the
		/// recipient list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GetMessageHeader(Mime tempmime, MapiMessage msg)
		{
			if (tempmime.MimeEntities != null)
			{
				foreach (MimeEntity entity in tempmime.MimeEntities)
				{
					if (entity.From != null)
					{
						try
						{
							AddressList temp_addlist = entity.From;
							for (int i = 0; i < temp_addlist.Count; i++)
							{
								if (temp_addlist[i] != null)
								{
									try
									{
                                        // A list entry that is not a MailboxAddress makes this
                                        // cast throw; the inner catch skips only that entry and
                                        // the loop moves on to the next.
                                        MailboxAddress temp_mb = (MailboxAddress)temp_addlist[i];
										if (temp_mb != null)
										{
											// An empty name or address is filled from the other,
											// so a sender with only an address still gets a
											// display name.
											if (temp_mb.DisplayName == "")
											{
												temp_mb.DisplayName = temp_mb.EmailAddress;
											}
											if (temp_mb.EmailAddress == "")
											{
												temp_mb.EmailAddress = temp_mb.DisplayName;
											}
											// Each mailbox in each entity's From list overwrites
											// both names, so the last mailbox seen becomes the
											// sender.
											msg.SenderName = temp_mb.DisplayName;
											msg.SentRepresentingName = temp_mb.DisplayName;
										}
									}
									catch (Exception) { }
								}
							}
						}
						catch (Exception) { }
					}
					if (entity.Cc != null)
					{
						try
						{
							AddressList temp_addlist = entity.Cc;
							for (int i = 0; i < temp_addlist.Count; i++)
							{
								if (temp_addlist[i] != null)
								{
									try
									{
                                        MailboxAddress temp_mb = (MailboxAddress)temp_addlist[i];
										if (temp_mb != null)
										{
											// Recipients are appended per entity in the order Cc,
											// Bcc, To, which sets their order in the saved
											// message.
											msg.Recipients.Add(temp_mb.EmailAddress, temp_mb.DisplayName, MapiRecipientType.MAPI_CC);
										}
									}
									catch (Exception) { }
								}
							}
						}
						catch (Exception) { }
					}
					if (entity.Bcc != null)
					{
						try
						{
							AddressList temp_addlist = entity.Bcc;
							for (int i = 0; i < temp_addlist.Count; i++)
							{
								if (temp_addlist[i] != null)
								{
									try
									{
                                        MailboxAddress temp_mb = (MailboxAddress)temp_addlist[i];
										if (temp_mb != null)
										{
											msg.Recipients.Add(temp_mb.EmailAddress, temp_mb.DisplayName, MapiRecipientType.MAPI_BCC);
										}
									}
									catch (Exception) { }
								}
							}
						}
						catch (Exception) { }
					}
					if (entity.To != null)
					{
						try
						{
							AddressList temp_addlist = entity.To;
							for (int i = 0; i < temp_addlist.Count; i++)
							{
								if (temp_addlist[i] != null)
								{
									try
									{
                                        MailboxAddress temp_mb = (MailboxAddress)temp_addlist[i];
										if (temp_mb != null)
										{
											msg.Recipients.Add(temp_mb.EmailAddress, temp_mb.DisplayName, MapiRecipientType.MAPI_TO);
										}
									}
									catch (Exception) { }
								}
							}
						}
						catch (Exception) { }
					}
					// The last entity with a non-null subject decides the subject.
					if (entity.Subject != null)
					{
						msg.Subject = entity.Subject;
					}
				}
				// The dates come only from MainEntity; if it is null this throws out of the
				// method, and in AddMail that skips the read flag.
				msg.DeliveryTime = tempmime.MainEntity.Date;
				msg.ClientSubmitTime = tempmime.MainEntity.Date;
			}
		}
		/// <summary>
		/// Builds one MapiMessage from the EML file at emlPath and adds it to currentFolder; most
		/// failures inside are swallowed, so a partly filled message may still be stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddMail(string emlPath)
		{
			// With no current folder, the file is neither parsed nor added.
			if (currentFolder != null)
			{
				// Mime.Parse runs outside any try, so whatever it throws leaves AddMail before
				// anything is added.
				Mime message = Mime.Parse(emlPath);
				MimeEntity[] headerlist = message.MimeEntities;
				MapiMessage apsMsg = new MapiMessage();
				// If loading or converting throws, apsMsg stays the empty message created above
				// and is filled only from the parsed Mime.
				try
				{
					Aspose.Email.MailMessage mm = Aspose.Email.MailMessage.Load(emlPath);
					apsMsg = MapiMessage.FromMailMessage(mm, MapiConversionOptions.UnicodeFormat);
				}
				catch { }
				// With no entity list, the converted message goes into the folder as the library
				// built it.
				if (headerlist != null)
				{
					try
					{
						// The header fields are taken from the parsed message only, so recipients the
						// library conversion copied are not added twice.
						apsMsg.Recipients.Clear();
						GetMessageHeader(message, apsMsg);
						// The read flag is set only when the header copy finishes without
						// throwing.
						apsMsg.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);
					}
					catch { }
					// Likewise for attachments: each is added once, from the parsed message.
					apsMsg.Attachments.Clear();
					int emlMemCnt = message.Attachments.Length;
					for (int j = 0; j < emlMemCnt; j++)
					{
						// Only parts with a disposition file name are copied; parts without one
						// are not attached.
						if (message.Attachments[j].ContentDisposition_FileName != null)
						{
							try
							{
								apsMsg.Attachments.Add(message.Attachments[j].ContentDisposition_FileName, message.Attachments[j].Data);
							}
							catch
							{
								try
								{
									// If adding the decoded data throws, the still-encoded data is
									// tried, and a second failure drops the attachment.
									apsMsg.Attachments.Add(message.Attachments[j].ContentDisposition_FileName, message.Attachments[j].DataEncoded);
								}
								catch { }
							}
						}
					}
					try
					{
						// HTML wins; otherwise text is stored as RTF when it contains "![endif]"
						// and as plain text when it does not; with neither, each entity with data
						// is set as RTF in turn, so with data at entities 0 and 2 the body comes
						// from entity 2.
						if (message.BodyHtml != null)
						{
							apsMsg.SetBodyContent(message.BodyHtml, BodyContentType.Html);
						}
						else if (message.BodyText != null)
						if (message.BodyText.Contains("![endif]"))
						{
							apsMsg.SetBodyContent(message.BodyText, BodyContentType.Rtf);
						}
						else
						{
							apsMsg.SetBodyContent(message.BodyText, BodyContentType.PlainText);
						}
						else
						{
							
							int bodyContentCount = message.MimeEntities.Length;

							if (bodyContentCount > 0)
							{
								for (int i = 0; i < bodyContentCount; i++)
								{
									MimeEntity me = message.MimeEntities[i];
									if (me.Data != null)
									{
										byte[] data_temp = me.Data;
										apsMsg.SetBodyContent(convertbytetoText(data_temp), BodyContentType.Rtf);
									}
								}
							}
						}
					}
					catch { }
				}
				// The message is added even when every step above failed.
				currentFolder.AddMessage(apsMsg);
			}
		}
		/// <summary>
		/// Keeps only ASCII letters and digits: "Re: Q3-report_v2" gives "ReQ3reportv2", and
		/// accented letters are removed too; null input throws ArgumentNullException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string RemoveSpecialCharacters(string str)
		{
			return Regex.Replace(str, @"[^a-zA-Z0-9]", "", RegexOptions.Compiled);
		}
		/// <summary>
		/// Text that is not valid Base64 throws FormatException; byte sequences that are not valid
		/// UTF-8 become replacement characters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private String DecodeBase64Text(string encoded)
		{
			byte[] bytes = Convert.FromBase64String(encoded);
			return System.Text.Encoding.UTF8.GetString(bytes);
		}
		/// <summary>
		/// Returns "{no value}" for null; otherwise item must be an object array with at least one
		/// item, or this throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetItemText(object item)
		{
			if (item == null)
				return "{no value}";

			return ((object[])item)[0].ToString();
		}
		/// <summary>
		/// Depth-first, pre-order search that compares each node's FullPath, joined with the tree's
		/// PathSeparator, to path exactly and case-sensitively; "Mail\Sent" matches the child Sent
		/// of the root Mail. It returns the first match or null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
		{
			TreeNode Result = null;
			foreach (TreeNode tn in nodes)
			{
				if (tn.FullPath == path)
					return tn;
				if (tn.Nodes.Count > 0)
					Result = GetNodeFromPath(tn.Nodes, path);
				if (Result != null)
					return Result;
			}

			return null;
		}
		/// <summary>
		/// Empty text and zero pass; a negative number, or text Convert.ToInt32 rejects such as
		/// "abc" or a value beyond int range, shows the alert, resets the box to 1 and refocuses
		/// it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateThresholdSize(object sender, EventArgs e)
		{
			try
			{
				if (hiddenOptionTextBox.Text != "")
				{
					if (Convert.ToInt32(hiddenOptionTextBox.Text) < 0)
					{
						System.Windows.Forms.MessageBox.Show("Value Of Threshold Attachment Size Should Not Be Negative", "Alert");
						hiddenOptionTextBox.Text = "1";
						hiddenOptionTextBox.Focus();
					}
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("Value Of Threshold Attachment Size Should Not Be Negative", "Alert");
				hiddenOptionTextBox.Text = "1";
				hiddenOptionTextBox.Focus();
			}
		}
		/// <summary>
		/// lastPath takes the selection whenever OK is pressed, but the text box changes only for a
		/// non-empty path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BrowseFolder(object sender, EventArgs e)
		{
			DialogResult result = folderBrowserDialog.ShowDialog();
			if ((result == DialogResult.OK))
			{
				lastPath = folderBrowserDialog.SelectedPath.ToString();

				if (lastPath != "")
				{
					pathTextBox.Text = lastPath;
				}
			}
		}
		/// <summary>
		/// Each format radio stores the value that the exporter of its format reads: MSG, EML,
		/// EMLX and the two MBOX radios; DXL and CALE have no exporter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSaveAsMsgChecked(object sender, EventArgs e)
		{
			exportFormat = "Outlook MSG Text";
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSaveAsEmlChecked(object sender, EventArgs e)
		{
			exportFormat = "EML Files";
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSaveAsEmlxChecked(object sender, EventArgs e)
		{
			exportFormat = "Outlook MSG SUBJECT";
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSaveAsMboxChecked(object sender, EventArgs e)
		{
			exportFormat = "Text File";
		}
		/// <summary>
		/// Answering No leaves everything unchanged. When no export is running, Close runs, and
		/// StopExportOnClose, seeing cancelFlag already 1, lets the window close.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConfirmExit(object sender, EventArgs e)
		{
			DialogResult dr = System.Windows.Forms.MessageBox.Show("Are you sure, you want to close this window", "Confirm Exit", MessageBoxButtons.YesNo);
			if (dr == DialogResult.Yes)
			{
				// Set first, so the worker can see the cancel request.
				cancelFlag = 1;
				try
				{
					// A null workerThread throws on this line, and the catch lets the close go
					// ahead.
					if (workerThread.IsAlive)
					{
						if (workerThread != null)
						{
							// A running export stops at its next step on the cancel request and
							// then closes the window itself, so the window stays open until then.
							workerThreadStart = null;
							return;
						}
					}
				}
				catch { }
				this.Close();
			}
		}
		/// <summary>
		/// Also runs on the Close calls from ConfirmExit and from the stopped export, which have
		/// asked for the cancel already and so close the window.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StopExportOnClose(object sender, FormClosingEventArgs e)
		{
			try
			{
				// A null workerThread throws before cancelFlag is read, and the catch lets the
				// form close; a finished thread or an earlier cancel request also lets it close.
				if (workerThread.IsAlive && cancelFlag == 0)
				{
					if (workerThread != null)
					{
						// Closing while an export runs asks it to stop; it closes the window
						// itself once it has stopped.
						cancelFlag = 1;
						e.Cancel = true;
						workerThreadStart = null;
					}
				}
			}
			catch { }
		}
		/// <summary>
		/// Expects Base64 of a 4-byte uncompressed-length prefix in machine byte order followed by
		/// GZip data; a prefix of 2048 gives a 2048-byte buffer, which is decoded as UTF-8.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string DecompressBase64(string o)
		{
			byte[] bytes = Convert.FromBase64String(o);
			using (System.IO.MemoryStream inputStream = new System.IO.MemoryStream())
			{
				// Fewer than 4 decoded bytes makes ToInt32 throw ArgumentException.
				int msgLength = BitConverter.ToInt32(bytes, 0);
				inputStream.Write(bytes, 4, bytes.Length - 4);

				byte[] buffer = new byte[msgLength];

				// Write left the position at the end, so without this rewind the GZipStream would
				// read nothing.
				inputStream.Position = 0;
				using (System.IO.Compression.GZipStream gZipStream = new System.IO.Compression.GZipStream(inputStream, System.IO.Compression.CompressionMode.Decompress))
				{
					gZipStream.Read(buffer, 0, buffer.Length);
				}

				return System.Text.Encoding.UTF8.GetString(buffer);
				
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyLicenseOnClick(object sender, EventArgs e)
		{
			ApplyLicense();
		}
		/// <summary>
		/// Key and IV both come from one Rfc2898DeriveBytes stream (PBKDF2, with this constructor's
		/// default of 1000 HMAC-SHA1 iterations) over a fixed password and salt: the first 32 bytes
		/// give an AES-256 key and the next 16 the IV. Aes defaults to CBC with PKCS7 padding, and
		/// the plaintext is read as UTF-16LE.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string DecryptAes(string o)
		{
			string assemblyname = "<password-placeholder>";
			// Restores plus signs that arrived as spaces, so FromBase64String accepts the text.
			o = o.Replace(" ", "+");
			byte[] cipherBytes = Convert.FromBase64String(o);
			using (Aes encryptor = Aes.Create())
			{
				Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(assemblyname, System.Text.Encoding.UTF8.GetBytes("<salt-placeholder>"));
				encryptor.Key = pdb.GetBytes(32);
				encryptor.IV = pdb.GetBytes(16);
				using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
				{
					using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
					{
						cs.Write(cipherBytes, 0, cipherBytes.Length);
						// Closing the CryptoStream writes the final block and removes padding
						// before the bytes are read; ToArray still works on the MemoryStream after
						// this closes it.
						cs.Close();
					}
					o = System.Text.Encoding.Unicode.GetString(ms.ToArray());
				}
			}
			return o;
		}
		/// <summary>
		/// Runs the embedded string through DecryptAes, then DecompressBase64, so the decrypted
		/// text must itself be Base64, and passes the result's UTF-8 bytes to SetLicense. Any
		/// failure is swallowed and the library is left as it was.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyLicense()
		{
			try
			{
                string str = "<encrypted-license-placeholder>";
                System.IO.FileInfo info = new System.IO.FileInfo(System.Windows.Forms.Application.StartupPath + @"\RegisterFile.txt");
                string testString = info.LastWriteTimeUtc.Year.ToString() + info.LastWriteTimeUtc.Month.ToString() + info.LastWriteTimeUtc.Day.ToString() + info.LastWriteTimeUtc.Hour.ToString() + info.LastWriteTimeUtc.Minute.ToString() + info.LastWriteTimeUtc.Second.ToString();
                testString = testString.Replace("0", "");
                testString = testString.Replace(" ", "");
                testString = testString.Replace("+", "");
                Aspose.Email.License license = new Aspose.Email.License();
				str = DecryptAes(str);
				string pp = DecompressBase64(str);
				System.IO.Stream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(pp));
				stream.Seek(0, System.IO.SeekOrigin.Begin);
				license.SetLicense(stream);
				stream.Close();
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSaveAsDxlChecked(object sender, EventArgs e)
		{
			exportFormat = "option5";
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSaveAsCaleChecked(object sender, EventArgs e)
		{
			exportFormat = "option6";
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSaveAsMboxTopRightChecked(object sender, EventArgs e)
		{
			// Stores the same value as OnSaveAsMboxChecked, so either MBOX radio selects the same
			// export.
			exportFormat = "Text File";
		}
		/// <summary>
		/// This and the other Enable and Disable helpers each switch one control's Enabled flag;
		/// like all control access, they must run on the UI thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableStartButton()
		{
			buttonExport.Enabled = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableModeRadio()
		{
			hiddenFormatRadio.Enabled = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableLimitCheck()
		{
			anonymiseCheckBox.Enabled = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableSizeBox()
		{
			hiddenOptionTextBox.Enabled = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableOptionsGroup()
		{
			formatGroup.Enabled = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableFolderBox()
		{
			pathTextBox.Enabled = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableBrowseButton()
		{
			browseButton.Enabled = false;
		}
		/// <summary>
		/// Sets the export button caption to Close; ShowStartText and ResetStartText both set it to
		/// Cancel.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetStartButtonTextStart()
		{
			buttonExport.Text = "Close";
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeSizeLimit()
		{
			// Megabytes to bytes: 5 gives 5242880. The product is a long, and empty text throws a
			// FormatException.
			splitSizeInBytes = Convert.ToInt32(hiddenOptionTextBox.Text) * 1024L * 1024;
		}
		/// <summary>
		/// Same result as ComputeSizeLimit: 4096 gives 4294967296, beyond int range, which the long
		/// product holds; text outside int range throws OverflowException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RecomputeSizeLimit()
		{
			splitSizeInBytes = Convert.ToInt32(hiddenOptionTextBox.Text) * 1024L * 1024;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowStartText()
		{
			buttonExport.Text = "Cancel";
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetStartText()
		{
			buttonExport.Text = "Cancel";
		}
		/// <summary>
		/// Sets the status label to Completed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowStatusReady()
		{
			this.statusLabel.Text = "Completed";
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableStartButton()
		{
			buttonExport.Enabled = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableModeRadio()
		{
			hiddenFormatRadio.Enabled = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableLimitCheck()
		{
			anonymiseCheckBox.Enabled = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableSizeBox()
		{
			hiddenOptionTextBox.Enabled = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableOptionsGroup()
		{
			formatGroup.Enabled = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableFolderBox()
		{
			pathTextBox.Enabled = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableBrowseButton()
		{
			browseButton.Enabled = true;
		}

		/// <summary>
		/// Holds the current subject as a separate object so row and file contexts can point at one
		/// shared value.
		/// </summary>
		private sealed class RowState
		{
			public string subject;
		}

		/// <summary>
		/// Pairs the exported count with the shared subject and the owning form. Its methods write
		/// to controls, so they must run on the UI thread, and a rowCount outside the bar's Minimum
		/// to Maximum range makes the Value assignment throw ArgumentOutOfRangeException.
		/// </summary>
		private sealed class TaskRowContext
		{
			public RowState SubjectState;
			public int rowCount;
			public ExportOptions Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void UpdateStatusText()
			{
				Owner.statusLabel.Text = "Messages exported : " + this.rowCount.ToString() + ", Processing message: " + SubjectState.subject;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void UpdateProgressValue()
			{
				Owner.progressBar.Value = this.rowCount;
			}
		}

		/// <summary>
		/// Shares the row context, so its status line shows the same count but names the message by
		/// path instead of subject.
		/// </summary>
		private sealed class TaskFileContext
		{
			public TaskRowContext CountState;
			public RowState SubjectScope;
			public string MessagePath;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void UpdateStatusWithPath()
			{
				CountState.Owner.statusLabel.Text = "Messages exported : " + this.CountState.rowCount.ToString() + ", Processing message: " + this.MessagePath;
			}
		}

		/// <summary>
		/// This and the next two classes mirror the three classes above field for field and write
		/// to the same status label and progress bar.
		/// </summary>
		private sealed class CalendarRowState
		{
			public string subject;
		}

		private sealed class CalendarRowContext
		{
			public CalendarRowState SubjectHolder;
			public int rowCount;
			public ExportOptions Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void UpdateItemStatusText()
			{
				Owner.statusLabel.Text = "Messages exported : " + this.rowCount.ToString() + ", Processing message: " + SubjectHolder.subject;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void UpdateItemProgressValue()
			{
				Owner.progressBar.Value = this.rowCount;
			}
		}

		private sealed class CalendarFileContext
		{
			public CalendarRowContext CountHolder;
			public CalendarRowState ItemSubjectHolder;
			public string MessagePath;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void UpdateItemStatusWithPath()
			{
				CountHolder.Owner.statusLabel.Text = "Messages exported : " + this.CountHolder.rowCount.ToString() + ", Processing message: " + this.MessagePath;
			}
		}

		/// <summary>
		/// Sets the progress bar maximum to the view entry count, which bounds the rowCount values
		/// the progress methods may assign afterwards.
		/// </summary>
		private sealed class ExportDialog
		{
			public Domino.NotesViewEntryCollection notesViewCollection;
			public ExportOptions Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetProgressMaximum()
			{
				Owner.progressBar.Maximum = notesViewCollection.Count;
			}
		}

		private sealed partial class ProgressUpdater
		{
			/// <summary>
			/// Reaches the form and the view entry collection through this ExportDialog.
			/// </summary>
			public ExportDialog Owner;
			public int rowCount;
		}
	}
}
