/*
 * Holds one meter entry's customer details, meter data and replacement costs as settable
 * properties. The long constructor converts the entry GUID and the three meter GUIDs to text and
 * copies the other values; the three description properties and RecordFound are left at their
 * defaults and are set only through their setters. Replacement_Total_Cost is computed on each read
 * from the four replacement cost fields rather than stored.
 */
using System;

namespace SEERSync
{
    /// <summary>
    /// Nothing is validated: any property accepts any value, including negative costs or null
    /// strings, and setters have no side effects.
    /// </summary>
    public class Entries
    {
        /// <summary>
        /// Strings start empty and numbers start at zero, so a parameterless Entries has no null
        /// strings until a setter assigns one.
        /// </summary>
        private string m_Entry_ID = "";
        private string m_Customers_Name = "";
        private string m_Address_1 = "";
        private string m_Country = "";
        private string m_Comments = "";
        private string m_Customer_ID = "";
        private string m_Meter_Serial_No = "";
        /// <summary>
        /// Age is an int and money values are decimal, while predicted accuracy and net gain are
        /// float, so those two hold about seven significant digits and round in binary.
        /// </summary>
        private int m_Meter_Age = 0;
        private decimal m_Meter_Revenue = 0;
        private string m_Meter_Type_ID = "";
        private string m_Meter_Manufacturer_ID = "";
        private string m_Meter_Size_ID = "";
        private string m_Meter_Volume_Usage = "";
        private string m_Meter_Maintenance_History = "";
        private float m_Meter_Predicted_Accuracy = 0;
        private decimal m_Meter_Potential_Gain = 0;
        private float  m_Meter_Net_Gain = 0;
        private decimal m_Replacement_Meter_Cost = 0;
        private decimal m_Replacement_Strainer_Cost = 0;
        private decimal m_Replacement_Installation_Cost = 0;
        private decimal m_Replacement_Test_Repair = 0;
        private decimal m_Replacement_Total_Cost = 0;
        private string m_Imported_Meter_Size = "";
        private string m_Imported_Meter_Type = "";
        private string m_Meter_Manufacturer_Description = "";
        private string m_Meter_Type_Description = "";
        private string m_Meter_Size_Description = "";
        private decimal m_Meter_Override_Cost = 0;
        /// <summary>
        /// False unless a caller sets RecordFound; neither constructor sets it.
        /// </summary>
        private bool m_Record_Found = false;

