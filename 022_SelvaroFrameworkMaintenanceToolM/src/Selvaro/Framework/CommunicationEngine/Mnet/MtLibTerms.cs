namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Fixed terms of the library (date and time formats).
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only the members BralefenCommon and BralefenFile read are declared. The
    /// values are chosen so that BralefenCommon.ParseDateTime reads back what ToDateString and
    /// ToDateTimeString write (Japanese year/month/day, English month/day/year).
    /// </remarks>
    internal static class MtLibTerms
    {
        internal const string outputFrmtJpn = "yyyy/MM/dd";
        internal const string outputFrmtEng = "MM/dd/yyyy";
        internal const string outputFrmtTime = "HH:mm:ss";
        internal const string outputFrmtEng2 = "yyyy/MM/dd HH:mm:ss";
        internal const string outputFrmt2024 = "MM/dd/yyyy HH:mm:ss";
        internal const string outputFrmt2025 = "yyyy/MM/dd HH:mm";
        internal const string formatForYear = "yyyy";
        internal const string formatForMonthWP = "MM";
        internal const string formatForDayWP = "dd";
        internal const string formatForHourWP = "HH";
        internal const string formatForMinuteWP = "mm";
        internal const string formatForSecondWP = "ss";

        // Folders and archive settings BralefenFile reads. The folder names beside the program
        // follow the member names; the company folder name and the archive password are not in
        // the checkout (the folder takes the member's own name, the password is empty); archive
        // entry names are read as UTF-8.
        internal const string dirnameData = "Data";
        internal const string dirnameTable = "Table";
        internal const string dirnameDevelop = "Develop";
        internal const string dirnameBralefenDataIdentityCache = "BralefenDataIdentityCache";
        internal const string orgCompanyName = nameof(orgCompanyName);
        internal const string infomationEncoding = "utf-8";
        internal const string luckyDayPassword = "";
    }
}
