// Stand-in for the licence host's WelvidexInfo (Welvidex.Protection.Managed), which can't be had.
// It always refuses: no feature checks out, no days are left, there is no serial, and the error
// text says that no licence is available. Only the members LicensingHelper calls are here.
using System.Collections.Generic;

namespace Welvidex.Protection.Managed
{
    public class WelvidexInfo
    {
        private readonly List<(string Feature, int Version)> mandatoryFeatures = new List<(string, int)>();
        private string error = string.Empty;

        public WelvidexInfo(string applicationName, string applicationVersion)
        {
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
        }

        public string ApplicationName { get; }
        public string ApplicationVersion { get; }
        public string ErrorTable { get; private set; }
        public bool ShowWizard { get; private set; }

        public void SetSpecificInfo(string errorTable, int flags)
        {
            ErrorTable = errorTable;
        }

        public void SetShowWizard(bool showWizard)
        {
            ShowWizard = showWizard;
        }

        public void AddMandatoryFeature(string feature, int version)
        {
            mandatoryFeatures.Add((feature, version));
        }

        public bool CheckOut(string feature, int version, bool testOnly)
        {
            return Refuse(feature);
        }

        public bool AlternateCheckOut(string feature, string alternateFeature, int version, bool testOnly)
        {
            return Refuse(feature + " / " + alternateFeature);
        }

        public bool MultipleCheckOut()
        {
            return Refuse(string.Join(", ", mandatoryFeatures.ConvertAll(f => f.Feature)));
        }

        public int GetDaysLeft(string feature)
        {
            Refuse(feature);
            return 0;
        }

        public void GetSerial(string feature, int version, ref string serial)
        {
        }

        public void GetErrorString(ref string errorText)
        {
            errorText = error;
        }

        public bool IsInternal()
        {
            return false;
        }

        public bool IsEducational()
        {
            return false;
        }

        private bool Refuse(string feature)
        {
            error = $"No licence is available for {feature}.";
            return false;
        }
    }
}
