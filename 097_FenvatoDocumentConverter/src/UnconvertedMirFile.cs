/*
 * Shows a MIR file that could not be converted automatically so the user can edit it and then
 * save, print, e-mail or ignore it; each completed action moves the source into the
 * UnconvertedMIRFiles folder under the input directory and logs it. The shared
 * Setting.UnConvertedMIRFileStatus flag acts as a gate: true lets a scan pick up the next file,
 * and loading a file into the editor sets it back to false. On Load the form reads its stored
 * options and scans once on the UI thread. A one-second timer then runs the scan on a thread-pool
 * thread through an asynchronous delegate, which hands the display step back with
 * Control.BeginInvoke. Save, Print and Email validate the optional PNR and last-name fields,
 * persist the options and run the edited text through the document converter, then work from a
 * TEMP file in the settings folder.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
 

using Microsoft.Win32;

using Fenvato.DocumentGenerator;
using Fenvato.DocumentGenerator.Logger;
using Fenvato.DocumentGenerator.DocumentConversion;

namespace Fenvato.DocumentConverter
{
	/// <summary>
	/// Summary description for UnconvertedMIRFile.
	/// </summary>
	public class UnconvertedMIRFile : System.Windows.Forms.Form
	{        
        #region Private Variable

        /// <summary>
        /// Reader on the TEMP file during a TXT print; btnPrint_Click opens it before Print() and
        /// closes it afterwards, and printDocument1_PrintPage reads its lines, so it must be set
        /// before printing starts.
        /// </summary>
        private StreamReader fileToPrint;
        /// <summary>
        /// Used both to measure line height and to draw text in printDocument1_PrintPage; set to
        /// Arial 10 just before each TXT print.
        /// </summary>
        private System.Drawing.Font printFont;

        /// <summary>
        /// Path of the file last loaded into the editor, copied from Setting.UnConvertedMIRfileName
        /// by UnConvertedFileUpdateStatus.
        /// </summary>
        private string filePathName = string.Empty;
         
        #endregion

		#region Dispose Method

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		
		#region Delegates

        /// <summary>
        /// Signature used to hand UnConvertedFileUpdateStatus to the form's thread from the
        /// background scan.
        /// </summary>
        public delegate void UnconvertedFileUpdateStatusInvoker();
        /// <summary>
        /// Signature used to run UnConvertedFileProcess asynchronously from the timer tick.
        /// </summary>
        public delegate void dlgUnconvertedFileRunProcess();
		#endregion

		#region Public Methods

		public UnconvertedMIRFile()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Asks for confirmation and, on Yes, archives the current file without converting it, logs
		/// it as Ignore and clears the editor. Setting UnConvertedMIRFileStatus to true reopens the
		/// gate so the next timer scan can load another file. Answering No leaves the file and the
		/// editor as they are.
		/// </summary>
		private void btnIgnore_Click(object sender, System.EventArgs e)
		{
            // Recorded before the prompt, so ActionPerformed reads Ignore even when the user
            // answers No.
            Setting.ActionPerformed = "Ignore";
			bool Status = true;

            string strDirPath = string.Empty;
			 
			try
			{
				FileInfo objFile =new FileInfo(Setting.UnConvertedMIRfileName.ToString());								

                DialogResult result = MessageBox.Show("Are you sure you do not want to convert "+ objFile.Name+".", "Document Converter", MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					 // This is the folder CheckFolderStructure prepares on Load.
					 strDirPath = Setting.InputDirectory+ "\\UnconvertedMIRFiles";
					 Status = MoveFile(strDirPath,Setting.UnConvertedMIRfileName.ToString());

					 JobLogger objJobLogger = new JobLogger(); 
					 if (objJobLogger != null)
					 {
                         objJobLogger.LogJobs(objFile.Name.ToString(), Setting.ActionPerformed);
					 }

					 rchUnconvertedTxtBox.Clear();
					 txtUnconvertedlbl.Text = "";
					 txtUnconvertedlbl.Visible = false;
					 txtPNR.Text="";
                     txtLastName.Text = "";
					 Setting.UnConvertedMIRFileStatus = true;
				}
			}
			catch(Exception ex)
			{
                MessageBox.Show(ex.Message,"DocumentConverter");
			}
		}

		private void UnconvertedMIRFile_Load(object sender, System.EventArgs e)
		{
			bool Status = true;

			try
			{						
				// Email stays usable only when the registry lists at least one mail client under
				// this key; if the key is absent, OpenSubKey gives null, the resulting exception
				// is shown, and btnEmail keeps its designer default, enabled.
				RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Clients\Mail", false); 
				btnEmail.Enabled = key.GetSubKeyNames().Length >=1;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"DocumentConverter");
			}

			// UnconvertedLoadSettings sets these enabled states again once the stored ViewTrip
			// option has been read.
			if(chkViewLink.Checked)
			{
				txtPNR.Enabled = true;
                txtLastName.Enabled = true;
			}
			else
			{
				txtPNR.Enabled = false;
                txtLastName.Enabled = false;
			}

            if (chkViewLink.Checked)
            {
                txtLastName.Enabled = true;
            }
            else
            {
                txtLastName.Enabled = false;
            }

			// Makes sure the input directory and its UnconvertedMIRFiles subfolder exist before
			// any file is moved there.
			if(Status)
				Status=CheckFolderStructure();

			//To load Unconverted MIR File Setting
			UnconvertedLoadSettings();			

			//To display the unconverted MIR file and start scanning for the next one
			if(Setting.UnConvertedMIRFileStatus)
			{
				// Scans once on the UI thread; here InvokeRequired is false, so the scan only
				// records a file name (the last MIR file enumerated while the gate is open), and
				// the direct call below loads it into the editor.
				UnConvertedFileProcess();
				// Loading the file closes the gate, so later timer scans skip until an action
				// button opens it again. The timer below is a Windows Forms timer, so its Tick
				// runs on the UI thread and only queues the background scan.
				UnConvertedFileUpdateStatus();

				//Start Timer
				Timer tmrStartUnconvert = new Timer();				
				
				//set timer interval to one second
				tmrStartUnconvert.Interval = 1000;
				
				//enable timer
				tmrStartUnconvert.Start();

				//add event handler delegate for every second
				tmrStartUnconvert.Tick += new EventHandler(UnconvertedMIRFileScanFrequency_Tick);

				//stop and release the timer when the form closes
				this.FormClosed += delegate { tmrStartUnconvert.Stop(); tmrStartUnconvert.Dispose(); };
			}
		}

		/// <summary>
		/// Validates the ViewTrip fields, stores the options, converts the edited text, then asks
		/// for a target file and produces it from SettingPath\TEMP.&lt;format&gt;. For RTF the TEMP
		/// file goes to ConvertToRTF.CreateUnconverted; for any other format it is copied over the
		/// chosen file and deleted. Only when the dialog returns OK is the source archived and
		/// logged and the gate reopened; Cancel leaves everything in place.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			bool Status = true;

            string sOutMIRfile = string.Empty;
            string sTempConvMIRfile = string.Empty;
            string strDirPath = string.Empty;

			try
			{
                Setting.ActionPerformed = "Save";
				
				// && binds tighter than ||, so both tests apply only when ViewTrip is ticked; with
				// MaxLength 6 on the box, a trimmed PNR passes only at exactly 6 characters, e.g.
				// AB12C (5 characters) is rejected.
				if(chkViewLink.Checked && txtPNR.Text.Trim() == "" || chkViewLink.Checked && txtPNR.Text.Trim().Length < 6)
				{
					MessageBox.Show("Please provide a valid PNR Locator", "Document Converter" ,MessageBoxButtons.OK);
					txtPNR.Focus();
				}
                else if (chkViewLink.Checked && txtLastName.Text.Trim() == "" || chkViewLink.Checked && txtLastName.Text.Trim().Length > 48)
                {
                    // Reached when ViewTrip is ticked and the trimmed last name is empty or longer
                    // than 48 characters, the box's MaxLength.
                    MessageBox.Show("Please provide a valid Last Name", "Document Converter", MessageBoxButtons.OK);
                    txtLastName.Focus();
                }
				else
				{
					// Saving first also re-parses the format combo into
					// Setting.UnconvertedDocFormat, which ConvertFIle and the TEMP path below
					// read.
					if(Status)
						Status = UnconvertedSaveSettings();

					string sInputFile = rchUnconvertedTxtBox.Text;

					// The editor text, not the file on disk, is what gets converted, so changes
					// made in the form are included.
					byte[] brMIRdata = StrToByteArray(sInputFile);

					byte[] brConvMIRdata = ConvertFIle(brMIRdata);					

					SaveFileDialog saveFileDialog1 = new SaveFileDialog(); 
					saveFileDialog1.InitialDirectory = System.Environment.CurrentDirectory;
					
					//To transform method to return extension type
                    string strSaveType = SaveType(Setting.UnconvertedDocFormat.ToString());
					saveFileDialog1.Filter = strSaveType; 

					saveFileDialog1.AddExtension = true; 
					saveFileDialog1.RestoreDirectory = true; 

					if(saveFileDialog1.ShowDialog() == DialogResult.OK) 
					{
						sOutMIRfile = saveFileDialog1.FileName; 
                        // The TEMP name is built before RTF is rewritten to DOC below, so for RTF
                        // it still ends in .RTF and takes the ConvertToRTF branch.
                        sTempConvMIRfile = Setting.SettingPath + "\\TEMP." + Setting.UnconvertedDocFormat.ToString();
                        // From here Setting holds DOC until the next UnconvertedSaveSettings call
                        // re-reads the combo.
                        if (Setting.UnconvertedDocFormat == EnumDocumentConverter.FileFormatUnconverterFiles.RTF)
                            Setting.UnconvertedDocFormat = EnumDocumentConverter.FileFormatUnconverterFiles.DOC;

						saveFileDialog1.OverwritePrompt = true;
                        if (sTempConvMIRfile != "")
						{
                            if (sTempConvMIRfile.ToUpper().Contains(".RTF"))
                            {
                                 ConvertToRTF PDFobj = new ConvertToRTF();

                                PDFobj.CreateUnconverted(sTempConvMIRfile, sOutMIRfile);
                            }
                            else
                            {
                                System.IO.File.Copy(sTempConvMIRfile, sOutMIRfile, true);
                                if (File.Exists(sTempConvMIRfile))
                                    File.Delete(sTempConvMIRfile);
                            }
						}

                         // Archiving comes after the output is written, so an exception while
                         // converting or copying goes to the catch below and the source stays
                         // where it was.
                         strDirPath = Setting.InputDirectory + "\\UnconvertedMIRFiles";
						 Status = MoveFile(strDirPath,Setting.UnConvertedMIRfileName.ToString()); 

                         JobLogger objJobLogger = new JobLogger();
                         FileInfo fiRequestFile = new FileInfo(Setting.UnConvertedMIRfileName.ToString());
						 if (objJobLogger != null)
						 {
                             objJobLogger.LogJobs(fiRequestFile.Name.ToString(), Setting.ActionPerformed);
						 }						

						Setting.UnConvertedMIRFileStatus = true;

						rchUnconvertedTxtBox.Clear();
						txtPNR.Text = "";
                        txtLastName.Text = "";
						txtUnconvertedlbl.Text = "";
						txtUnconvertedlbl.Visible = false;
					} 					
				}
			}
			catch(Exception ex)
			{                
				MessageBox.Show(ex.Message, "DocumentConverter");
			}
		}
       
		/// <summary>
		/// Same validation, settings and conversion as Save, then prints
		/// SettingPath\TEMP.&lt;format&gt; by format: TXT through printDocument1 after a print
		/// dialog, PDF through Acrobat Reader, DOC or RTF through WordPrint. The three format tests
		/// are separate ifs on the enum's name, and each branch archives, logs and reopens the gate
		/// only on its own success path (dialog OK, or the helper returning true).
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			bool Status = true;

            string sOutMIRfile = string.Empty;
            string sTempConvMIRfile = string.Empty;
            string strDirPath = string.Empty;

			try
			{
                Setting.ActionPerformed = "Print";				

				if(chkViewLink.Checked && txtPNR.Text.Trim() == "" || chkViewLink.Checked && txtPNR.Text.Trim().Length < 6)
				{
					MessageBox.Show("Please provide a valid PNR Locator", "Document Converter" ,MessageBoxButtons.OK);
					txtPNR.Focus();
				}
                else if (chkViewLink.Checked && txtLastName.Text.Trim() == "" || chkViewLink.Checked && txtLastName.Text.Trim().Length > 48)
                {
                    MessageBox.Show("Please provide a valid Last Name", "Document Converter", MessageBoxButtons.OK);
                    txtLastName.Focus();
                }
				else
				{
					if(Status)
						Status = UnconvertedSaveSettings();

					string sInputFile = rchUnconvertedTxtBox.Text;

					byte[] brMIRdata = StrToByteArray(sInputFile);

					byte[] brConvMIRdata = ConvertFIle(brMIRdata);

                    sTempConvMIRfile = Setting.SettingPath + "\\TEMP." + Setting.UnconvertedDocFormat.ToString();
 
					Boolean flPrintTemp;

                    if (Setting.UnconvertedDocFormat.ToString().Trim() == "TXT")
					{
						PrintDialog printDialog1 = new PrintDialog();
						printDialog1.AllowCurrentPage = true;
						printDialog1.AllowPrintToFile = true;
						printDialog1.AllowSelection = true;
						printDialog1.AllowSomePages = true;
						printDialog1.Document = printDocument1;
					
                        if (printDialog1.ShowDialog().Equals(DialogResult.OK))
						{
                            // Opened before Print() because each PrintPage event reads its next
                            // lines from this reader; it can be closed right after, since Print()
                            // raises every PrintPage event before it returns.
                            fileToPrint = new StreamReader(sTempConvMIRfile);
							printFont = new Font("Arial", 10);
						
							printDocument1.Print();						
						
                            fileToPrint.Close();

                            strDirPath = Setting.InputDirectory + "\\UnconvertedMIRFiles";
                            Status = MoveFile(strDirPath, Setting.UnConvertedMIRfileName.ToString()); 

							JobLogger objJobLogger = new JobLogger(); 
                            FileInfo fiRequestFile = new FileInfo(Setting.UnConvertedMIRfileName.ToString());
							 if (objJobLogger != null)
							 {
                                 objJobLogger.LogJobs(fiRequestFile.Name.ToString(), Setting.ActionPerformed);
							 }						

							Setting.UnConvertedMIRFileStatus = true;							

							rchUnconvertedTxtBox.Clear();
							txtPNR.Text = "";
                            txtLastName.Text = "";
							txtUnconvertedlbl.Text = "";
							txtUnconvertedlbl.Visible = false;
						}
					}

                    if (Setting.UnconvertedDocFormat.ToString().Trim() == "PDF")
					{
                        flPrintTemp = PDFfilePrint(sTempConvMIRfile);

						if(flPrintTemp )
						{							
                            strDirPath = Setting.InputDirectory + "\\UnconvertedMIRFiles";
                            Status = MoveFile(strDirPath, Setting.UnConvertedMIRfileName.ToString()); 

							JobLogger objJobLogger = new JobLogger();
                            FileInfo fiRequestFile = new FileInfo(Setting.UnConvertedMIRfileName.ToString());
							if (objJobLogger != null)
							{
                                objJobLogger.LogJobs(fiRequestFile.Name.ToString(), Setting.ActionPerformed);
							}														

							Setting.UnConvertedMIRFileStatus = true;							
							
							rchUnconvertedTxtBox.Clear();
							txtPNR.Text = "";
                            txtLastName.Text = "";
							txtUnconvertedlbl.Text = "";
							txtUnconvertedlbl.Visible = false;
						}
					}

                    // DOC and RTF both go to Word printing through DOCRTFfilePrint.
                    if (Setting.UnconvertedDocFormat.ToString().Trim() == "DOC" || Setting.UnconvertedDocFormat.ToString().Trim() == "RTF")
					{
                        flPrintTemp = DOCRTFfilePrint(sTempConvMIRfile);

						if(flPrintTemp ) 
						{							
                            strDirPath = Setting.InputDirectory + "\\UnconvertedMIRFiles";
                            Status = MoveFile(strDirPath, Setting.UnConvertedMIRfileName.ToString()); 

							JobLogger objJobLogger = new JobLogger(); 
                            FileInfo fiRequestFile = new FileInfo(Setting.UnConvertedMIRfileName.ToString()); 
							if (objJobLogger != null)
							{
                                objJobLogger.LogJobs(fiRequestFile.Name.ToString(), Setting.ActionPerformed);
							}						

							Setting.UnConvertedMIRFileStatus = true;
							
							rchUnconvertedTxtBox.Clear();
							txtPNR.Text = "";
                            txtLastName.Text = "";
							txtUnconvertedlbl.Text = "";
							txtUnconvertedlbl.Visible = false;
						}
					}
				}
			}
			catch(Exception ex)
			{
                MessageBox.Show(ex.Message, "DocumentConverter");
			}
		}

		/// <summary>
		/// Draws one page of the TXT print, continuing from where fileToPrint stopped on the
		/// previous page. linesPerPage is margin height over line height; e.g. 900 / 16 = 56.25,
		/// and since count runs while below that, counts 0 to 56 (57 lines) are drawn at topMargin
		/// + count × 16. HasMorePages is set when the loop stopped at the page limit rather than at
		/// end of file, so PrintDocument raises this event again; an empty file gives one blank
		/// page.
		/// </summary>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			float yPos = 0;
			int count = 0;

			float leftMargin = e.MarginBounds.Left;
			float topMargin = e.MarginBounds.Top;
			string line = "";
					
			// Calculate the number of lines per page
			float linesPerPage =  (e.MarginBounds.Height / printFont.GetHeight(e.Graphics));
			
			// Print each line of the file
			while (count < linesPerPage)
			{
				line = fileToPrint.ReadLine();
				if (line == null)
					break;

				yPos = topMargin + (count * printFont.GetHeight(e.Graphics));

				e.Graphics.DrawString(line, printFont, Brushes.Black, leftMargin, yPos, new StringFormat());

				count++;
			}
			
			if (line != null)
				e.HasMorePages = true;								
		}

		/// <summary>
		/// Validates like Save, strips form feeds, stores options and converts, then mails through
		/// MAPI in the mode chosen by Setting.UnconvertedEmail. Inline puts the text of
		/// SettingPath\TEMP.txt in the body (empty if that file is absent) and attaches the logo
		/// when ticked and present; Attachment copies TEMP.&lt;format&gt; to a name based on the
		/// source and attaches that. Either way the source is archived and logged and the gate
		/// reopened once SendMailPopup returns.
		/// </summary>
		private void btnEmail_Click(object sender, System.EventArgs e)
		{
			bool Status = true;
			
            string sTempFileName = "";
            string sNewFile = string.Empty;
            string sTempConvFile = string.Empty;
            string strDirPath = string.Empty;

			try
			{
                Setting.ActionPerformed = "Email";
				
				FileInfo objFile =new FileInfo(Setting.UnConvertedMIRfileName.ToString());

				if(chkViewLink.Checked && txtPNR.Text.Trim() == "" || chkViewLink.Checked && txtPNR.Text.Trim().Length < 6)
				{
					MessageBox.Show("Please provide a valid PNR Locator", "Document Converter" ,MessageBoxButtons.OK);
					txtPNR.Focus();
				}
                else if (chkViewLink.Checked && txtLastName.Text.Trim() == "" || chkViewLink.Checked && txtLastName.Text.Trim().Length > 48)
                {
                    MessageBox.Show("Please provide a valid Last Name", "Document Converter", MessageBoxButtons.OK);
                    txtLastName.Focus();
                }
				else
				{
					if(Status)
						Status = UnconvertedSaveSettings();

					string sBody = "";
					string sMailBody = rchUnconvertedTxtBox.Text;

					// Form feeds are removed for e-mail only; Save and Print pass the editor text
					// unchanged.
					sMailBody = sMailBody.Replace("\f","");

					byte[] brMIRdata = StrToByteArray(sMailBody);
					
					// In Inline mode ConvertFIle picks the TEMP format instead of the chosen
					// document format, and the body below is read from SettingPath\TEMP.txt.
					byte[] brConvMIRdata = ConvertFIle(brMIRdata);

                    // Exact, case-sensitive match; the combo offers only Attachment and Inline, so
                    // any other stored value takes the attachment branch.
                    if (Setting.UnconvertedEmail == "Inline")
					{
                        sTempFileName = Setting.SettingPath + "\\TEMP.txt";
                       
						FileInfo fTempFile = new FileInfo(sTempFileName);
						if(fTempFile.Exists)
						{
							StreamReader sr_Stream = null;
							sr_Stream = new StreamReader(sTempFileName);
							sBody = sr_Stream.ReadToEnd();
							sr_Stream.Close();
						}
				
						MAPI objMAPI = new MAPI();
                        if (chkReqLogo.Checked)
						{
                            FileInfo fLogofile = new FileInfo(Setting.LogoPath.ToString());
                            if (fLogofile.Exists)
                            {
                                objMAPI.AddAttachment(fLogofile.FullName);
                            }
                            objMAPI.SendMailPopup("", sBody.ToString());
						}
						else
						{
							 objMAPI.SendMailPopup("", sBody.ToString());
						}										
																								
                        strDirPath = Setting.InputDirectory + "\\UnconvertedMIRFiles";
						Status = MoveFile(strDirPath,Setting.UnConvertedMIRfileName.ToString()); 

                        JobLogger objJobLogger = new JobLogger();
						if (objJobLogger != null)
						{
                            objJobLogger.LogJobs(objFile.Name.ToString(), Setting.ActionPerformed);
						}						
						
						Setting.UnConvertedMIRFileStatus = true;
										
						rchUnconvertedTxtBox.Clear();

						txtPNR.Text = "";
                        txtLastName.Text = "";
						txtUnconvertedlbl.Text = "";
						txtUnconvertedlbl.Visible = false;
					}
					else
					{
                        sTempConvFile = Setting.SettingPath + "\\TEMP." + Setting.UnconvertedDocFormat.ToString(); 

						if(sTempConvFile != "")
						{
                            // The attachment name is the source name up to its first dot plus the
                            // format, e.g. ABC.12.MIR with PDF gives SettingPath\ABC.PDF; this
                            // copy is deleted again after the mail window returns.
                            sNewFile = Setting.SettingPath + "\\" + objFile.Name.Split('.')[0].ToString().Trim() + "." + Setting.UnconvertedDocFormat.ToString();
                            if (sTempConvFile != "")
							{
                                System.IO.File.Copy(sTempConvFile, sNewFile, true);
							}

							MAPI objMAPI = new MAPI();							
                            objMAPI.AddAttachment(sNewFile);
							objMAPI.SendMailPopup("", "");
						}

						if (System.IO.File.Exists(sNewFile))
						{
							System.IO.File.Delete(sNewFile);
						}
					
						strDirPath = Setting.InputDirectory + "\\UnconvertedMIRFiles";
						Status = MoveFile(strDirPath,Setting.UnConvertedMIRfileName.ToString());

                        JobLogger objJobLogger = new JobLogger();
						if (objJobLogger != null)
						{
                            objJobLogger.LogJobs(objFile.Name.ToString(), Setting.ActionPerformed);
						}						
						
						Setting.UnConvertedMIRFileStatus = true;
										
						rchUnconvertedTxtBox.Clear();
						txtPNR.Text = "";
                        txtLastName.Text = "";
						txtUnconvertedlbl.Text = "";
						txtUnconvertedlbl.Visible = false;
					}
				}
			}
			catch(Exception ex)
			{
                MessageBox.Show(ex.Message, "DocumentConverter");
			}
		}

		/// <summary>
		/// Unticking ViewTrip clears and disables both fields, so UnconvertedSaveSettings then
		/// stores empty strings for them; ticking only enables them.
		/// </summary>
		private void chkViewLink_Click(object sender, System.EventArgs e)
		{	
			if(chkViewLink.Checked)
			{
				txtPNR.Enabled = true;
                txtLastName.Enabled = true;
			}
			else
			{			
				
				txtPNR.Enabled = false;
				txtPNR.Text="";
                txtLastName.Enabled = false;
                txtLastName.Text = "";
			}	
		}

		/// <summary>
		/// No logo can be requested for TXT output: choosing TXT unticks and disables the box, and
		/// any other format re-enables it without ticking it.
		/// </summary>
		private void cmbDocFormat_SelectedValueChanged(object sender, System.EventArgs e)
		{
            if (cmbDocFormat.SelectedItem.ToString() == "TXT")
			{
				chkReqLogo.Checked = false;
				chkReqLogo.Enabled = false;
			}
			else
				chkReqLogo.Enabled = true;
		}

		/// <summary>
		/// Finds Acrobat Reader through the registry: the first subkey name under the Reader key,
		/// its Installer\Path value, then Reader\AcroRd32.exe under that path. If the executable
		/// exists, it is started with /p, the file and the printer name from the form-level
		/// printDialog1. Returns true when no exception is thrown, whether or not the executable
		/// was found; an absent key surfaces as an exception, shown in a message box, and gives
		/// false.
		/// </summary>
		private bool PDFfilePrint( string filePath )
		{
			try
			{
				string AcroPath = @"Software\Adobe\Acrobat Reader" ;   

				RegistryKey keyAcrobat = Registry.LocalMachine.OpenSubKey(AcroPath,false);
				string[] subKyes = keyAcrobat.GetSubKeyNames();

				RegistryKey keyClient = Registry.LocalMachine.OpenSubKey(AcroPath+@"\"+subKyes[0] ,false);
				RegistryKey keyInstallar = keyClient.OpenSubKey("Installer",false);
				Object obj = keyInstallar.GetValue("Path");

				FileInfo fAdobeFile = new FileInfo(obj.ToString()+"Reader\\AcroRd32.exe"); 			
				if(fAdobeFile.Exists)
				{

					Process p=new Process();
					string  printerName = printDialog1.PrinterSettings.PrinterName.ToString();
					string filepath = filePath;
					p.StartInfo.FileName = fAdobeFile.FullName.ToString();
					p.StartInfo.Arguments = "/p\""+filepath+"\" \""+printerName;
					p.StartInfo.CreateNoWindow = false;
					p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
					p.StartInfo.ErrorDialog = false;
					p.Start();
					p.EnableRaisingEvents=true;
					if (!p.HasExited)
					{
						// The wait is capped at one second; Reader may still be running
						// afterwards, and Close only releases this process handle.
						p.WaitForExit(1000);
					}
					p.Close();
				}
				return true;
			}
			catch(System.Runtime.InteropServices.COMException exCOM)
			{
				MessageBox.Show(exCOM.Message);
				return false;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Hands DOC and RTF printing to WordPrint.PrintDoc and returns its answer; exceptions are
		/// shown and turned into false, so btnPrint_Click then leaves the file unarchived.
		/// </summary>
		private bool DOCRTFfilePrint( string filePath )
		{		
			try
			{
				WindowsApplication1.WordPrint wPrint = new WindowsApplication1.WordPrint();
				bool Ans = wPrint.PrintDoc(filePath);
                return Ans;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Gets a converter from ConversionFactory, runs the ASCII bytes through it and returns the
		/// array it fills through the ref argument (null if it leaves it unset). Inline e-mail uses
		/// the TEMP format; every other case uses Setting.UnconvertedDocFormat, which the caller
		/// has just refreshed with UnconvertedSaveSettings.
		/// </summary>
		private byte[] ConvertFIle(byte[] objTextData)
		{	 
		  DocumentConversion DOCobj;

            if (Setting.UnconvertedEmail.ToUpper().ToString() == "Inline".ToUpper() &&
                    Setting.ActionPerformed.ToString() == "Email")
		  {
              DOCobj = ConversionFactory.GetInstance(EnumDocumentConverter.FileFormat.TEMP) as DocumentConversion;
		  }
		  else
		  {
              DOCobj = ConversionFactory.GetInstance(Setting.UnconvertedDocFormat) as DocumentConversion;            
		  }
		  
		  byte[] brPDFFileData = null;
		
		  bool flStatus = DOCobj.ConvertDocument(objTextData,"",ref brPDFFileData); 		

		  return brPDFFileData;
		}

		/// <summary>
		/// Loads the file named in Setting.UnConvertedMIRfileName into the editor and shows the
		/// notice above it; does nothing if that file no longer exists. Runs on the UI thread,
		/// either called from Load or posted by UnConvertedFileProcess. On success it closes the
		/// gate; any read error is swallowed by the empty catch, leaving the editor cleared and the
		/// flag unchanged.
		/// </summary>
		private void UnConvertedFileUpdateStatus()
		{				
			filePathName = Setting.UnConvertedMIRfileName;			
			if(System.IO.File.Exists(filePathName))
			{								
				FileInfo objMirFile = new FileInfo(Setting.UnConvertedMIRfileName.ToString());
				txtUnconvertedlbl.Visible = true;
				txtUnconvertedlbl.Text = "Document converter could not convert  "+ objMirFile.Name.ToString().Trim()+". Please use this form to perform further action.";
				try
				{
					rchUnconvertedTxtBox.Clear();

					byte[] Buffer = null;
				
					BinaryReader binReader = new BinaryReader(File.Open(filePathName, FileMode.Open, FileAccess.Read));						

					binReader.BaseStream.Position = 0;
					Buffer = binReader.ReadBytes(Convert.ToInt32(binReader.BaseStream.Length));
	
					binReader.Close();
				
					string strMIRData = System.Text.Encoding.UTF8.GetString(Buffer);
					// Splitting on CR and appending CRLF after each piece turns CR-only line ends
					// into full line breaks; e.g. A\rB\r gives A, B and an empty last piece,
					// appended as A\r\n, B\r\n and \r\n.
					string[] strMIRDataLine = strMIRData.Split('\r');
	
					for (int index = 0; index < strMIRDataLine.Length; index++)
					{
						rchUnconvertedTxtBox.AppendText (strMIRDataLine[index]+"\r\n");
					}
				
					this.Refresh();
					Setting.UnConvertedMIRFileStatus = false;					
				}
				catch{}
			}
		}

		/// <summary>
		/// 7-bit ASCII encoding, so each character above 127 becomes a single question-mark byte.
		/// </summary>
		private static byte [] StrToByteArray( string strData )
		{ 
			System.Text.ASCIIEncoding objEncoding = new System.Text.ASCIIEncoding(); 		
			return objEncoding.GetBytes(strData);
		}

		/// <summary>
		/// Maps the format name to a SaveFileDialog filter, e.g. PDF gives Acrobat PDF Files|*.pdf;
		/// any name not listed gets All files|*.*.
		/// </summary>
		private string SaveType(string strData )
		{
            switch (strData)
            {
                case "PDF":
                    return "Acrobat PDF Files|*.pdf";
                case "DOC":
                    return "Word Files|*.doc";
                case "RTF":
                    return "Rich Text Files|*.rtf";
                case "TXT":
                    return "Text Files|*.txt";
                default:
                    return "All files|*.*"; 
			}		
		}

		/// <summary>
		/// Returns true when no exception occurs. If the input directory exists, the
		/// UnconvertedMIRFiles subfolder is created when absent; if it does not exist, only the
		/// input directory is created on this call. Any exception, such as an invalid path, is
		/// reported in a message box and gives false.
		/// </summary>
		private bool CheckFolderStructure()
		{			
			try
			{
				DirectoryInfo diConvertedMIR = new DirectoryInfo(Setting.InputDirectory);
				if(diConvertedMIR.Exists)
				{						
					DirectoryInfo diConvertedMIRFile = new DirectoryInfo(Setting.InputDirectory + "//UnconvertedMIRFiles");
					if(!diConvertedMIRFile.Exists)
					{
						diConvertedMIRFile.Create();
					}
				}
				else
				{
					diConvertedMIR.Create();
				}

				return true;
			}
			catch
			{		
				MessageBox.Show("Unconverted MIR Files Directory Path is not valid");
				return false;
			}
		}

		/// <summary>
		/// The destination copy is deleted first because FileInfo.MoveTo throws when the target
		/// file already exists, so a re-sent file with the same name would fail to archive. Errors
		/// are passed on to the caller.
		/// </summary>
		private bool MoveFile(string DestinationPath, string UnconvertedFileName)
		{			

			try
			{				
				FileInfo file = new FileInfo(UnconvertedFileName);
				FileInfo fileTemp = new FileInfo(DestinationPath +"\\"+file.Name);

				if(fileTemp.Exists)
				{
					fileTemp.Delete();
				}
				if(file != null)
				{
                    file.MoveTo(DestinationPath + "\\" + file.Name);
				}
			}
			catch{ throw; }

            // Reached only without an exception, so callers get true or an exception, never false.
            return true;
		}

		/// <summary>
		/// Fires once per second on the UI thread and only queues a background scan, so the form
		/// stays responsive during the directory listing.
		/// </summary>
		private void UnconvertedMIRFileScanFrequency_Tick(object sender, System.EventArgs e)
		{			
			UnconvertedMIRFileStartProcess();
		}

		/// <summary>
		/// Copies the form's options into Setting and persists them with SetSetting, returning its
		/// result. The format combo text is upper-cased and parsed as a FileFormatUnconverterFiles
		/// name; an empty or unknown name makes Enum.Parse throw, which the calling button handler
		/// catches and shows. Flags are stored as true/false strings, which UnconvertedLoadSettings
		/// reads back with Convert.ToBoolean.
		/// </summary>
		private bool UnconvertedSaveSettings()
		{			
			bool Status = true;						
            
            Setting.UnconvertedRloc = txtPNR.Text.Trim();
            Setting.UnconvertedLastName = txtLastName.Text.Trim();
            Setting.UnconvertedDocFormat = (EnumDocumentConverter.FileFormatUnconverterFiles)Enum.Parse(typeof(EnumDocumentConverter.FileFormatUnconverterFiles), cmbDocFormat.Text.ToUpper());
            Setting.UnconvertedEmail = cmbEmail.Text;			

			if(chkReqLogo.Checked)
                Setting.UnconvertedReqLogo = "true";
			else
                Setting.UnconvertedReqLogo = "false";

			if(chkViewLink.Checked)
                Setting.UnconvertedViewTrip = "true";
			else
                Setting.UnconvertedViewTrip = "false";

			if(chkIataUrl.Checked)
                Setting.UnconvertedURL = "true";
			else
                Setting.UnconvertedURL = "false";

            Status = Setting.SetSetting();
            
			return Status;
		}

		/// <summary>
		/// Fills the controls from stored settings when GetSetting succeeds; otherwise they keep
		/// their designer defaults. TXT forces the logo box off and disabled; PNR and last name
		/// always start empty and are enabled only when ViewTrip is ticked. Convert.ToBoolean
		/// accepts true or false in any letter case and throws on other text.
		/// </summary>
		private void UnconvertedLoadSettings()
		{		
			bool Status = true;			

            Status = Setting.GetSetting();

            if (Status)
            {
                cmbDocFormat.Text = Setting.UnconvertedDocFormat.ToString();
                cmbEmail.Text = Setting.UnconvertedEmail;
                chkIataUrl.Checked = Convert.ToBoolean(Setting.UnconvertedURL.ToString().Trim());

                if (cmbDocFormat.Text == "TXT")
                {
                    chkReqLogo.Checked = false;
                    chkReqLogo.Enabled = false;
                }
                else
                {
                    chkReqLogo.Checked = Convert.ToBoolean(Setting.UnconvertedReqLogo.ToString().Trim());
                }

                chkViewLink.Checked = Convert.ToBoolean(Setting.UnconvertedViewTrip.ToString().Trim());

                if (chkViewLink.Checked)
                {
                    txtPNR.Enabled = true;
                    txtPNR.Text = string.Empty;

                    txtLastName.Enabled = true;
                    txtLastName.Text = string.Empty;
                }
                else
                {
                    txtPNR.Enabled = false;
                    txtPNR.Text = "";

                    txtLastName.Enabled = false;
                    txtLastName.Text = string.Empty;
                }
            }            
		}				

		/// <summary>
		/// Runs UnConvertedFileProcess on a thread-pool thread through the delegate's BeginInvoke,
		/// with UnConvertedFileCallBack as the completion callback; this is why the scan must hand
		/// any control access back with Control.BeginInvoke.
		/// </summary>
		public void UnconvertedMIRFileStartProcess()
		{
			UnconvertedMIRFile.dlgUnconvertedFileRunProcess dlgUMFSP =
                new UnconvertedMIRFile.dlgUnconvertedFileRunProcess(this.UnConvertedFileProcess);					
            IAsyncResult objUnConvMIRFarIA = dlgUMFSP.BeginInvoke(new AsyncCallback(this.UnConvertedFileCallBack), dlgUMFSP);
		}

		public void UnConvertedFileCallBack(IAsyncResult iarUnconverted)
		{
			//called when UnConvertedFileProcess completes execution; no further action is taken
		}

		/// <summary>
		/// Looks in Setting.UnconverterMIRDirectory for files whose last extension is MIR. While
		/// the gate is open, each MIR file's full path is stored in Setting; on a background thread
		/// the first one is also posted to the UI thread and the gate closed at once, so later
		/// files in that pass are skipped. On the UI thread nothing is posted and the gate stays
		/// open, so the path left in Setting is that of the last MIR file enumerated.
		/// </summary>
		public void UnConvertedFileProcess()
		{
            DirectoryInfo diMIRFile = new DirectoryInfo(Setting.UnconverterMIRDirectory);
			bool MirExt = true;
		
			if(diMIRFile.GetFiles().Length != 0)
			{	
				//loop on MIR File and process each MIR file if it exists
				foreach(FileInfo fi in diMIRFile.GetFiles())
				{					
					//Check whether the file has a MIR extension					
					MirExt = CheckMIRExtension(fi.Name);				
				
					//if it has MIR Extension show it on the form
					if(MirExt)
					{
						if(Setting.UnConvertedMIRFileStatus)
						{
                            Setting.UnConvertedMIRfileName = fi.FullName;

							//call UnconvertedFileUpdateStatus using BeginInvoke method of delegate and tell .net framework
							//to execute this method on main thread of the application hence able to access
							//the control on the form
							UnconvertedMIRFile.UnconvertedFileUpdateStatusInvoker dlgUpdate =
								new UnconvertedMIRFile.UnconvertedFileUpdateStatusInvoker(this.UnConvertedFileUpdateStatus);

							//Only marshal the call when running on a thread other than the form's
							if(this.InvokeRequired)
							{
								//Execute the method in the main thread by invoking begin invoke method
								//of delegate
								IAsyncResult iar = this.BeginInvoke(dlgUpdate);
								// Closed right after posting and before the UI thread runs the
								// update, so scans that read the flag after this point skip.
								Setting.UnConvertedMIRFileStatus = false;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// True when the text after the last dot is MIR in any letter case, e.g. A1.mir; a name
		/// with no dot is compared whole, so a file named just MIR also passes. The result is also
		/// stored in Setting.MirFileExtension.
		/// </summary>
		private bool CheckMIRExtension(string FileName)
		{
			string [] strTempArray = FileName.Split('.');

			//Check if it has MIR extension ignore case
			if(strTempArray[strTempArray.Length -1].ToUpper().Equals("MIR"))
			{
				Setting.MirFileExtension = true;
				return true;
			}
			else
			{
				Setting.MirFileExtension = false;
				return false;
			}
		}
		
		/// <summary>
		/// Reopening the gate on close lets the next instance of the form pick up a file on Load,
		/// even when the current file got no action.
		/// </summary>
		private void UnconvertedMIRFile_FormClosing(object sender, FormClosingEventArgs e)
		{
			Setting.UnConvertedMIRFileStatus = true;
		}
		#endregion

		#region InitializeComponent
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RichTextBox rchUnconvertedTxtBox;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnEmail;
		private System.Windows.Forms.Button btnIgnore;

		private System.Windows.Forms.CheckBox chkReqLogo;
		private System.Windows.Forms.CheckBox chkViewLink;
		private System.Windows.Forms.CheckBox chkIataUrl;
		private System.Windows.Forms.Label lblPNR;
		private System.Windows.Forms.TextBox txtPNR;
		private System.Windows.Forms.Label lblDocFormat;
		private System.Windows.Forms.Label lblEmail;

		private System.Windows.Forms.ComboBox cmbDocFormat;
		private System.Windows.Forms.ComboBox cmbEmail;
		private System.Windows.Forms.SaveFileDialog saveUnconvertedFileDialog;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.TextBox txtUnconvertedlbl;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtLastName;

		/// <summary>
		/// InitializeComponent adds nothing to this container, so it stays null and Dispose skips
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the layout and wires the handlers: the four action buttons, the ViewTrip click,
		/// the format change, PrintPage, Load and FormClosing. MaxLength 6 on PNR and 48 on last
		/// name match the length checks in the action handlers, and both combos are drop-down
		/// lists, so their text is one of the listed items or empty.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rchUnconvertedTxtBox = new System.Windows.Forms.RichTextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnEmail = new System.Windows.Forms.Button();
            this.btnIgnore = new System.Windows.Forms.Button();
            this.chkReqLogo = new System.Windows.Forms.CheckBox();
            this.chkViewLink = new System.Windows.Forms.CheckBox();
            this.chkIataUrl = new System.Windows.Forms.CheckBox();
            this.lblPNR = new System.Windows.Forms.Label();
            this.txtPNR = new System.Windows.Forms.TextBox();
            this.lblDocFormat = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.cmbDocFormat = new System.Windows.Forms.ComboBox();
            this.cmbEmail = new System.Windows.Forms.ComboBox();
            this.saveUnconvertedFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.txtUnconvertedlbl = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rchUnconvertedTxtBox);
            this.groupBox1.Location = new System.Drawing.Point(12, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(615, 377);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Edit MIR File";
            // 
            // rchUnconvertedTxtBox
            // 
            this.rchUnconvertedTxtBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rchUnconvertedTxtBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rchUnconvertedTxtBox.Location = new System.Drawing.Point(6, 19);
            this.rchUnconvertedTxtBox.Name = "rchUnconvertedTxtBox";
            this.rchUnconvertedTxtBox.Size = new System.Drawing.Size(598, 352);
            this.rchUnconvertedTxtBox.TabIndex = 0;
            this.rchUnconvertedTxtBox.Text = "";
            this.rchUnconvertedTxtBox.WordWrap = false;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(338, 506);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(58, 23);
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(411, 506);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(58, 23);
            this.btnPrint.TabIndex = 15;
            this.btnPrint.Text = "&Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnEmail
            // 
            this.btnEmail.Location = new System.Drawing.Point(484, 506);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(58, 23);
            this.btnEmail.TabIndex = 16;
            this.btnEmail.Text = "&Email";
            this.btnEmail.UseVisualStyleBackColor = true;
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // btnIgnore
            // 
            this.btnIgnore.Location = new System.Drawing.Point(559, 506);
            this.btnIgnore.Name = "btnIgnore";
            this.btnIgnore.Size = new System.Drawing.Size(58, 23);
            this.btnIgnore.TabIndex = 18;
            this.btnIgnore.Text = "&Ignore";
            this.btnIgnore.UseVisualStyleBackColor = true;
            this.btnIgnore.Click += new System.EventHandler(this.btnIgnore_Click);
            // 
            // chkReqLogo
            // 
            this.chkReqLogo.AutoSize = true;
            this.chkReqLogo.Location = new System.Drawing.Point(13, 433);
            this.chkReqLogo.Name = "chkReqLogo";
            this.chkReqLogo.Size = new System.Drawing.Size(96, 17);
            this.chkReqLogo.TabIndex = 5;
            this.chkReqLogo.Text = "Required Logo";
            this.chkReqLogo.UseVisualStyleBackColor = true;
            // 
            // chkViewLink
            // 
            this.chkViewLink.AutoSize = true;
            this.chkViewLink.Location = new System.Drawing.Point(13, 456);
            this.chkViewLink.Name = "chkViewLink";
            this.chkViewLink.Size = new System.Drawing.Size(128, 17);
            this.chkViewLink.TabIndex = 6;
            this.chkViewLink.Text = "Include ViewTrip Link";
            this.chkViewLink.UseVisualStyleBackColor = true;
            this.chkViewLink.Click += new System.EventHandler(this.chkViewLink_Click);
            // 
            // chkIataUrl
            // 
            this.chkIataUrl.AutoSize = true;
            this.chkIataUrl.Location = new System.Drawing.Point(13, 479);
            this.chkIataUrl.Name = "chkIataUrl";
            this.chkIataUrl.Size = new System.Drawing.Size(186, 17);
            this.chkIataUrl.TabIndex = 7;
            this.chkIataUrl.Text = "Include IATA E-ticket Notice URL";
            this.chkIataUrl.UseVisualStyleBackColor = true;
            // 
            // lblPNR
            // 
            this.lblPNR.AutoSize = true;
            this.lblPNR.Location = new System.Drawing.Point(138, 459);
            this.lblPNR.Name = "lblPNR";
            this.lblPNR.Size = new System.Drawing.Size(69, 13);
            this.lblPNR.TabIndex = 8;
            this.lblPNR.Text = "PNR Locator";
            // 
            // txtPNR
            // 
            this.txtPNR.Location = new System.Drawing.Point(213, 457);
            this.txtPNR.MaxLength = 6;
            this.txtPNR.Name = "txtPNR";
            this.txtPNR.Size = new System.Drawing.Size(74, 20);
            this.txtPNR.TabIndex = 9;
            // 
            // lblDocFormat
            // 
            this.lblDocFormat.AutoSize = true;
            this.lblDocFormat.Location = new System.Drawing.Point(432, 437);
            this.lblDocFormat.Name = "lblDocFormat";
            this.lblDocFormat.Size = new System.Drawing.Size(94, 13);
            this.lblDocFormat.TabIndex = 10;
            this.lblDocFormat.Text = "Document Format:";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(432, 464);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(49, 13);
            this.lblEmail.TabIndex = 11;
            this.lblEmail.Text = "Email as:";
            // 
            // cmbDocFormat
            // 
            this.cmbDocFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDocFormat.FormattingEnabled = true;
            this.cmbDocFormat.Items.AddRange(new object[] {
            "TXT",
            "PDF",
            "DOC",
            "RTF"});
            this.cmbDocFormat.Location = new System.Drawing.Point(531, 431);
            this.cmbDocFormat.Name = "cmbDocFormat";
            this.cmbDocFormat.Size = new System.Drawing.Size(56, 21);
            this.cmbDocFormat.TabIndex = 12;
            this.cmbDocFormat.SelectedValueChanged += new System.EventHandler(this.cmbDocFormat_SelectedValueChanged);
            // 
            // cmbEmail
            // 
            this.cmbEmail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEmail.FormattingEnabled = true;
            this.cmbEmail.Items.AddRange(new object[] {
            "Attachment",
            "Inline"});
            this.cmbEmail.Location = new System.Drawing.Point(531, 457);
            this.cmbEmail.Name = "cmbEmail";
            this.cmbEmail.Size = new System.Drawing.Size(85, 21);
            this.cmbEmail.TabIndex = 13;
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // txtUnconvertedlbl
            // 
            this.txtUnconvertedlbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtUnconvertedlbl.Location = new System.Drawing.Point(18, 12);
            this.txtUnconvertedlbl.Multiline = true;
            this.txtUnconvertedlbl.Name = "txtUnconvertedlbl";
            this.txtUnconvertedlbl.ReadOnly = true;
            this.txtUnconvertedlbl.Size = new System.Drawing.Size(574, 30);
            this.txtUnconvertedlbl.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(293, 460);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Last Name";
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(350, 459);
            this.txtLastName.MaxLength = 48;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(74, 20);
            this.txtLastName.TabIndex = 10;
            // 
            // UnconvertedMIRFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 534);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtUnconvertedlbl);
            this.Controls.Add(this.cmbEmail);
            this.Controls.Add(this.cmbDocFormat);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblDocFormat);
            this.Controls.Add(this.txtPNR);
            this.Controls.Add(this.lblPNR);
            this.Controls.Add(this.chkIataUrl);
            this.Controls.Add(this.chkViewLink);
            this.Controls.Add(this.chkReqLogo);
            this.Controls.Add(this.btnIgnore);
            this.Controls.Add(this.btnEmail);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnconvertedMIRFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Unconverted MIR File";
            this.Load += new System.EventHandler(this.UnconvertedMIRFile_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UnconvertedMIRFile_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion		
	}
}
