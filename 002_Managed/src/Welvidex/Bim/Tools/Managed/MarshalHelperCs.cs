using std;

namespace Welvidex.Bim.Tools.Managed
{
    public static unsafe class MarshalHelperCs
    {
        public static void ConvertStdStringToSysString(StdString* stdString, ref string sysString)
        {
            sysString = stdString->Value;
        }
    }
}
