/*
 * Runs create, insert, query, update and delete work against one embedded Firebird database file
 * through static methods. None of them share state: each builds a connection string from the
 * client-library folder, database file, user and password, opens its own connection and lets it go
 * when it finishes. A caller normally runs boCreateDatabaseAndTables once to make the file and its
 * tables, then adds, reads, changes and deletes rows by table name and an integer key column. The
 * public methods return true on error and false on success, and report validation failures and
 * caught exceptions in a message box. Read methods append rows to a caller-supplied list of string
 * lists via ConvertFbReaderToListlistst and objRemoveNulls, which turn each value into text.
 */
namespace FirebirdDb
{
    using FirebirdSql.Data.FirebirdClient;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Has no fields and only static members, so every call passes the full connection details
    /// again and nothing stays open between calls.
    /// </summary>
    public class FirebirdDatabase
    {
        /// <summary>
        /// Table i is created from liststTableNames[i] with the column definitions in
        /// liststFieldNamesCommaDelimited[i], so the two lists must be the same length and in
        /// matching order. Returns true if either step failed.
        /// </summary>
        public static bool boCreateDatabaseAndTables(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                                                        List<string> liststTableNames, List<string> liststFieldNamesCommaDelimited)
        {
            // Create a database on FireBird database server, and create tables with table names and field names.
            //  1. Open connection, 2. Create database, 3. Create tables, 4. Close connection, 5. Return

            bool boErr = false;

            // The else-if makes table creation run only after the database file was created
            // without error, so a failed create never leads to a table attempt against a missing
            // file.
            if (boCreateDatabase(stFirebirdDllPath, stDbPathFilename, stUserID, stPassword)) boErr = true;
            else if (boCreateDatabaseTables(stFirebirdDllPath, stDbPathFilename, stUserID, stPassword, liststTableNames, liststFieldNamesCommaDelimited)) boErr = true;

            // True here means an error was already shown to the user by whichever step failed.
            return boErr;
        }

