/*
 * Holds one user profile as plain properties with no checks. Every string starts empty except ID,
 * which starts as "primary", and UserExist starts false. UserData alone has no setter: it is read
 * from MachineInfo for drive C when the object is built, so every User made on a machine carries
 * what that lookup gives there.
 */
using System;

namespace SEERSync
{
    /// <summary>
    /// The user profile row (CheckDate) of the local database. FIELD holds the renewal date, stored
    /// encrypted with UserData, which this machine's drive C serial gives to every User.
    /// </summary>
    public class User
    {
        private string m_ID = "primary";
        /// <summary>
        /// Since FIELD is encrypted under UserData, EncDec.Decrypt throws a CryptographicException
        /// for a value made on a machine whose drive C gives another serial, and returns "" for an
        /// empty FIELD.
        /// </summary>
        private string m_FIELD = "";
        private string m_FirstName = "";
        private string m_LastName = "";
        private string m_EMail = "";
        private string m_Title = "";
        private string m_CompanyName = "";
        private string m_TypeOfCompany = "";
        private string m_CompanyTypeOther = "";
        private string m_WEBSite = "";
        private string m_Address1 = "";
        private string m_Address2 = "";
        private string m_City = "";
        private string m_St = "";
        private string m_Zip = "";
        private string m_Country = "";
        private string m_Phone = "";
        private string m_Fax = "";
        private string m_Mobile = "";
        /// <summary>
        /// Kept as text; nothing here parses it as a date.
        /// </summary>
        private string m_Created = "";
        /// <summary>
        /// The machine lookup runs in every constructor, even when UserData is never read, so an
        /// exception thrown there becomes a failure to create a User.
        /// </summary>
        private string m_UserData = new MachineInfo().GetVolumeSerial("C");
        private bool m_UserExist = false;

        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public string FIELD
        {
            get { return m_FIELD; }
            set { m_FIELD = value; }
        }
        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }
        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }
        public string EMail
        {
            get { return m_EMail; }
            set { m_EMail = value; }
        }
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }
        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }
        public string TypeOfCompany
        {
            get { return m_TypeOfCompany; }
            set { m_TypeOfCompany = value; }
        }
        public string CompanyTypeOther
        {
            get { return m_CompanyTypeOther; }
            set { m_CompanyTypeOther = value; }
        }
        public string WEBSite
        {
            get { return m_WEBSite; }
            set { m_WEBSite = value; }
        }
        public string Address1
        {
            get { return m_Address1; }
            set { m_Address1 = value; }
        }
        public string Address2
        {
            get { return m_Address2; }
            set { m_Address2 = value; }
        }
        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }
        public string St
        {
            get { return m_St; }
            set { m_St = value; }
        }
        public string Zip
        {
            get { return m_Zip; }
            set { m_Zip = value; }
        }
        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }
        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }
        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }
        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }
        public string Created
        {
            get { return m_Created; }
            set { m_Created = value; }
        }
        public string UserData
        {
            get { return m_UserData; }
        }
        public bool UserExist
        {
            get { return m_UserExist; }
            set { m_UserExist = value; }
        }
    }
}
