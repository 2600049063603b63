//-----------------------------------------------------------------
//  dlgExportImport.cs   (C-sharp c-Sharp CSharp)
//  MemoPad   Perform export and import operations
// rev 200123 implemented updated db routines
//-----------------------------------------------------------------

namespace MemoPad
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using System.Linq;
    using FirebirdSql.Data.FirebirdClient;
    using FirebirdDb;
    using System.IO;
    using System.Text;
    using Globals;

    /// <summary>
    /// Interaction logic for dlgExportImport.xaml
    /// </summary>
    public partial class dlgExportImport : Window
    {
        //------------------ local variables ----------------------------
        private MainWindow gMainWinThis;

        /// <summary>
        /// A single space marks "no file chosen", and gMEnuConvert_Click compares against exactly
        /// this value.
        /// </summary>
        private string gstImportTextPathFileName = " ";

        //------Globals used in the code ------
        public const string stCHAR_0x01 = "\u0001";
        /// <summary>
        /// This is the end-of-page marker. The import detects the end of a page by the same
        /// character through stCHAR_0x01, so the two constants must stay equal.
        /// </summary>
        public const string stPAGE_DELIM = "\u0001";
        public const Char cCHAR_TAB = '\t';
        public const string stCARRIAGE_RETURN_LINE_FEED = "\r\n";

        public dlgExportImport(MainWindow MainWinThis)
        {
            InitializeComponent();

            gMainWinThis = MainWinThis;
        }

        private void gMEnuExport_Click(object sender, RoutedEventArgs e)
        {
            ExportFromDb();
        }
        private void SelectFile_Click(object sender, RoutedEventArgs e)
        {
            // dlg to get the import filename ...
            string stReturnPathFile = Globals.StringUtilities.stGetFilenameAndPath(".txt", "text files (*.txt)|*.txt");
            gstImportTextPathFileName = stReturnPathFile;
            gTBxFileName.Text = gstImportTextPathFileName;
        }

        private void gMEnuConvert_Click(object sender, RoutedEventArgs e)
        {
            // The check only catches the initial sentinel. It does not test whether the file
            // dialog returned a real path.
            if (gstImportTextPathFileName == " ")
            {
                gTBxFileName.Text = "No Filename";
            }
            else
                ImportToDb();
        }

        //------------------------------Export---------------------------------
        private void ExportFromDb()
        {
            List<List<string>> liststRecords = new List<List<string>>();

            // A true result is an error, and in that case the old export file is left untouched.
            if (FirebirdDatabase.boFindAllRecords(gMainWinThis.gstFirebirdDllPath, gMainWinThis.gstDbPathFilename, gMainWinThis.gstUserID, gMainWinThis.gstPassword, gMainWinThis.gstTableMain, liststRecords))
                return;

            // delete an existing export file ...
            if (Globals.StringUtilities.boDoesFileExist(gMainWinThis.gstExportPathFilename))
            {
                // The old file is deleted first because AddFileContents is called once per record
                // below, which suggests it adds to the file rather than replacing it.
                File.Delete(gMainWinThis.gstExportPathFilename);
            } // end if

            using (new Globals.StringUtilities.HourGlassWaitCursor())
            {   // convert liststRecords into a list that contains the record in a tab delimited format

                List<string> liststTabDelimRecords = new List<string>();
                ConvertListListRecordToListTabDelimAndPageRecordExport(liststRecords, liststTabDelimRecords);

                // Write exported database to file ...
                // Write every record per function call ..., so that memory used is less
                for (int i = 0, h = liststTabDelimRecords.Count(); i < h; i++)
                {
                    bool boOmitLastCrLf = false;// The .txt file will have a blank line at the end ...
                    Globals.StringUtilities.AddFileContents(gMainWinThis.gstExportPathFilename, liststTabDelimRecords[i], boOmitLastCrLf);
                } // end for
            } // Globals.StringUtilities.HourGlassWaitCursor()

            string stMessage = "\nDatabase exported to  \n \n  " + gMainWinThis.gstExportFilename + " \n \n  at this location  \n \n  "
                               + gMainWinThis.gstExePath + "\n";

            dlgMessageBox dlgThis = new dlgMessageBox(stMessage, "");
            dlgThis.ShowDialog();

            Close();
        }

        public void ConvertListListRecordToListTabDelimAndPageRecordExport(List<List<string>> listliststRecord, List<string> liststRecordTabDelim)
        {
            // the input is the db as a list of list.  You convert it to a list where every line is a 
            // tab delimited string of the recordNotes
            int iCount;
            foreach (List<string> liststRecord in listliststRecord)
            {
                iCount = liststRecord.Count();
                if (iCount > 0)
                {
                    string stTemp = liststRecord[0];
                    for (int ii = 1; ii < iCount; ii++)
                        stTemp += "\t" + liststRecord[ii];

                    // The delimiter is placed before the CRLF so that ImportToDb finds it on the
                    // last line of the page.
                    stTemp += gMainWinThis.gcPageDelim.ToString() + stCARRIAGE_RETURN_LINE_FEED;

                    // add the record to the return list ...
                    liststRecordTabDelim.Add(stTemp);
                } // end if
            } // end foreach
            return;
        }

        //===============================================Import===================================

        private void ImportToDb()
        {
            // Read the import file one record at a time ...
            // The export writes the file as UTF-8, StreamWriter's default, so it is read the same way.
            using StreamReader stReader = new StreamReader(gstImportTextPathFileName, Encoding.UTF8);

            List<string> liststFileContents = new List<string>();
            string stFileRecord = "";
            while (!stReader.EndOfStream)           // get one record from the file
            {
                string stNextLine = stReader.ReadLine();
                // ReadLine strips line endings, so CRLF is added back here. This restores the line
                // breaks that were inside the info field.
                stFileRecord += stNextLine + stCARRIAGE_RETURN_LINE_FEED;
                if (Globals.StringUtilities.boFindStringYes(stNextLine, stCHAR_0x01))
                {   // add the record to the database
                    // Splitting on tab gives priority, info, created and modified dates and the key
                    // ID. The last field still carries the delimiter and the CRLF.
                    liststFileContents.AddRange(MainWindow.astParseTabDelimRecord(stFileRecord));

                    // if the AddRecord has an error, end the import: boAddRecord has shown it
                    if (boAddDbRecordImported(liststFileContents))
                    {
                        return;
                    } // end if
                    stFileRecord = "";
                    liststFileContents.Clear();
                } // end 
            } // end while
            stReader.Close();

            System.Windows.MessageBox.Show("Done");

            Close();
        }

        /// <summary>
        /// This returns true on failure. It needs at least 4 fields, and any fields beyond the
        /// fourth are ignored.
        /// </summary>
        private bool boAddDbRecordImported(List<string> liststFileContents)
        {
            // database values ...
            List<string> liststDbValueExport = new List<string>();
            string stPriorityFieldValue = liststFileContents[0];
            string stInfoFieldValue = liststFileContents[1];
            string stCreatedDateFieldValue = liststFileContents[2];
            string stModifiedDateFieldValue = liststFileContents[3];
            liststDbValueExport.Add(stPriorityFieldValue);
            liststDbValueExport.Add(stInfoFieldValue);
            liststDbValueExport.Add(stCreatedDateFieldValue);
            liststDbValueExport.Add(stModifiedDateFieldValue);

            string stKeyIDValue;
            if (FirebirdDatabase.boAddRecord(gMainWinThis.gstFirebirdDllPath, gMainWinThis.gstDbPathFilename, gMainWinThis.gstUserID, gMainWinThis.gstPassword, gMainWinThis.gstTableMain, gMainWinThis.gstFieldNameWithoutKeyIDNameCommaDelim, gMainWinThis.gstFieldNameKeyID, liststDbValueExport, out stKeyIDValue))
                return true;
            return false;
        }
    }

}