        /// <summary>
        /// Makes a new empty database file at stDbPathFilename using the fbclient.dll in
        /// stFirebirdDllPath, and returns true on an empty path or any exception.
        /// </summary>
        static bool boCreateDatabase(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword)
        {
            bool boErr = false;

            // Count() on a string counts its characters, so this catches an empty path; a null
            // path throws here, before the try block.
            if (stDbPathFilename.Count() == 0) { MessageBox.Show("boCreateDatabase() ... no PathFilename "); boErr = true; }
            else
            {
                // The embedded server type with ClientLibrary pointed at the given folder loads
                // that fbclient.dll in-process, so no separate server has to run. For a folder
                // named lib the library path becomes lib\fbclient.dll.
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded,
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                try
                {
                    // Creates the file with a 16384-byte page size, forced writes on and overwrite
                    // off, so an existing file at that path makes this throw and the method report
                    // an error rather than replace it.
                    FbConnection.CreateDatabase(stConn, 16384, true, false);

                    // Moves the file found at the upper-cased spelling of the path to the path
                    // exactly as the caller gave it. An exception here is caught like a creation
                    // failure, so the method returns true even though the database file already
                    // exists.
                    string stPathFilenameUpper = stDbPathFilename.ToUpper();
                    File.Move(stPathFilenameUpper, stDbPathFilename);
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ... boCreateDatabase() ... " + ex.Message); }
            }
            return boErr;
        }

        /// <summary>
        /// Creates every table in one transaction on a single connection. The database file must
        /// already exist, which boCreateDatabaseAndTables ensures by calling boCreateDatabase
        /// first.
        /// </summary>
        static bool boCreateDatabaseTables(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                                                                        List<string> liststTableNames, List<string> liststFieldNamesCommaDelimited)
        {
            bool boErr = false;

            // The checks run in order and stop at the first failure: no tables, no field lists,
            // then a count mismatch, since tables and column lists are paired by index below.
            if (liststTableNames.Count() == 0) { MessageBox.Show("boCreateDatabaseTables() ... no tables. "); boErr = true; }
            else if (liststFieldNamesCommaDelimited.Count() == 0) { MessageBox.Show("boCreateDatabaseTables() ... no field names. "); boErr = true; }
            else if (liststFieldNamesCommaDelimited.Count() != liststTableNames.Count()) { MessageBox.Show(" boCreateDatabaseAndTables() ... num of field names does not match num of tables"); boErr = true; }
            else
            {
                int iNumOfTables = liststTableNames.Count();
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded,
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Open();

                        // One transaction covers all the CREATE TABLE statements, so the tables
                        // become permanent together when it commits.
                        var fbTrans = fbConn.BeginTransaction();

                        for (int i = 0; i < iNumOfTables; i++)
                        {
                            // Each field entry is a full column-definition list, not just names.
                            // For table NOTES with "ID INTEGER, BODY VARCHAR(100)" the text
                            // becomes "CREATE TABLE NOTES ( ID INTEGER, BODY VARCHAR(100) ) ".
                            string sqlString = "CREATE TABLE " + liststTableNames[i] + " ( " + liststFieldNamesCommaDelimited[i] + " ) ";
                            var fbCommand = new FbCommand(sqlString, fbConn, fbTrans);
                            fbCommand.ExecuteNonQuery();                                        // SQL to create a table is thought of as 'NonQuery'
                        }

                        // Commit is reached only if every statement in the loop ran without
                        // throwing; an exception jumps to the catch and the transaction is never
                        // committed.
                        fbTrans.Commit();

                        fbConn.Close();
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ... boCreateDatabaseTables ... " + ex.Message); }
            }
            return boErr;
        }

        /// <summary>
        /// Inserts one row and hands back the key the database assigned to it in stKeyIDValue. The
        /// key column is left out of the column list and values, so the table must fill it itself,
        /// for example with a generator or identity column, and the RETURNING clause reads it back.
        /// </summary>
        public static bool boAddRecord(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                                                string stTableName, string stFieldNamesWithoutKeyIDNameCommaDelimited, string stFieldKeyIDName,
                                                List<string> liststFieldValuesWithoutKeyIDValue, out string stKeyIDValue)
        {
            // add a row and return the new row Id.  Use FbCommand and use RETURNING to get new row id

            bool boErr = false;
            // Set before validation so the out value is an empty string on every error path.
            stKeyIDValue = "";

            // Each required input is checked in turn; the first empty one is reported and nothing
            // is sent to the database.
            if (stTableName.Count() == 0) { MessageBox.Show("boAddRecord() ... table name. "); boErr = true; }
            else if (stFieldNamesWithoutKeyIDNameCommaDelimited.Count() == 0) { MessageBox.Show("boAddRecord() ... no field names. "); boErr = true; }
            else if (stFieldKeyIDName.Count() == 0) { MessageBox.Show("boAddRecord() ... no field ID name. "); boErr = true; }
            else if (liststFieldValuesWithoutKeyIDValue.Count() == 0) { MessageBox.Show("boAddRecord() ... no field values. "); boErr = true; }
            else
            {
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded, // required
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                if (liststFieldValuesWithoutKeyIDValue.Count == 0) return boErr;
                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Open();

                        // Build list of control symbols @p0, @p1, ...           
                        string stSqlControlKeyOrder = "@p0";
                        // Builds one placeholder per value. With three values the text becomes
                        // "@p0, @p1, @p2"; with one value it stays "@p0".
                        for (int i = 1; i < liststFieldValuesWithoutKeyIDValue.Count; i++) stSqlControlKeyOrder = stSqlControlKeyOrder + ", @p" + i.ToString();

                        var fbTrans = fbConn.BeginTransaction();                                                      // Use new row data.  No ID because new row built, control symbols used with null add         
                        // The column list must name as many columns as there are values, in the
                        // same order, because column k receives placeholder @pk. For table NOTES,
                        // columns "TITLE, BODY" and key ID this gives "INSERT INTO NOTES ( TITLE,
                        // BODY )  VALUES ( @p0, @p1 )  RETURNING ID".
                        string sqlString = "INSERT INTO " + stTableName + " ( " + stFieldNamesWithoutKeyIDNameCommaDelimited +
                                                                    " )  VALUES ( " + stSqlControlKeyOrder + " )  RETURNING " + stFieldKeyIDName;
                        using (var fbCommand = new FbCommand(sqlString, fbConn, fbTrans))
                        {
                            for (int i = 0; i < liststFieldValuesWithoutKeyIDValue.Count; i++)                      // Go through fields and set correpond values  
                            {
                                string stControlKeyOrderPosition = "@p" + i.ToString();
                                string stFieldValue = liststFieldValuesWithoutKeyIDValue[i];
                                // Every value is bound as a string, so the database converts it to
                                // the column's type when the statement runs; a value it cannot
                                // convert makes ExecuteNonQuery throw.
                                fbCommand.Parameters.AddWithValue(stControlKeyOrderPosition, stFieldValue);                      // Go through fields and set correpond values              
                            }

                            // An unnamed output parameter added after the inputs receives the
                            // value produced by the RETURNING clause when the statement runs.
                            var fbParameter = new FbParameter() { Direction = System.Data.ParameterDirection.Output };
                            fbCommand.Parameters.Add(fbParameter);
                            fbCommand.ExecuteNonQuery();
                            fbTrans.Commit();
                            // The output parameter was added last, so its index equals the number
                            // of input values; with three values it sits at index 3.
                            int iIDIndex = liststFieldValuesWithoutKeyIDValue.Count;
                            stKeyIDValue = fbCommand.Parameters[iIDIndex].Value.ToString();
                        }

                        fbConn.Close();
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ... boAddRecord() ... " + ex.Message); }
            }
            return boErr;
        }

        /// <summary>
        /// Reads every row and column of the table and appends one string list per row to
        /// listliststFindAllRecordResults. The list is not cleared first, so rows from earlier
        /// calls stay in front of the new ones.
        /// </summary>
        public static bool boFindAllRecords(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                                            string stTableName, List<List<string>> listliststFindAllRecordResults)
        {
            bool boErr = false;

            if (stTableName.Count() == 0) { MessageBox.Show("boFindAllRecords() ... table name. "); boErr = true; }
            else
            {
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded, // required
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Close();
                        fbConn.Open();

                        // SELECT * returns columns in the table's defined order, which is the
                        // order of the strings in each appended row.
                        string sqlString = "SELECT * FROM " + stTableName;                                                              // Get all records
                        using (FbCommand fbCommand = new FbCommand(sqlString, fbConn))
                        {
                            FbDataReader fbReader = fbCommand.ExecuteReader();
                            while (fbReader.Read())
                            {
                                // Converts only the row the reader is currently on; a conversion
                                // failure is shown by the helper but does not set boErr here.
                                ConvertFbReaderToListlistst(fbReader, listliststFindAllRecordResults);                                   // Save fbReader to list
                            }
                            fbReader.Close();
                        }

                        fbConn.Close();
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ...  boFindAllRecords() ... " + ex.Message); }
            }
            return boErr;
        }
        /// <summary>
        /// Returns up to the requested number of rows with the largest key values first, appended
        /// to the caller's list. These are the newest rows only where the key grows with each
        /// insert.
        /// </summary>
        public static bool boFindNewestRecords(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                                                string stTableName, string stFieldKeyIDName, string stNumOfRecordsToRetrieve, List<List<string>> listliststFindAllRecordResults)
        {
            bool boErr = false;
            int iNumOfRecordsToRetrieve;

            // The count arrives as text and must parse as an int; that parsed number, not the
            // caller's string, is what goes into the SQL text.
            if (stTableName.Count() == 0) { MessageBox.Show("boFindAllRecords() ... table name. "); boErr = true; }
            else if (!int.TryParse(stNumOfRecordsToRetrieve, out iNumOfRecordsToRetrieve)) { MessageBox.Show("boFindNewestRecords() ... number of records. "); boErr = true; }
            else
            {
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded, // required
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Open();

                        // For table NOTES, key ID and count "5" this builds "SELECT FIRST 5 * FROM
                        // NOTES ORDER BY ID DESC", giving the five highest IDs in descending
                        // order.
                        string sqlString = "SELECT FIRST " + iNumOfRecordsToRetrieve.ToString() + " * FROM "         // Get "numOfRecords" records newest
                            + stTableName + " ORDER BY " + stFieldKeyIDName + " DESC";                            // KeyID must be of integer type
                        using (FbCommand fbCommand = new FbCommand(sqlString, fbConn))
                        {
                            FbDataReader fbReader = fbCommand.ExecuteReader();
                            while (fbReader.Read())
                            {
                                ConvertFbReaderToListlistst(fbReader, listliststFindAllRecordResults);                                   // Save fbReader to list
                            }
                            fbReader.Close();
                        }

                        fbConn.Close();
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ...  boFindAllRecords() ... " + ex.Message); }
            }
            return boErr;
        }

        /// <summary>
        /// Returns the listed columns of rows whose one searched column contains every find value
        /// as a substring, ignoring case. Results are appended to the caller's list in the column
        /// order of stFieldNamesWithKeyIDNameCommaDelimited.
        /// </summary>
        public static bool boFindValueAndValueRecords(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                            string stTableName, string stFieldNamesWithKeyIDNameCommaDelimited, string stFieldNameToSearch,
                            List<string> liststFindValues,
                            List<List<string>> listliststFindValueRecordResults)
        {
            // Search table for the values, but requires the values to be anywhere in a row. FindValue1 AND FindValue2

            bool boErr = false;

            if (stTableName.Count() == 0) { MessageBox.Show("boFindValueAndValueRecords() ... table name. "); boErr = true; }
            else if (stFieldNamesWithKeyIDNameCommaDelimited.Count() == 0) { MessageBox.Show("boFindValueAndValueRecords() ... no field names. "); boErr = true; }
            else if (stFieldNameToSearch.Count() == 0) { MessageBox.Show("boFindValueAndValueRecords() ... no field name to search. "); boErr = true; }
            else if (liststFindValues.Count() == 0) { MessageBox.Show("boFindValueAndValueRecords() ... no find values. "); boErr = true; }
            else
            {
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded, // required
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                if (liststFindValues.Count == 0) return boErr;
                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Open();

                        string stLowerFieldNameToSearch = "lower(" + stFieldNameToSearch + ")";                                // For case insensitive, change all to lowercase
                        // The find value is wrapped in % on both sides inside the SQL, so it
                        // matches anywhere in the column; a % or _ typed inside a find value still
                        // acts as a LIKE wildcard.
                        string sqlString = " SELECT " + stFieldNamesWithKeyIDNameCommaDelimited + " FROM " + stTableName + " " +
                                                            "WHERE  " + stLowerFieldNameToSearch + " LIKE " + "lower('%' || @p0 || '%')";
                        // Each extra value adds another AND condition on the same column. For
                        // values "cat" and "dog" on column BODY a row matches only if lower(BODY)
                        // contains both "cat" and "dog", in any order.
                        for (int i = 1; i < liststFindValues.Count; i++)                                                        // Means "value a" "AND" "value b"
                            sqlString = sqlString + " AND " + stLowerFieldNameToSearch + " LIKE " + "lower('%' || @p" + i.ToString() + " || '%')";

                        using (FbCommand fbCommand = new FbCommand(sqlString, fbConn))
                        {
                            for (int i = 0; i < liststFindValues.Count; i++)                                                    // Add parameters into sql
                            {
                                string stControlKeyOrder = "@p" + i.ToString();
                                string stValue = liststFindValues[i];
                                // Values are passed as parameters, so their text never becomes
                                // part of the SQL statement itself.
                                fbCommand.Parameters.AddWithValue(stControlKeyOrder, stValue);
                            }

                            FbDataReader fbReader = fbCommand.ExecuteReader();                                                // Get data
                            while (fbReader.Read())
                            {
                                ConvertFbReaderToListlistst(fbReader, listliststFindValueRecordResults);                                   // Save fbReader to list
                            }
                            fbReader.Close();
                        }

                        fbConn.Close();
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ...  boFindValueAndValueRecords() ... " + ex.Message); }
            }
            return boErr;
        }
        /// <summary>
        /// Same search as boFindValueAndValueRecords, except a row matches when the searched column
        /// contains at least one of the find values.
        /// </summary>
        public static bool boFindValueOrValueRecords(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                            string stTableName, string stFieldNamesWithKeyIDNameCommaDelimited, string stFieldNameToSearch,
                            List<string> liststFindValues,
                            List<List<string>> listliststFindValueRecordResults)
        {
            // Search table for the values, but requires the values to be anywhere in a row. FindValue1 OR FindValue2

            bool boErr = false;

            if (stTableName.Count() == 0) { MessageBox.Show("boFindValueOrValueRecords() ... table name. "); boErr = true; }
            else if (stFieldNamesWithKeyIDNameCommaDelimited.Count() == 0) { MessageBox.Show("boFindValueOrValueRecords() ... no field names. "); boErr = true; }
            else if (stFieldNameToSearch.Count() == 0) { MessageBox.Show("boFindValueOrValueRecords() ... no field name to search. "); boErr = true; }
            else if (liststFindValues.Count() == 0) { MessageBox.Show("boFindValueOrValueRecords() ... no find values. "); boErr = true; }
            else
            {
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded, // required
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                if (liststFindValues.Count == 0) return boErr;
                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Open();

                        string stLowerFieldNameToSearch = "lower(" + stFieldNameToSearch + ")";                                // For case insensitive, change all to lowercase
                        string sqlString = " SELECT " + stFieldNamesWithKeyIDNameCommaDelimited + " FROM " + stTableName + " " +
                                                            "WHERE  " + stLowerFieldNameToSearch + " LIKE " + "lower('%' || @p0 || '%')";
                        // With OR, values "cat" and "dog" match a row whose searched column
                        // contains either word; a row containing both is still returned once, as a
                        // single row.
                        for (int i = 1; i < liststFindValues.Count; i++)                                                        // Means "value a" OR "value b"
                            sqlString = sqlString + " OR " + stLowerFieldNameToSearch + " LIKE " + "lower('%' || @p" + i.ToString() + " || '%')";

                        using (FbCommand fbCommand = new FbCommand(sqlString, fbConn))
                        {
                            for (int i = 0; i < liststFindValues.Count; i++)                                                    // Add parameters into sql
                            {
                                string stControlKeyOrder = "@p" + i.ToString();
                                string stValue = liststFindValues[i];
                                fbCommand.Parameters.AddWithValue(stControlKeyOrder, stValue);
                            }

                            FbDataReader fbReader = fbCommand.ExecuteReader();                                                // Get data
                            while (fbReader.Read())
                            {
                                ConvertFbReaderToListlistst(fbReader, listliststFindValueRecordResults);                                   // Save fbReader to list
                            }
                            fbReader.Close();
                        }

                        fbConn.Close();
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ...  boFindValueAndValueRecords() ... " + ex.Message); }
            }
            return boErr;
        }
        /// <summary>
        /// Matches rows whose searched column equals one of the find values as a whole, ignoring
        /// case, and appends them to the caller's list. The conditions are joined with OR.
        /// </summary>
        public static bool boFindExactValueRecords(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                            string stTableName, string stFieldNamesWithKeyIDNameCommaDelimited, string stFieldNameToSearch,
                            List<string> liststFindValues,
                            List<List<string>> listliststFindValueRecordResults)
        {
            // Search table for the values, but requires the exact values in the same position as a row. 

            bool boErr = false;

            if (stTableName.Count() == 0) { MessageBox.Show("boFindExactValueRecords() ... table name. "); boErr = true; }
            else if (stFieldNamesWithKeyIDNameCommaDelimited.Count() == 0) { MessageBox.Show("boFindExactValueRecords() ... no field names. "); boErr = true; }
            else if (stFieldNameToSearch.Count() == 0) { MessageBox.Show("boFindExactValueRecords() ... no field name to search. "); boErr = true; }
            else if (liststFindValues.Count() == 0) { MessageBox.Show("boFindExactValueRecords() ... no find values. "); boErr = true; }
            else
            {
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded, // required
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                if (liststFindValues.Count == 0) return boErr;
                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Open();

                        string stLowerFieldNameToSearch = "lower(" + stFieldNameToSearch + ")";                            // For case insensitivity, change all to lowercase
                        // No % is added around the parameter, so LIKE must match the whole column
                        // value: "Cat" matches "cat" but not "black cat". A % or _ inside the
                        // value still acts as a wildcard.
                        string sqlString = " SELECT " + stFieldNamesWithKeyIDNameCommaDelimited + " FROM " + stTableName + " " +
                                            "WHERE  " + stLowerFieldNameToSearch + " LIKE " + "lower( @p0 )";
                        // Each extra value adds an OR condition, so the result holds rows equal to
                        // any one of the values.
                        for (int i = 1; i < liststFindValues.Count; i++)
                            sqlString = sqlString + " OR " + stLowerFieldNameToSearch + " LIKE " + "lower( @p" + i.ToString() + " )";

                        using (FbCommand fbCommand = new FbCommand(sqlString, fbConn))
                        {
                            for (int i = 0; i < liststFindValues.Count; i++)                                                    // Add parameters into sql
                            {
                                string stControlKeyOrder = "@p" + i.ToString();
                                string stValue = liststFindValues[i];
                                fbCommand.Parameters.AddWithValue(stControlKeyOrder, stValue);
                            }

                            FbDataReader fbReader = fbCommand.ExecuteReader();                                                // Get data
                            while (fbReader.Read())
                            {
                                ConvertFbReaderToListlistst(fbReader, listliststFindValueRecordResults);                                   // Save fbReader to list
                            }
                            fbReader.Close();
                        }

                        fbConn.Close();
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ...  boFindValueAndValueRecords() ... " + ex.Message); }
            }
            return boErr;
        }

        /// <summary>
        /// Updates the named columns of the single row whose integer key equals stKeyIDValue. Field
        /// names are split on commas and paired with values by position; the key column itself is
        /// not changed.
        /// </summary>
        public static bool boModifyRecordUsingKeyIDValue(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                                                string stTableName, string stFieldKeyIDName, string stKeyIDValue,
                                                string stFieldNamesWithoutKeyIDNameCommaDelimited, List<string> liststFieldModifiedValuesWithoutKeyIDValue)
        {
            bool boErr = false;

            if (stTableName.Count() == 0) { MessageBox.Show("boModifyRecordUsingKeyIDValue() ... table name. "); boErr = true; }
            else if (stFieldKeyIDName.Count() == 0) { MessageBox.Show("boModifyRecordUsingKeyIDValue() ... no field name KeyID. ");  boErr = true; }
            else if (stKeyIDValue.Count() == 0) { MessageBox.Show("boModifyRecordUsingKeyIDValue() ... no KeyID value. "); boErr = true; }
            else if (stFieldNamesWithoutKeyIDNameCommaDelimited.Count() == 0) { MessageBox.Show("boModifyRecordUsingKeyIDValue() ... no field names. ");  boErr = true; }
            else if (liststFieldModifiedValuesWithoutKeyIDValue.Count() == 0) { MessageBox.Show("boModifyRecordUsingKeyIDValue() ... no field values. ");  boErr = true; }
            else
            {
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded, // required
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                if (liststFieldModifiedValuesWithoutKeyIDValue.Count == 0) return boErr;
                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Open();

                        List<string> liststFieldNames = new List<string>();
                        // Split keeps spaces and empty pieces: "TITLE, BODY" gives "TITLE" and "
                        // BODY", and the leading space is harmless inside the SQL.
                        ParseStringToListst(stFieldNamesWithoutKeyIDNameCommaDelimited, ',', liststFieldNames);

                        // For fields "TITLE,BODY" on table NOTES this starts "UPDATE NOTES SET
                        // TITLE = @p0" and the loop adds ", BODY = @p1".
                        string stSqlControlKeyOrder = "UPDATE " + stTableName + " SET " + liststFieldNames[0] + " = @p0";                     // Build list of control symbols @p0, @p1, ...           
                        for (int i = 1; i < liststFieldNames.Count(); i++) stSqlControlKeyOrder = stSqlControlKeyOrder + ", " + liststFieldNames[i] + " = @p" + i.ToString();
                        // The key placeholder takes the next free number after the field
                        // placeholders, so with two fields the statement ends "WHERE ID = @p2".
                        stSqlControlKeyOrder = stSqlControlKeyOrder + " WHERE " + stFieldKeyIDName + " = @p" + liststFieldNames.Count().ToString();

                        // Concurrency gives the transaction a snapshot view, and Wait makes it
                        // wait for a conflicting lock on the row to clear instead of failing at
                        // once.
                        var fbTransOpt = new FbTransactionOptions                                                                               // Obtain a lock so may be used in future
                        {
                            TransactionBehavior = FbTransactionBehavior.Concurrency | FbTransactionBehavior.Wait
                        };
                        var fbTrans = fbConn.BeginTransaction(fbTransOpt);                                                                             // Begin transaction with lock options
                                                                                                                                                // sqlString == "UPDATE table SET field = @p0 WHERE id = @p1             
                        using (var fbCommand = new FbCommand(stSqlControlKeyOrder, fbConn, fbTrans))
                        {
                            for (int i = 0; i < liststFieldNames.Count(); i++)                                                                  // Go through fields and set correpond values        
                            {
                                string stControlKeyOrderPosition = "@p" + i.ToString();
                                // The value list must have at least as many entries as there are
                                // field names; fewer throws an index error, which the catch
                                // reports, and extra values are ignored.
                                string stFieldValue = liststFieldModifiedValuesWithoutKeyIDValue[i];
                                fbCommand.Parameters.AddWithValue(stControlKeyOrderPosition, stFieldValue);                                    
                            }
                            // The key must be text of a whole number in int range; anything else
                            // throws here, before the statement runs, and is reported as an error.
                            int iKeyIDValue = Convert.ToInt32(stKeyIDValue);
                            fbCommand.Parameters.AddWithValue("@p" + liststFieldNames.Count().ToString(), iKeyIDValue);

                            fbCommand.ExecuteNonQuery();

                            fbTrans.Commit();
                        }
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ... boModifyRowByKeyID() ... " + ex.Message); }
            }
            return boErr;
        }

        /// <summary>
        /// Deletes the row whose integer key equals stKeyIDValue, in its own transaction. A key
        /// that matches no row deletes nothing, and the method still returns false because the
        /// affected-row count is not checked.
        /// </summary>
        public static bool boDeleteRecordUsingKeyIDValue(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword,
                                                                        string stTableName, string stFieldKeyIDName, string stKeyIDValue)
        {
            bool boErr = false;

            if (stTableName.Count() == 0) { MessageBox.Show("boModifyRecordUsingKeyIDValue() ... table name. "); boErr = true; }
            else if (stFieldKeyIDName.Count() == 0) { MessageBox.Show("boModifyRecordUsingKeyIDValue() ... no field name KeyID. ");  boErr = true; }
            else if (stKeyIDValue.Count() == 0) { MessageBox.Show("boModifyRecordUsingKeyIDValue() ... no KeyID value. "); boErr = true; }
            else
            {
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded, // required
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                if (stKeyIDValue.Length == 0) return boErr;
                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Open();

                        // The key value goes in as parameter @p0, while the table and key column
                        // names become part of the SQL text.
                        string sqlString = "DELETE FROM " + stTableName + " WHERE " + stFieldKeyIDName + " = @p0";      // KeyID must be of integer type                                                                               
                        var fbTrans = fbConn.BeginTransaction();
                        using (var fbCommand = new FbCommand(sqlString, fbConn, fbTrans))
                        {
                            // Convert.ToInt32 throws on text that is not a whole number in int
                            // range, which the catch reports as an error with nothing deleted.
                            int iKeyID = Convert.ToInt32(stKeyIDValue);
                            fbCommand.Parameters.AddWithValue("@p0", iKeyID);

                            fbCommand.ExecuteNonQuery();

                            fbTrans.Commit();
                        }

                        fbConn.Close();                                                 // Return with connection closed
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ... boDeleteRecordUsingKeyIDValue() ... " + ex.Message); }
            }
            return boErr;
        }

        /// <summary>
        /// Removes all rows with one DELETE and no WHERE clause; the table and its column
        /// definitions remain, so later inserts still work.
        /// </summary>
        public static bool boDeleteEveryRecord(string stFirebirdDllPath, string stDbPathFilename, string stUserID, string stPassword, string stTableName)
        {
            // Delete every record but don't delete the table

            bool boErr = false;

            if (stTableName.Count() == 0) { MessageBox.Show("boModifyRecordUsingKeyIDValue() ... table name. "); boErr = true; }
            else
            {
                var fbcsb = new FbConnectionStringBuilder
                {
                    Database = stDbPathFilename,
                    UserID = stUserID,
                    Password = stPassword,
                    ServerType = FbServerType.Embedded, // required
                    ClientLibrary = stFirebirdDllPath + "\\fbclient.dll"
                };
                string stConn = fbcsb.ToString();

                try
                {
                    using (FbConnection fbConn = new FbConnection(stConn))
                    {
                        fbConn.Open();

                        // For table NOTES the statement is "DELETE FROM NOTES", committed as a
                        // single transaction.
                        string sqlString = "DELETE FROM " + stTableName;
                        var fbTrans = fbConn.BeginTransaction();

                        using (var fbCommand = new FbCommand(sqlString, fbConn, fbTrans))
                        {
                            fbCommand.ExecuteNonQuery();
                            fbTrans.Commit();
                        }

                        fbConn.Close();                                                 // Return with connection closed
                    }
                }
                catch (Exception ex) { boErr = true; MessageBox.Show("Catch exception ... FirebirdDb.cs ... boDeleteEveryRecord() ... " + ex.Message); }
            }
            return boErr;
        }

        /// <summary>
        /// Turns the reader's current row into a List&lt;string&gt;, one string per column in
        /// reader order, and appends it to listliststRecords. Callers must have called Read() and
        /// got true before calling this.
        /// </summary>
        static void ConvertFbReaderToListlistst(FbDataReader fbReader, List<List<string>> listliststRecords)
        {
            // Convert FireBird database server's database to list<string>
            List<string> listst = new List<string>();

            // Any exception here is shown and swallowed, so the calling loop goes on with the next
            // row and the calling method still returns success.
            try
            {
                int iFieldCount = 0;
                // The helper sets iFieldCount through ref to the row's column count and returns
                // the row's values with nulls already replaced.
                object[] arrayRecord = objRemoveNulls(fbReader, ref iFieldCount);

                // A row with no columns adds nothing, so the result list gets no empty entries.
                if (iFieldCount > 0)
                {
                    // The first column is added before the loop and the loop starts at 1, so every
                    // column from 0 to iFieldCount - 1 is added exactly once.
                    listst.Add(arrayRecord[0].ToString());
                    for (int i = 1; i < iFieldCount; i++)           // Save fbReader to list
                    {
                        listst.Add(arrayRecord[i].ToString());
                    }
                    // The list is appended only after all its columns are filled, so a failure
                    // partway through adds no partial row.
                    listliststRecords.Add(listst);
                }
            }
            catch (Exception ex) { MessageBox.Show("Catch exception ... FirebirdDb.cs ... ConvertFbReaderToListst() ... " + ex.Message); }
        }

        /// <summary>
        /// Copies the reader's current row into an object array and swaps database nulls for a
        /// single space, so callers can call ToString on every entry. A null and a stored single
        /// space then read the same.
        /// </summary>
        static Object[] objRemoveNulls(FbDataReader fbReader, ref int iFieldCount)
        {
            // Some FieldValues may be null, and this must be accounted for. Convert null to " ".
            iFieldCount = fbReader.FieldCount;
            Object[] objRecord = new Object[iFieldCount];           // Read into array...
            // GetValues fills the array in column order; the array was sized to FieldCount, so all
            // columns fit.
            fbReader.GetValues(objRecord);
            for (int i = 0; i < iFieldCount; i++)
            {
                // For a row (3, null, "hi") the array becomes 3, " ", "hi", which the caller turns
                // into "3", " ", "hi".
                if (Convert.IsDBNull(objRecord[i])) objRecord[i] = " ";                                            // Convert to nonnull
            }

            return objRecord;
        }

        /// <summary>
        /// Splits stValue on cParse and appends each piece to liststStringParsed in order, without
        /// trimming and without clearing the list first.
        /// </summary>
        static void ParseStringToListst(string stValue, char cParse, List<string> liststStringParsed)
        {                                                                           // Parse a string into a List<string>
            // Empty pieces are kept: "A,,B" gives "A", "" and "B", and a string with no separator
            // gives a single piece.
            string[] stValueArray = stValue.Split(cParse);
            for (short i = 0; i < stValueArray.Count(); i++) liststStringParsed.Add(stValueArray[i]);
        }
    }
}
