/*
 * Wraps one shared WelvidexInfo object, created on first use, behind static calls that check out,
 * test and report licensed features. Methods reach it only through ProtectionInstance, so
 * whichever runs first sets it up with the app name, version and error table. Version arguments of
 * zero or less fall back to FeatVersion. Check-out calls record requested names in FeaturesList,
 * and the detail methods turn days left and serials into LicenseDetail rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welvidex.Protection.Managed;

namespace Welvidex.Opentree.Licensing
{
    public static class LicensingHelper
    {
        private static WelvidexInfo protectionInstance = null;
        /// <summary>
        /// Grows on each check-out call, whether or not it succeeds, and is never cleared here, so
        /// repeated names are added again.
        /// </summary>
        public static List<string> FeaturesList { get; set; } = new List<string>();
        public static string AppName { get; } = "Opentree";
        public static int AppVersion { get; } = 2022;
        public static string TableName { get; } = "ErrorMessages";
        public static int FeatVersion { get; } = 7000;
        public static WelvidexInfo ProtectionInstance
        {
            get
            {
                // SetSpecificInfo runs only when the object is created, so the error table is set
                // once for the life of the static field.
                if (protectionInstance == null)
                {
                    protectionInstance = new WelvidexInfo(AppName, AppVersion.ToString());
                    protectionInstance.SetSpecificInfo(TableName, 0);
                }
                return protectionInstance;
            }
        }

        public static void AddMandatoryFeature(string feature, int version = 0)
        {
            // A version of zero or less, such as the default 0 or -1, becomes FeatVersion 7000.
            int v = version > 0 ? version : FeatVersion;

            ProtectionInstance.AddMandatoryFeature(feature, v);
        }

        public static bool CheckOutFeature(string feature, int version = 0)
        {
            int v = version > 0 ? version : FeatVersion;
            FeaturesList.Add(feature);

            return ProtectionInstance.CheckOut(feature, v, false);
        }

        public static bool MultipleCheckOut(List<string> features)
        {
            // Each name is made mandatory at FeatVersion, with no per-feature version, and then
            // one MultipleCheckOut call decides the result for all of them.
            foreach (var f in features)
            {
                ProtectionInstance.AddMandatoryFeature(f, FeatVersion);
                FeaturesList.Add(f);
            }
            return ProtectionInstance.MultipleCheckOut();
        }

        public static bool AlternateCheckOutFeature(string feature, string alternateFeature, int version = 0)
        {
            int v = version > 0 ? version : FeatVersion;
            FeaturesList.Add(feature);

            return ProtectionInstance.AlternateCheckOut(feature, alternateFeature, v, false);
        }

        public static string GetError()
        {
            var r = String.Empty;
            ProtectionInstance.GetErrorString(ref r);
            return r;
        }

        public static bool TestFeature(string feature, int version = 0)
        {
            // Same call as CheckOutFeature but with the last argument true, and the name is not
            // added to FeaturesList.
            return ProtectionInstance.CheckOut(feature, version > 0 ? version : FeatVersion, true);
        }

        public static void SetShowWizard(bool showWizard)
        {
            ProtectionInstance.SetShowWizard(showWizard);
        }

        public static bool InternalVersion()
        {
            return ProtectionInstance.IsInternal();
        }

        public static bool EducationalVersion()
        {
            return ProtectionInstance.IsEducational();

        }

        public static (int numDays, string serialNum, string errMsg) GetLicenseData(string feature)
        {
            var r = ProtectionInstance.GetDaysLeft(feature);
            string serial = null;
            string err = String.Empty;

            ProtectionInstance.GetSerial(feature, FeatVersion, ref serial);

            // The error text is fetched only when no days remain; otherwise errMsg stays empty.
            if (r <= 0)
                ProtectionInstance.GetErrorString(ref err);

            return (r, serial, err);
        }

        public static IList<LicenseDetail> GetLicenseDetails(List<string> featureList)
        {
            if (featureList == null)
                throw new ArgumentNullException(nameof(featureList));

            // ToList runs the lookups at once, so a null or blank name throws here from
            // GetFeatureExpiry before GetFeatureSerial is reached.
            return featureList.Select(i => new LicenseDetail
            {
                Feature = i,
                ExpirationDate = GetFeatureExpiry(i),
                SerialNumber = GetFeatureSerial(i)

            }).ToList();
        }
        private static string GetFeatureSerial(string feature)
        {
            if (string.IsNullOrWhiteSpace(feature))
                throw new ArgumentNullException(nameof(feature));

            string s = string.Empty;

            ProtectionInstance.GetSerial(feature, FeatVersion, ref s);

            return s;
        }

        private static string GetFeatureExpiry(string feature)
        {
            if (string.IsNullOrWhiteSpace(feature))
                throw new ArgumentNullException(nameof(feature));

            var d = ProtectionInstance.GetDaysLeft(feature);
            var today = DateTime.Now.Date;

            // More than one day left counts forward from today, so 3 gives today plus three days.
            // Exactly one day gives today's date, and zero or less gives Expired.
            if (d > 1)
                return today.AddDays(d).ToString("dd/MM/yyyy");

            if (d == 1)
                return today.ToString("dd/MM/yyyy");


            return "Expired";


        }
    }
}