        public Entries()
        {
        }
        /// <summary>
        /// Each Guid argument becomes its hyphenated 8-4-4-4-12 text form; the strings and numbers
        /// are copied as given, with no range or null checks.
        /// </summary>
        public Entries(Guid Entry_ID,
                       string Customers_Name,
                       string Address_1,
                       string Country,
                       string Comments,
                       string Customer_ID,
                       string Meter_Serial_No,
                       int Meter_Age,
                       decimal Meter_Revenue,
                       Guid Meter_Type_ID,
                       Guid Meter_Manufactuer_ID,
                       Guid Meter_Size_ID,
                       string Meter_Maintenance_History,
                       string Meter_Volume_Usage,
                       float Meter_Predicted_Accuracy,
                       decimal Meter_Potential_Gain,
                       float Meter_Net_Gain,
                       decimal Replacement_Meter_Cost,
                       decimal Replacement_Strainer_Cost,
                       decimal Replacement_Installation_Cost,
                       decimal Replacement_Test_Repair,
                       string Imported_Meter_Size,
                       string Imported_Meter_Type,
                       decimal Meter_Override_Cost)
        {
            // Convert.ToString on a Guid yields lowercase hex digits, so comparisons against
            // uppercase GUID text need a case-insensitive match.
            m_Entry_ID = Convert.ToString(Entry_ID);
            m_Customers_Name = Customers_Name;
            m_Address_1 = Address_1;
            m_Country = Country;
            m_Comments = Comments;
            m_Customer_ID = Customer_ID;
            m_Meter_Serial_No = Meter_Serial_No;
            m_Meter_Age = Meter_Age;
            m_Meter_Revenue = Meter_Revenue;
            m_Meter_Type_ID = Convert.ToString(Meter_Type_ID);
            m_Meter_Manufacturer_ID = Convert.ToString(Meter_Manufactuer_ID);
            m_Meter_Size_ID = Convert.ToString(Meter_Size_ID);
            m_Meter_Maintenance_History = Meter_Maintenance_History;
            m_Meter_Volume_Usage = Meter_Volume_Usage;
            m_Meter_Predicted_Accuracy = Meter_Predicted_Accuracy;
            m_Meter_Potential_Gain = Meter_Potential_Gain;
            m_Meter_Net_Gain = Meter_Net_Gain;
            m_Replacement_Meter_Cost = Replacement_Meter_Cost;
            m_Replacement_Strainer_Cost = Replacement_Strainer_Cost;
            m_Replacement_Installation_Cost = Replacement_Installation_Cost;
            m_Replacement_Test_Repair = Replacement_Test_Repair;
            m_Imported_Meter_Size = Imported_Meter_Size;
            m_Imported_Meter_Type = Imported_Meter_Type;
            // Meter_Override_Cost is stored here but is not part of Replacement_Total_Cost.
            m_Meter_Override_Cost = Meter_Override_Cost;
        }
        /// <summary>
        /// A flag for callers only; nothing in this class reads it.
        /// </summary>
        public bool RecordFound
        {
            get { return m_Record_Found; }
            set { m_Record_Found = value; }
        }
        /// <summary>
        /// Entry_ID and the three meter ID properties are strings, so after the long constructor
        /// they hold GUID text, but their setters accept any text at all.
        /// </summary>
        public string Entry_ID
        {
            get { return m_Entry_ID; }
            set { m_Entry_ID = value; } 
        }
        public string Customers_Name
        {
            get { return m_Customers_Name; }
            set { m_Customers_Name = value; } 
        }
        public string Address_1
        {
            get { return m_Address_1; }
            set { m_Address_1 = value; } 
        }
        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; } 
        }
        public string Customer_ID
        {
            get { return m_Customer_ID; }
            set { m_Customer_ID = value; } 
        }
        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; } 
        }
        public string Meter_Serial_No
        {
            get { return m_Meter_Serial_No; }
            set { m_Meter_Serial_No = value; } 
        }
        public int Meter_Age
        {
            get { return m_Meter_Age; }
            set { m_Meter_Age = value; } 
        }
        public decimal Meter_Revenue
        {
            get { return m_Meter_Revenue; }
            set { m_Meter_Revenue = value; } 
        }
        public string Meter_Type_ID
        {
            get { return m_Meter_Type_ID; }
            set { m_Meter_Type_ID = value; } 
        }
        public string Meter_Manufacturer_ID
        {
            get { return m_Meter_Manufacturer_ID; }
            set { m_Meter_Manufacturer_ID = value; } 
        }
        public string Meter_Size_ID
        {
            get { return m_Meter_Size_ID; }
            set { m_Meter_Size_ID = value; } 
        }
        public string Meter_Volume_Usage
        {
            get { return m_Meter_Volume_Usage; }
            set { m_Meter_Volume_Usage = value; } 
        }
        public string Meter_Maintenance_History
        {
            get { return m_Meter_Maintenance_History; }
            set { m_Meter_Maintenance_History = value; } 
        }
        /// <summary>
        /// Float property; values with more than about seven significant digits are rounded when
        /// stored.
        /// </summary>
        public float Meter_Predicted_Accuracy
        {
            get { return m_Meter_Predicted_Accuracy; }
            set { m_Meter_Predicted_Accuracy = value; } 
        }
        public decimal Meter_Potential_Gain
        {
            get { return m_Meter_Potential_Gain; }
            set { m_Meter_Potential_Gain = value; } 
        }
        public float Meter_Net_Gain
        {
            get { return m_Meter_Net_Gain; }
            set { m_Meter_Net_Gain = value; }
        }
        public decimal Replacement_Meter_Cost
        {
            get { return m_Replacement_Meter_Cost; }
            set { m_Replacement_Meter_Cost = value; } 
        }
        public decimal Replacement_Strainer_Cost
        {
            get { return m_Replacement_Strainer_Cost; }
            set { m_Replacement_Strainer_Cost = value; } 
        }
        public decimal Replacement_Installation_Cost
        {
            get { return m_Replacement_Installation_Cost; }
            set { m_Replacement_Installation_Cost = value; } 
        }
        public decimal Replacement_Test_Repair
        {
            get { return m_Replacement_Test_Repair; }
            set { m_Replacement_Test_Repair = value; } 
        }
        public string Imported_Meter_Size
        {
            get { return m_Imported_Meter_Size; }
            set { m_Imported_Meter_Size = value; } 
        }
        public string Imported_Meter_Type
        {
            get { return m_Imported_Meter_Type; }
            set { m_Imported_Meter_Type = value; } 
        }
        /// <summary>
        /// The three description properties are not set by either constructor and start as empty
        /// strings.
        /// </summary>
        public string Meter_Manufacturer_Description
        {
            get { return m_Meter_Manufacturer_Description; }
            set { m_Meter_Manufacturer_Description = value; }
        }
        public string Meter_Type_Description
        {
            get { return m_Meter_Type_Description; }
            set { m_Meter_Type_Description = value; }
        }
        public string Meter_Size_Description
        {
            get { return m_Meter_Size_Description; }
            set { m_Meter_Size_Description = value; }
        }
        public decimal Meter_Override_Cost
        {
            get { return m_Meter_Override_Cost; }
            set { m_Meter_Override_Cost = value; }
        }
        /// <summary>
        /// Recomputed on every read as meter + strainer + installation + test/repair cost, e.g. 100
        /// + 20 + 50 + 30 = 200; it has no setter, so changing a total means changing one of those
        /// four. Decimal addition is exact and throws OverflowException only past decimal's range.
        /// </summary>
        public decimal Replacement_Total_Cost
        {
            get { return m_Replacement_Meter_Cost + m_Replacement_Strainer_Cost + m_Replacement_Installation_Cost + m_Replacement_Test_Repair; }
        }
    }
}
