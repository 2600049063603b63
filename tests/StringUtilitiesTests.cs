/*
 * Checks the static helpers of StringUtilities with xUnit, each test passing fixed input and
 * comparing with a literal expected value. A static constructor registers the code-page provider
 * once before any test runs, as App does at start-up. The file tests write to GUID-named temporary
 * files and delete them at the end. The week-date test switches the current culture to en-US and
 * restores it before asserting.
 */
namespace MemoPad.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Globals;
    using Xunit;

    public class StringUtilitiesTests
    {
        static StringUtilitiesTests()
        {
            // as App does at MemoPad's start: code page 850 is known only after this
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// A fresh GUID in the name keeps tests that run in parallel from sharing a file.
        /// </summary>
        private static string stTempFile()
        {
            return Path.Combine(Path.GetTempPath(), "memopad-" + Guid.NewGuid().ToString("N") + ".txt");
        }

        [Fact]
        public void ParseTakesTheFirstOrTheLastPartAndLeavesTheRest()
        {
            // stParseString returns the text before the first ',' and leaves the rest after it, so
            // "a,b,c" gives "a" and leaves "b,c". stParseStringEnd splits at the last '/'.
            string stValue = "a,b,c";
            string stDate = "11/12/13";

            Assert.Equal("a", StringUtilities.stParseString(ref stValue, ','));
            Assert.Equal("b,c", stValue);
            Assert.Equal("13", StringUtilities.stParseStringEnd(ref stDate, '/'));
            Assert.Equal("11/12", stDate);
            // The trailing tab still yields an empty third field.
            Assert.Equal(new[] { "1", "page", "" }, StringUtilities.astParseString("1\tpage\t", '\t'));
        }

        [Fact]
        public void ListHelpersReplaceAFieldInEveryLineAndDropTrailingEmpties()
        {
            List<string> liststLines = new List<string> { "a\tb\tc", "d\te\tf" };

            // Field index 1 is zero-based, so the middle field of each line becomes "x".
            StringUtilities.ReplaceItemInsideAllListst(liststLines, '\t', 1, "x");

            Assert.Equal(new[] { "a\tx\tc", "d\tx\tf" }, liststLines);
            // Only empties at the end go; the inner "" between "a" and "b" stays.
            Assert.Equal(new[] { "a", "", "b" }, StringUtilities.astRemoveTrailingEmptyArrayValues(new[] { "a", "", "b", "", "" }));
        }

        [Fact]
        public void CleanUpRemovesLineEndsAndExtraSpaces()
        {
            Assert.Equal("page", StringUtilities.stRemoveTrailingSpacesLfCr("page \r\n", 2));
            Assert.Equal("red apple", StringUtilities.stRemoveExtraSpacesBetweenValues("  red   apple "));
            Assert.Equal("abc12", StringUtilities.stRemoveBlanksAndDashesReturnLowerCase(" A-b C-12 "));
        }

        [Fact]
        public void NumberChecksAndTypedInputVerification()
        {
            Assert.True(StringUtilities.boIsHexNumberCheck("1aF"));
            Assert.False(StringUtilities.boIsHexNumberCheck("1g"));
            Assert.True(StringUtilities.boIsResistorNumberCheck("4r7"));
            Assert.False(StringUtilities.boIsResistorNumberCheck("r47"));
            // "150" is above the maximum of 100, so the maximum comes back; "12a" loses its
            // non-digit and keeps "12".
            Assert.Equal("100", StringUtilities.stVerifyStValidIntOrLongOrBlank("150", 0, 100));
            Assert.Equal("12", StringUtilities.stVerifyStValidIntOrLongOrBlank("12a", 0, 100));
            // The last argument gives the number of decimals, so 1.2345 becomes "1.23".
            Assert.Equal("1.23", StringUtilities.stVerifyStValidDouble("1.2345", 0, 10, 2));
        }

        [Fact]
        public void ByteHexAndNumberConversions()
        {
            // MSB first: 0x1234 splits into 0x12 then 0x34. The next assert reads the two bytes
            // back from index 0.
            Assert.Equal(new byte[] { 0x12, 0x34 }, StringUtilities.abyConvertUintToByteArrayMsbLsb(0x1234));
            Assert.Equal(0x1234, StringUtilities.uiConvertByteMsbLsbToUInt(new byte[] { 0x12, 0x34 }, 0));
            Assert.Equal("001A", StringUtilities.stConvertUintToHexString(0x1A));
            // The first value fills the high 16 bits: 0x1234 << 16 | 0x5678 = 0x12345678.
            Assert.Equal(0x12345678, StringUtilities.lConvertUintMsbLsbToLong(0x1234, 0x5678));
            // The expected value matches reading the eight digits as an IEEE 754 single: sign bit
            // set, exponent 128 giving 2^1, fraction 0.25, so -1.25 × 2.
            Assert.Equal(-2.5, StringUtilities.dConvertHexStrToDouble("C0200000"));
        }

        [Fact]
        public void MsbLsbConversionAtTheLastIndexGivesZero()
        {
            // At index 1 of a two-byte array no second byte follows, and the expected result is 0.
            Assert.Equal(0, StringUtilities.uiConvertByteMsbLsbToUInt(new byte[] { 1, 2 }, 1));
        }

        [Fact]
        public void AlphanumericSortOrdersByLengthThenText()
        {
            // "a2" and "b1" have length 2, so they precede "a10" and are ordered by text between
            // themselves.
            Assert.Equal(new[] { "a2", "b1", "a10" }, StringUtilities.astSortAlphanumeric(new[] { "a10", "b1", "a2" }));
            // more lengths than values: the longest is still reached
            Assert.Equal(new[] { "a", "abc" }, StringUtilities.astSortAlphanumeric(new[] { "abc", "a" }));
            Assert.Equal(new[] { "a\t1", "abc\t2" }, StringUtilities.astSortAlphanumericParsed(new[] { "abc\t2", "a\t1" }, '\t'));
        }

        [Fact]
        public void RandomLettersCoverTheWholeAlphabet()
        {
            // 3000 draws make missing 'a' or 'z' by chance vanishingly unlikely: (25/26)^3000 for
            // each letter.
            char[] acDrawn = Enumerable.Range(0, 3000).Select(i => StringUtilities.cRandomAlphabet("lower")).ToArray();

            Assert.All(acDrawn, cChar => Assert.InRange(cChar, 'a', 'z'));
            Assert.Contains('a', acDrawn);
            Assert.Contains('z', acDrawn);
            Assert.True(char.IsUpper(StringUtilities.cRandomAlphabet("Upper")));
        }

        [Fact]
        public void DateStringsConvertAndWeeksAreChecked()
        {
            Assert.Equal("20150406", StringUtilities.stConvertDd_Mmm_YyyyToYyyyMmDd("6 Apr 2015"));
            Assert.Equal(new[] { 6, 4, 2015 }, StringUtilities.aiConvertDd_Mmm_YyyyToIntArray("6-Apr-2015"));
            Assert.Equal("6-Apr-2015", StringUtilities.stConvertDd_Mmm_YyToDd_Mmm_Yyyy("6-Apr-15", '-'));
            // 1553 is checked as year 15, week 53; the check fails and the message carries the
            // "Start" label.
            Assert.Equal("... Invalid Start Date: 1553", StringUtilities.stConvertIntTwoDigitYearWeekToDateOfWeek(1553, "Start", 0));

            CultureInfo cultureBefore = CultureInfo.CurrentCulture;
            // en-US fixes the M/d/yyyy form that the expected string uses.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            string stWeekStart = StringUtilities.stConvertIntYearIntWeekToDateOfWeek(2015, 52);
            // Restoring before asserting keeps a failing assert from leaving the culture changed
            // for other tests.
            CultureInfo.CurrentCulture = cultureBefore;
            Assert.Equal("12/20/2015", stWeekStart);
        }

        [Fact]
        public void FilesAreWrittenAddedToAndReadBack()
        {
            string stFile = stTempFile();

            StringUtilities.CreateFileSetContents(stFile, "Jane,Doe,x");
            // The expected text shows a newline inserted between the two writes.
            StringUtilities.AddFileContents(stFile, "second", false);

            Assert.True(StringUtilities.boDoesFileExist(stFile));
            Assert.Equal(new[] { "Jane", "Doe", "x" }, StringUtilities.astGetFileFirstLineContentsParsed(stFile, ','));
            Assert.Equal("Jane,Doe,x" + Environment.NewLine + "second", File.ReadAllText(stFile));
            File.Delete(stFile);
        }

        [Fact]
        public void EntireContentsReadsAtMostTheCharactersAsked()
        {
            string stFile = stTempFile();
            // The literal is split because "\x01defgh" would read "\x01de" as a single character.
            File.WriteAllText(stFile, "ab\x01" + "defgh");

            // A limit of 3 stops after the control character; a limit larger than the file returns
            // everything.
            Assert.Equal("ab\x01", StringUtilities.stOpenFileGetEntireContentsIncludeEscCharsCloseFile(stFile, 3));
            Assert.Equal("ab\x01" + "defgh", StringUtilities.stOpenFileGetEntireContentsIncludeEscCharsCloseFile(stFile, 100));
            File.Delete(stFile);
        }

        [Fact]
        public void TextToRtfColoursTaggedLinesAndTheLinesAfterThem()
        {
            string stRtfFile = stTempFile();

            using (StreamReader srText = new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes("C:\\{plain}\n<Red>alarm}\nnext\n"))))
            using (StreamWriter swRtf = new StreamWriter(stRtfFile))
                StringUtilities.ConvertTxtToRtf(srText, swRtf);

            string[] astLines = File.ReadAllLines(stRtfFile);
            Assert.StartsWith("{\\rtf1", astLines[0]);
            // The backslash becomes '/' and braces are dropped. The <Red> tag sets colour 2, bold
            // and size 22, and the following untagged line keeps that formatting.
            Assert.Equal(new[] { "{\\pard C:/plain \\par}", "{\\pard \\cf2 \\b \\fs22 alarm \\par}", "{\\pard \\cf2 \\b \\fs22 next \\par}", "}" },
                         astLines.Skip(astLines.Length - 4));
            File.Delete(stRtfFile);
        }
    }
}
