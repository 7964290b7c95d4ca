/*
 * Reads the user's e-mail once, then walks the unsynced rows, turning each row's columns into a
 * DataExport and posting it. Only a Success result marks that entry synced, so a failed entry
 * stays unsynced for the next run. Any exception, whether from the lookups or from one row, ends
 * the run with exit code 1 and no summary, and entries already marked stay marked. Failed posts on
 * their own still give exit code 0.
 */
using System;
using System.Data;
using System.Reflection;
using SEERSync.Data;

namespace SEERSync
{
    /// <summary>
    /// The start: posts each SEER entry not yet synced to the web service, with the user's e-mail,
    /// and marks the ones the service accepts as synced. "/ace" reads the SEER database through the
    /// ACE connection string instead of the Jet one.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int synced = 0;
            int notSynced = 0;
            try
            {
                string email = UserSQLCEDataProvider.GetUser().EMail;
                // Only one argument exactly equal to "/ace" picks ACE; "/ACE" or any extra
                // argument falls back to Jet.
                EntriesOLEDBDataProvider provider = new EntriesOLEDBDataProvider(args.Length == 1 && args[0] == "/ace");
                string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                foreach (DataRow row in provider.GetAllUnSyncedEntries().Tables[0].Rows)
                {
                    // Convert.ToString turns a DBNull column into "", so empty database fields
                    // post as empty strings.
                    Func<string, string> text = column => Convert.ToString(row[column]);
                    DataExport export = new DataExport(text("Entry_ID"), email, text("Customer_Name"), text("Address_1"),
                        text("Address_2"), text("Customer_ID"), text("Country"), text("Comments"), text("Meter_Serial_No"),
                        text("Meter_Age"), text("Meter_Revenue"), text("Meter_Type_ID"), text("Meter_Manufacturer_ID"),
                        text("Meter_Size_ID"), text("Meter_Maintenance_History"), text("Meter_Volume_Usage"),
                        text("Meter_Predicted_Accuracy"), text("Meter_Potential_Gain"), text("Meter_Net_Gain"),
                        text("Replacement_Meter_Cost"), text("Replacement_Strainer_Cost"), text("Replacement_Installation_Cost"),
                        text("Replacement_Test_Repair"), text("Imported_Meter_Size"), text("Imported_Meter_Type"), version, "");
                    if (export.PostExport() == DataExport.ExportStatus.Success)
                    {
                        provider.UpdateEntriesSync(text("Entry_ID"));
                        synced++;
                        Console.WriteLine(text("Entry_ID") + ": synced");
                    }
                    else
                    {
                        notSynced++;
                        // The reason comes from the export's ErrorDescription, for example the
                        // message the service sent back.
                        Console.WriteLine(text("Entry_ID") + ": " + export.ErrorDescription);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            Console.WriteLine(synced + " synced, " + notSynced + " not synced");
            return 0;
        }
    }
}
