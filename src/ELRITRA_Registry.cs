/*
 * Reads and writes the add-in's settings as string values in the Windows registry, under a current
 * root with an older root kept as a read fallback. Key and value names are shared as public
 * constants. The private helpers GetKey, SetKey and DeleteKey pick the LocalMachine or CurrentUser
 * hive and do the raw access, while the public methods choose which roots and hives to try and in
 * what order. Writes go only to the new root, so a value found under the old root keeps being read
 * from there until it is written again. It also keeps an encoded usage counter that triggers the
 * About dialog when the license is not valid.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security;
using System.Security.Principal;
using Microsoft.Win32;

namespace ELRITRA
{
    public class ELRITRA_Registry
    {
        #region Alternative Webpage keys
        public const string AlternativeWebpageOutput = "AlternativeWebpageOutput";
        public const string AlternativeWebpageOutputImageExtension = "AlternativeWebpageOutputImageExtension";
        public const string AlternativeWebpageOutputPath = "AlternativeWebpageOutputPath";
        public const string AlternativeWebpageOutputFileExtension = "AlternativeWebpageOutputFileExtension";

        public const string AlternativeWebpageOutputHTMLHeadIncludeFile    = "AlternativeWebpageOutputHTMLHeadIncludeFile";
        public const string AlternativeWebpageOutputHeaderIncludeFile      = "AlternativeWebpageOutputHeaderIncludeFile";
        public const string AlternativeWebpageOutputFooterIncludeFile      = "AlternativeWebpageOutputFooterIncludeFile";
        public const string AlternativeWebpageOutputOutputUseTables        = "AlternativeWebpageOutputOutputUseTables";
        public const string AlternativeWebpageOutputUseSeparator           = "AlternativeWebpageOutputUseSeparator";
        public const string AlternativeWebpageOutputOutputType             = "AlternativeWebpageOutputOutputType";
        public const string AlternativeWebpageOutputOneOrMultipleFiles     = "AlternativeWebpageOutputOneOrMultipleFiles";
        public const string AlternativeWebpageOutputDialogLeft             = "AlternativeWebpageOutputDialogLeft";
        public const string AlternativeWebpageOutputDialogTop              = "AlternativeWebpageOutputDialogTop";
        #endregion

        public const string ExportKey = "Export";
        public const string ExportImageExtension = "ExportImageExtension";
        public const string ExportImageFileName = "ExportImageFileName";
        public const string ExportImagePath = "ExportImagePath";
        public const string ExportDialogLeft = "ExportDialogLeft";
        public const string ExportDialogTop = "ExportDialogTop";


        public const string ShapesOnPage = "ShapesOnPage";
        public const string ItemCount = "ItemCount";
        public const string MasterNameU = "masterNameU";
        public const string MasterName = "masterName";
        public const string NameU = "nameU";
        public const string Name = "name";
        public const string Index = "index";
        public const string Id = "id";
        public const string NameID = "nameID";
        public const string UniqueID = "uniqueID";
        public const string GroupStatus = "groupStatus";
        public const string Layers = "layers";

        public const string LangID = "langID";
        public const string ShapeText = "shapeText";
        public const string LeadInText = "leadInText";

        public const string Misc = "Misc";
        public const string DetectedVisioVersion = "DetectedVisioVersion";
        public const string VisioCaption = "VisioCaption";
        public const string IsItMe = "IsItMe";

        public const string YKW = "YKW";
        public const string VisioVersion = "VisioVersion";
        public const string CopyPastePopup = "CopyPastePopup";
        public const string DeleteSectionWhenDeletingAllRows = "DeleteSectionWhenDeletingAllRows";

        public const string OutputDialogLeft = "OutputDialogLeft";
        public const string OutputDialogTop = "OutputDialogTop";
        public const string OutputDialogWidth = "OutputDialogWidth";
        public const string OutputDialogHeight = "OutputDialogHeight";

        /// <summary>
        /// Root under which settings were kept before. Reads fall back to it, but nothing here
        /// writes to it; DeleteELRITRARegistrySection does clear sections from it.
        /// </summary>
        private static readonly string rootOld = @"Software\Jordan Example\ELRITRA";
        /// <summary>
        /// Current root. Every write in this class goes here: under CurrentUser, or under
        /// LocalMachine for the license key when running as administrator.
        /// </summary>
        private static readonly string rootNew = @"Software\PrileLin\ELRITRA";
        /// <summary>
        /// Subkey and value name that together locate the license key under the new root, in either
        /// hive.
        /// </summary>
        private const string RegistrationKey = "RegistrationKey";
        private const string Key = "Key";

        public const string StencilIllustration = "StencilIllustration";
        public const string StencilIllustrationStyle = "StencilIllustrationStyle";
        public const string StencilIllustrationVersion = "StencilIllustrationVersion";
        public const string StencilIllustrationWidth = "StencilIllustrationWidth";

        public const string StencilDisplay = "StencilDisplay";
        public const string StencilDisplayWide = "Wide";
        public const string StencilDisplayHigh = "High";
        public const string StencilDisplayShowHeader = "ShowHeader";
        public const string StencilDisplayShowGrid = "ShowGrid";
        public const string StencilDisplayExpandSmall = "ExpandSmall";

        public const string StencilReport = "StencilReport";
        public const string StencilReportShowStencilHeaderInfo = "StencilReportShowStencilHeaderInfo";
        public const string StencilReportShowName = "StencilReportShowName";
        public const string StencilReportShowNameU = "StencilReportShowNameU";
        public const string StencilReportShowBaseID = "StencilReportShowBaseID";
        public const string StencilReportShowPrompt = "StencilReportShowPrompt";
        public const string StencilReportShowKeywords = "StencilReportShowKeywords";
        public const string StencilReportShowCopyright = "StencilReportShowCopyright";
        public const string StencilReportShowIcon = "StencilReportShowIcon";
        public const string StencilReportShowShapeType = "StencilReportShowShapeType";
        public const string StencilReportShowCounts = "StencilReportShowCounts";
        public const string StencilReportShowIndexWithinStencil = "StencilReportShowIndexWithinStencil";
        public const string StencilReportShowLeadinText = "StencilReportShowLeadinText";
        public const string StencilReportCheckNameNameU = "StencilReportCheckNameNameU";

        public const string BulkConvertStencil = "BulkConvertStencil";
        public const string InputStencilFormat = "InputStencilFormat";
        public const string OutputStencilFormat = "OutputStencilFormat";
        public const string BulkConvertStencilStencilPath = "BulkConvertStencilStencilPath";

        public const string StencilMRU = "StencilMRU";
        public const string StencilMRUenabled = "StencilMRUenabled";
        public const string StencilMRUhideMissing = "StencilMRUhideMissing";
        public const string StencilMRUMaxCount = "StencilMRUMaxCount";
        public const string StencilMRUItem = "StencilMRUItem";

        public const string StencilsStartup = "StencilsStartup";
        public const string StencilStartupActive = "StencilStartupActive";
        public const string StencilStartupItem = "StencilStartupItem";

        public const string StencilImportFromImages = "StencilImportFromImages";
        public const string StencilImportFromImagesUnits = "Units";
        public const string StencilImportFromImagesFormat = "Format";
        public const string StencilImportFromImagesPath = "Path";
        public const string RemoveSmallDetails = "RemoveSmallDetails";
        public const string RemoveSmallDetailsWidth = "Width";
        public const string RemoveSmallDetailsHeight = "Height";
        public const string RemoveSmallDetailsWidthUnits = "WidthUnits";
        public const string RemoveSmallDetailsHeightUnits = "HeightUnits";

        public const string OrgChart = "OrgChart";
        public const string OrgChartSortProperty1 = "OrgChartSortProperty1";
        public const string OrgChartSortProperty2 = "OrgChartSortProperty2";
        public const string OrgChartSortThenBy = "OrgChartSortThenBy";
        public const string OrgChartSortDescending = "OrgChartSortDescending";
        public const string OrgChartSortRecurse = "OrgChartSortRecurse";
        public const string OrgChartSortRelayout = "OrgChartSortRelayout";
        public const string PdfHelpPath = "HelpPath";




        /// <summary>
        /// True when the current Windows identity is in the built-in Administrators role; a null
        /// identity counts as not admin. Decides whether the license key is written machine-wide.
        /// </summary>
        public static bool IsAdmin()
        {
            WindowsIdentity id = WindowsIdentity.GetCurrent();
            if (id == null)
                return false;
            WindowsPrincipal p = new WindowsPrincipal(id);
            return p.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Opens path read-only in LocalMachine when admin is true, else in CurrentUser, and
        /// returns the value as text. Null means either the key or the value is absent, so callers
        /// treat both the same and move on to the next location. Non-string values come back
        /// through ToString, so a DWORD of 5 reads as "5".
        /// </summary>
        private static string GetKey(bool admin, string path, string valueName)
        {
            RegistryKey k = (admin? Registry.LocalMachine : Registry.CurrentUser).OpenSubKey(path, RegistryKeyPermissionCheck.ReadSubTree);
            if (k == null)
                return null;
            object result = k.GetValue(valueName);
            k.Dispose();
            return result == null ? null : result.ToString();
        }

        /// <summary>
        /// CreateSubKey creates path or opens it if it already exists, and the value is stored as a
        /// string. Exceptions from the hive, such as lacking write rights on LocalMachine, are not
        /// caught here.
        /// </summary>
        private static bool SetKey(bool admin, string path, string valueName, string value)
        {
            RegistryKey k = (admin ? Registry.LocalMachine : Registry.CurrentUser).CreateSubKey(path);
            if (k == null)
                return false;
            k.SetValue(valueName, value);
            k.Dispose();
            return true;
        }

        /// <summary>
        /// Removes the subkey inkey, and everything beneath it, under path. Returns false when
        /// path cannot be opened for writing or holds no subkey inkey.
        /// </summary>
        private static bool DeleteKey(bool isAdmin, string path, string inkey)
        {
            RegistryKey rk = (isAdmin ? Registry.LocalMachine : Registry.CurrentUser).OpenSubKey(path, true);
            if (rk != null)
            {
                try
                {
                    // DeleteSubKeyTree raises ArgumentException when inkey does not exist, and
                    // that case maps to false. Other exceptions propagate after the finally block
                    // closes the key.
                    rk.DeleteSubKeyTree(inkey);
                    return true;
                }
                catch (ArgumentException)
                {
                    return false;
                }
                finally
                {
                    rk.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Looks only in CurrentUser: the new root first, then the old root, then defaultValue. For
        /// example, a value present only under the old root is returned from there until
        /// SetELRITRARegistry writes a copy under the new root, which then wins.
        /// </summary>
        public static string GetELRITRARegistry(string key, string value, string defaultValue)
        {
            string result = GetKey(false, rootNew+@"\"+ key, value);
            if (result != null)
                return result;
            result = GetKey(false, rootOld+@"\" + key, value);
            if (result != null)
                return result;
            return defaultValue;
        }

        /// <summary>
        /// Writes machine-wide when the process is an administrator, otherwise per user.
        /// GetELRITRALicenseKey checks both hives, so either placement is found.
        /// </summary>
        public static bool SetELRITRALicenseKey(string value)
        {
            return SetKey(IsAdmin(), rootNew + @"\" + RegistrationKey, Key, value);
        }


        /// <summary>
        /// Search order is CurrentUser under the new root, LocalMachine under the new root,
        /// CurrentUser under the old root, then defaultValue. A per-user entry therefore overrides
        /// a machine-wide one, and LocalMachine is never consulted under the old root.
        /// </summary>
        public static string GetELRITRARegistryRecurse(string key, string value, string defaultValue)
        {
            string result = GetKey(false, rootNew + @"\" + key, value);
            if (result != null)
                return result;
            result = GetKey(true, rootNew + @"\" + key, value);
            if (result != null)
                return result;
            result = GetKey(false, rootOld + @"\" + key, value);
            if (result != null)
                return result;
            return defaultValue;
        }
        /// <summary>
        /// Returns an empty string when no license key is stored in any searched location.
        /// </summary>
        public static string GetELRITRALicenseKey()
        {
            return GetELRITRARegistryRecurse(RegistrationKey, Key, string.Empty);
        }


        /// <summary>
        /// Always targets CurrentUser under the new root.
        /// </summary>
        public static bool SetELRITRARegistry(string key, string value, string valueToSet)
        {
            return SetKey(false, rootNew + @"\" + key, value, valueToSet);
        }

        /// <summary>
        /// True when the value exists under either root in CurrentUser. LocalMachine is not
        /// checked, so a key stored only machine-wide reports false here.
        /// </summary>
        public static bool ExistsELRITRARegistry(string key, string value)
        {
            return (GetELRITRARegistry(key, value, null) != null);
        }

        /// <summary>
        /// A missing value yields the default's text, "True" or "False", which Convert.ToBoolean
        /// parses back. Stored text other than a case-insensitive true or false throws
        /// FormatException instead of falling back to the default.
        /// </summary>
        public static bool GetELRITRARegistryBool(string key, string value, bool defaultValue)
        {
            return Convert.ToBoolean(GetELRITRARegistry(key, value, defaultValue.ToString()));
        }

        /// <summary>
        /// Stores "True" or "False", the same forms GetELRITRARegistryBool parses.
        /// </summary>
        public static bool SetELRITRARegistryBool(string key, string value, bool valueToSet)
        {
            return SetELRITRARegistry(key, value, valueToSet.ToString());
        }

        /// <summary>
        /// The non-short-circuit | makes both deletions run even when the first succeeds. The
        /// result is true if either root held the section, and only CurrentUser is touched.
        /// </summary>
        public static bool DeleteELRITRARegistrySection(string inkey)
        {
            // Both roots are cleared, so a copy under the old root cannot be read back once the
            // section is deleted.
            return DeleteKey(false, rootNew, inkey) | DeleteKey(false, rootOld, inkey);
        }

        /// <summary>
        /// Stores the counter's decimal text, passed through Rot47_it, as value YKW under the Misc
        /// key.
        /// </summary>
        public static void EncodeAndStoreUsageCounter(int counter)
        {
            string C = counter.ToString();
            C = Rot47.Rot47_it(C);
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.Misc, ELRITRA_Registry.YKW, C);
        }

        /// <summary>
        /// Reverses EncodeAndStoreUsageCounter by applying the same Rot47_it call to the stored
        /// text. inS keeps "0" only if the registry read throws.
        /// </summary>
        public static int DecodeAndGetUsageCounter()
        {
            string inS = "0";
            try
            {
                inS = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.Misc, ELRITRA_Registry.YKW, "");
            }
            catch { }
            inS = Rot47.Rot47_it(inS);
            try
            {
                // Parsing as Int16 caps the counter. Any text that is not a valid 16-bit integer,
                // including a count above 32767, makes the method return 0, so counting starts
                // over.
                return Convert.ToInt16(inS);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Does nothing when the license is valid. Otherwise each call adds one to the stored
        /// counter before any dialog is shown.
        /// </summary>
        public static void ImplementRegistrationCheckAndAboutDelay(bool debug, Form parent = null)
        {
            if (!ELRITRA.Globals.ThisAddIn.LicenseInfo.IsValid)
            {
                int u = DecodeAndGetUsageCounter();
                u++;
                EncodeAndStoreUsageCounter(u);
                // debug only shows the new count; it does not change the flow.
                if (debug) MessageBox.Show("new value = " + u.ToString());

                // Counts 1 to 9 show nothing, and counts 10 to 19 pass 0 to DoAbout. From 20 on,
                // the argument grows with the count: a counter of 25 passes 5.
                if (u >= 10)
                {
                    if (u < 20)
                    {
                        HelpCode.DoAbout(0, parent);
                    }
                    else
                    {
                        HelpCode.DoAbout(u - 20, parent);
                    }
                }
            }

        }

    }

}
