/*
 * Reads and updates meter entry records in an OLE DB database, using the connection string chosen
 * by a flag set at construction. One method fills a DataSet with every entry not yet marked
 * synced, along with the manufacturer, type and size descriptions. The other marks one entry as
 * synced with the current local time and returns the number of rows changed. Each call creates its
 * own connection. Any failure is rethrown as a plain Exception carrying only the original message.
 */
using System;
using System.Data;
using System.Configuration;
using System.Globalization;
using System.Data.OleDb;

namespace SEERSync.Data
{
	public class EntriesOLEDBDataProvider
	{
		/// <summary>
		/// When true, both methods use the "SEER.SEERConnectionStringAce" configuration entry,
		/// otherwise "SEER.SEERConnectionString"; the default constructor leaves it false.
		/// </summary>
		private bool m_useOLEDBAce = false;

		/// <summary>
		/// Default constructor
		/// </summary>
		public EntriesOLEDBDataProvider()
		{
		}

		/// <summary>
		/// constructor with OLE DB type as argument
		/// </summary>
		/// <param name="useOLEDBAce">flag to determine OLE DB type</param>
		public EntriesOLEDBDataProvider(bool useOLEDBAce)
		{
			m_useOLEDBAce = useOLEDBAce;
		}

		/// <summary>
		/// Function to retrieve all unsynced Entries 
		/// </summary>
		public DataSet GetAllUnSyncedEntries()
		{
			OleDbDataAdapter oleDbDataAdapter = null;
			// The connection is never opened here: Fill opens a closed connection itself and
			// closes it again after reading.
			DataSet dataset = new DataSet();

			try 
			{
				//get connection string from config file
				string connectionString = (m_useOLEDBAce == true) ? ConfigurationManager.ConnectionStrings["SEER.SEERConnectionStringAce"].ToString() : ConfigurationManager.ConnectionStrings["SEER.SEERConnectionString"].ToString();

				//create a new connection
				OleDbConnection oleDbConnection = new OleDbConnection(connectionString);

				string sqlSelect = "SELECT Meter_Entries.Entry_ID, Meter_Entries.User_ID, Meter_Entries.Customer_Name, ";
				sqlSelect += "Meter_Entries.Address_1, Meter_Entries.Address_2, Meter_Entries.Customer_ID, Meter_Entries.Country, ";
				sqlSelect += "Meter_Entries.Comments, Meter_Entries.Meter_Serial_No, Meter_Entries.Meter_Age, ";
				sqlSelect += "Meter_Entries.Meter_Revenue, ";
				sqlSelect += "Meter_Entries.Meter_Manufacturer_ID, Meter_Manufacturers.Description as Meter_Manufacturer_Description, ";
				sqlSelect += "Meter_Entries.Meter_Type_ID, Meter_Types.Description as Meter_Type_Description, ";
				sqlSelect += "Meter_Entries.Meter_Size_ID, Meter_Sizes.Description as Meter_Size_Description, ";
				sqlSelect += "Meter_Entries.Meter_Maintenance_History, Meter_Entries.Meter_Volume_Usage, ";
				sqlSelect += "Meter_Entries.Replacement_Meter_Cost, Meter_Entries.Replacement_Strainer_Cost, ";
				sqlSelect += "Meter_Entries.Replacement_Installation_Cost, Meter_Entries.Replacement_Test_Repair, Meter_Entries.Replacement_Total_Cost, ";
				sqlSelect += "Meter_Entries.Meter_Predicted_Accuracy, Meter_Entries.Meter_Potential_Gain, Meter_Entries.Meter_Net_Gain, ";
				sqlSelect += "Meter_Entries.Imported_Meter_Size, Meter_Entries.Imported_Meter_Type ";
				// The RIGHT JOINs keep every Meter_Entries row even when its manufacturer, type or
				// size ID has no matching lookup row, and the matching description column then
				// comes back null.
				sqlSelect += "FROM Meter_Types RIGHT JOIN (Meter_Sizes RIGHT JOIN (Meter_Manufacturers RIGHT JOIN Meter_Entries ON Meter_Manufacturers.Meter_Manufacturer_ID = Meter_Entries.Meter_Manufacturer_ID) ON Meter_Sizes.Meter_Size_ID = Meter_Entries.Meter_Size_ID) ON Meter_Types.Meter_Type_ID = Meter_Entries.Meter_Type_ID ";
				// Only entries still flagged unsynced are returned, so rows marked by
				// UpdateEntriesSync drop out of later calls.
				sqlSelect += "Where Meter_Entries.Synced = false ";
				sqlSelect += "Order by Customer_Name,Meter_Manufacturers.Description,Meter_Types.Description,Meter_Sizes.Description; ";
				
				//create a new data adapter
				oleDbDataAdapter = new OleDbDataAdapter(sqlSelect, oleDbConnection);

				//fill the dataset
				oleDbDataAdapter.Fill(dataset);

			} 
			catch(Exception ex)
			{
				throw new Exception(ex.Message.ToString());	
			}
			finally
			{
				if (oleDbDataAdapter != null)
					oleDbDataAdapter = null;
			}
			return dataset;
		}

		/// <summary>
		/// Function to update unsynced Entries
		/// </summary>
		public int UpdateEntriesSync(string entryid)
		{
			OleDbCommand oleDbCommand = null;
			OleDbConnection oleDbConnection = null;
			int rowcount = 0;

			try
			{
				//get connection string from config file
				string connectionString = (m_useOLEDBAce == true) ? ConfigurationManager.ConnectionStrings["SEER.SEERConnectionStringAce"].ToString() : ConfigurationManager.ConnectionStrings["SEER.SEERConnectionString"].ToString();

                //create a new connection
				oleDbConnection = new OleDbConnection(connectionString);

				// The ID is wrapped in braces and quotes, and each apostrophe is doubled so it
				// stays inside the literal: "ab'c" becomes '{ab''c}', and a null entryid becomes
				// '{}'.
				string sqlUpdate;
				
				//build the update statement
				// Access reads a date literal month first, whatever the regional settings.
				sqlUpdate = "Update Meter_Entries set Synced = True, Sync_Date_Time = #" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "# " 
								+ "Where Meter_Entries.Entry_ID = '{" + (entryid ?? string.Empty).Replace("'", "''") + "}'";

				//create a new sql command
				oleDbCommand = new OleDbCommand(sqlUpdate);
							
				//set the connection
				oleDbCommand.Connection = oleDbConnection;

				//open the connection
				oleDbConnection.Open();

				//execute
				rowcount = oleDbCommand.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message.ToString());	
			}
			finally
			{
				// The connection is closed through the command when the command exists, and the
				// check on the local variable below then finds it already closed.
				if (oleDbCommand != null)
				{
					if (oleDbCommand.Connection.State == ConnectionState.Open)
					{
						oleDbCommand.Connection.Close();
					}
					oleDbCommand = null;
				}
				// This path covers a failure that happens after the connection is created but
				// before the command is.
				if (oleDbConnection != null) 
				{
					if(oleDbConnection.State == ConnectionState.Open)
						oleDbConnection.Close();
					oleDbConnection = null;
				}
			}
			// This is the count reported by ExecuteNonQuery: 0 when no Entry_ID matches, otherwise
			// the number of rows updated.
			return rowcount;
		}
	}
}
