/*
 * Supplies static helpers for a WPF program. They cover ListBox and ListView selection lookup;
 * filling, coloring and highlighting a RichTextBox through its FlowDocument; splitting, editing
 * and rejoining delimited text fields; cleanup of numbers typed into boxes; 16- and 32-bit
 * byte-order conversions; a line-by-line text-to-RTF writer; date and time strings; and small file
 * reads and writes. Most field-editing methods split with astParseString, change or drop fields,
 * rejoin them with a trailing delimiter and strip it again with stRemoveLastChar. Most file
 * readers and writers catch exceptions and show the message in a MessageBox instead of passing
 * them on. The only mutable shared state is gstFontSize, which ConvertTxtToRtf resets and then
 * reads, and the nested HourGlassWaitCursor swaps the mouse cursor for the span of a using block.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;

using Microsoft.Win32;

namespace Globals
{
    // ++++++++++++++++++ start cLASS ++++++++++++++++++
    //
    public class StringUtilities {

        /// <summary>
        /// Font size in points, held as text. ConvertTxtToRtf sets it to "11" before reading it, so
        /// a value stored here beforehand does not reach that output. Values other than 7, 8, 10,
        /// 11 and 12 map to the \fs18 size.
        /// </summary>
        public static string gstFontSize;

        public const int iTIME_1_MSEC = 1;      // 1 sTimer.Interval = 1; // ... 1 (milliseconds), quick work
        /// <summary>
        /// Control character 0x01, paired with the string form stCHAR_0x01 below.
        /// </summary>
        public const char cCHAR_0X01 = '\x01';

        public const char cCHAR_CARRIAGE_RETURN = '\r';
        public const char cCHAR_LINE_FEED = '\n';
        public const char cCHAR_TAB = '\t';
        public const char cCHAR_DOUBLE_QUOTE = '\"';
        public const char cCHAR_SINGLE_QUOTE = '\'';

        public const string stCHAR_0x01 = "\x01";

        public const string stCHAR_CARRIAGE_RETURN = "\r";
        public const string stCHAR_LINE_FEED = "\n";
        public const string stCHAR_TAB = "\t";
        /// <summary>
        /// Unlike cCHAR_DOUBLE_QUOTE, this constant and stCHAR_SINGLE_QUOTE hold the four-character
        /// text of the hex code, not the quote character itself.
        /// </summary>
        public const string stCHAR_DOUBLE_QUOTE = "0x22";
        public const string stCHAR_SINGLE_QUOTE = "0x27";

        // ############### start ListBox procedures ###############
        //
        public static int iRetrieveSelectedListBoxIdx(ListBox LBx, ref bool boNotSelectedFlag) {
            // Returns a usable index even when nothing is selected. SelectedIndex -1 raises
            // boNotSelectedFlag and is clamped to 0, so callers must test the flag before trusting
            // the result. An index at or past Items.Count is stepped back by one. For an empty
            // list with no selection the result is 0 with the flag set.
            boNotSelectedFlag = false;
            int iSelectedItemIdx = LBx.SelectedIndex;
            if (iSelectedItemIdx < 0)
                boNotSelectedFlag = true;
            int iListBoxLength = LBx.Items.Count;
            if (iSelectedItemIdx >= iListBoxLength)
                iSelectedItemIdx--;
            if (iSelectedItemIdx < 0)
                iSelectedItemIdx = 0;
            return iSelectedItemIdx;
        }

        /// <summary>
        /// Appends every item to the caller's list without clearing it first. The foreach casts
        /// each item to string, so a ListBox holding other object types throws
        /// InvalidCastException.
        /// </summary>
        public static void RetrieveListBoxContents(ListBox LBx, List<string> liststContents) {
            foreach (string item in LBx.Items) {
                liststContents.Add(item);
            }
        }

        /// <summary>
        /// Setting ItemsSource to null detaches the bound collection, which empties a data-bound
        /// ListView.
        /// </summary>
        public static void ClearListView(ListView gLVw) { gLVw.ItemsSource = null; }

        //
        // ############### end ListBox procedures ###############


        // ############### start ListView procedures ###############
        //
        public static int iRetrieveSelectedListViewIdx(ListView LVw, ref bool boNotSelectedFlag) {
            // Follows the same rules as iRetrieveSelectedListBoxIdx: -1 sets the flag and becomes
            // 0, and an index at or past Items.Count is decremented once.
            boNotSelectedFlag = false;
            int iSelectedItemIdx = LVw.SelectedIndex;
            if (iSelectedItemIdx < 0)
                boNotSelectedFlag = true;
            int iListViewLength = LVw.Items.Count;
            if (iSelectedItemIdx >= iListViewLength)
                iSelectedItemIdx--;
            if (iSelectedItemIdx < 0)
                iSelectedItemIdx = 0;
            return iSelectedItemIdx;
        }

        public static void GetListViewValues(object sender, List<string> liststListViewValues) { }
        //
        // ############### end ListView procedures ###############


        // ############### start RichTextBox procedures ###############
        //
        public static FlowDocument fldocSetRichTextBoxContents(FlowDocument rtbxFlowDoc, Paragraph rtbxParagraph, List<string> liststContents) {
            // Rebuilds the document from scratch as a single paragraph. The caller's Paragraph and
            // FlowDocument are both emptied, then each string becomes a Run ending in "\r\n", so
            // ["a","b"] gives Runs "a\r\n" and "b\r\n". An empty list leaves the document with no
            // blocks at all, because the paragraph is attached only inside the loop.
            rtbxParagraph.Inlines.Clear();
            rtbxFlowDoc.Blocks.Clear();
            foreach (string stValue in liststContents) {
                rtbxParagraph.Inlines.Add(new Run(stValue + "\r\n"));
                // The paragraph is attached on the first string only; later strings just add Runs
                // to it.
                if (!rtbxFlowDoc.Blocks.Contains(rtbxParagraph))
                    rtbxFlowDoc.Blocks.Add(rtbxParagraph);
            }
            return rtbxFlowDoc;
        }

        /// <summary>
        /// Single-string form. The paragraph is attached even when stValue is empty, so the
        /// document always ends with exactly one block.
        /// </summary>
        public static FlowDocument fldocSetRichTextBoxContent(FlowDocument rtbxFlowDoc, Paragraph rtbxParagraph, string stValue) {
            rtbxParagraph.Inlines.Clear();
            rtbxFlowDoc.Blocks.Clear();
            rtbxParagraph.Inlines.Add(new Run(stValue));
            rtbxFlowDoc.Blocks.Add(rtbxParagraph);
            return rtbxFlowDoc;
        }

        public static string stGetRichTextBoxContents(RichTextBox RTbx) {
            // A TextRange from ContentStart to ContentEnd covers every block, so the returned text
            // is the whole document, including the line breaks its paragraphs produce.
            TextRange textRange = new TextRange(RTbx.Document.ContentStart, RTbx.Document.ContentEnd);
            return textRange.Text;
        }

        /// <summary>
        /// Empties both the paragraph and the document, leaving the paragraph detached so
        /// fldocSetRichTextBoxContents or fldocSetRichTextBoxContent can attach it again.
        /// </summary>
        public static void ClearRichTextBox(FlowDocument rtbxFlowDoc, Paragraph rtbxParagraph) {
            rtbxParagraph.Inlines.Clear();
            rtbxFlowDoc.Blocks.Clear();
        }

        /// <summary>
        /// Focus is taken first so the moved caret is active. DocumentStart, taken from any pointer
        /// in the document, is its very first position.
        /// </summary>
        public static void SetCursorToStartOfRichTextBox(RichTextBox RTbx) {
            RTbx.Focus();
            TextPointer currentStart = RTbx.CaretPosition;
            currentStart = currentStart.DocumentStart;
            RTbx.CaretPosition = currentStart;
        }

        /// <summary>
        /// Moves the caret to the start, then iPosition symbols forward. GetPositionAtOffset counts
        /// symbols, and element boundaries such as the opening of a paragraph count along with
        /// characters, so iPosition is not a plain character index. When the offset runs past the
        /// end the call returns null and the caret stays at the document start.
        /// </summary>
        public static void SetRichTextBoxCursor(RichTextBox RTbx, int iPosition) {
            RTbx.Focus();
            TextPointer currentStart;
            currentStart = RTbx.CaretPosition;
            currentStart = currentStart.DocumentStart;
            RTbx.CaretPosition = currentStart;
            TextPointer myTextPointer = RTbx.CaretPosition.GetPositionAtOffset(iPosition, LogicalDirection.Forward);
            if (myTextPointer != null) {
                RTbx.CaretPosition = myTextPointer;
            }
        }

        /// <summary>
        /// Applies both brushes to the whole content range. Each argument that is left out passes
        /// null to ApplyPropertyValue.
        /// </summary>
        public static void SetForegroundBackgroundColorInRTbx(RichTextBox RTbx, Brush fColor = null, Brush bColor = null) {
            TextRange textRange = new TextRange(RTbx.Document.ContentStart, RTbx.Document.ContentEnd);
            textRange.ApplyPropertyValue(TextElement.ForegroundProperty, fColor);
            textRange.ApplyPropertyValue(TextElement.BackgroundProperty, bColor);
        }

        /// <summary>
        /// Resets the whole document to black text on a white background, replacing colors set by
        /// SetForegroundBackgroundColorInRTbx or by highlighting.
        /// </summary>
        public static void ClearForegroundBackgroundColorInRTbx(RichTextBox RTbx) {
            TextRange textRange = new TextRange(RTbx.Document.ContentStart, RTbx.Document.ContentEnd);
            textRange.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Black);
            textRange.ApplyPropertyValue(TextElement.BackgroundProperty, Brushes.White);
        }

        /// <summary>
        /// Splits stMultipleValuesToHighlight on cParseChar. For each term it walks the document
        /// from its first insertion position through every context position and reads the text of
        /// the run that follows. A case-insensitive IndexOf locates the term inside that run's
        /// text, and a match is painted yellow and selected. The search is run by run, so a term
        /// split across two differently formatted runs is not found. iFirstValueFoundIdx stays 0
        /// when nothing matches.
        /// </summary>
        public static void HighlightMultipleTextInRTbx(RichTextBox RTbx, string stMultipleValuesToHighlight, char cParseChar, out int iFirstValueFoundIdx) {
            iFirstValueFoundIdx = 0;
            bool FirstValueFoundFlag = true;
            string[] stValues = astParseString(stMultipleValuesToHighlight, cParseChar);
            for (int j = 0; j < stValues.Count(); j++) {
                string searchString = stValues[j];
                TextRange wordRange = new TextRange(RTbx.Document.ContentStart, RTbx.Document.ContentEnd);
                for (TextPointer pointer = wordRange.Start.GetInsertionPosition(LogicalDirection.Forward);
                     pointer != null;
                     pointer = pointer.GetNextContextPosition(LogicalDirection.Forward)) {

                    // Empty and whitespace-only run texts are skipped, which includes positions at
                    // element boundaries where no text follows directly.
                    String textRun = pointer.GetTextInRun(LogicalDirection.Forward);

                    if (!string.IsNullOrWhiteSpace(textRun)) {
                        // InvariantCultureIgnoreCase makes "ERR" match "err" and "Err" alike.
                        int index = textRun.IndexOf(searchString, StringComparison.InvariantCultureIgnoreCase);

                        if (index != -1) {
                            if (FirstValueFoundFlag) {
                                FirstValueFoundFlag = false;
                                // The reported index is the offset inside the run where the first
                                // match was found, not a position in the whole document: "wor" in
                                // a run "hello world" gives 6.
                                iFirstValueFoundIdx = index;
                            }
                            TextPointer wordStart = pointer.GetPositionAtOffset(index, LogicalDirection.Forward);
                            TextPointer wordEnd = wordStart.GetPositionAtOffset(searchString.Length, LogicalDirection.Forward);
                            TextRange textRange = new TextRange(wordStart, wordEnd);
                            textRange.ApplyPropertyValue(TextElement.BackgroundProperty,
                                            new SolidColorBrush(Colors.Yellow));
                            // Each match replaces the current selection, so after the loops the
                            // selection sits on the last match highlighted.
                            RTbx.Selection.Select(textRange.Start, textRange.End);
                        }
                    }
                }
            }
        }

        //
        // ############### end RichTextBox procedures ###############

        public static string stMessageBoxYesNo(string stMessage) {
            // Returns the MessageBoxResult name in lower case, so the caller compares against
            // "yes" or "no". The caption is empty.
            MessageBoxButton buttons = MessageBoxButton.YesNo;
            return (MessageBox.Show(stMessage, "", buttons)).ToString().ToLower();
        }

        //  TexBox value array procedures -----------------------------

        public static int iConvertTextBoxToInt(TextBox TBxValue) {
            // Any text that Int32.TryParse rejects, including empty text, decimals and values
            // outside the int range, shows a message and yields 0. The caller therefore cannot
            // tell an entered 0 from an invalid entry.
            int iValue;
            if (Int32.TryParse(TBxValue.Text, out iValue) == false) {
                MessageBox.Show("An invalid entry in the TextBox");
                iValue = 0;
            }
            return iValue;
        }

        public static string[] astParseString(string stValue, char cParseChar) {
            // String.Split always returns at least one element. "" gives [""], "a,,b" with ','
            // gives ["a","","b"], and a string without the delimiter gives a one-element array.
            // Many methods below rely on that minimum of one element.
            string[] subStrings = stValue.Split(cParseChar);
            return subStrings;
        }

        /// <summary>
        /// Pops the first field off stValue through the ref parameter and returns it. For "a,b,c"
        /// with ',' it returns "a" and leaves "b,c"; for "a, b" the remainder " b" keeps its
        /// leading space. Without the delimiter the whole string is returned and stValue becomes
        /// "", so a loop of calls ends when stValue is empty.
        /// </summary>
        public static string stParseString(ref string stValue, char cParseChar) {
            // output1 = sel1, sel2, updata04;   // Output/Selection (c) @21aug2014
            // stValue = output1

            string stValueParsedOut = stValue;
            int iParseCharLocation = stValue.IndexOf(cParseChar);   // iParseCharLocation = 10

            if (iParseCharLocation > -1) {
                stValueParsedOut = stValue.Substring(0, iParseCharLocation);   // output1
                stValue = stValue.Remove(0, (iParseCharLocation + 1));            // sel1, sel2, updata04;   // Output/Selection (c) @21aug2014
            }

            else {
                stValueParsedOut = stValue;
                stValue = "";
            }

            return stValueParsedOut;
        }

        /// <summary>
        /// Pops the last field instead of the first by reversing the string, cutting at the first
        /// delimiter and reversing both pieces back. Tracing "11/12/13/14/15" with '/': the
        /// reversed text has its first '/' at index 2, so "51" and "41/31/21/11" come out. These
        /// reverse to return "15" and leave "11/12/13/14". Without a delimiter the whole string is
        /// returned and, unlike stParseString, stValue is left unchanged rather than emptied.
        /// </summary>
        public static string stParseStringEnd(ref string stValue, char cParseChar) {
            // 11/12/13/14/15

            string stValueParsedOut;
            stValue = stReverseString(stValue);   // 51/41/31/21/11

            int iParseCharLocation = stValue.IndexOf(cParseChar);

            if (iParseCharLocation < 0) {
                stValue = stReverseString(stValue);
                stValueParsedOut = stValue;
            } else {
                stValueParsedOut = stValue.Substring(0, iParseCharLocation);
                stValue = stValue.Remove(0, (iParseCharLocation + 1));

                stValueParsedOut = stReverseString(stValueParsedOut);
                stValue = stReverseString(stValue);
            }

            return stValueParsedOut;
        }

        /// <summary>
        /// Appends every field, empty ones included, to the caller's list without clearing it;
        /// "a,,b" adds three entries.
        /// </summary>
        public static void ParseStringToListst(string stValue, char cParseChar, List<string> liststStringParsed) {
            string[] subStrings = stValue.Split(cParseChar);

            for (short i = 0; i < subStrings.Count(); i++)
                liststStringParsed.Add(subStrings[i]);
        }

        /// <summary>
        /// Nibble positions count from 1 at the low end. Positions 2, 3 and 4 mask and shift bits
        /// 4-7, 8-11 and 12-15 down to the range 0-15. Any other position, including 1 and 0,
        /// returns the low nibble. For 0x1234, position 3 masks to 0x0200 and shifts by 8 to give
        /// 2, while position 1 gives 4.
        /// </summary>
        public static ushort uiExtractNibble(ushort uiValue, ushort uiNibbleLocation) {
            switch (uiNibbleLocation) {
                case 2:
                    uiValue &= 0x00f0;
                    uiValue = (ushort)(uiValue >> 4);
                    break;
                case 3:
                    uiValue &= 0x0f00;
                    uiValue = (ushort)(uiValue >> 8);
                    break;
                case 4:
                    uiValue &= 0xf000;
                    uiValue = (ushort)(uiValue >> 12);
                    break;
                default:
                    uiValue &= 0x000f;
                    break;
            }

            return uiValue;
        }

        /// <summary>
        /// For each line, splits on cDelim and appends the trimmed field at iPositionNumber to
        /// liststItem, which is not cleared first. A line with too few fields shows a message and
        /// stops the loop, so fields already appended from earlier lines stay. For "a; b ;c" with
        /// ';' and position 1 the item added is "b".
        /// </summary>
        public static void RetrieveItemInListstTrimSpaces(List<string> liststValue, char cDelim, int iPositionNumber, List<string> liststItem) {
            List<string> liststStringsParsed = new List<string>();

            foreach (var item in liststValue) {
                string[] stItems = astParseString(item, cDelim);
                if (iPositionNumber > (stItems.Count()) - 1) {
                    MessageBox.Show("RetrieveItemInListst ... The position number is too large.");
                    break;
                } else {
                    liststItem.Add(stRemoveLeadingAndTrailingSpaces(stItems[iPositionNumber]));
                }
            }
        }

        /// <summary>
        /// Appends in order without clearing the target. Passing the same list as both arguments
        /// throws, because the list is modified while it is being enumerated.
        /// </summary>
        public static void AddListstToListst(List<string> liststValue, List<string> liststAddToValue) {
            foreach (string item in liststValue) {
                liststAddToValue.Add(item);
            }
        }

        /// <summary>
        /// Rebuilt lines are collected first and copied back only after every line succeeds. An
        /// iPositionNumber past the field count of any line therefore throws
        /// IndexOutOfRangeException and leaves liststValue unchanged. "a,b,c" with ',', position 1
        /// and "X" becomes "a,X,c".
        /// </summary>
        public static void ReplaceItemInsideAllListst(List<string> liststValue, char cDelim, int iPositionNumber, string stPositionValue) {
            // This function finds a Position within the entire list and replaces its value
            // It puts the values inside a new list and then reloads it back into the old list

            List<string> liststStringsParsed = new List<string>();

            foreach (var item in liststValue) {
                string[] stStrings = astParseString(item, cDelim);

                stStrings[iPositionNumber] = stPositionValue;
                string stNewString = "";
                foreach (var stItem in stStrings)
                    stNewString += stItem + cDelim;
                // Each field was written with a trailing delimiter, so the last character is
                // always that extra delimiter.
                stNewString = stRemoveLastChar(stNewString);

                liststStringsParsed.Add(stNewString);
            }

            // The list keeps its identity; callers holding a reference to it see the rebuilt
            // lines.
            liststValue.Clear();
            foreach (var item in liststStringsParsed)
                liststValue.Add(item);
        }

        // ### This procedure removes the first item that way you can reorganize the Combobox according to various priorities.
        public static void RemoveFirstItemInsideAllListst(List<string> liststValues, List<string> liststModifiedValues, char cDelim) {
            //  The purpose of this function is to remove the combodevice parameters so that combodevices can be rearranged.

            foreach (var item in liststValues) {
                // Drops field 0 of each line and appends the rest, rejoined, to
                // liststModifiedValues, which is not cleared first; "dev,a,b" becomes "a,b".
                string[] stItem = astParseString(item, cDelim);
                string stItems = "";

                for (int i = 1; i < stItem.Count(); i++)
                    stItems += stItem[i] + cDelim;
                // A one-field line leaves stItems empty. The check keeps stRemoveLastChar from
                // being called on "", where Substring with length -1 would throw, so such a line
                // adds an empty entry.
                liststModifiedValues.Add(stItems == "" ? stItems : stRemoveLastChar(stItems));
            }
        }

        // Procedures to replace a SINGLE specific value inside a List
        public static void ReplaceListstStValue(List<string> liststValue, int iIdx, string stValue) {
            // Indexes at or past Count are ignored silently, but a negative index still reaches
            // RemoveAt and throws ArgumentOutOfRangeException. RemoveAt followed by Insert at the
            // same index has the same effect as assigning liststValue[iIdx].
            if (iIdx < liststValue.Count) {
                liststValue.RemoveAt(iIdx);
                liststValue.Insert(iIdx, stValue);
            }
        }

        public static void ReplaceListuiUIntValue(List<ushort> listuiValues, short iIdx, ushort uiValue) {
            // Only an empty list is skipped; an index outside a non-empty list throws from
            // RemoveAt.
            if (listuiValues.Count > 0) {
                listuiValues.RemoveAt(iIdx);
                listuiValues.Insert(iIdx, uiValue);
            }
        }

        /// <summary>
        /// Uses the same guard as ReplaceListuiUIntValue, for signed 16-bit values.
        /// </summary>
        public static void ReplaceListiIntValue(List<short> listiValues, short iIdx, short iValue) {
            if (listiValues.Count > 0) {
                listiValues.RemoveAt(iIdx);
                listiValues.Insert(iIdx, iValue);
            }
        }

        /// <summary>
        /// Stores a 32-bit value as two 16-bit words at separate indexes. 0x00012345 puts 0x0001 at
        /// iIndexMsb and 0x2345 at iIndexLsb. Both indexes must already exist, since only an empty
        /// list is skipped.
        /// </summary>
        public static void ReplaceListuiULongValue(List<ushort> listuiValues, short iIndexMsb, short iIndexLsb, uint ulValue) {
            if (listuiValues.Count > 0) {
                ushort uiMsbValue = (ushort)(ulValue >> 16);
                ushort uiLsbValue = (ushort)(ulValue & (0x0000ffff));

                listuiValues.RemoveAt(iIndexMsb);
                listuiValues.Insert(iIndexMsb, uiMsbValue);
                listuiValues.RemoveAt(iIndexLsb);
                listuiValues.Insert(iIndexLsb, uiLsbValue);
            }
        }

        // Procedures to deal with List values that are 2 bytes long (or int)
        public static void CopyListuiToListui(List<ushort> listuiFrom, short iFromOffset, List<ushort> listuiTo, ushort uiNumOfInts) {
            // The destination is cleared before the bounds are known. A source shorter than
            // iFromOffset + uiNumOfInts therefore throws ArgumentOutOfRangeException after leaving
            // listuiTo partly filled. With offset 2 and count 3 the copy takes items 2, 3 and 4.
            listuiTo.Clear();

            for (int i = 0; i < uiNumOfInts; i++) {
                listuiTo.Add(listuiFrom[i + iFromOffset]);
            }
        }

        // Procedures to convert lists to arrays
        public static string[] astConvertListToStringArray(List<string> alstValues) {
            // Copies element by element into a new array of the same length; an empty list gives
            // an empty array.
            int iLength = alstValues.Count();
            string[] astValues = new string[iLength];

            for (int i = 0; i < iLength; i++)
                astValues[i] = alstValues[i];

            return astValues;
        }

        /// <summary>
        /// Clears the target first, so it ends holding exactly the array's elements in order.
        /// </summary>
        public static void ConvertStringArrayToList(string[] stValues, List<string> liststValues) {
            liststValues.Clear();
            for (int i = 0; i < stValues.Count(); i++)
                liststValues.Add(stValues[i]);
        }

        /// <summary>
        /// Byte counterpart of astConvertListToStringArray.
        /// </summary>
        public static byte[] abyConvertListToByteArray(List<byte> albyValues) {
            int iLength = albyValues.Count();
            byte[] abyValues = new byte[iLength];

            for (int i = 0; i < iLength; i++)
                abyValues[i] = albyValues[i];

            return abyValues;
        }

        // Procedures to convert list values that were converted from Buffer Byte arrays ----------------------
        public static ushort uiConvertListstLsbMsbToUInt(List<string> liststValue, short idx) {
            // Reads two hex byte strings, low byte first, and combines them through BitConverter,
            // which uses the machine's byte order. On a little-endian machine ["34","12"] gives
            // 0x1234. Text that is not a hex byte makes Convert.ToByte throw, and idx + 1 must be
            // a valid index.
            string stLsb = liststValue[idx];
            string stMsb = liststValue[idx + 1];

            byte[] input = new byte[2];

            input[0] = Convert.ToByte(stLsb, 16);
            input[1] = Convert.ToByte(stMsb, 16);

            ushort uiValue = uiConvertByteLsbMsbToUInt(input, 0);
            return uiValue;
        }

        /// <summary>
        /// High byte first. On a little-endian machine ["12","34"] gives 0x1234, because
        /// uiConvertByteMsbLsbToUInt swaps the pair before BitConverter reads it.
        /// </summary>
        public static ushort uiConvertListstMsbLsbToUInt(List<string> liststValue, short idx) {
            string stMsb = liststValue[idx];
            string stLsb = liststValue[idx + 1];

            byte[] input = new byte[2];

            input[0] = Convert.ToByte(stMsb, 16);
            input[1] = Convert.ToByte(stLsb, 16);

            ushort uiValue = uiConvertByteMsbLsbToUInt(input, 0);
            return uiValue;
        }

        // Convert a string to Int
        public static int iConvertStringToInt(string stValue) {
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // outside the int range, and returns 0 for a null string.
            return Convert.ToInt32(stValue);
        }

        // Procedures to convert string values -------------------
        public static uint iConvertStringToUint(string stValue) {
            // Behaves like iConvertStringToInt for the unsigned range; a negative number throws
            // OverflowException.
            return Convert.ToUInt32(stValue);
        }

        // Convert a string to Byte array
        public static byte[] abyConvertStringToByteArray(string stValue) {
            // Returns a fixed 1000-byte buffer whatever the input length. Each char is cast to
            // byte, keeping only its low 8 bits, and the rest of the buffer stays zero. "AB" gives
            // 0x41 and 0x42 followed by 998 zeros, and a string longer than 1000 chars throws
            // IndexOutOfRangeException.
            byte[] abyValue = new byte[1000];

            char[] chars = stValue.ToCharArray();
            int iLen = stValue.Length;
            for (int i = 0; i < iLen; i++)
                abyValue[i] = (byte)chars[i];

            return abyValue;
        }
        //  End Convert values ---------------------------

        //  String remove/add value procedures -----------------------------

        public static string stConvertStringLocationToUpper(string stValue, int iLocation) {
            // Upper-cases one tab-separated field and rejoins the fields with tabs: "a\tb\tc" with
            // location 1 gives "a\tB\tc". A location at or past the field count returns the input
            // unchanged.
            string[] stValues = stValue.Split('\t');
            int iLength = stValues.Length;

            if (stValues.Length > iLocation) {
                stValues[iLocation] = stValues[iLocation].ToUpper();
                stValue = stValues[0];
                for (int i = 1; i < stValues.Length; i++)
                    stValue = stValue + "\t" + stValues[i];
            }

            return stValue;
        }

        /// <summary>
        /// Left-pads each part to at least iNumOfDigits characters: "2,3,44" with width 2
        /// gives "02,03,44". An empty input gives zeros.
        /// </summary>
        public static string stChangeNumberStringToXDigits(string stValue, char cParseChar, int iNumOfDigits) {
            // This function changes a string of numbers to "2" format ... i.e. 02 03 44

            string[] Values = astParseString(stValue, cParseChar);

            // Splitting "" gives one empty element, which is set to "0" so it is padded like any
            // other field. A field already as long as iNumOfDigits or longer is kept as it is, so
            // "123" with width 2 stays "123".
            if (stValue == "")
                Values[0] = "0";

            stValue = "";
            for (int i = 0; i < Values.Count(); i++) {
                int len = Values[i].Count();
                for (int j = len; j < iNumOfDigits; j++) {
                    Values[i] = "0" + Values[i];
                }
                stValue += Values[i] + cParseChar;
            }

            // Strips the delimiter that the loop appended after the last field.
            stValue = stRemoveLastChar(stValue);

            return stValue;
        }

        /// <summary>
        /// Takes the first field of stWords and reports where it first occurs in stInfo and how
        /// long it is. "cat dog" with ' ', searched in "a cat", gives index 2 and length 3. A field
        /// that is not found gives index -1, and an empty first field gives index 0 and length 0.
        /// </summary>
        public static void FindIdxAndLengthOfFirstWord(string stWords, char cParseChar, string stInfo, out int iIdx, out int iLength) {
            string[] stParsedWords = astParseString(stWords, cParseChar);
            iIdx = stInfo.IndexOf(stParsedWords[0]);
            iLength = stParsedWords[0].Length;
        }

        /// <summary>
        /// The post-increment compares the old length and then counts up, so one zero is added per
        /// missing character. "7" with 3 goes 1&lt;3 to "07", then 2&lt;3 to "007", then stops.
        /// Input already at or above iMaxLength is returned unchanged.
        /// </summary>
        public static string stAddLeadingZeros(string stValue, int iMaxLength) {
            int iLength = stValue.Length;

            while (iLength++ < iMaxLength)
                stValue = "0" + stValue;

            return stValue;
        }

        /// <summary>
        /// Uses the same padding loop as stAddLeadingZeros with any character: "5" with '*' and 3
        /// gives "**5".
        /// </summary>
        public static string stAddLeadingChars(string stValue, char cChar, int iMaxLength) {
            int iLength = stValue.Length;

            while (iLength++ < iMaxLength)
                stValue = cChar + stValue;

            return stValue;
        }

        /// <summary>
        /// Pads on the right with the same count rule: "ab" with '.' and 4 gives "ab..".
        /// </summary>
        public static string stAddTrailingChars(string stValue, char cChar, int iMaxLength) {
            int iLength = stValue.Length;

            while (iLength++ < iMaxLength)
                stValue += cChar;

            return stValue;
        }

        /// <summary>
        /// Reverses UTF-16 chars in order. stParseStringEnd and boVerifyStringEnd use it to work
        /// from the end of a string.
        /// </summary>
        public static string stReverseString(string stValue) {
            char[] charArray = stValue.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Swaps one delimiter for another by splitting and rejoining: "a-b-c" with '-' and ' '
        /// gives "a b c". Because Split yields at least one element, the rebuilt text always ends
        /// with cFinalDelim, so removing the last char never meets an empty string.
        /// </summary>
        public static string stReplaceDelimsInsideString(string stContent, char cDelim, char cFinalDelim) {
            string[] stStrings = astParseString(stContent, cDelim);
            stContent = "";

            foreach (var stItem in stStrings)
                stContent += stItem + cFinalDelim;
            stContent = stRemoveLastChar(stContent);

            return stContent;
        }

        /// <summary>
        /// Sets the field at iPositionNumber and rewrites stContent through the ref parameter:
        /// "a,b,c" with ',', position 2 and "Z" gives "a,b,Z". A position past the last field
        /// throws before stContent is altered.
        /// </summary>
        public static void ReplaceItemInsideString(ref string stContent, char cDelim, int iPositionNumber, string stPositionValue) {
            string[] stStrings = astParseString(stContent, cDelim);

            stStrings[iPositionNumber] = stPositionValue;
            stContent = "";
            foreach (var stItem in stStrings)
                stContent += stItem + cDelim;
            stContent = stRemoveLastChar(stContent);
        }

        /// <summary>
        /// Replaces every occurrence, not only the first: "a.b.c" with '.' and '-' gives "a-b-c".
        /// </summary>
        public static string stReplaceFirstCharWithSecondChar(string stValue, char cFirstChar, char cSecondChar) {
            stValue = stValue.Replace(cFirstChar, cSecondChar);
            return stValue;
        }

        /// <summary>
        /// Changes the caller's array in place and returns the same array object.
        /// </summary>
        public static string[] astReplaceTabsWithCharInArray(string[] astValue, char cChar) {
            for (int i = 0; i < astValue.Length; i++)
                astValue[i] = astValue[i].Replace('\t', cChar);

            return astValue;
        }

        /// <summary>
        /// Trims '.' from both ends after replacing tabs, whatever cChar is, and returns "..." when
        /// nothing remains. With '.', "a\tb" gives "a.b", and "\t\t" gives "..", which trims to ""
        /// and then becomes "...".
        /// </summary>
        public static string stReplaceTabsWithCharAndReduce(string stValue, char cChar) {
            string stNewValue = stValue.Replace('\t', cChar);
            stNewValue = stNewValue.Trim('.');
            if (stNewValue == "")
                stNewValue = "...";
            return stNewValue;
        }

        /// <summary>
        /// Only input that is already empty becomes "..."; nothing is trimmed, so "\t" with " "
        /// gives a single space.
        /// </summary>
        public static string stReplaceTabsWithSpacesAndReduce(string stValue, string stReplacementString) {
            stValue = stValue.Replace("\t", stReplacementString);
            if (stValue == "")
                stValue = "...";
            return stValue;
        }

        /// <summary>
        /// Behaves like stConvertStringLocationToUpper: one tab-separated field is upper-cased, and
        /// an index at or past the field count leaves the string as it was.
        /// </summary>
        public static string stConvertXTabbedItemToUpper(string stValue, int iTabbedNumber) {
            string[] stValues = stValue.Split('\t');
            int iLength = stValues.Length;

            if (stValues.Length > iTabbedNumber) {
                stValues[iTabbedNumber] = stValues[iTabbedNumber].ToUpper();
                stValue = stValues[0];
                for (int i = 1; i < stValues.Length; i++)
                    stValue = stValue + "\t" + stValues[i];
            }

            return stValue;
        }

        /// <summary>
        /// Each pass trims trailing '\n', then '\r', then spaces, and extra passes catch characters
        /// hidden behind a later kind. "x\n \n" needs two passes. Pass one leaves "x\n", because
        /// the space is trimmed after the '\n' check; pass two gives "x". Zero attempts return the
        /// input unchanged.
        /// </summary>
        public static string stRemoveTrailingSpacesLfCr(string stValue, int iNumOfAttempts) {
            for (int i = 0; i < iNumOfAttempts; i++) {
                stValue = stValue.TrimEnd('\n');
                stValue = stValue.TrimEnd('\r');
                stValue = stValue.TrimEnd(' ');
            }

            return stValue;
        }

        /// <summary>
        /// String.Remove throws ArgumentOutOfRangeException when the count exceeds the length; a
        /// count of 0 returns the input.
        /// </summary>
        public static string stRemoveXCharsFromFront(string stValue, int iNumOfCharsToRemove) {
            stValue = stValue.Remove(0, iNumOfCharsToRemove);
            return stValue;
        }

        /// <summary>
        /// Callers use this to drop a delimiter they appended. An empty string makes Substring
        /// receive length -1 and throw ArgumentOutOfRangeException.
        /// </summary>
        public static string stRemoveLastChar(string stValue) {
            stValue = stValue.Substring(0, stValue.Length - 1);
            return stValue;
        }

        /// <summary>
        /// Trims whitespace first, so "  " and "\t" count as blank; a null string throws.
        /// </summary>
        public static bool boBlankStringReturnTrue(string stValue) {
            stValue = stValue.Trim();
            if (stValue == "")
                return true;
            return false;
        }
        /// <summary>
        /// Splitting on single spaces turns each run of spaces into empty fields, which are
        /// skipped, so "a   b " becomes "a b". Tabs between words stay inside the fields.
        /// </summary>
        public static string stRemoveExtraSpacesBetweenValues(string stValue) {
            string[] stWords = astParseString(stValue, ' ');

            stValue = "";
            for (int i = 0; i < stWords.Count(); i++) {
                if (stWords[i] != "")
                    stValue = stValue + stWords[i] + " ";
            }
            stValue = stRemoveLeadingAndTrailingSpaces(stValue);
            return stValue;
        }

        /// <summary>
        /// String.Trim removes all leading and trailing whitespace, not only spaces.
        /// </summary>
        public static string stRemoveLeadingAndTrailingSpaces(string stValue) {
            stValue = stValue.Trim();
            return stValue;
        }

        /// <summary>
        /// "000" becomes "", since every leading '0' goes. The date helpers use this to drop a
        /// leading zero from the day at the front.
        /// </summary>
        public static string stRemoveLeadingZeros(string stValue) {
            stValue = stValue.TrimStart('0');
            return stValue;
        }

        /// <summary>
        /// "--a-b--" with '-' gives "a-b"; occurrences inside the text stay.
        /// </summary>
        public static string stRemoveLeadingAndTrailingChar(string stValue, char cCharToRemove) {
            stValue = stValue.TrimStart(cCharToRemove);
            stValue = stValue.TrimEnd(cCharToRemove);
            return stValue;
        }

        /// <summary>
        /// "0012" gives "12" and "000" gives "0", so a zero value keeps one digit.
        /// </summary>
        public static string stRemoveLeadingZerosLeaveOneZero(string stValue) {
            stValue = stValue.TrimStart('0');
            if (stValue == "")
                stValue = "0";
            return stValue;
        }

        /// <summary>
        /// "2.50" gives "2.5"; a string made only of zeros gives "0".
        /// </summary>
        public static string stRemoveTrailingZerosLeaveOneZero(string stValue) {
            stValue = stValue.TrimEnd('0');
            if (stValue == "")
                stValue = "0";
            return stValue;
        }

        /// <summary>
        /// Keeps everything before the first '.', so "a.b.txt" gives "a", a name without a dot is
        /// returned whole, and ".cfg" gives "".
        /// </summary>
        public static string stRemoveDotExtension(string stValue) {
            string[] astValues = stValue.Split('.');
            string stNewValue = astValues[0];

            return stNewValue;
        }

        /// <summary>
        /// Removes every trailing dot: "ab..." gives "ab".
        /// </summary>
        public static string stRemoveTrailingDot(string stValue) {
            stValue = stValue.TrimEnd('.');
            return stValue;
        }

        /// <summary>
        /// Keeps each character that Double.TryParse accepts on its own, such as digits: "R12k5"
        /// gives "125". A lone sign or decimal point does not parse, so those characters are
        /// dropped.
        /// </summary>
        public static string stRemoveLettersReturnNumbers(string stValue) {
            string stNewValue = "";
            for (int i = 0; i < stValue.Length; i++) {
                if (boValidNumberReturnsTrue(stValue.Substring(i, 1)))
                    stNewValue += stValue.Substring(i, 1);
            }
            return stNewValue;
        }

        /// <summary>
        /// Removes at most one leading empty entry by shifting everything left one place and
        /// blanking the last slot. The array length never changes, and the caller's array is edited
        /// in place. ["","a","b"] becomes ["a","b",""], while ["","","a"] becomes ["","a",""]. An
        /// empty array throws on the first check.
        /// </summary>
        public static string[] astRemoveLeadingEmptyArrayValues(string[] astValue) {
            if (astValue[0] == "") {
                for (int i = 0; i < (astValue.Length - 1); i++)
                    astValue[i] = astValue[i + 1];
                astValue[astValue.Length - 1] = "";
            }

            return astValue;
        }

        /// <summary>
        /// Counts trailing empty entries in a reversed copy. The loop stops one short of the end,
        /// so the first element is never counted and at least one entry survives. ["a","",""]
        /// becomes ["a"], and ["",""] becomes [""]. Array.Resize makes a new array, so the caller
        /// sees the result only through the return value.
        /// </summary>
        public static string[] astRemoveTrailingEmptyArrayValues(string[] astValue) {
            // This function is necessary when arrays are converted from lists

            string[] astValueReversed = astValue.Reverse().ToArray();
            int iNumOfTrailingEmpties = 0;
            for (int i = 0; i < (astValueReversed.Length - 1); i++) {
                if (astValueReversed[i] == "")
                    iNumOfTrailingEmpties++;
                else
                    break;
            }

            int iNumOfLeadingValues = astValue.Length - iNumOfTrailingEmpties;
            Array.Resize(ref astValue, iNumOfLeadingValues);

            return astValue;
        }

        /// <summary>
        /// Splitting on the character and concatenating the pieces drops every occurrence:
        /// "1,000,000" with ',' gives "1000000".
        /// </summary>
        public static string stRemoveChars(string stValue, char cValue) {
            string[] stValues = stValue.Split(cValue);
            string stNewValue = stValues[0];
            for (int i = 1; i < stValues.Length; i++)
                stNewValue += stValues[i];
            return stNewValue;
        }

        /// <summary>
        /// Edits the caller's array in place, applying stRemoveBlanksAndDashesReturnLowerCase to
        /// each entry.
        /// </summary>
        public static string[] astRemoveBlanksAndDashesReturnLowerCaseArray(string[] astValue) {
            for (int i = 0; i < astValue.Length; i++) {
                astValue[i] = stRemoveBlanksAndDashesReturnLowerCase(astValue[i]);
            }
            return astValue;
        }

        /// <summary>
        /// Normalizes text for comparison. It trims, lowercases with the current culture, then
        /// removes every space and every '-', so " Foo Bar-Baz " gives "foobarbaz". Tabs inside the
        /// text are kept.
        /// </summary>
        public static string stRemoveBlanksAndDashesReturnLowerCase(string stValue) {
            stValue = stValue.Trim();
            stValue = stValue.ToLower();

            string[] stValues = stValue.Split(' ');
            string stNewValue = stValues[0];
            for (int i = 1; i < stValues.Length; i++)
                stNewValue += stValues[i];

            stValues = stNewValue.Split('-');
            stNewValue = stValues[0];
            for (int i = 1; i < stValues.Length; i++)
                stNewValue += stValues[i];

            return stNewValue;
        }

        /// <summary>
        /// In-place counterpart of stRemoveBlanksReturnLowerCase for arrays.
        /// </summary>
        public static string[] astRemoveBlanksReturnLowerCaseArray(string[] astValue) {
            for (int i = 0; i < astValue.Length; i++) {
                astValue[i] = stRemoveBlanksReturnLowerCase(astValue[i]);
            }

            return astValue;
        }

        /// <summary>
        /// Works like stRemoveBlanksAndDashesReturnLowerCase but keeps dashes: "A-B C" gives
        /// "a-bc".
        /// </summary>
        public static string stRemoveBlanksReturnLowerCase(string stValue) {
            stValue = stValue.Trim();
            stValue = stValue.ToLower();

            string[] stValues = stValue.Split(' ');
            string stNewValue = stValues[0];
            for (int i = 1; i < stValues.Length; i++)
                stNewValue += stValues[i];

            return stNewValue;
        }

        public static string stRemoveLeadingAndTrailingSpacesDbNoNulls(string stValue) {
            // This procedure is necessary because Postgre needs at least one value in the cell
            stValue = stValue.Trim();
            // Empty or whitespace-only input becomes one space rather than "", so the returned
            // value is never empty.
            if (stValue == "")
                stValue = " ";
            return stValue;
        }

        /// <summary>
        /// String.Contains uses ordinal, case-sensitive matching, and an empty stFindValue is found
        /// in any string.
        /// </summary>
        public static bool boFindStringYes(string stValue, string stFindValue) {
            if (stValue.Contains(stFindValue))
                return true;
            return false;
        }

        /// <summary>
        /// Reversing both strings turns an ends-with test into a starts-with test on the first
        /// stVerifyValue.Length characters. "file.txt" and "txt" reverse to "txt.elif" and "txt",
        /// which match. A stVerifyValue longer than stValue makes Substring throw.
        /// </summary>
        public static bool boVerifyStringEnd(string stValue, string stVerifyValue) {
            // This function is limited because it works backwards on an alphabetical basis

            stValue = stReverseString(stValue);
            stVerifyValue = stReverseString(stVerifyValue);

            if ((stValue.Substring(0, stVerifyValue.Length)) == stVerifyValue)
                return true;

            return false;
        }

        /// <summary>
        /// "" is rejected up front. Otherwise Int64.TryParse with its default style accepts
        /// surrounding whitespace and a leading sign, so "-12" passes while "1.5" and "12k" fail.
        /// </summary>
        public static bool boStringIsIntOrLongReturnTrue(string stValue) {
            if (stValue == "")
                return false;

            long l;
            return Int64.TryParse(stValue, out l);
        }

        /// <summary>
        /// Both bounds are exclusive, and every failure falls back to iDefault. With min 0, max 10
        /// and default 5, "3" gives 3, while "0", "10" and "x" all give 5.
        /// </summary>
        public static int iSetStringToIntBetweenMinMax(string stValue, int iMin, int iMax, int iDefault) {
            int iValue;

            if (Int32.TryParse(stValue, out iValue) == true) {
                if (iValue <= iMin)
                    iValue = iDefault;
                else if (iValue >= iMax)
                    iValue = iDefault;
            } else
                iValue = iDefault;

            return iValue;
        }

        public static bool boIsNumberOrDecimalCheck(string stValue) {
            // This function checks for ints and doubles (not decimals)
            if (stValue.Contains(","))
                return false;

            // Commas are refused even though Double.TryParse would take them as group separators,
            // and a lone "." is accepted so text being typed can start with a fraction. Text such
            // as "3." or "2.5" passes through TryParse itself.
            double dValue;
            bool boReturnResult = Double.TryParse(stValue, out dValue);

            if (!boReturnResult) {
                if (stValue == ".")
                    return true;
            }

            return boReturnResult;
        }

        public static bool boValidNumberReturnsTrue(string stValue) {
            // This function checks for ints and doubles (not decimals)
            double dValue;
            // Parses with the current culture and Double.TryParse's default style. Leading or
            // trailing whitespace, a sign, group separators and exponents such as "1e3" are all
            // accepted.
            bool boReturnResult = Double.TryParse(stValue, out dValue);
            return boReturnResult;
        }

        /// <summary>
        /// NumberStyles.HexNumber takes bare hex digits with optional surrounding whitespace: "ff"
        /// and "1A2B" pass, while "0xff" and "" fail.
        /// </summary>
        public static bool boIsHexNumberCheck(string stValue) {
            Int32 iValue;
            bool boReturnResult = Int32.TryParse(stValue, System.Globalization.NumberStyles.HexNumber,
                                                 null, out iValue);
            return boReturnResult;
        }

        /// <summary>
        /// Splits on lowercase 'r' and requires every piece to parse as an integer. "4r7" and "47"
        /// pass, while "4R7", "r" and "" fail because a piece is not a number or is empty. The loop
        /// stops at the first failing piece.
        /// </summary>
        public static bool boIsResistorNumberCheck(string stValue) {
            long l;
            bool boValue = false;

            string[] stValues = stValue.Split('r');

            for (int i = 0; i < stValues.Length; i++) {
                if ((boValue = Int64.TryParse(stValues[i], out l)) == false)
                    break;
            }

            return boValue;
        }

        /// <summary>
        /// Applies the same per-character Double.TryParse filter as stRemoveLettersReturnNumbers:
        /// "A12-b3" gives "123".
        /// </summary>
        public static string stExtractNumbers(string stValue) {
            string stNewValue = "";
            for (int i = 0; i < stValue.Length; i++) {
                if (boValidNumberReturnsTrue(stValue.Substring(i, 1)))
                    stNewValue += stValue.Substring(i, 1);
            }

            return stNewValue;
        }

        /// <summary>
        /// Everything before the first character that parses as a number goes to stLetter, and the
        /// rest from that character on goes to stNum. "AB12" gives "AB" and "12"; "A1B" gives "A"
        /// and "1B" and still returns true. The result is false when either part is empty, as with
        /// "12" or "AB".
        /// </summary>
        public static bool boSplitAlphanumeric(string stValue, out string stLetter, out string stNum) {
            stLetter = "";
            stNum = "";

            int iStrLength = stValue.Length;
            int j;
            for (j = 0; j < iStrLength; j++) {
                if (!boValidNumberReturnsTrue(stValue.Substring(j, 1)))
                    stLetter = stLetter + stValue.Substring(j, 1);
                else
                    break;
            }
            stNum = stValue.Substring(j);

            if (stLetter == "")
                return false;

            if (stNum == "")
                return false;

            return true;
        }

        /// <summary>
        /// Orders strings by length first and alphabetically within each length, so "a2" comes
        /// before "a10". Lengths from shortest to longest are visited in turn, and the strings of
        /// that length are sorted with the default comparer and moved to the output.
        /// ["a10","b1","a2"] gives ["a2","b1","a10"], and an empty array returns an empty array.
        /// </summary>
        public static string[] astSortAlphanumeric(string[] astValue) {
            List<string> liststReturnValues = new List<string>();
            List<string> liststSortedValues = new List<string>();

            int iShortest = 100;
            int iLargest = 0;
            int iLoop;
            int j;

            for (j = 0; j < astValue.Length; j++) {
                if (astValue[j].Length < iShortest)
                    iShortest = astValue[j].Length;

                if (astValue[j].Length > iLargest)
                    iLargest = astValue[j].Length;
            }

            iLoop = iShortest;

            for (int j2 = 0; j2 <= iLargest - iShortest; j2++) {
                for (int j3 = 0; j3 < astValue.Length; j3++) {
                    if (astValue[j3].Length == iLoop)
                        liststReturnValues.Add(astValue[j3]);
                }

                liststReturnValues.Sort();

                int iListLength = liststReturnValues.Count;

                for (int i = 0; i < iListLength; i++) {
                    // Taking item 0 and removing it each time empties the group list for the next
                    // length.
                    liststSortedValues.Add(liststReturnValues[0]);
                    liststReturnValues.RemoveAt(0);
                }

                iLoop++;
                // Setting j2 past its bound ends the loop once the longest length is done.
                if (iLoop > iLargest)
                    j2 = 100;
            }

            return astConvertListToStringArray(liststSortedValues);
        }

        /// <summary>
        /// Sorts the caller's array in place. Through the ref argument to stParseString, it also
        /// overwrites each element with the text after its first cParseChar, so the caller's array
        /// comes back changed. The prefixes before the delimiter are grouped by length, shortest
        /// first, and each entry is rejoined as prefix, delimiter and remainder. An entry without
        /// the delimiter gains one, so "x" becomes "x:" for ':'. Two entries with the same prefix
        /// make Dictionary.Add throw ArgumentException.
        /// </summary>
        public static string[] astSortAlphanumericParsed(string[] astValue, char cParseChar) {
            Array.Sort(astValue);

            string[] astLetter = new string[astValue.Length];
            string[] astNum = new string[astValue.Length];

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            List<string> liststReturnValues = new List<string>();

            int iEndArray = astValue.Length;
            for (int i = 0; i < iEndArray; i++) {
                astLetter[i] = stParseString(ref astValue[i], cParseChar);
                astNum[i] = astValue[i];
            }

            int iShortest = 100;
            int iLargest = 0;
            int j;

            for (j = 0; j < astLetter.Length; j++) {
                if (astLetter[j].Length < iShortest)
                    iShortest = astLetter[j].Length;

                if (astLetter[j].Length > iLargest)
                    iLargest = astLetter[j].Length;
            }

            int iLoop = iShortest;

            for (int j2 = 0; j2 <= iLargest - iShortest; j2++) {
                for (int j3 = 0; j3 < astLetter.Length; j3++) {
                    if (astLetter[j3].Length == iLoop)
                        dictionary.Add(astLetter[j3], astNum[j3]);
                }

                var dd = dictionary.Keys.OrderBy(dict => dictionary[dict]);

                foreach (var d in dictionary)
                    liststReturnValues.Add(d.Key + cParseChar + d.Value);

                dictionary.Clear();

                iLoop++;
                if (iLoop > iLargest)
                    j2 = 100;
            }

            string[] astSortedParsedValues = astConvertListToStringArray(liststReturnValues);
            return astSortedParsedValues;
        }

        /// <summary>
        /// Random.Next excludes the upper bound, so (1, 27) yields 1 to 26. An iMaxNum below
        /// iMinNum throws ArgumentOutOfRangeException.
        /// </summary>
        public static int iRandomNum(int iMinNum, int iMaxNum) {
            Random Rand = new Random();
            int iNum = Rand.Next(iMinNum, iMaxNum);
            return iNum;
        }

        public static char cRandomAlphabet(string stUpperLowerCase) {
            int iNum;
            char cChar;
            // Picks numbers 1 to 26, 'a' to 'z': the upper bound of iRandomNum is exclusive.
            iNum = iRandomNum(1, 27);
            cChar = cConvertNumberToAlphabet(iNum);
            // The case argument is lowercased before the test, so "Upper" and "UPPER" select upper
            // case; any other text gives lower case.
            stUpperLowerCase = stUpperLowerCase.ToLower();
            if (stUpperLowerCase == "upper" || stUpperLowerCase == "upper")
                cChar = char.ToUpper(cChar);
            return cChar;
        }

        public static string stRandomAlphabet(string stUpperLowerCase) {
            // cRandomAlphabet already applies the case choice, so the second ToUpper leaves the
            // letter as it is. The letter is returned as a one-character string.
            char cChar = cRandomAlphabet(stUpperLowerCase);
            stUpperLowerCase = stUpperLowerCase.ToLower();
            if (stUpperLowerCase == "upper" || stUpperLowerCase == "upper")
                cChar = char.ToUpper(cChar);
            return cChar.ToString();
        }

        /// <summary>
        /// Counts up from 'a' iNum - 1 times, so 1 gives 'a' and 26 gives 'z'. Zero or any negative
        /// number gives 'a', since the loop does not run. Values past 26 continue into the
        /// characters after 'z', so 27 gives '{'.
        /// </summary>
        public static char cConvertNumberToAlphabet(int iNum) {
            iNum--;
            char cAlpha = 'a';

            for (int i = 0; i < iNum; i++)
                cAlpha++;
            return cAlpha;
        }

        /// <summary>
        /// Divides in double and rounds with Math.Round's default to-even rule. 5/2 = 2.5 gives 2,
        /// 7/2 = 3.5 gives 4, and 7/3 gives 2.
        /// </summary>
        public static int iRoundIntDivisor(int iNum, int iDivisor) {
            int iAnswer;
            double dNum;
            double dDivisor;

            dNum = iNum;
            dDivisor = iDivisor;
            iAnswer = (int)Math.Round(dNum / dDivisor);

            return iAnswer;
        }

        /// <summary>
        /// Performs the same test as boBlankStringReturnTrue; whitespace-only text counts as empty.
        /// </summary>
        public static bool boVerifyEmptyString(string stValue) {
            stValue = stValue.Trim();
            if (stValue == "")
                return true;

            return false;
        }

        /// <summary>
        /// Cleans up text typed into a numeric box. Empty text stays empty. Text that does not
        /// parse loses its last character, so "12a" becomes "12", and only one character goes per
        /// call. Text containing a '.' is cut to its integer part without a range check, so "3.7"
        /// becomes "3". Other numbers are clamped: with min 1 and max 100, "250" becomes "100" and
        /// "0" becomes "1".
        /// </summary>
        public static string stVerifyStValidIntOrLongOrBlank(string stValue, uint uiMin, uint uiMax) {
            if (stValue == "")
                return stValue;

            if (boValidNumberReturnsTrue(stValue) == false)
                stValue = stValue.Remove(stValue.Length - 1);
            else if (stValue.Contains(".")) {
                string[] stValues = stValue.Split('.');
                stValue = stValues[0];
            } else {
                double dValue = Convert.ToDouble(stValue);
                if (dValue < uiMin)
                    stValue = uiMin.ToString();
                else if (dValue > uiMax)
                    stValue = uiMax.ToString();
            }

            return stValue;
        }

        /// <summary>
        /// Applies the same cleanup to hex text. Text that Int32 hex parsing rejects loses its last
        /// character, and valid text is parsed as a 16-bit value and compared with the bounds. The
        /// replacement for an out-of-range value is uiMin or uiMax formatted by uint.ToString().
        /// </summary>
        public static string stVerifyStValidHexOrBlank(string stValue, uint uiMin, uint uiMax) {
            if (stValue == "")
                return stValue;
            if (boIsHexNumberCheck(stValue) == false)
                stValue = stValue.Remove(stValue.Length - 1);
            else {
                ushort uiValue = ushort.Parse(stValue, System.Globalization.NumberStyles.AllowHexSpecifier);
                if (uiValue < uiMin)
                    stValue = uiMin.ToString();
                else if (uiValue > uiMax)
                    stValue = uiMax.ToString();
            }

            return stValue;
        }

        /// <summary>
        /// Unlike the OrBlank variant, empty text becomes dMin. Invalid text loses its last
        /// character, extra fraction digits are cut rather than rounded, a lone "." becomes dMin,
        /// and anything left is clamped. With min 0, max 10 and 2 digits, "3.14159" gives "3.14",
        /// "12" gives "10" and "." gives "0".
        /// </summary>
        public static string stVerifyStValidDouble(string stValue, double dMin, double dMax, ushort uiDecimalDigits) {
            if (stValue == "")
                stValue = dMin.ToString();
            else if (boIsNumberOrDecimalCheck(stValue) == false)
                stValue = stValue.Remove(stValue.Length - 1);
            else {
                if (stValue.Contains(".")) {
                    string[] stValues = stValue.Split('.');
                    // Only the part after the first '.' is checked; stValues[1] exists because the
                    // text contains a '.'.
                    if (stValues[1].Length > uiDecimalDigits) {
                        stValues[1] = stValues[1].Remove(uiDecimalDigits);
                        stValue = stValues[0] + "." + stValues[1];
                    }
                }

                if (stValue == ".")
                    stValue = dMin.ToString();
                else {
                    double dValue = Convert.ToDouble(stValue);
                    if (dValue < dMin)
                        stValue = dMin.ToString();
                    else if (dValue > dMax)
                        stValue = dMax.ToString();
                }
            }
            return stValue;
        }

        /// <summary>
        /// Blank-tolerant form of stVerifyStValidDouble. "" stays "", and "." or "0." are left
        /// alone so a fraction can still be typed after them. With 2 digits, "5.123" becomes
        /// "5.12"; other values are clamped to dMin..dMax.
        /// </summary>
        public static string stVerifyStValidDoubleOrBlank(string stValue, double dMin, double dMax, ushort uiDecimalDigits) {
            if (stValue == "")
                return stValue;

            if (boIsNumberOrDecimalCheck(stValue) == false)
                stValue = stValue.Remove(stValue.Length - 1);
            else {
                if (stValue.Contains(".")) {
                    string[] stValues = stValue.Split('.');
                    if (stValues[1].Length > uiDecimalDigits) {
                        stValues[1] = stValues[1].Remove(uiDecimalDigits);
                        stValue = stValues[0] + "." + stValues[1];
                    }
                }

                if ((stValue != ".") && (stValue != "0.")) {
                    double dValue = Convert.ToDouble(stValue);
                    if (dValue < dMin)
                        stValue = dMin.ToString();
                    else if (dValue > dMax)
                        stValue = dMax.ToString();
                }
            }
            return stValue;
        }
        //  End Value Boolean procedures -----------------------------

        //  Convert values -------------------------------

        public static void SwapBytes(byte[] abyBuf, int iLocation) {
            // Swaps abyBuf[iLocation] and abyBuf[iLocation + 1] in place; both indexes must be
            // inside the buffer.
            byte byValue = abyBuf[iLocation];
            abyBuf[iLocation] = abyBuf[iLocation + 1];
            abyBuf[iLocation + 1] = byValue;
        }

        /// <summary>
        /// Compares indexes from iStartNum up to iNumOfChars - 1, so iNumOfChars acts as an end
        /// index: start 2 with 5 compares indexes 2, 3 and 4. A start at or past that end returns
        /// true without comparing anything.
        /// </summary>
        public static bool boConfirmByteArraysMatch(byte[] ByteBuf1, byte[] ByteBuf2, int iStartNum, int iNumOfChars) {
            for (int i = iStartNum; i < iNumOfChars; i++) {
                if (ByteBuf1[i] != ByteBuf2[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a big-endian 16-bit value by swapping the pair, letting BitConverter read it, and
        /// swapping back so the caller's buffer ends unchanged. On a little-endian machine FF FE
        /// gives 0xFFFE, which is returned as -2.
        /// </summary>
        public static int iConvertByteMsbLsbToInt(byte[] abyBuf, int iLocation) {
            SwapBytes(abyBuf, iLocation);
            short i = BitConverter.ToInt16(abyBuf, iLocation);
            SwapBytes(abyBuf, iLocation);

            return i;
        }

        /// <summary>
        /// Uses the same swap, read and swap back as iConvertByteMsbLsbToInt, unsigned: bytes 12 34
        /// give 0x1234 on a little-endian machine.
        /// </summary>
        public static ushort uiConvertByteMsbLsbToUInt(byte[] abyBuf, int iLocation) {
            ushort ui = 0;
            // Returns 0 unless both bytes, at iLocation and iLocation+1, are in the buffer.
            if (abyBuf.Length > iLocation + 1) {
                SwapBytes(abyBuf, iLocation);
                ui = BitConverter.ToUInt16(abyBuf, iLocation);
                SwapBytes(abyBuf, iLocation);
            }
            return ui;
        }

        /// <summary>
        /// BitConverter reads in the machine's order, so on a little-endian machine bytes 34 12
        /// give 0x1234 with no swap.
        /// </summary>
        public static ushort uiConvertByteLsbMsbToUInt(byte[] abyBuf, int iLocation) {
            ushort ui = BitConverter.ToUInt16(abyBuf, iLocation);
            return ui;
        }

        /// <summary>
        /// Signed form: on a little-endian machine FE FF gives -2.
        /// </summary>
        public static short iConvertByteLsbMsbToInt(byte[] abyBuf, int iLocation) {
            short i = BitConverter.ToInt16(abyBuf, iLocation);
            return i;
        }

        /// <summary>
        /// The result array has iNumOfChars slots, but only the first iNumOfChars / 2 are filled,
        /// one per big-endian byte pair, and the rest stay 0. For the 4 bytes 00 01 FF FF the array
        /// is [1, -1, 0, 0]. Each pair is swapped back after reading, so abyBuf ends unchanged.
        /// </summary>
        public static int[] aiConvertByteArrayMsbLsbToIntArray(byte[] abyBuf, int iNumOfChars) {
            int[] aiValue = new int[iNumOfChars];
            int iNumOfValues = iNumOfChars / 2;
            for (int i = 0; i < iNumOfValues; i++) {
                SwapBytes(abyBuf, i * 2);
                short Value = BitConverter.ToInt16(abyBuf, i * 2);
                aiValue[i] = Value;
                SwapBytes(abyBuf, i * 2);
            }

            return aiValue;
        }

        /// <summary>
        /// Appends one big-endian value per byte pair, starting at uiPosition, while i stays below
        /// abyBuf.Length - 2. For a 6-byte buffer from 0 that reads the pairs at 0 and 2. The
        /// target list is not cleared first.
        /// </summary>
        public static void uiConvertByteArrayMsbLsbToListUInt(byte[] abyBuf, ushort uiPosition, List<ushort> uilistValuesReturned) {
            for (int i = uiPosition; i < (abyBuf.Length - 2); i += 2)
                uilistValuesReturned.Add(uiConvertByteMsbLsbToUInt(abyBuf, i));
        }

        /// <summary>
        /// Combines two words into 32 bits and reads them as signed. The multiply runs in int and,
        /// in the default unchecked context, wraps for high words of 0x8000 and up, giving the same
        /// bits as the unsigned result. 0x0001 and 0x0002 give 65538; 0xFFFF and 0xFFFE give -2.
        /// </summary>
        public static int lConvertUintMsbLsbToLong(ushort uiValueMsb, ushort uiValueLsb) {
            uint ulValue = (uint)((uiValueMsb * 65536) + uiValueLsb);
            int iValue = (int)ulValue;

            return iValue;
        }

        /// <summary>
        /// Uses the same arithmetic as lConvertUintMsbLsbToLong with the low word passed first.
        /// </summary>
        public static int lConvertUintLsbMsbToLong(ushort uiValueLsb, ushort uiValueMsb) {
            uint ulValue = (uint)((uiValueMsb * 65536) + uiValueLsb);
            int iValue = (int)ulValue;

            return iValue;
        }

        /// <summary>
        /// Unsigned form: 0xFFFF and 0xFFFE give 4294967294.
        /// </summary>
        public static uint ulConvertUintMsbLsbToULong(ushort uiValueMsb, ushort uiValueLsb) {
            uint ulValue = (uint)((uiValueMsb * 65536) + uiValueLsb);

            return ulValue;
        }

        /// <summary>
        /// Works like ulConvertUintMsbLsbToULong with the low word passed first.
        /// </summary>
        public static uint ulConvertUintLsbMsbToULong(ushort uiValueLsb, ushort uiValueMsb) {
            uint ulValue = (uint)((uiValueMsb * 65536) + uiValueLsb);

            return ulValue;
        }

        /// <summary>
        /// Formats the char's code as uppercase hex with at least two digits: 'A' gives "41" and
        /// '\t' gives "09". Chars above 0xFF give three or four digits, which are kept.
        /// </summary>
        public static string stConvertCharToHexString(char cValue) {
            int iValue = cValue;
            string stHexOut = string.Format("{0:X}", iValue);
            if (stHexOut.Count() < 2)
                stHexOut = "0" + stHexOut;

            return stHexOut;
        }

        /// <summary>
        /// Prefixes the two-digit form with "0X": 'A' gives "0X41".
        /// </summary>
        public static string stConvertCharTo0XHexString(char cValue) {
            string stValue = stConvertCharToHexString(cValue);
            stValue = "0X" + stValue;
            return stValue;
        }

        /// <summary>
        /// Always gives four uppercase digits for a 16-bit value: 0x2A gives "002A".
        /// </summary>
        public static string stConvertUintToHexString(ushort uiValue) {
            string HexDigit = uiValue.ToString("X");

            while (HexDigit.Length < 4)
                HexDigit = "0" + HexDigit;

            return HexDigit;
        }

        /// <summary>
        /// BitConverter gives the machine's order, and the swap makes it high byte first on a
        /// little-endian machine, so 0x1234 gives [0x12, 0x34].
        /// </summary>
        public static byte[] abyConvertUintToByteArrayMsbLsb(ushort uiValue) {
            byte[] abyValue = BitConverter.GetBytes(uiValue);
            SwapBytes(abyValue, 0);

            return abyValue;
        }

        /// <summary>
        /// No swap is done, so on a little-endian machine 0x1234 gives [0x34, 0x12].
        /// </summary>
        public static byte[] abyConvertUintToByteArrayLsbMsb(ushort uiValue) {
            byte[] abyValue = BitConverter.GetBytes(uiValue);
            return abyValue;
        }

        /// <summary>
        /// Reinterprets the 16 bits as signed by going through bytes: 0xFFFF gives -1 and 0x8000
        /// gives -32768.
        /// </summary>
        public static short iConvertUintToInt(ushort uiValue) {
            byte[] abyValue = BitConverter.GetBytes(uiValue);
            short iValue = BitConverter.ToInt16(abyValue, 0);
            return iValue;
        }

        /// <summary>
        /// Turns a hex code into a display symbol. Codes 33 to 126 give their character, so "41"
        /// gives "A". 0, 0x0A and 0x0D give "nul", "lf" and "cr", 0x20 gives a space, and every
        /// other code gives ".". The space is handled in the switch because the printable range
        /// starts above 32. Text that is not hex makes Convert.ToInt32 throw.
        /// </summary>
        public static string stConvertHexToAsciiSymbol(string stValue) {
            int iAsciiNum = Convert.ToInt32(stValue, 16);

            if ((iAsciiNum > 32) && (iAsciiNum < 127))
                stValue = char.ConvertFromUtf32(iAsciiNum);
            else {
                switch (iAsciiNum) {
                    case 0:
                        stValue = "nul";
                        break;

                    case 0x0A:
                        stValue = "lf";
                        break;

                    case 0x0D:
                        stValue = "cr";
                        break;

                    case 0x20:
                        stValue = " ";
                        break;

                    default:
                        stValue = ".";
                        break;
                }
            }
            return stValue;
        }

        // stConvertHexArrayToString -------------------
        public static string stConvertHexArrayToString(string stHexPrefix, byte[] abyBuf) {
            // Concatenates each byte as the prefix followed by two uppercase hex digits. Prefix "
            // " with bytes 0A FF gives " 0A FF", and prefix "" gives "0AFF".
            string stValue = "";
            ushort uiLength = (ushort)((abyBuf).Count());
            for (int i = 0; i < uiLength; i++)
                stValue = stValue + stConvertHexToString(stHexPrefix, abyBuf[i]);

            return stValue;
        }

        public static string stConvertHexToString(string stHexPrefix, byte byValue) {
            return stHexPrefix + string.Format("{0:X2}", byValue);
        }
        // END stConvertHexArrayToString convert value procedures -------------------

        public static ushort uiConvertHexStrToUint(string stValue) {
            // Parses base-16 text into 16 bits; values above FFFF throw OverflowException and
            // non-hex text throws FormatException.
            return Convert.ToUInt16(stValue, 16);
        }

        public static byte byConvertHexStrToByte(string stValue) {
            return Convert.ToByte(stValue, 16);
        }

        // stConvertHexStrToDouble
        public static double dConvertHexStrToDouble(string stValue) {     // "3393290f"
            // Decodes the 32 bits of an IEEE 754 single-precision value by hand. Character 0 of
            // the binary text is the sign, characters 1 to 8 are the exponent with 127 subtracted,
            // and characters 9 to 31 are a fraction added onto an implied leading 1. "3F800000"
            // has exponent 127, so 2^0 times 1 gives 1.0; "C0000000" has sign 1 and exponent 128,
            // giving -2.0.
            uint ui = Convert.ToUInt32(stValue, 16);
            string stBinary = Convert.ToString(ui, 2);
            int iLength = stBinary.Length;

            // Convert.ToString in base 2 drops leading zeros, and the fixed bit positions below
            // need exactly 32 characters. "3F800000" yields 30 digits and gains two zeros.
            while (iLength++ < 32)
                stBinary = "0" + stBinary;

            string stExponent = stBinary.Substring(1, 8);
            int iExponent = (Convert.ToUInt16(stExponent, 2) - 127);

            double dValue = 1;
            double dMantissa = 1;
            // dValue halves every step, so bit 9 is worth 1/2, bit 10 is worth 1/4, and bit 31 is
            // worth 2^-23.
            for (int i = 9; i < 32; i++) {
                dValue /= 2;
                if (stBinary.Substring(i, 1) == "1")
                    dMantissa = dMantissa + dValue;
            }

            double dAnswer = Math.Pow(2, iExponent) * dMantissa;
            if (stBinary.Substring(0, 1) == "1")
                dAnswer = -(dAnswer);

            return dAnswer;
        }

        public static void WriteLineTempRtf(string stValue, StreamWriter swTempRtf) {
        }

        /// <summary>
        /// Writes an RTF document to swRtf from the plain lines of srTempRtf. A fixed header
        /// declares one font, a color table and margins, each input line becomes one "{\pard ...
        /// \par}" paragraph, and a closing "}" ends the document. A line of the form
        /// "&lt;Name&gt;text" picks a color and size code for itself and for the untagged lines
        /// after it, because stColorCode is kept between iterations. Both streams stay open and
        /// belong to the caller, and swRtf is flushed after each line.
        /// </summary>
        public static void ConvertTxtToRtf(StreamReader srTempRtf, StreamWriter swRtf) {
            // The size is reset on every call, so the switch below always picks \fs22. RTF sizes
            // are in half-points, so 11 points becomes 22.
            gstFontSize = "11";

            // The leading ';' in the color table leaves entry 0 empty, so \cf1 refers to the first
            // listed color and \highlight12 to the twelfth.
            string stLine = "{\\rtf1\\ansi\n{\\fonttbl\\f0\\fswiss Tahoma;}\n{\\colortbl;\\red0\\green0\\blue0;\\red255\\green0\\blue0;\\red0\\green0\\blue255;\\red0\\green0\\blue139;\\red112\\green128\\blue144;\\red70\\green130\\blue180;\\red210\\green105\\blue30;\\red139\\green0\\blue0;\\red255\\green165\\blue0;\\red165\\green42\\blue42;\\red138\\green43\\blue226;\\red255\\green255\\blue128;}\n\\margl500\\margr500\\margt500\\margb500\n{\\f0}";
            swRtf.WriteLine(stLine);

            string stColorCode = "";

            while (!srTempRtf.EndOfStream) {
                stLine = srTempRtf.ReadLine();

                // Braces are removed before the tag is searched for, so text like
                // "<Red>a}b" becomes "ab".
                stLine = stRemoveChars(stLine, '}');
                stLine = stRemoveChars(stLine, '{');
                // RTF treats '{', '}' and '\' as control characters. Braces are dropped above, and
                // each backslash becomes '/', so "C:\dir" is written as "C:/dir".
                string[] stWords = stLine.Split('\\');
                stLine = stWords[0];
                for (int i = 1; i < stWords.Length; i++)
                    stLine = stLine + "/" + stWords[i];

                // Find color code text
                int colorCodeIdx = stLine.IndexOf(">");
                // Any '>' after the first character ends a tag, and the name is the text between
                // the first character and that '>'. "<Red>Error" gives the code "Red" and the text
                // "Error", written as "{\pard \cf2 \b \fs22 Error \par}".
                if (colorCodeIdx > 0) {                                 // <Black>Red:
                    stColorCode = stLine.Substring(1, colorCodeIdx - 1);   // Black
                    stLine = stLine.Substring(colorCodeIdx + 1, (stLine.Length - (colorCodeIdx + 1)));    // Red:

                    string stFontSize;
                    switch (gstFontSize) {
                        case "7":
                            stFontSize = "\\fs14 ";
                            break;
                        case "8":
                            stFontSize = "\\fs16 ";
                            break;
                        case "10":
                            stFontSize = "\\fs20 ";
                            break;
                        case "11":
                            stFontSize = "\\fs22 ";
                            break;
                        case "12":
                            stFontSize = "\\fs24 ";
                            break;
                        default:
                            stFontSize = "\\fs18 ";
                            break;
                    }

                    string stRtfColorCode;
                    // Names are matched case-sensitively, and an unlisted name falls to \cf11.
                    // SlateGray alone adds a highlight and uses a fixed \fs17 instead of the
                    // chosen size, and Black alone is not bold.
                    switch (stColorCode) {
                        case "Black":
                            stRtfColorCode = "\\cf1 " + stFontSize;
                            break;
                        case "Red":
                            stRtfColorCode = "\\cf2 \\b " + stFontSize;
                            break;
                        case "Blue":
                            stRtfColorCode = "\\cf3 \\b " + stFontSize;
                            break;
                        case "DarkBlue":
                            stRtfColorCode = "\\cf4 \\b " + stFontSize;
                            break;
                        case "SlateGray":
                            stRtfColorCode = "\\cf5 \\highlight12 \\b " + "\\fs17 ";
                            break;
                        case "SteelBlue":
                            stRtfColorCode = "\\cf6 \\b " + stFontSize;
                            break;
                        case "Chocolate":
                            stRtfColorCode = "\\cf7 \\b " + stFontSize;
                            break;
                        case "DarkRed":
                            stRtfColorCode = "\\cf8 \\b " + stFontSize;
                            break;
                        case "Orange":
                            stRtfColorCode = "\\cf9 \\b " + stFontSize;
                            break;
                        case "Brown":
                            stRtfColorCode = "\\cf10 \\b " + stFontSize;
                            break;
                        default:
                            stRtfColorCode = "\\cf11 \\b " + stFontSize;
                            break;
                    }

                    // The translated code replaces the name and is reused for later lines that
                    // carry no tag. Before the first tag it is empty, so such lines get no color
                    // or size code.
                    stColorCode = stRtfColorCode;
                }

                stLine = "{\\pard " + stColorCode + stLine + " \\par}";
                swRtf.WriteLine(stLine);
                swRtf.Flush();
            }
            // Closes the group opened by the header's "{\rtf1".
            stLine = "}";
            swRtf.WriteLine(stLine);
            swRtf.Flush();
        }

        // Code to gather and parse the current date to a string that can be used as a filename -----------------------------------
        public static string stGetShortDate() {
            // Builds "dd-MMM-yy" from separate DateTime.Now reads; MMM is the current culture's
            // abbreviated month name.
            return DateTime.Now.ToString("dd") + "-" + DateTime.Now.ToString("MMM") +
                   "-" + DateTime.Now.ToString("yy");
        }

        /// <summary>
        /// stRemoveLeadingZeros trims only the front, so just a leading zero of the day goes and
        /// the year keeps its zeros.
        /// </summary>
        public static string stGetShortDateWithSpacesFirstZeroRemoved() {
            string stDateTime = DateTime.Now.ToString("dd") + " " + DateTime.Now.ToString("MMM") +
                                " " + DateTime.Now.ToString("yy");

            stDateTime = stRemoveLeadingZeros(stDateTime);
            return stDateTime;
        }

        /// <summary>
        /// Four-digit year form of stGetShortDate.
        /// </summary>
        public static string stGetFullDate() {
            return DateTime.Now.ToString("dd") + "-" + DateTime.Now.ToString("MMM") +
                   "-" + DateTime.Now.ToString("yyyy");
        }

        /// <summary>
        /// Spaced form with a four-digit year; only the day's leading zero is removed.
        /// </summary>
        public static string stGetFullDateWithSpacesFirstZeroRemoved() {
            string stDateTime = DateTime.Now.ToString("dd") + " " + DateTime.Now.ToString("MMM") +
                                " " + DateTime.Now.ToString("yyyy");

            stDateTime = stRemoveLeadingZeros(stDateTime);
            return stDateTime;
        }

        /// <summary>
        /// Gives yyMMdd with no separators, so these strings sort in date order within one century.
        /// </summary>
        public static string stGetComputerDateConcatenated() {
            return DateTime.Now.ToString("yy") + DateTime.Now.ToString("MM") +
                   DateTime.Now.ToString("dd");
        }

        /// <summary>
        /// Builds the form "d MMM yy ... h:mm am/pm". "%h" forces the single-letter custom
        /// specifier, giving the 12-hour hour without a leading zero. "tt" is the culture's AM/PM
        /// designator in lower case, and it is empty where the culture defines none.
        /// </summary>
        public static string stGetDateTimeHrMin() {
            string stDateTime = DateTime.Now.ToString("dd");

            // Drops the day's leading zero by hand, with the same effect stRemoveLeadingZeros has
            // in the spaced date helpers.
            if (stDateTime.Substring(0, 1) == "0")
                stDateTime = stDateTime.Substring(1, 1);

            return stDateTime + " " + DateTime.Now.ToString("MMM") + " " +
                   DateTime.Now.ToString("yy") + " ... " + DateTime.Now.ToString("%h") + ":" + DateTime.Now.ToString("mm") +
                   " " + DateTime.Now.ToString("tt").ToLower();
        }

        /// <summary>
        /// Works like stGetDateTimeHrMin with seconds added and a comma before the time instead of
        /// " ... ".
        /// </summary>
        public static string stGetDateTimeHrMinSec() {
            string stDateTime = DateTime.Now.ToString("dd");

            if (stDateTime.Substring(0, 1) == "0")
                stDateTime = stDateTime.Substring(1, 1);

            return stDateTime + " " + DateTime.Now.ToString("MMM") + " " +
                   DateTime.Now.ToString("yy") + ", " + DateTime.Now.ToString("%h") + ":" + DateTime.Now.ToString("mm") +
                   ":" + DateTime.Now.ToString("ss") + " " + DateTime.Now.ToString("tt").ToLower();
        }

        /// <summary>
        /// Adds milliseconds as three digits after a '.'.
        /// </summary>
        public static string stGetDateTimeHrMinSecMsec() {
            string stDateTime = DateTime.Now.ToString("dd");

            if (stDateTime.Substring(0, 1) == "0")
                stDateTime = stDateTime.Substring(1, 1);

            return stDateTime + " " + DateTime.Now.ToString("MMM") + " " +
                   DateTime.Now.ToString("yy") + ", " + DateTime.Now.ToString("%h") + ":" + DateTime.Now.ToString("mm") +
                   ":" + DateTime.Now.ToString("ss") + "." + DateTime.Now.ToString("fff") +
                   " " + DateTime.Now.ToString("tt").ToLower();
        }

        /// <summary>
        /// 12-hour time without the date: the hour is unpadded and the minutes have two digits.
        /// </summary>
        public static string stGetTimeHrMin() {
            return DateTime.Now.ToString("%h") + ":" + DateTime.Now.ToString("mm") +
                   " " + DateTime.Now.ToString("tt").ToLower();
        }

        public static string stGetTimeHrMinSec() {
            return DateTime.Now.ToString("%h") + ":" + DateTime.Now.ToString("mm") + ":" + DateTime.Now.ToString("ss") +
                   " " + DateTime.Now.ToString("tt").ToLower();
        }

        public static string stGetTimeHrMinSecMsec() {
            return DateTime.Now.ToString("%h") + ":" + DateTime.Now.ToString("mm") + ":" +
                DateTime.Now.ToString("ss") + "." + DateTime.Now.ToString("fff") + " " + DateTime.Now.ToString("tt").ToLower();
        }

        /// <summary>
        /// 24-hour clock: "HH" pads the hour to two digits.
        /// </summary>
        public static string stGetTimeHrMinSecMilitary() {
            return DateTime.Now.ToString("HH") + ":" + DateTime.Now.ToString("mm") +
                   ":" + DateTime.Now.ToString("ss");
        }

        /// <summary>
        /// Gives HHmmss without separators, always six digits.
        /// </summary>
        public static string stGetTimeHrMinSecMilitaryConcatenate() {
            return DateTime.Now.ToString("HH") + DateTime.Now.ToString("mm") +
                   DateTime.Now.ToString("ss");
        }

        /// <summary>
        /// Takes six characters starting ten from the end of TimeSpan's default text, which with a
        /// fraction part are the seconds and milliseconds. "00:01:23.4560000" gives "23.456".
        /// "00:01:05.1230000" gives "05.123", and its leading zero is then dropped to give "5.123".
        /// </summary>
        public static string stGetTimeSpanMinMsec(DateTime startTime, DateTime endTime) {
            TimeSpan elapsedSpan = endTime.Subtract(startTime);
            string stTimeSpan = elapsedSpan.ToString();
            stTimeSpan = stTimeSpan.Substring(stTimeSpan.Length - 10, 6);
            if (stTimeSpan.Substring(0, 1) == "0")
                stTimeSpan = stTimeSpan.Substring(1, 5);
            return stTimeSpan;
        }

        public static string[] astGetWeeksYyyyMmDd(string stStartDate, int iNumOfWeeks, char cDelim) {
            string[] stWeeks = new string[iNumOfWeeks];
            if (stStartDate.Length < 8)
                MessageBox.Show("astGetWeeksYyyyMmDd error ... stStartDate too short ... is: " + stStartDate);
            else {
                int iYear = Convert.ToInt16(stStartDate.Substring(0, 4));
                int iMonth = Convert.ToInt16(stStartDate.Substring(4, 2));
                int iDay = Convert.ToInt16(stStartDate.Substring(6, 2));

                DateTime dateTime = new DateTime(iYear, iMonth, iDay);
                DateTime wkDateTime = dateTime.AddDays(7);
            }
            return stWeeks;
        }

        /// <summary>
        /// Lists iNumOfWeeks dates a week apart, starting from a "d-Mmm-yyyy" or "d Mmm yyyy" date.
        /// Each date is formatted with the current culture's short date pattern and passed to
        /// stConvertDd_Mmm_YyToDd_Mmm_Yyyy. This expects that pattern to give day, month and
        /// two-digit year separated by '-'; with other patterns each entry becomes "error" after a
        /// message. Results have the day's leading zero removed and spaces in place of '-'.
        /// </summary>
        public static string[] astGetWeeksDd_Mm_Yyyy(string stDd_Mmm_Yyyy, int iNumOfWeeks) {
            string[] stWeeks = new string[iNumOfWeeks];
            string stStartDate = stConvertDd_Mmm_YyyyToYyyyMmDd(stDd_Mmm_Yyyy);

            if (stStartDate.Length < 8)
                MessageBox.Show("astGetWeeksDd_Mm_Yyyy error ... stStartDate too short ... is: " + stDd_Mmm_Yyyy);
            else {
                int iYear = Convert.ToInt16(stStartDate.Substring(0, 4));
                int iMonth = Convert.ToInt16(stStartDate.Substring(4, 2));
                int iDay = Convert.ToInt16(stStartDate.Substring(6, 2));

                DateTime dateTime = new DateTime(iYear, iMonth, iDay);

                for (int i = 0; i < iNumOfWeeks; i++) {
                    stDd_Mmm_Yyyy = stConvertDd_Mmm_YyToDd_Mmm_Yyyy((dateTime.AddDays(7 * i)).ToShortDateString(), '-');
                    stDd_Mmm_Yyyy = stRemoveLeadingZeros(stDd_Mmm_Yyyy);
                    stDd_Mmm_Yyyy = stReplaceDelimsInsideString(stDd_Mmm_Yyyy, '-', ' ');
                    stWeeks[i] = stDd_Mmm_Yyyy;
                }
            }
            return stWeeks;
        }

        /// <summary>
        /// Expands a two-digit year by prefixing "20" to the third field, so fields d, Mmm and yy
        /// come back as d, Mmm and 20yy joined by cDelim. Fewer than three fields shows a message
        /// and returns "error".
        /// </summary>
        public static string stConvertDd_Mmm_YyToDd_Mmm_Yyyy(string stDd_Mmm_Yy, char cDelim) {
            string stValueReturned = "error";
            string[] stValues = astParseString(stDd_Mmm_Yy, cDelim);

            if (stValues.Count() < 3)
                MessageBox.Show("stConvertDd_Mmm_YyToDd_Mmm_Yyyy does not parse to an array of three ...  " + stDd_Mmm_Yy);
            else
                stValueReturned = stValues[0] + cDelim + stValues[1] + cDelim + "20" + stValues[2];

            return stValueReturned;
        }

        /// <summary>
        /// Reorders "d-Mmm-yyyy", or the same form with spaces when no '-' is present, into
        /// yyyyMMdd: the year field, then the month name as two digits, then the day padded to two.
        /// A day "7" with "mar" adds "03" and then "07" after the year. An unknown month name
        /// inserts the text "Invalid Month", and fewer than three fields throws.
        /// </summary>
        public static string stConvertDd_Mmm_YyyyToYyyyMmDd(string stDd_Mmm_Yyyy) {
            if (stDd_Mmm_Yyyy == "")
                return "Invalid date";

            char cDelim;
            if (stDd_Mmm_Yyyy.Contains("-"))
                cDelim = '-';
            else
                cDelim = ' ';

            string[] stDate = astParseString(stDd_Mmm_Yyyy, cDelim);
            string stDateInOrder = stDate[2];

            stDateInOrder += stConvertMonthToTwoDigitNumber(stDate[1]);
            stDateInOrder += stAddLeadingZeros(stDate[0], 2);
            return stDateInOrder;
        }

        /// <summary>
        /// Returns [day, month, year] as numbers, or [-1, -1, -1] for empty input. An unknown month
        /// name makes Convert.ToInt16 throw on the "Invalid Month" text.
        /// </summary>
        public static int[] aiConvertDd_Mmm_YyyyToIntArray(string stDd_Mmm_Yyyy) {
            int[] aiValue = new int[3];

            if (stDd_Mmm_Yyyy == "") {
                aiValue[0] = -1;
                aiValue[1] = -1;
                aiValue[2] = -1;
                return aiValue;
            }

            char cDelim;
            if (stDd_Mmm_Yyyy.Contains("-"))
                cDelim = '-';
            else
                cDelim = ' ';

            string[] stDate = astParseString(stDd_Mmm_Yyyy, cDelim);

            aiValue[0] = Convert.ToInt16(stDate[0]);
            aiValue[1] = Convert.ToInt16(stConvertMonthToTwoDigitNumber(stDate[1]));
            aiValue[2] = Convert.ToInt16(stDate[2]);

            return aiValue;
        }

        /// <summary>
        /// Matches only three-letter English abbreviations, in any case; full names such as "March"
        /// fall to the default text.
        /// </summary>
        public static string stConvertMonthToTwoDigitNumber(string stMonth) {
            stMonth = stMonth.ToLower();
            switch (stMonth) {
                case "jan":
                    return "01";
                case "feb":
                    return "02";
                case "mar":
                    return "03";
                case "apr":
                    return "04";
                case "may":
                    return "05";
                case "jun":
                    return "06";
                case "jul":
                    return "07";
                case "aug":
                    return "08";
                case "sep":
                    return "09";
                case "oct":
                    return "10";
                case "nov":
                    return "11";
                case "dec":
                    return "12";
                default:
                    return "Invalid Month";
            }
        }

        /// <summary>
        /// Performs the same lookup but returns 1 to 12, or 0 for a name it does not recognize.
        /// </summary>
        public static short uiConvertMonthNameToMonthNum(string stMonth) {
            short uiMonthNum = 0;
            stMonth = stMonth.ToLower();
            switch (stMonth) {
                case "jan":
                    uiMonthNum = 1;
                    break;
                case "feb":
                    uiMonthNum = 2;
                    break;
                case "mar":
                    uiMonthNum = 3;
                    break;
                case "apr":
                    uiMonthNum = 4;
                    break;
                case "may":
                    uiMonthNum = 5;
                    break;
                case "jun":
                    uiMonthNum = 6;
                    break;
                case "jul":
                    uiMonthNum = 7;
                    break;
                case "aug":
                    uiMonthNum = 8;
                    break;
                case "sep":
                    uiMonthNum = 9;
                    break;
                case "oct":
                    uiMonthNum = 10;
                    break;
                case "nov":
                    uiMonthNum = 11;
                    break;
                case "dec":
                    uiMonthNum = 12;
                    break;
            }
            return uiMonthNum;
        }
        // Example TWO DIGIT week/year start	52 - 15

            public static string stConvertCalendarToTwoDigitYearWeek(string[] astDate) {
                    // Takes [day, month name, year] and returns the year text followed by the
                    // two-digit week of the year. The week uses the current culture's calendar,
                    // week rule and first day of week. The year text is copied unchanged, so a
                    // field "15" with week 8 gives "1508". A month name that is not recognized
                    // gives month 0, which the DateTime constructor rejects with an exception.
                    short day = Convert.ToInt16(astDate[0]);
                    short month = uiConvertMonthNameToMonthNum(astDate[1]);
                    short year = Convert.ToInt16(astDate[2]);
                    System.Globalization.DateTimeFormatInfo culture = System.Globalization.DateTimeFormatInfo.CurrentInfo;
                            DateTime dateToCheck = new DateTime(year, month, day);
                            System.Globalization.Calendar cal = culture.Calendar;
                            string stWeekOfYear = cal.GetWeekOfYear(dateToCheck, culture.CalendarWeekRule,
                                                                    culture.FirstDayOfWeek).ToString();
                    if (stWeekOfYear.Length < 2)
                        stWeekOfYear = "0" + stWeekOfYear;
                    string stDateOfWeek = astDate[2] + stWeekOfYear;
                    return stDateOfWeek;
            }

        // example week of year result = 15-08-07  Apr 6 - 12, 2015
        public static string stConvertIntTwoDigitYearWeekToDateOfWeek(ushort uiTwoDigitYearWeek, string stMsgDetail, ushort uiOldDate) {
            // Takes a year-and-week number yyww and describes its week. Values under three digits
            // return an error text, and a value equal to uiOldDate returns the "no date entered"
            // text. A three-digit value gets a zero inserted after its first two digits, so 158 is
            // read as 1508: year "15", week "08". The year becomes "20" plus its two digits.
            // Values under 1000 and weeks over 52 are reported as invalid; otherwise stMsgDetail
            // is followed directly by "week of" and the date.
            string stDate = "";

            if (uiTwoDigitYearWeek.ToString().Length < 3)
                stDate = "stConvertIntTwoDigitYearWeekToDateOfWeek value too small.";
            else if (uiTwoDigitYearWeek == uiOldDate)
                stDate = stMsgDetail + "...... no date entered!!!";
            else {
                if (uiTwoDigitYearWeek.ToString().Length < 4) {
                    string stTemp = uiTwoDigitYearWeek.ToString();
                    stTemp = stTemp.Substring(0, 2) + "0" + stTemp.Substring(2, 1);
                    uiTwoDigitYearWeek = Convert.ToUInt16(stTemp);
                }

                string stYear = "20" + uiTwoDigitYearWeek.ToString().Substring(0, 2);
                ushort uiYear = Convert.ToUInt16(stYear);
                string stWeek = uiTwoDigitYearWeek.ToString().Substring(2, 2);
                ushort uiWeek = Convert.ToUInt16(stWeek);
                if (uiTwoDigitYearWeek < 1000 || Convert.ToInt16(stWeek) > 52)
                    stDate = "... Invalid " + stMsgDetail + " Date: " + uiTwoDigitYearWeek.ToString();
                else
                    stDate = stMsgDetail + "week of " + stConvertIntYearIntWeekToDateOfWeek(uiYear, uiWeek);
            }

            return stDate;
        }

        /// <summary>
        /// Gives the first day of week iWeek by counting whole weeks from January 1. interval is
        /// the distance from January 1 back to the culture's first day of week and is made zero or
        /// negative. Week 1 returns January 1 itself, since the offset is applied only from week 2.
        /// With Sunday as the first day and January 1 on a Thursday, interval is 0 - 4 = -4, so
        /// week 2 lands 7 - 4 = 3 days after January 1, on the Sunday.
        /// </summary>
        public static string stConvertIntYearIntWeekToDateOfWeek(int iYear, int iWeek) {
            //Get the DateTimeFormat from CurrentCulture
            System.Globalization.CultureInfo myCI = System.Threading.Thread.CurrentThread.CurrentCulture;

            //get the "starting day of week"
            DayOfWeek firstDayOfWeek = myCI.DateTimeFormat.FirstDayOfWeek;

            //Create DateTime for January 1 of iYear
            DateTime tempDT;
            // new DateTime() is midnight at the start of year 1, so adding iYear - 1 years lands
            // on midnight of January 1 of iYear.
            tempDT = new DateTime();
            tempDT = tempDT.AddYears((iYear - 1));

            //Get the DayOfWeek of January 1.
            int jan1DayOfWeek = (int)tempDT.DayOfWeek;

            //calculate interval from January 1 to the first date of iWeek.
            int interval = ((int)firstDayOfWeek - jan1DayOfWeek);

            //if interval > 0 , we should subtract 7 days 
            if (interval > 0)
                interval -= 7;

            //add the number of days to tempDT
            if (iWeek > 1)
                tempDT = tempDT.AddDays((((iWeek - 1) * 7) + interval));

            // Jan 1, 2015 displays: 1/1/2015 12:00:00 AM, so only the date part is returned

            return tempDT.ToShortDateString();      //  1/1/2015
        }

        // Code to open or create a file, then write to it --------------------

        public static bool boDoesFileExist(string stPathFilename) {
            // File.Exists returns false, rather than throwing, for an empty or invalid path or one
            // the caller cannot access.
            return File.Exists(stPathFilename);
        }

        /// <summary>
        /// Opens the file for reading with FileShare.None. If any other handle holds the file the
        /// open fails and the method reports true. Any exception counts, so a missing file or
        /// denied access also returns true.
        /// </summary>
        public static bool boIsFileOpen(string stPathFilename) {
            // This procedure becomes necessary when one operator opens a file and a different operator tries to open the same from a different workstation.
            try {
                Stream thisFile = File.Open(stPathFilename, FileMode.Open, FileAccess.Read, FileShare.None);
                thisFile.Close();
                return false;
            }
            catch (Exception) {
                return true;
            }
        }

        // Use for the same file name, also
        public static string[] astOpenOrCreateFileGetContents(string stFilename, string stDefaultContents, char cParseChar) {
            // Creates the file with stDefaultContents when it is missing, then returns its first
            // line split on cParseChar. An existing file is never rewritten.
            if (boDoesFileExist(stFilename) == false) {
                CreateFileSetContents(stFilename, stDefaultContents);
            }

            string stLoginInfo = stOpenFileGetFirstLineContentsCloseFile(stFilename);
            return astParseString(stLoginInfo, cParseChar);
        }

        /// <summary>
        /// A StreamWriter given only a path overwrites any existing file, and WriteLine adds a line
        /// break after stContents. Failures show their message and are otherwise swallowed.
        /// </summary>
        public static void CreateFileSetContents(string stFilename, string stContents) {
            try {
                StreamWriter swFile = new StreamWriter(stFilename);    // writes a new file - NOT appended!!!
                swFile.WriteLine(stContents);
                swFile.Close();
            }
            catch (Exception e) {
                 MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// GetExecutingAssembly is the assembly holding this code, so this returns the folder of
        /// the library or program that contains StringUtilities.
        /// </summary>
        public static string stGetExeFilePath() {
            return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Returns the first line split on cParseChar. It reads the file the same way as
        /// astOpenOrCreateFileGetContents but does not create it.
        /// </summary>
        public static string[] astGetFileFirstLineContentsParsed(string stParamsFilename, char cParseChar) {
            string stLine = stOpenFileGetFirstLineContentsCloseFile(stParamsFilename);
            return astParseString(stLine, cParseChar);
        }

        // Used in file selection dialoges
        public static string stGetFilenameAndPath(string stFileDefaultExt, string stFileFilter) {
            // Shows the open-file dialog modally. ShowDialog returns a nullable bool that is true
            // only when the user confirms a file, so cancelling or closing gives "".
            string stPathFilename = "";

            // Configure open file dialog box Options dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = stFileDefaultExt; // *.boq
            dlg.Filter = stFileFilter;         // Boq files (*.boq)| *.boq |All files (*.*) | *.*

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();
            if (result == true) {
                stPathFilename = dlg.FileName;
            } else
                stPathFilename = "";

            return stPathFilename;
        }

        /// <summary>
        /// Keeps a remembered file path on the first line of stParamFilename. If that file cannot
        /// be read, the reader shows an error and returns "", so the parameter file is created
        /// empty and read again. Whenever the stored path does not name an existing file, the user
        /// picks one in the open dialog. The choice, or "" after a cancel, is written back. An
        /// empty parameter file reads as null and also leads to the dialog.
        /// </summary>
        public static string stGetExistingOrNewPathFilename(string stParamFilename,
                                                            string stFileDefaultExt, string stFileFilter) {
            string stPathFilename = stOpenFileGetFirstLineContentsCloseFile(stParamFilename);

            if (stPathFilename == "") {
                CreateFileSetContents(stParamFilename, "");
                stPathFilename = stOpenFileGetFirstLineContentsCloseFile(stParamFilename);
            }

            if (File.Exists(stPathFilename) == false) {
                stPathFilename = stGetFilenameAndPath(stFileDefaultExt, stFileFilter);
                ReplaceFileContents(stParamFilename, stPathFilename);
            }

            return stPathFilename;
        }

        /// <summary>
        /// Always asks for a new file and stores the choice as the first line of stParamFilename,
        /// including "" after a cancel.
        /// </summary>
        public static string stChangePathFilename(string stParamFilename, string stFileDefaultExt, string stFileFilter) {
            string stPathFilename = stGetFilenameAndPath(stFileDefaultExt, stFileFilter);
            ReplaceFileContents(stParamFilename, stPathFilename);
            return stPathFilename;
        }

        /// <summary>
        /// Reads from the caller's reader one char at a time until cFlagChar or the end of the
        /// stream. The flag char is consumed but not returned, so the next call resumes after it:
        /// over "ab|cd|" with '|', two calls give "ab" and "cd". The reader is left open.
        /// </summary>
        public static string stGetFileContentsIncludeEscCharsUpToFlagChar(StreamReader srFile, char cFlagChar) {
            string stFileContents = "";
            int iNumCharsToRead = 1;

            try {
                char[] stBuffer = null;
                while (srFile.Peek() >= 0) {
                    stBuffer = new char[1];
                    srFile.Read(stBuffer, 0, iNumCharsToRead);
                    if (stBuffer[0] == cFlagChar)
                        break;
                    stFileContents = stFileContents + new string(stBuffer);
                }
            } catch (Exception e) {
                MessageBox.Show(e.Message);
            }

            return stFileContents;
        }

        /// <summary>
        /// Opens the file with the code page 850 encoding from sysSetStreamReaderToHandleEscChars
        /// and reads at most iNumOfChars chars, one per loop. Line breaks and control characters
        /// are kept as they are. On an error the message is shown and the text read so far is
        /// returned.
        /// </summary>
        public static string stOpenFileGetEntireContentsIncludeEscCharsCloseFile(string stFilename, int iNumOfChars) {
            string stFileContents = "";
            int   iNumCharsToRead = 1;
            int      iReadCounter = 0;

            try {
                System.Text.Encoding enc = sysSetStreamReaderToHandleEscChars();
                StreamReader srFile = new StreamReader(stFilename, enc);

                char[] stBuffer = null;
                while (srFile.Peek() >= 0) {
                    // The counter is tested before it is incremented, so at most iNumOfChars
                    // characters are read.
                    if (iReadCounter++ >= iNumOfChars)  break;
                    stBuffer = new char[iNumCharsToRead];
                    srFile.Read(stBuffer, 0, iNumCharsToRead);
                    stFileContents = stFileContents + new string(stBuffer);
                }

                srFile.Close();
            } catch (Exception e) {
                MessageBox.Show(e.Message);
            }

            return stFileContents;
        }

        /// <summary>
        /// Returns the first line without its line break. An empty file gives null, because
        /// ReadLine returns null at the end of the stream. A file that cannot be opened gives ""
        /// after an error message. stGetExistingOrNewPathFilename treats these two cases
        /// differently.
        /// </summary>
        public static string stOpenFileGetFirstLineContentsCloseFile(string stFilename) {
            string line = "";

            try {
                StreamReader srFile = new StreamReader(stFilename);
                line = srFile.ReadLine();

                srFile.Close();
            }
            catch (Exception e) {
                MessageBox.Show(e.Message);
            }

            return line;
        }

        // Get file 'StreamReader srFile' -------------
        public static string stGetNextLineIncludeEscChars(StreamReader srFile) {
            // Reads the next line from the caller's reader and returns null at the end of the
            // stream; the reader stays open for the following call.
            string stLine = "";

            try {
                stLine = srFile.ReadLine();
            }
            catch (Exception e) {
                MessageBox.Show(e.Message);
            }

            return stLine;
        }
        //  End Open & Close file line procedures -------------------

        public static void AddFileContents(string stFilename, string stContents, bool boFlagAppendLfCr) {
            // The true argument makes the writer append, and it creates the file when it is
            // missing. boFlagAppendLfCr chooses WriteLine, which adds a line break, over Write,
            // which adds none.
            try {
                StreamWriter swFile = new StreamWriter(stFilename, true);    // true -- adds text to existing file

                if (boFlagAppendLfCr)
                    swFile.WriteLine(stContents);
                else
                    swFile.Write(stContents);
                swFile.Close();
            }
            catch (Exception e) {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Deletes the file, then writes stContents plus a line break into a new one. File.Delete
        /// does nothing for a missing file, so this also creates files that do not exist yet.
        /// </summary>
        public static void ReplaceFileContents(string stFilename, string stContents) {
            try {
                File.Delete(stFilename);      // USE VERY CAREFULLY!!!!!!!!!!!!
                StreamWriter swFile = new StreamWriter(stFilename);
                swFile.WriteLine(stContents);
                swFile.Close();
            }
            catch (Exception e) {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Returns the encoding for code page 850, which
        /// stOpenFileGetEntireContentsIncludeEscCharsCloseFile uses to decode file bytes.
        /// </summary>
        public static System.Text.Encoding sysSetStreamReaderToHandleEscChars() {
            return System.Text.Encoding.GetEncoding(850);   // this character set handles all escape characters
        }

        /// <summary>
        /// Shows the wait cursor for the span of a using block. Construction saves the current
        /// Mouse.OverrideCursor and sets Cursors.Wait, and Dispose puts the saved value back.
        /// Nested instances restore in reverse order. A saved null means no override, which returns
        /// control of the cursor to the elements under the mouse.
        /// </summary>
        public class HourGlassWaitCursor : IDisposable
        {
            /// <summary>
            /// Holds the override in effect before this instance was created, possibly null.
            /// </summary>
            private System.Windows.Input.Cursor _previousCursor;
            public HourGlassWaitCursor()
            {
                _previousCursor = System.Windows.Input.Mouse.OverrideCursor;
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            }
            public void Dispose()
            {
                System.Windows.Input.Mouse.OverrideCursor = _previousCursor;
            }
        }
    }
    // ++++++++++++++++++ end cLASS ++++++++++++++++++
}
