/*
 * Lets the user browse pages held in the deleted table of a Firebird database, then either restore
 * one to the main table or remove it for good. A find, started by Enter or the Find menu, loads
 * matching rows, or every row after a confirmation, into a list of tab-delimited strings. It sorts
 * that list and shows the first entry. Next and Previous then move an index through the list,
 * which also has one blank position past the last record. Restore and permanent delete both act on
 * the record at that index and take its key from the fifth field. A successful restore sets the
 * flag read through boReturnValue and closes the dialog with a true result.
 */
namespace MemoPad
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Collections.Generic;
    using System.Linq;
    using FirebirdSql.Data.FirebirdClient;
    using FirebirdDb;
    using Globals;
    /// <summary>
    /// Interaction logic for dlgDbDeletedRecords.xaml
    /// </summary>
    public partial class dlgDbDeletedRecords : Window
    {
        /// <summary>
        /// Each entry is one record as priority, info, created date, modified date and key ID
        /// separated by tabs; every find clears and refills it.
        /// </summary>
        private List<string> gliststDbDeletedResultsTabDelim = new List<string>();
        /// <summary>
        /// Current position, from 0 to the record count inclusive; the value equal to the count is
        /// the blank position, shown with empty fields.
        /// </summary>
        private int giDbDeletedRecordIndexNumber = 0;
        /// <summary>
        /// Number of entries after the last find; zero means there is nothing to browse, so Next
        /// and Previous do nothing.
        /// </summary>
        private int giDbDeletedRecordsNumberOfRecords = 0;

        private string gstFirebirdDllPath;
        private string gstDbPathFilename;
        private string gstUserID;
        private string gstPassword;
        private string gstMainTableName;
        private string gstDeletedTableName;
        private string gstFieldKeyIDName;
        /// <summary>
        /// Used when inserting into the main table, where the key field name is passed to
        /// boAddRecord separately; the list that includes the key name is passed to the word search
        /// instead.
        /// </summary>
        private string gstFieldNamesCommaDelimitedWithoutKeyIDName;
        private String gstFieldNamesWithKeyIDNameCommaDelimited;
        /// <summary>
        /// Stays false unless RestoreToMainDatabase completes both its insert and its delete.
        /// </summary>
        private bool gboDbRecordRestored = false;
        /// <summary>
        /// Find text of the last find; DisplayDbRecords highlights its words whenever it is not
        /// empty.
        /// </summary>
        private string gstNewFind;
        private MainWindow gthisMainWindow;

        /// <summary>
        /// One FlowDocument and one Paragraph are reused for every displayed record and passed to
        /// the clearing and content-setting helpers.
        /// </summary>
        private FlowDocument grtbxFlowDoc = new FlowDocument();
        private Paragraph grtbxParagraph = new Paragraph();
        /// <summary>
        /// Only stores the connection details, table names and field lists; nothing is queried
        /// until the first find.
        /// </summary>
        public dlgDbDeletedRecords(MainWindow thisMainWindow, string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword, string stMainTableName,  string stDeletedTableName, string stFieldKeyIDName, string stFieldNamesCommaDelimitedWithoutKeyIDName, string stFieldNamesWithKeyIDNameCommaDelimited)
        {
            InitializeComponent();

            gthisMainWindow = thisMainWindow;
            gstFirebirdDllPath = stFirebirdDllPath;
            gstDbPathFilename = stDbPathFilename;
            gstUserID = stUserID;
            gstPassword = stPassword;
            gstMainTableName = stMainTableName;
            gstDeletedTableName = stDeletedTableName;
            gstFieldKeyIDName = stFieldKeyIDName;
            gstFieldNamesCommaDelimitedWithoutKeyIDName = stFieldNamesCommaDelimitedWithoutKeyIDName;
            gstFieldNamesWithKeyIDNameCommaDelimited = stFieldNamesWithKeyIDNameCommaDelimited;
            gboDbRecordRestored = false;
        }

        /// <summary>
        /// Read by the caller after ShowDialog returns; true means a page went back to the main
        /// table, so the main view needs a new find.
        /// </summary>
        public bool boReturnValue
        {
            get { return gboDbRecordRestored; }
        }

        /* ****************************** menu events *********************************** */

        private void gMNuFind_Click(object sender, RoutedEventArgs e)
        {
            FindDbRecords();
        }

        private void gMNuNext_Click(object sender, RoutedEventArgs e)
        {
            Next();
        }

        private void gMNuPrevious_Click(object sender, RoutedEventArgs e)
        {
            Previous();
        }

        private void gMNuRestoreToMainDatabase_Click(object sender, RoutedEventArgs e)
        {
            RestoreToMainDatabase();
        }

        private void gMNuDeletePermanently_Click(object sender, RoutedEventArgs e)
        {
            DeletePermanently();
        }

        private void gMNuClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Handled in the preview phase so these keys act before the focused control sees them;
        /// marking them handled keeps, for example, Enter out of the find box. Key.Next and
        /// Key.Prior are Page Down and Page Up, and Add and Subtract are the keypad plus and minus.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                FindDbRecords();
            }
            else if ((e.Key == Key.Add) || (e.Key == Key.Next))
            {
                e.Handled = true;
                Next();
            }
            else if ((e.Key == Key.Subtract) || (e.Key == Key.Prior))
            {
                e.Handled = true;
                Previous();
            }
        }


        //========================================== databse handling ==============================================
        private void FindDbRecords()
        {
            // Results and position are reset first, so a failed query leaves an empty list and an
            // index of 0.
            gliststDbDeletedResultsTabDelim.Clear();
            giDbDeletedRecordIndexNumber = 0;
            giDbDeletedRecordsNumberOfRecords = 0;

            gstNewFind = Globals.StringUtilities.stRemoveLeadingAndTrailingSpaces(gTBxFind.Text);
            if (gstNewFind == "")
            {
                // ask if the user wants to get every record in the database
                dlgMessageBox dlgThis = new dlgMessageBox("Do you want to find every page?", "yesno");
                dlgThis.ShowDialog();
                // Only a true dialog result with the answer "yes" loads all rows. A true result
                // with any other answer falls through to the empty-list branch below and clears
                // the display, while any other dialog result returns at once.
                if (dlgThis.DialogResult == true)
                {
                    string stReturn = dlgThis.stReturnValue;
                    if (stReturn == "yes")
                    {
                        // create a single-use list of lists of string ...
                        List<List<string>> liststDbDeletedSingleUseResults = new List<List<string>>();

                        // The Firebird helpers return true on failure, so an error ends the find
                        // with the list still empty.
                        if (FirebirdDatabase.boFindAllRecords(gstFirebirdDllPath, gstDbPathFilename, gstUserID, gstPassword, gstDeletedTableName, liststDbDeletedSingleUseResults))
                            return;

                        // convert the temporary liststDbSingleUseResults into liststDbDeletedResultsTabDelim...
                        // the liststDbDeletedResultsTabDelim will be used by the functions DisplayDbRecords and
                        // ConvertDbRecordIntoarrayDbRecord.  They assume that the records in liststDbDeletedResultsTabDelim are tab delimited
                        gthisMainWindow.ConvertListListToListTabDelim(liststDbDeletedSingleUseResults, gliststDbDeletedResultsTabDelim);
                    }
                }
                else
                {   // don't do anything
                    return;
                }
            }
            else
            {
                // get the words that the user wants to find ...
                string[] astFindWords = Globals.StringUtilities.astParseString(gstNewFind, ' ');
                List<string> liststFindWords = new List<string>();
                Globals.StringUtilities.ConvertStringArrayToList(astFindWords, liststFindWords);

                // create a single-use list that contains lists of records that match the find words
                List<List<string>> liststDbDeletedSingleUseResults = new List<List<string>>();

                if (FirebirdDatabase.boFindValueAndValueRecords(gstFirebirdDllPath, gstDbPathFilename, gstUserID, gstPassword, gstDeletedTableName, gstFieldNamesWithKeyIDNameCommaDelimited, "fstInfo", liststFindWords, liststDbDeletedSingleUseResults))
                    return;

                // convert the temporary liststDbSingleUseResults into liststDbDeletedResultsTabDelim...
                // the liststDbDeletedResultsTabDelim will be used by the functions DisplayDbRecords and
                // ConvertDbRecordIntoarrayDbRecord.  They assume that the records in liststDbDeletedResultsTabDelim are tab delimited
                gthisMainWindow.ConvertListListToListTabDelim(liststDbDeletedSingleUseResults, gliststDbDeletedResultsTabDelim);
            }

            if (gliststDbDeletedResultsTabDelim.Count() > 0)
            {   // then records where found...
                // Sorting comes before the count and index are set, so position 0 is the first
                // entry in sorted order.
                SortDbRecords();

                // make sure the index always starts at start of the list
                giDbDeletedRecordIndexNumber = 0;
                giDbDeletedRecordsNumberOfRecords = gliststDbDeletedResultsTabDelim.Count();

                // display the contents of the current index
                DisplayDbRecords();
            }
            else
            {
                // no records where found, clear the window
                giDbDeletedRecordIndexNumber = 0;
                giDbDeletedRecordsNumberOfRecords = 0;

                // With no matches, the text boxes and rich text are emptied so no earlier page
                // stays on screen.
                Globals.StringUtilities.ClearRichTextBox(grtbxFlowDoc, grtbxParagraph);
                gTBxNumOfRecords.Text = "";
                gTBxPriority.Text = "";
                gTBxCreatedDate.Text = "";
                gTBxModifiedDate.Text = "";
            }
        }

        /// <summary>
        /// Orders the pages by priority, lowest first. Each entry starts with the priority field,
        /// and the ordinal compare puts the tab after it before any further character.
        /// </summary>
        private void SortDbRecords()
        {
            // The ordinal compare goes character by character, so "10\t..." sorts before "9\t..."
            // because '1' is below '9'; priorities with the same number of digits sort
            // numerically.
            gliststDbDeletedResultsTabDelim.Sort(string.CompareOrdinal);
        }

        /// <summary>
        /// Copies the first four fields of the current entry into a new main-table row; the new key
        /// comes back in stKeyIDValue and is not used here. Returns true on error, following
        /// boAddRecord, and needs the index to be below the count.
        /// </summary>
        private bool boSaveDbDeletedRecordIntoMainTable()
        {
            // parse the fields from the current index value ...
            string[] astDbDeletedResults = MainWindow.astParseTabDelimRecord(gliststDbDeletedResultsTabDelim[giDbDeletedRecordIndexNumber]);
            string stPriority = astDbDeletedResults[0];
            string stInfo = astDbDeletedResults[1];
            string stCreatedDate = astDbDeletedResults[2];
            string stModifiedDate = astDbDeletedResults[3];

            // fill in the main record ...
            List<string> liststMainDbRecord = new List<string>();
            liststMainDbRecord.Add(stPriority);
            liststMainDbRecord.Add(stInfo);
            liststMainDbRecord.Add(stCreatedDate);
            liststMainDbRecord.Add(stModifiedDate);

            string stKeyIDValue;
            if (FirebirdDatabase.boAddRecord(gstFirebirdDllPath, gstDbPathFilename, gstUserID, gstPassword, gstMainTableName, gstFieldNamesCommaDelimitedWithoutKeyIDName, gstFieldKeyIDName, liststMainDbRecord, out stKeyIDValue))
                return true;

            return false;
        }

        private void RestoreToMainDatabase()
        {
            // The guard skips the blank position, which is also the only position when the list is
            // empty (index 0, count 0).
            if (giDbDeletedRecordIndexNumber != giDbDeletedRecordsNumberOfRecords)
            {
                // save the current deleted db record into the main db.
                // return if boSaveDbDeletedRecordIntoMainTable() has an error
                if (boSaveDbDeletedRecordIntoMainTable())
                    return;

                // get KeyID value
                // parse the fields from the giDbDeletedRecordIndexNumber ...
                string[] astDbDeletedResults = MainWindow.astParseTabDelimRecord(gliststDbDeletedResultsTabDelim[giDbDeletedRecordIndexNumber]);
                // Field 4 is the key of the row in the deleted table; it picks the row to remove
                // there, not the new main-table row.
                string stKeyIDValue = astDbDeletedResults[4];

                if (FirebirdDatabase.boDeleteRecordUsingKeyIDValue(gstFirebirdDllPath, gstDbPathFilename, gstUserID, gstPassword, gstDeletedTableName, gstFieldKeyIDName, stKeyIDValue))
                    return;

                // set the flag to return dialog return true ...
                gboDbRecordRestored = true;

                // return true so that the calling program knows that it needs to do a refresh and find..
                this.DialogResult = true;
                // The DialogResult set above is only allowed when the window was opened with
                // ShowDialog; setting it ends the modal loop, so ShowDialog returns true to the
                // caller.
                Close();
            }
        }

        private void DeletePermanently()
        {
            if (giDbDeletedRecordIndexNumber != giDbDeletedRecordsNumberOfRecords)
            {
                // Only the answer "yes" from the helper goes on; any other answer leaves the
                // record in place.
                string stReturnVal = Globals.StringUtilities.stMessageBoxYesNo("Do you want to permently delete?");
                if (stReturnVal == "yes")
                {
                    // get KeyID value
                    // parse the fields from the giDbDeletedRecordIndexNumber ...
                    string[] astDbDeletedResults = MainWindow.astParseTabDelimRecord(gliststDbDeletedResultsTabDelim[giDbDeletedRecordIndexNumber]);
                    string stKeyIDValue = astDbDeletedResults[4];

                    if (FirebirdDatabase.boDeleteRecordUsingKeyIDValue(gstFirebirdDllPath, gstDbPathFilename, gstUserID, gstPassword, gstDeletedTableName, gstFieldKeyIDName, stKeyIDValue))
                        return;

                    // Re-running the find with the current find text rebuilds the list without the
                    // removed row and returns to the first entry; if the find box is empty, the
                    // user is asked again whether to load every page.
                    FindDbRecords();
                }
            }
        }

        private void DisplayDbRecords()
        {
            gTBxNumOfRecords.Text = giDbDeletedRecordsNumberOfRecords.ToString();

           // An index equal to the count is the blank position, reached by Next past the last
           // record or by Previous from the first; every field is cleared there.
           if (giDbDeletedRecordIndexNumber == giDbDeletedRecordsNumberOfRecords)
            {
                gTBxPriority.Text = "";
                Globals.StringUtilities.ClearRichTextBox(grtbxFlowDoc, grtbxParagraph);
                gTBxCreatedDate.Text = "";
                gTBxModifiedDate.Text = "";
            }
            else
            {
                string[] astDbDeletedResults = MainWindow.astParseTabDelimRecord(gliststDbDeletedResultsTabDelim[giDbDeletedRecordIndexNumber]);
                gTBxPriority.Text = astDbDeletedResults[0];
                // The info field becomes the rich text box content through the shared FlowDocument
                // and Paragraph.
                gRTbxDeletedInfo.Document = Globals.StringUtilities.fldocSetRichTextBoxContent(grtbxFlowDoc, grtbxParagraph, astDbDeletedResults[1]);

                gTBxCreatedDate.Text = astDbDeletedResults[2];
                gTBxModifiedDate.Text = astDbDeletedResults[3];

                // Highlights each space-separated word of the last find. The helper reports a
                // cursor position change; when that change is zero, the cursor goes to the start
                // instead.
                if (gstNewFind != "")
                {
                    int iCursorPositionChange = 0;
                    using (new Globals.StringUtilities.HourGlassWaitCursor())
                    {
                        Globals.StringUtilities.HighlightMultipleTextInRTbx(gRTbxDeletedInfo, gstNewFind, ' ', out iCursorPositionChange);
                    }
                    if (iCursorPositionChange != 0)
                        Globals.StringUtilities.SetRichTextBoxCursor(gRTbxDeletedInfo, iCursorPositionChange);
                    else
                        Globals.StringUtilities.SetCursorToStartOfRichTextBox(gRTbxDeletedInfo);
                }
            }
            // always show the number of the record that is displayed
            SetTbxRecordNumber();
        }

        private void SetTbxRecordNumber()
        {
            // the displayed record number starts at 1
            int iRecNum = giDbDeletedRecordIndexNumber + 1;
            // The blank position gives index + 1 above the count and is shown as 0; with 3
            // records, index 3 shows 0 and index 2 shows 3.
            if (iRecNum > giDbDeletedRecordsNumberOfRecords)
                iRecNum = 0;
            this.RecordNumTextBox.Text = iRecNum.ToString();
        }

        private void Next()
        {
            if (giDbDeletedRecordsNumberOfRecords > 0)
            {
                // With 3 records the index runs 0, 1, 2, 3 (blank) and then wraps to 0.
                giDbDeletedRecordIndexNumber++;
                if (giDbDeletedRecordIndexNumber > giDbDeletedRecordsNumberOfRecords)
                    giDbDeletedRecordIndexNumber = 0;   // display the first
                DisplayDbRecords();
            }
        }

        private void Previous()
        {
            if (giDbDeletedRecordsNumberOfRecords > 0)
            {
                // Going back from 0 gives -1, which jumps to the blank position; with 3 records
                // the order is 0, 3 (blank), 2, 1, 0.
                giDbDeletedRecordIndexNumber--;
                if (giDbDeletedRecordIndexNumber < 0)
                    giDbDeletedRecordIndexNumber = giDbDeletedRecordsNumberOfRecords;   // display the last
                DisplayDbRecords();
            }
        }

    }
}
