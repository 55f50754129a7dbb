/*
 * Keeps a cache of parameter values for each source in a SQLite file under the application data
 * folder. The cache works only when the paramdb_enabled setting is on when the instance is first
 * created. Table main holds one row per source guid, parameter type, filter and channel, with a
 * received flag and a value; table file records when each source guid was last seen. IsKnown
 * registers or refreshes a source in file, GetValue and SetValue read and upsert single values,
 * the Clear overloads remove a source's rows, and Clean trims file to the most recently seen
 * sources. Each database call opens its own short-lived connection inside a lock on one shared
 * object.
 */
using PrideRia.App.Settings;
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace PrideRia.Domain.Parameters
{
    /// <summary>
    /// There is one shared instance, reached through Instance; the constructor is private.
    /// </summary>
    public class ParamDB
    {
        /// <summary>
        /// Created on the first read of Instance and kept from then on.
        /// </summary>
        private static ParamDB instance;
        /// <summary>
        /// Stays null when the database is disabled; IsKnown, Clear(Guid) and DeleteFromFile test
        /// it and return early.
        /// </summary>
        private string connString;
        /// <summary>
        /// Serialises all database work of this instance; C# locks are re-entrant, so IsKnown can
        /// call Touch while it already holds this lock.
        /// </summary>
        private object lockObj = new object();
        private ParamDB()
        {
            // The setting is read only here, so changing it later has no effect on an instance
            // that already exists.
            if (Settings.Instance().ReadSetting("paramdb_enabled", false))
            {
                // The file name is appended directly to the path returned by GetAppDataPath.
                string dbFN = PathUtil.GetAppDataPath() + "paramdb.sqlite";
                connString = ("Data Source=" + dbFN + ";");
                // The schema is created only when the file is absent; an existing file is used as
                // it is, with no check of its tables.
                if ((File.Exists(dbFN) == false))
                {
                    // Opening a SQLite connection to a missing file creates an empty database
                    // file, which the script below then fills.
                    SQLiteConnection tempConn = new SQLiteConnection(connString);
                    try
                    {
                        tempConn.Open();
                        using (var cmd = tempConn.CreateCommand())
                        {
                            // The primary key of main on A, B, C and D allows one row per source,
                            // parameter, filter and channel; E holds the received flag and F the
                            // value that GetValue reads back. Table file keeps one last-seen time
                            // per source for Clean.
                            cmd.CommandText = (@"CREATE TABLE main (A TEXT(20), B TEXT, C TEXT, D INTEGER, E INTEGER, F REAL, G INTEGER, H DATETIME, PRIMARY KEY(A,B,C,D));
                                             CREATE TABLE file (A TEXT(20) PRIMARY KEY, B DATETIME);
                                             CREATE INDEX M_INDEX_A ON main(A);
                                             CREATE INDEX L_INDEX_E ON main(E);
                                             CREATE INDEX H_INDEX_A ON file(A);");
                            cmd.ExecuteNonQuery();
                        }
                        tempConn.Close();
                    }
                    finally
                    {
                        // Dispose runs in finally, so the file is closed even if the script
                        // throws; that exception still leaves the constructor.
                        tempConn.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the instance on first access; if the constructor throws, instance stays null, so
        /// the next access tries again.
        /// </summary>
        public static ParamDB Instance
        {
            get
            {
                if ((instance == null))
                {
                    instance = new ParamDB();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns false when the database is disabled, when the guid is empty, or when the lookup
        /// in main fails. Otherwise it ends up true, because an unknown guid is registered in file
        /// rather than reported as unknown.
        /// </summary>
        public bool IsKnown(Guid guid)
        {
            bool r = false;

            if (string.IsNullOrEmpty(connString))
            {
                return false;
            }

            if (guid == Guid.Empty)
            {
                return false;
            }

            try
            {
                lock (lockObj)
                {                    
                    using (var conn = new SQLiteConnection(connString))
                    {
                        conn.Open();
                        using (var cmd = conn.CreateCommand())
                        {
                            // Any row in main for this guid counts; HasRows is enough, so no row
                            // is actually read.
                            cmd.CommandText = @"SELECT A FROM main WHERE A=@guid";
                            cmd.Parameters.AddWithValue("@guid", guid.ToString());
                            var reader = cmd.ExecuteReader();                           
                            using (reader)
                            {
                                if (reader.HasRows)
                                {
                                    r = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                    // A source that already has values has its timestamp in table file refreshed.
                    if (r == true)
                    {
                        // Touch only updates an existing file row, so a guid that has values in
                        // main but no file row stays unlisted.
                        Touch(guid);
                    }
                    if (r == false)
                    {
                        using (var conn = new SQLiteConnection(connString))
                        {
                            conn.Open();
                            using (var cmd = conn.CreateCommand())
                            {
                                // OR IGNORE keeps an existing file row and its timestamp, so
                                // repeated calls for a guid without values do not refresh its
                                // last-seen time.
                                cmd.CommandText = @"INSERT OR IGNORE INTO file (A, B) VALUES (@guid, @date)";
                                cmd.Parameters.AddWithValue("@guid", guid.ToString());
                                // Timestamps are stored as invariant-culture text in this format,
                                // and Clean reads them back with DateTime.Parse.
                                cmd.Parameters.AddWithValue("@date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Cultures.InvariantCulture));
                                cmd.ExecuteNonQuery();
                            }
                            conn.Close();
                        }
                        r = true;
                    }
                }                
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
            return r;
        }

        /// <summary>
        /// valid is true when a row matches all four keys; received comes from column E and value
        /// from column F. When no row matches or the query fails, all three stay at false, false
        /// and 0.
        /// </summary>
        public (bool valid, bool received, double value) GetValue(Guid guid, ParamType param, short channel, int filter)
        {
            bool validFound = false;
            bool reqceived = false;
            float val = 0;

                    try
                    {
                        lock (lockObj)
                        {
                            using (var conn = new SQLiteConnection(connString))
                            {
                                conn.Open();
                                using (var cmd = conn.CreateCommand())
                                {
                                    cmd.CommandText = @"SELECT A, B, C, D, E, F FROM main WHERE A=@guid AND B=@param AND C=@filter AND D=@channel";
                                    cmd.Parameters.AddWithValue("@guid", guid.ToString());
                                    cmd.Parameters.AddWithValue("@param", param.ToString());
                                    cmd.Parameters.AddWithValue("@filter", filter);
                                    cmd.Parameters.AddWithValue("@channel", channel);
                                    var reader = cmd.ExecuteReader();
                                    using (reader)
                                    {
                                        if (reader.HasRows)
                                        {
                                            validFound = true;
                                            // Only the first row is read; the primary key allows
                                            // at most one match.
                                            reader.Read();
                                            // Index 4 is column E in the select list, the valid
                                            // argument that SetValue stored.
                                            reqceived = reader.GetBoolean(4);                                           
                                            try
                                            {
                                                // Index 5 is column F; if GetFloat fails on the
                                                // stored value, the value becomes NaN while
                                                // validFound stays true.
                                                val = reader.GetFloat(5);
                                            }
                                            catch
                                            {
                                                val = Single.NaN;
                                            }
                                        }
                                    }
                                }
                                conn.Close();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        ExceptionHandler.HandleException(err);
                    }
                
            // The float is widened to double in the tuple, so values come back with single
            // precision: 0.1 stored by SetValue returns as 0.10000000149011612.
            return (validFound, reqceived, val);
        }

        /// <summary>
        /// Inserts or updates the row for the four keys, writing valid to E and value to F. The
        /// count and the write run on one connection under lockObj, so no other call on this
        /// instance can add the same row in between.
        /// </summary>
        public void SetValue(Guid guid, ParamType param, short channel, int filter, short valid, double value)
        {            
                    try
                    {
                        lock (lockObj)
                        {
                            using (var conn = new SQLiteConnection(connString))
                            {
                                conn.Open();
                                
                                bool found = false;
                                using (var cmd = conn.CreateCommand())
                                {
                                    cmd.CommandText = @"SELECT COUNT(A) FROM main WHERE A=@guid AND B=@param AND C=@filter AND D=@channel";
                                    cmd.Parameters.AddWithValue("@guid", guid.ToString());
                                    cmd.Parameters.AddWithValue("@param", param.ToString());
                                    cmd.Parameters.AddWithValue("@filter", filter);
                                    cmd.Parameters.AddWithValue("@channel", channel);
                                    // ExecuteScalar returns the count as an object, so Convert
                                    // turns it into an int before the comparison.
                                    found = Convert.ToInt32(cmd.ExecuteScalar()) != 0;
                                }
                                if (found == true)
                                {
                                    using (var cmd = conn.CreateCommand())
                                    {
                                        // Only E and F change; the key columns and the other
                                        // columns of the row keep their values.
                                        cmd.CommandText = @"UPDATE main SET E=@valid, F=@value WHERE A=@guid AND B=@param AND C=@filter AND D=@channel";
                                        cmd.Parameters.AddWithValue("@guid", guid.ToString());
                                        cmd.Parameters.AddWithValue("@valid", valid);
                                        cmd.Parameters.AddWithValue("@value", value);
                                        cmd.Parameters.AddWithValue("@param", param.ToString());
                                        cmd.Parameters.AddWithValue("@filter", filter);
                                        cmd.Parameters.AddWithValue("@channel", channel);
                                        cmd.ExecuteNonQuery();
                                    }
                                }
                                else
                                {
                                    using (var cmd = conn.CreateCommand())
                                    {
                                        // Columns G and H are not given, so a new row leaves them
                                        // NULL in the table created by the constructor.
                                        cmd.CommandText = @"INSERT INTO main (A,B,C,D,E,F) VALUES (@guid, @param, @filter, @channel, @valid, @value) ";
                                        cmd.Parameters.AddWithValue("@guid", guid.ToString());
                                        cmd.Parameters.AddWithValue("@param", param.ToString());
                                        cmd.Parameters.AddWithValue("@channel", channel);
                                        cmd.Parameters.AddWithValue("@filter", filter);
                                        cmd.Parameters.AddWithValue("@valid", valid);
                                        cmd.Parameters.AddWithValue("@value", value);
                                        cmd.ExecuteNonQuery();
                                    }
                                }
                                conn.Close();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        ExceptionHandler.HandleException(err);
                    }
             
        }

        /// <summary>
        /// Refreshes the last-seen time of a guid in file; because only UPDATE is used, a guid with
        /// no file row is left unchanged.
        /// </summary>
        public void Touch(Guid guid)
        {
                    try
                    {
                        lock (lockObj)
                        {
                            using (var conn = new SQLiteConnection(connString))
                            {
                                conn.Open();
                                using (var cmd = conn.CreateCommand())
                                {
                                    cmd.CommandText = @"UPDATE file SET B=@date WHERE A=@guid";
                                    cmd.Parameters.AddWithValue("@date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Cultures.InvariantCulture));
                                    cmd.Parameters.AddWithValue("@guid", guid.ToString());
                                    cmd.ExecuteNonQuery();
                                }
                                conn.Close();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        ExceptionHandler.HandleException(err);
                    }
                
        }

        /// <summary>
        /// Deletes the values of one parameter type for a source across all filters and channels.
        /// The source's file row stays, so Clean still counts that source.
        /// </summary>
        public void Clear(Guid guid, ParamType param)
        {
                    try
                    {
                        if (guid == Guid.Empty)
                        {
                            return;
                        }
                        lock (lockObj)
                        {
                            Trace.TraceInformation(string.Format("ParamDB clear: guid: {0}, type: {1}", guid, param));      
                            using (var conn = new SQLiteConnection(connString))
                            {
                                conn.Open();
                                // The delete runs inside a transaction that is committed
                                // explicitly; if the delete throws, the transaction is disposed
                                // without Commit and rolls back.
                                using (var trans = conn.BeginTransaction())
                                {
                                    using (var cmd = conn.CreateCommand())
                                    {
                                        cmd.CommandText = @"DELETE FROM main WHERE A=@guid AND B=@param";
                                        cmd.Parameters.AddWithValue("@guid", guid.ToString());
                                        cmd.Parameters.AddWithValue("@param", param.ToString());
                                        cmd.ExecuteNonQuery();
                                    }
                                    trans.Commit();
                                }
                                conn.Close();
                            }
                        }                        
                    }
                    catch (Exception err)
                    {
                        ExceptionHandler.HandleException(err);
                    }                
        }

        /// <summary>
        /// Removes every value of a source and its last-seen row. Both deletes share one
        /// transaction, so one cannot be applied without the other.
        /// </summary>
        public void Clear(Guid guid)
        {
                try
                {
                    if (string.IsNullOrEmpty(connString))
                    {
                        return;
                    }
                    lock (lockObj)
                    {
                        Trace.TraceInformation(string.Format("ParamDB clear: guid: {0}", guid));
                        using (var conn = new SQLiteConnection(connString))
                        {
                            conn.Open();
                            using (var trans = conn.BeginTransaction())
                            {
                                using (var cmd = conn.CreateCommand())
                                {
                                    cmd.CommandText = @"DELETE FROM main WHERE A=@guid";
                                    cmd.Parameters.AddWithValue("@guid", guid.ToString());
                                    cmd.ExecuteNonQuery();
                                }
                                using (var cmd = conn.CreateCommand())
                                {
                                    cmd.CommandText = @"DELETE FROM file WHERE A=@guid";
                                    cmd.Parameters.AddWithValue("@guid", guid.ToString());
                                    cmd.ExecuteNonQuery();
                                }
                                trans.Commit();
                            }
                            conn.Close();
                        }
                    }                    
                }
                catch (Exception err)
                {
                    ExceptionHandler.HandleException(err);
                }
            
        }

        /// <summary>
        /// Removes only the file row of a source. Unlike the public members it has no try/catch, so
        /// SQLite errors reach the caller.
        /// </summary>
        private void DeleteFromFile(Guid guid)
        {
            if (string.IsNullOrEmpty(connString))
            {
                return;
            }
            lock (lockObj)
            {
                using (var conn = new SQLiteConnection(connString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"DELETE FROM file WHERE A=@guid";
                        cmd.Parameters.AddWithValue("@guid", guid.ToString());
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }                
            }
        }

        /// <summary>
        /// Keeps at most paramdb_max_sources sources (1000 by default) by their last-seen time in
        /// file, clearing all values of the older ones. Sources that have rows in main but no file
        /// row are not listed, so they are never trimmed.
        /// </summary>
        public void Clean()
        {
            try
            {
                if (Settings.Instance().ReadSetting("paramdb_enabled", false))
                {
                    List<(string guid, DateTime lastUsed)> srcsUsed = new List<(string guid, DateTime lastUsed)>();
                    int maxCount = Settings.Instance().ReadSetting("paramdb_max_sources", 1000);
                    lock (lockObj)
                    {
                        using (var conn = new SQLiteConnection(connString))
                        {
                            conn.Open();
                            using (var cmd = conn.CreateCommand())
                            {
                                // The LEFT OUTER JOIN with GROUP BY gives one row per file entry,
                                // even when the source has no values in main. Column 0 is not
                                // read, column 1 is the guid and column 2 is its last-seen text.
                                cmd.CommandText = @"SELECT MAX(main.H) AS C, file.A, file.B FROM file LEFT OUTER JOIN main ON (main.A=file.A) GROUP BY file.A";
                                var reader = cmd.ExecuteReader();
                                using (reader)
                                {
                                    if (reader.HasRows)
                                    {
                                        while (reader.Read())
                                        {
                                            string tmpGuid = reader.GetString(1);
                                            string tmpsource = reader.GetString(2);
                                            // If any row's time text cannot be parsed, the
                                            // exception ends the whole pass through the outer
                                            // catch before anything is cleared.
                                            srcsUsed.Add((tmpGuid, DateTime.Parse(tmpsource)));
                                        }
                                    }
                                }
                            }
                            conn.Close();
                        }
                    }

                    if (srcsUsed.Count > maxCount)
                    {
                        // The compare arguments are swapped, so the list is sorted newest first
                        // and the entries from index maxCount onward are the oldest. With maxCount
                        // 1000 and 1003 sources, indices 1000 to 1002, the three sources seen
                        // least recently, are cleared.
                        srcsUsed.Sort((first, second) => DateTime.Compare(second.lastUsed, first.lastUsed));
                        {
                            for (int i = maxCount; i < srcsUsed.Count; i++)
                            {
                                Guid guid = Guid.Parse(srcsUsed[i].guid);
                                // Clear(Guid) takes lockObj separately for each source and handles
                                // its own errors, so one failing delete does not stop the loop. A
                                // guid text that Guid.Parse rejects does stop it, through the
                                // outer catch.
                                Clear(guid);
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
        }
    }
}
