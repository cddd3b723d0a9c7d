/*
 * Saves and restores the default download settings as a one-row DataSet, written in DiffGram
 * format to the local data folder. The file name is the appTypeCode app setting followed by the
 * data set name. GetStructure builds the same four-column schema for both reading and writing, so
 * column order must match the DefaultSettings constructor arguments. GetDefaultSettings returns
 * null when the file is absent or unreadable, and SaveDefaultSettings reports failures to the
 * error manager instead of throwing.
 */
using System;
using YoutubeGrabber.Properties;
using System.Data;
using System.IO;
using System.Configuration;
using AllaVik.Shared.Utilities;

namespace YoutubeGrabber
{
    public class XmlUtilities
    {
        #region Default Settings

        public static DefaultSettings GetDefaultSettings()
        {
            DataSet ds = GetStructure();
            string filePath = FileManager.GetFileInLocalDataFolder(ConfigurationManager.AppSettings["appTypeCode"] + ds.DataSetName + ".xml");
            if (File.Exists(filePath))
            {
                try
                {
                    // A file with no rows, or a null cell, makes the row index or a cast below
                    // throw. The catch then deletes the file and null is returned.
                    ds.ReadXml(filePath, XmlReadMode.DiffGram);
                    // Columns 0 to 3 are format index, quality index, save path and culture, in
                    // schema order.
                    DefaultSettings dSettings = new DefaultSettings(
                    (int)ds.Tables[0].Rows[0][0],
                    (int)ds.Tables[0].Rows[0][1],
                    (string)ds.Tables[0].Rows[0][2],
                    (string)ds.Tables[0].Rows[0][3]);
                    return dSettings;
                }
                catch 
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch { }               
                }
            }
            return null;

        }

        public static void SaveDefaultSettings(DefaultSettings dSettings)
        {
            try
            {
                DataSet ds = GetStructure();
                // Each save starts from an empty schema and overwrites the file, so it always
                // holds exactly the one row added here.
                ds.Tables[0].Rows.Add(dSettings.DownloadVideoFormatIndex,
                dSettings.DownloadQualityIndex,
                dSettings.DownloadSaveInPath,
                dSettings.Culture);
                ds.WriteXml(FileManager.GetFileInLocalDataFolder(ConfigurationManager.AppSettings["appTypeCode"] + ds.DataSetName + ".xml"), XmlWriteMode.DiffGram);
            }
            catch (Exception ex)
            {
                ErrorHandler.ErrorManager.Current.HandleError(ex.StackTrace, "An error occured while trying to save default settings.", false);
            }
        }

        private static DataSet GetStructure()
        {
            // This name is part of the file name, so changing it would leave earlier saved
            // settings unread.
            DataSet ds = new DataSet("FlvConverterDefaultSettings");
            DataTable table = new DataTable("Settings");
            table.Columns.Add("DownloadVideoFormatIndex", typeof(int));
            table.Columns.Add("DownloadQualityIndex", typeof(int));
            table.Columns.Add("DownloadSaveInPath", typeof(string));
            table.Columns.Add("DownloadCulture", typeof(string));

            ds.Tables.Add(table);
            return ds;
        }

        #endregion

    }
}
