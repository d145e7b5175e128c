/*
 * Prepares the setup wizard before its first real page. It works out whether the run is an
 * install, modify or remove, reads InstallerConfig.ini or the command line, and opens the MSI
 * package through the Windows Installer database API. The results go into the many public static
 * fields that later pages read. The constructor (in silent mode) or Window_Loaded starts a 150 ms
 * three-dot animation on a DispatcherTimer and queues PrepareOperation on a thread-pool thread.
 * The worker branches on MainWindow.installOperationType and ends by setting PrepareEnd; the
 * UI-thread timer polls that flag, and PageClose then picks the next INSTALL_STATE. CheckOS must
 * run before any registry read, since every HKLM path here is built from SOFTWAREPATH.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Linq;
using Microsoft.Win32;
using Microsoft.Deployment.WindowsInstaller;
using System.Windows.Media;
using System.Windows.Threading;
using Install_UI.Properties;
using IniParser;
using System.Resources;

namespace Install_UI.Frame
{
   /// <summary>
   /// TALRETECPrepare.xaml에 대한 상호 작용 논리
   /// </summary>
   public partial class TALRETECPrepare : Page, IComponentConnector
   {
      // Fields
      public static TextBlock prepare_title_text;
      /// <summary>
      /// Written by the worker thread in PrepareOperation and read by MyTimer_Tick on the UI
      /// thread. It stays false when the operation is NONE or PrepareModify fails, and PageClose is
      /// only reached through this flag, so in those cases the page does not leave on its own.
      /// </summary>
      public static bool PrepareEnd;
      public static bool IsCreatedInstallPath;
      /// <summary>
      /// Counts timer ticks. Its value modulo 3 picks which dot is lit, and MyTimer_Tick leaves the
      /// page only once it exceeds 30. The page therefore stays up for at least 31 ticks, about
      /// 4.65 seconds at 150 ms each, even when preparation finishes sooner.
      /// </summary>
      private int LED_Number;
      /// <summary>
      /// Registry prefix under HKLM set by CheckOS: "SOFTWARE\Wow6432Node\" on a 64-bit OS and
      /// "SOFTWARE\" otherwise. Product key paths in this class are this prefix plus a relative
      /// path, so a read made before CheckOS runs would lack the prefix.
      /// </summary>
      public static string SOFTWAREPATH;
      /// <summary>
      /// Same choice for the class-ID root: "Wow6432Node\CLSID\" on a 64-bit OS and "CLSID\" on a
      /// 32-bit one.
      /// </summary>
      public static string CLSIDPATH;
      /// <summary>
      /// Full path of the running assembly, set in PrepareOperation; ExeDirPath is the folder that
      /// contains it.
      /// </summary>
      public static string ExeFullPath;
      public static string ExeDirPath;
      /// <summary>
      /// Folder that holds the package. For install, InstallConfigLoad sets it to the parent of the
      /// executable's folder with a trailing backslash; for modify and remove it is the Windows
      /// Installer folder, e.g. "C:\Windows\Installer\".
      /// </summary>
      public static string MsiDirPath;
      /// <summary>
      /// For install, the [Install] MsiFileName value; for modify and remove, the file-name part of
      /// command-line argument 2.
      /// </summary>
      public static string MsiName;
      /// <summary>
      /// Set by SetMsiFullPath. An empty value means that method failed, and GetMsiInfo then skips
      /// reading the package types.
      /// </summary>
      public static string MsiFullPath;
      /// <summary>
      /// Product key in "xxxxx-xxxxx-xxxxx-xxxxx" form, from Decrypt(EncryptKey, 0) or from
      /// MainWindow.CLI_Serial when that is set. DetermineAdsViewerProduct upper-cases it before
      /// passing it to the native GetPID.
      /// </summary>
      public static string PidKey;
      /// <summary>
      /// The same ECDATA decrypted with type 1. When IsDramezaDN is on, this uses the previous
      /// calendar day instead of today; with IsDramezaDN off, both decryptions give the same key.
      /// </summary>
      public static string DN_Decrypt_Error_Key;
      /// <summary>
      /// Raw ECDATA text from the ini; only a value of exactly 20 characters is decrypted.
      /// </summary>
      public static string EncryptKey;
      /// <summary>
      /// True when the [Install] BNDL value is present and non-empty, whatever its text.
      /// </summary>
      public static bool IsBNDL;
      /// <summary>
      /// Reboot decision made by InstallConfigLoad from NoRestart and the command-line restart
      /// switches.
      /// </summary>
      public static bool IsRestart;
      public static bool IsHpTrial;
      /// <summary>
      /// Raw NoRestart text from the ini; IsRestart holds the decision derived from it.
      /// </summary>
      public static string NoRestart;
      /// <summary>
      /// Install level as a string. "0" and "2" send PageClose straight to the progress page; any
      /// other value, including null when the key is missing, goes to the license or customize
      /// page. Silent install forces "0", one-click install forces "2", and a read failure gives
      /// "3".
      /// </summary>
      public static string LevelOption;
      /// <summary>
      /// Set when the [Install] section has a DRAMEZA_DN key. It switches Decrypt to date-dependent
      /// shifts and makes PageClose go to the customize page instead of the license page.
      /// </summary>
      public static bool IsDramezaDN;

      /// <summary>
      /// Install root. InstallConfigLoad sets it from HNCDIR or a Program Files default,
      /// IsInstallPathExists may replace it with an already registered root, and PrepareModify
      /// takes it from the update key's Path value.
      /// </summary>
      public static string InstallPath;
      public static string SelectFeature;
      /// <summary>
      /// FeatureSelection text from the ini; a non-empty value also sets IsCustomInstall.
      /// </summary>
      public static string IniFileSelectFeature;
      /// <summary>
      /// Comma-separated names of the Feature rows whose names parse as MSI_FEATURE_NAME, in table
      /// order, e.g. "Hwp,HCell". FeatureLoad appends to it and does not clear it first.
      /// </summary>
      public static string FullFeatureList;
      /// <summary>
      /// Comma-separated list of features already installed, taken from command-line argument 5
      /// during modify. FeatureLoad rewrites each matched entry to the enum's spelling.
      /// </summary>
      public static string InstalledFeature;

      public static string MsiProductCode;
      public static string MsiUpgradeCode;
      public static string MsiDBName;

      public static string MsiMainProduct;
      public static string MsiProductName;
      /// <summary>
      /// Whole contents of the package's EULA binary stream, copied by MsiLoad.
      /// </summary>
      public static byte[] MsiEULA;

      /// <summary>
      /// Top-level features (empty Feature_Parent) and child features, each sorted by the Display
      /// column. The arrays can be longer than the counts below, with null entries at the end.
      /// </summary>
      public static MsiFeatureTree[] PrepareParent_Feature;
      public static MsiFeatureTree[] PrepareChild_Feature;

      public static bool IsSerialChecked = false;
      /// <summary>
      /// Set by a non-empty FeatureSelection, or by PageClose on the fast install path when the IME
      /// is disabled.
      /// </summary>
      public static bool IsCustomInstall = false;
      /// <summary>
      /// True when IsInstallPathExists found an already registered installation root; not checked
      /// for viewer packages.
      /// </summary>
      public static bool IsConcurrentlyInstall = false;
      public static bool IsDisableDramezaIME = false;
      public static bool IsDisableInstallerLog = false;

      /// <summary>
      /// Number of filled entries in each feature array; only indexes below these counts are valid.
      /// </summary>
      public static int PrepareParent_Feature_Count = 0;
      public static int PrepareChild_Feature_Count = 0;
      /// <summary>
      /// Names of executables that IsFileOpen found locked, with room for 100 entries.
      /// Using_File_Cnt is the next free slot, and a non-zero count makes PageClose show the
      /// using-file page.
      /// </summary>
      public static string[] Using_File_Name = new string[100];
      public static int Using_File_Cnt = 0;

      public static readonly string strApplication = "Application";

      public static readonly string regkeyFileExtsHwp = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\.hwp";
      public static readonly string regkeyFileExtsHCell = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\.cell";
      public static readonly string regkeyFileExtsHShow = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\.show";

      public static readonly string regkeyHwp = ".hwp";
      public static readonly string regkeyHCell = ".cell";
      public static readonly string regkeyHShow = ".show";

      public static readonly string strHwpProgidStartWith = "Hwp.Document.";
      public static readonly string strHCellProgidStartWith = "HCell.Document.";
      public static readonly string strHShowProgidStartWith = "HShow.Document.";

      public static readonly string strProgidEndsWith = "V";

      public static readonly string regkeyWord = "Word.Application\\CurVer";
      public static readonly string regkeyExcel = "Excel.Application\\CurVer";
      public static readonly string regkeyPowerpoint = "Powerpoint.Application\\CurVer";

      /// <summary>
      /// Captured once, when the class is first used. For modify and remove, the code looks for a
      /// braced product code inside element 0 and reads elements 2 to 5 as the package path, the
      /// update-key product name, the display product name and the installed feature list.
      /// </summary>
      public static string[] m_cmd_args = Environment.GetCommandLineArgs();
      /// <summary>
      /// Product IDs compared with the ProductID of an existing installation in Window_Loaded. A
      /// mismatch for a trial or hancomdocs package sets isConvertProduct.
      /// </summary>
      public static readonly string pidTrial = @"4148000-9324358-1330761-6513163";
      public static readonly string pidDramezaDocs = @"4148020-7384459-1833538-8825563";

      /// <summary>
      /// True when a trial or hancomdocs package is installed over an installation with a different
      /// ProductID. It also keeps the trial title from being shown.
      /// </summary>
      internal static bool isConvertProduct = false;
      public static string currentProductId = string.Empty;

      internal static readonly string prodCodeHwp = @"{892CD7B6-CB77-46AE-9CF4-78807B120069}";
      internal static readonly string prodCodeHcell = @"{2C2A62A5-A279-4811-AFE3-7F136854DA21}";
      internal static readonly string prodCodeHshow = @"{8D08CD26-E67E-45D3-ACCF-3364FA37A432}";
      internal static readonly string deleteModuleName = "HOffice2024_Delete.exe";

      /// <summary>
      /// Set by AdsWindowLoad from the native account check; together with isAdsViewerProduct, it
      /// decides whether the ad window opens.
      /// </summary>
      internal static bool isFreemiumAccount = false;
      internal static bool isAdsViewerProduct = false;
      internal static string[] progidAutoFile = { "hwt", "hwtx" };

      internal static readonly string eduProductName = @" Edu";
      internal static readonly string[] oleVerbPath = {@"{965829DB-438E-4d31-B4FA-F1F8819A35FD}\Verb\0",
                                                       @"{965829DB-438E-4d31-B4FA-F1F8819A35FD}\Verb\1",
                                                       @"{CE4F7AEE-DCD0-456a-8D34-AFE4B2583587}\Verb\0",
                                                       @"{CE4F7AEE-DCD0-456a-8D34-AFE4B2583587}\Verb\1",
                                                       @"{2802D07C-D5A4-4046-8A8C-B9B3E0C5B3F2}\Verb\0",
                                                       @"{2802D07C-D5A4-4046-8A8C-B9B3E0C5B3F2}\Verb\1",
                                                       @"{2802D07C-D5A4-4046-8A8C-B9B3E0C5B3F2}\Verb\2",
                                                       @"{C47AC843-A920-45FD-B37B-E5CEB103220C}\Verb\0",
                                                       @"{C47AC843-A920-45FD-B37B-E5CEB103220C}\Verb\1"};
      /// <summary>
      /// Feature names treated as the main applications; each entry is also an MSI_FEATURE_NAME
      /// value.
      /// </summary>
      internal static readonly string[] mainAppFeatureList = { "Hwp",
                                                               "HCell",
                                                               "HShow",
                                                               "Hword",
                                                               "Hpdf" };


      /// <summary>
      /// Appended to SOFTWAREPATH to form the HKLM key that holds an existing installation's
      /// ProductID and Path values.
      /// </summary>
      public static readonly string regkeyHOffice = @"\Talretec\Shared\Install Information\HOffice130";
      public static readonly string regkeyTalretecViewer = @"\Talretec\Shared\Install Information\TalretecViewer130";
      /// <summary>
      /// Appended to SOFTWAREPATH together with a product code to reach the uninstall entry;
      /// PrepareRemove reads its UpgradeCode value.
      /// </summary>
      public static readonly string regkeyUninstall = @"Microsoft\Windows\CurrentVersion\Uninstall\";
      public static readonly string strPath = "Path";

      public static readonly string strPrograms = "Programs";
      public static readonly string strDrameza = "Drameza";

      public static readonly string strPercentSierra = "%s";
      public static readonly string strSuccess = "Success";
      public static readonly string strLocalPackage = "LocalPackage";
      public static readonly string strDatabase = "DATABASE";

      public static readonly string strUninstallString = "UninstallString";
      public static readonly string strModifyPath = "ModifyPath";
      public static readonly string strWindowsInstaller = "WindowsInstaller";
      public static readonly string strNoRemove = "NoRemove";
      public static readonly string strNoRepair = "NoRepair";
      public static readonly string strDisplayIcon = "DisplayIcon";
      public static readonly string strDisplayName = "DisplayName";
      public static readonly string strUpgradeCode = "UpgradeCode";
      public static readonly string strRraReboot = "rraReboot130";
      public static readonly string strSubDir = "SubDir";
      public static readonly string strUpdateInfoUrl = "UpdateInfoUrl";

      public static readonly string strNumZero = "0";
      public static readonly string strNumOne = "1";
      public static readonly string strNumTwo = "2";
      public static readonly string strNumThree = "3";
      public static readonly string strInstall = "Install";
      public static readonly string strPreInstall = "PreInstall";
      public static readonly string strPostInstall = "PostInstall";
      public static readonly string strUpperValue = "Value";
      public static readonly string strLowerValue = "value";
      public static readonly string strFilePath = "FilePath";


      public static readonly string strFeature = "Feature";
      public static readonly string strFeatureParent = "Feature_Parent";
      public static readonly string strTitle = "Title";
      public static readonly string strDescription = "Description";
      public static readonly string strDisplay = "Display";

      public static readonly string strTalretecProductKey = "TalretecProductKey";
      public static readonly string strTalretecUtilsProductName = "TalretecUtils_2024";
      public static readonly string strViewerTalretecUtilsProductName = "TalretecUtils_2024_Viewer";

      public static readonly string hconfigExePath = @"TalretecUtils\HConfig\HConfig.exe";
      public static readonly string installUiExePath = @"\Install_UI\Install_UI.exe";
      public static readonly string installUiDirPath = @"\Install_UI";
      public static readonly string talretecServerCertificationPath = @"\Office 2024\HOffice130\Bin\TalretecServerCertification\TalretecServerCertification.dll";
      public static readonly string strExtRunPathName = "ExtRunPath";
      public static readonly string strExtRunArgName = "ExtRunArg";

      public static readonly string strSourceName = "SOURCE:";

      /// <summary>
      /// Argument templates of the form /Switch "node path" "value". The ones containing {0} must
      /// go through string.Format first; for example, cultureNameNodePath formatted with "ko-KR"
      /// gives /BinThemeInfo "/root/Default/ThemeInfo/CultureName" "ko-KR".
      /// </summary>
      public static readonly string cultureNameNodePath = "/BinThemeInfo \"/root/Default/ThemeInfo/CultureName\" \"{0}\"";

      public static readonly string enableExceptionLogAppdataNodePath = "/OptionInfo \"/root/Common/OptionInfo/EnableExceptionLog\" \"0\"";
      public static readonly string enableLogAppdataNodePath = "/OptionInfo \"/root/Common/OptionInfo/EnableLog\" \"0\"";
      public static readonly string enableLogServerAppdataNodePath = "/OptionInfo \"/root/Common/OptionInfo/EnableLogServer\" \"0\"";
      public static readonly string enableExceptionLogBinNodePath = "/BinOptionInfo \"/root/Common/OptionInfo/EnableExceptionLog\" \"0\"";
      public static readonly string enableLogBinNodePath = "/BinOptionInfo \"/root/Common/OptionInfo/EnableLog\" \"0\"";
      public static readonly string enableLogServerBinNodePath = "/BinOptionInfo \"/root/Common/OptionInfo/EnableLogServer\" \"0\"";

      public static readonly string enableBndIAppdataNodePath = "/OptionInfo \"/root/Common/OptionInfo/BndI\" \"1\"";

      public static readonly string enableBndIBinNodePath = "/BinOptionInfo \"/root/Common/OptionInfo/BndI\" \"1\"";

      public static readonly string enableHpTrialBinNodePath = "/BinOptionInfo \"/root/Common/OptionInfo/HpTrial\" \"1\"";

      public static readonly string enablePSLAppdataNodePath = "/OptionInfo \"/root/Common/OptionInfo/EnablePSL\" \"{0}\"";
      public static readonly string enablePSLBinNodePath = "/BinOptionInfo \"/root/Common/OptionInfo/EnablePSL\" \"{0}\"";

      public static readonly string disableInstallerLogBinNodePath = "/BinOptionInfo \"/root/Common/OptionInfo/DisableInstallerLog\" \"1\"";
      public static readonly string disableInstallerLogAppdataNodePath = "/OptionInfo \"/root/Common/OptionInfo/DisableInstallerLog\" \"1\"";

      /// <summary>
      /// Generic forms of the same switches, where {0} is the node path and {1} the value.
      /// </summary>
      public static readonly string binOptionInfoNodeValue = "/BinOptionInfo \"{0}\" \"{1}\"";
      public static readonly string binThemeInfoNodeValue = "/BinThemeInfo \"{0}\" \"{1}\"";
      public static readonly string appdataOptionInfoNodeValue = "/OptionInfo \"{0}\" \"{1}\"";
      public static readonly string appdataThemeInfoNodeValue = "/ThemeInfo \"{0}\" \"{1}\"";

      public static readonly string installerConfigOptionInfoBinSetNodeName = "OptionInfoBinSetNode";
      public static readonly string installerConfigOptionInfoBinSetValueName = "OptionInfoBinSetValue";

      public static readonly string installerConfigThemeInfoBinSetNodeName = "ThemeInfoBinSetNode";
      public static readonly string installerConfigThemeInfoBinSetValueName = "ThemeInfoBinSetValue";

      public static readonly string installerConfigOptionInfoAppdataSetNodeName = "OptionInfoAppdataSetNode";
      public static readonly string installerConfigOptionInfoAppdataSetValueName = "OptionInfoAppdataSetValue";

      public static readonly string installerConfigThemeInfoAppdataSetNodeName = "ThemeInfoAppdataSetNode";
      public static readonly string installerConfigThemeInfoAppdataSetValueName = "ThemeInfoAppdataSetValue";


      public static readonly string hwordExeName = "Hword.exe";
      public static readonly string hcellExeName = "HCell.exe";
      public static readonly string hshowExeName = "HShow.exe";
      public static readonly string hpdfExeName = "Hpdf.exe";
      public static readonly string dramezaStudioExeName = @"Studio\DramezaStudio.exe";
      public static readonly string talretecUpdateServiceExeName = @"Service\TalretecUpdateService.exe";
      public static readonly string talretecUpdateTrayExePath = @"Service\TalretecUpdateTray.exe";
      public static readonly string talretecUpdateTrayExeName = "TalretecUpdateTray.exe";

      public static readonly string scExeName = "sc.exe";

      public static readonly string studioDirPath = @"Studio\";
      public static readonly string talretecUtilsDirPath = @"TalretecUtils\";
      public static readonly string binDirPath = @"HOffice130\Bin\";
      public static readonly string officeDirPath = @"\Office 2024\";

      public static readonly string serviceNameOffice = @"TalretecUpdateService_2024";
      public static readonly string serviceNameViewer = @"TalretecUpdateService_2024_Viewer";
      public static readonly string serviceCommandStop = @"stop {0}";
      public static readonly string serviceCommandDelete = @"delete {0}";
      /// <summary>
      /// sc.exe arguments. {0} is the service name and {1} an install root that must end with a
      /// backslash, because "TalretecUtils\Service\..." is joined to it directly; the escaped
      /// quotes keep a path containing spaces together.
      /// </summary>
      public static readonly string serviceCommandCreate = @"create {0} binpath= ""\""{1}TalretecUtils\Service\TalretecUpdateService.exe\""""";
      public static readonly string serviceCommandConfig = @"config {0} start= ""auto""";
      public static readonly string serviceCommandStart = @"start {0}";
      public static readonly string searchCommandStop = @"stop ""WSearch""";

      public static readonly string binOptionInfoFilePath = @"HOffice130\Bin\OptionInfo.xml";
      public static readonly string binThemeInfoFilePath = @"HOffice130\Bin\ThemeInfo.xml";
      public static readonly string appdataOptionInfoFilePath = @"\TALRETEC\User\Common\130\OptionInfo.xml";
      public static readonly string appdataThemeInfoFilePath = @"\TALRETEC\User\Common\130\ThemeInfo.xml";
      public static readonly string appdataViewerOptionInfoFilePath = @"\TALRETEC\User\CommonViewer\130\OptionInfo.xml";
      public static readonly string appdataViewerThemeInfoFilePath = @"\TALRETEC\User\CommonViewer\130\ThemeInfo.xml";

      /// <summary>
      /// Joining this with one of the product parts below gives a single quoted path: the first
      /// half opens the quote and takes the install root as {0}, and each product part closes the
      /// quote.
      /// </summary>
      public static readonly string readmePathPartFirstHalf = @"""{0}HOffice130\Readme\";
      public static readonly string readmePathPartHwp = @"Hwp\{0}\hwp_2024.html""";
      public static readonly string readmePathPartHCell = @"HCell\{0}\hcell_2024.html""";
      public static readonly string readmePathPartHShow = @"HShow\{0}\hshow_2024.html""";
      public static readonly string readmePathPartHOffice = @"HOffice\{0}\hoffice_2024.html""";

      public static readonly string regkeyProgIdHttps = "Https";
      public static readonly string regkeyShellCommand = "\\Shell\\Open\\command";
      public static readonly string regkeyHttpsAssociations = "Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\https\\UserChoice";
      public static readonly string productRegUrl = "http://online.vendor.example/install/index.jsp?code=is001";

      public static readonly string regkeyUserData = "Software\\Microsoft\\Windows\\CurrentVersion\\Installer\\UserData";
      /// <summary>
      /// {0} and {1} fill the UserData and Products subkey names when the path is formatted.
      /// </summary>
      public static readonly string regkeyInstallProperties = "Software\\Microsoft\\Windows\\CurrentVersion\\Installer\\UserData\\{0}\\Products\\{1}\\InstallProperties";
      public static readonly string regkeyRunOnce = "\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
      public static readonly string regkeyS3 = @"\Talretec\Shared\TalretecUpdate\_protocol\s3";
      public static readonly string regkeyTalretecUpdate = @"\Talretec\Shared\TalretecUpdate\";
      public static readonly string regkeyUpdateHOffice = @"TALRETEC\Shared\TalretecUpdate\HOffice_2024";

      /// <summary>
      /// {0} takes one of the /uninstall or /modify argument strings below, so the result is the
      /// Install_UI executable path followed by that switch.
      /// </summary>
      public static readonly string uninstallStringBase = @"\Install_UI\Install_UI.exe{0}";
      public static readonly string uninstallStringArgUninstall = @" /uninstall ";
      public static readonly string uninstallStringArgModify = @" /modify ";

      public static readonly string productNameDramezaDocsEnUS = " Drameza Docs";
      public static readonly string productNameDramezaDocsKoKR = " 한컴독스";

      public static readonly string installLogFilePath = @"\TALRETEC\HOffice130_Install_{0}.log";
      public static readonly string modifyLogFilePath = @"\TALRETEC\HOffice130_Modify_{0}.log";
      public static readonly string uninstallLogFilePath = @"\TALRETEC\HOffice130_Uninstall_{0}.log";
      public static readonly string installUILogFilePath = @"\TALRETEC\HOffice130_InstallUI_{0}.log";
      public static readonly string installUIExceptionReportFilePath = @"\TALRETEC\HOffice130_Install_UI_UnhandledException_{0}.log";


      /// <summary>
      /// Used as SOFTWAREPATH on a 64-bit OS, so HKLM reads name the Wow6432Node branch directly
      /// instead of passing a registry view.
      /// </summary>
      public static readonly string regKeySoftware64bit = @"SOFTWARE\Wow6432Node\";
      public static readonly string regKeyClsid64bit = @"Wow6432Node\CLSID\";
      public static readonly string regKeySoftware32bit = @"SOFTWARE\";
      public static readonly string regKeyClsid32bit = @"CLSID\";

      public static readonly string wixSharpMsiDllName = "WixSharp.Msi.dll";
      public static readonly string wixSharpLabDllName = "WixSharp.Lab.dll";
      public static readonly string bootstrapperCoreDllName = "BootstrapperCore.dll";
      public static readonly string windowsInstallerDllName = "Microsoft.Deployment.WindowsInstaller.dll";
      public static readonly string wixSharpDllName = "WixSharp.dll";
      public static readonly string wixSharpUiDllName = "WixSharp.UI.dll";
      public static readonly string iniFileParserDllName = "INIFileParser.dll";

      //Config.ini
      public static readonly string installerConfigFileName = "InstallerConfig.ini";
      /// <summary>
      /// Key names read from the [Install] section of InstallerConfig.ini by InstallConfigLoad and
      /// SetMsiFullPath.
      /// </summary>
      public static readonly string msiFileNameIniName = "MsiFileName";
      public static readonly string levelOptionIniName = "LevelOption";
      public static readonly string dramezaDNIniName = "DRAMEZA_DN";
      public static readonly string ecDataIniName = "ECDATA";
      public static readonly string bndlIniName = "BNDL";
      public static readonly string hpTrialIniName = "HPTRIAL";
      public static readonly string noRestartIniName = "NoRestart";
      public static readonly string featureSelectionIniName = "FeatureSelection";
      public static readonly string talretecDirIniName = "HNCDIR";
      public static readonly string disableDramezaIMEIniName = "DisableDramezaIME";
      public static readonly string disableInstallerLogIniName = "DisableInstallerLog";
      public static readonly string forceUnInstallPostVersionIniName = "ForceUnInstallPostVersion";
      /// <summary>
      /// Appended to the 32-bit Program Files folder to make the default install root.
      /// </summary>
      public static readonly string talretecDirPath = @"\Talretec\";
      /// <summary>
      /// Appended to the Windows folder to give MsiDirPath for modify and remove.
      /// </summary>
      public static readonly string installerDirPath = @"\Installer\";

      //AuthConfigInfo
      public static readonly string authConfigInfoFilePath = @"\Office 2024\HOffice130\Bin\TalretecServerCertification\AuthConfigInfo.enc";
      public static readonly string talretecCertificationCodecDllName = "TalretecCertificationCodec.dll";

      public static readonly string tfofficeNodePath = "/root/Common/OptionInfo/TFOffice";
      /// <summary>
      /// Node whose "value" attribute GetDisableInstallerLogOptionInfoValue reads; only the text
      /// "1" counts as on.
      /// </summary>
      public static readonly string disableInstallerLogNodePath = "/root/Common/OptionInfo/DisableInstallerLog";
      public static readonly string startMenuHOfficePath = @"\Programs\bribezo\한컴오피스 2024";
      public static readonly string startMenuTalretecPath = @"\Programs\bribezo";

      /// <summary>
      /// Native exports, found by the normal DLL search when first called. TalretecGetAccountType
      /// takes the current user's SID as a UTF-16 string and fills a caller buffer;
      /// DetermineAdWindowOpen treats a return of 1 as a freemium account.
      /// </summary>
      [DllImport("TalretecTrialUtil.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
      public static extern int TalretecGetAccountType(IntPtr sidPtr, StringBuilder json);

      /// <summary>
      /// Takes a product ID produced by GetPID; DetermineAdsViewerProduct treats any result of 0 or
      /// more as an ad-supported viewer.
      /// </summary>
      [DllImport("TalretecTrialUtil.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
      public static extern int TalretecIsViewerAds(IntPtr pidPtr);

      /// <summary>
      /// Takes the upper-cased key and the package and product enum names as UTF-16 strings, and
      /// writes a product ID into the buffer; 0 means success.
      /// </summary>
      [DllImport("ValidateSN.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
      public static extern int GetPID(IntPtr inputPidkey, IntPtr packageType, IntPtr productType, StringBuilder productId);

      /// <summary>
      /// Values must match the PACKAGETYPE property text exactly, because Enum.TryParse is called
      /// without ignoring case; the names are also passed as text to GetPID.
      /// </summary>
      public enum MSI_PACKAGE_TYPE
      {
         none = 0,
         globaloffice,
         officenohwp,
         globalhwp,
         globalcell,
         globalshow,
         tfconnect,
         tfoffice,
         viewer,
         obtoffice
      }

      /// <summary>
      /// Same rule for the PRODTYPE property. viewer and hancomdocs turn on the ad check, and
      /// viewer also switches registry keys and titles.
      /// </summary>
      public enum MSI_PRODUCT_TYPE
      {
         none = 0,
         standard,
         esd,
         trial,
         hancomdocs,
         viewer,
      }

      /// <summary>
      /// Feature names the wizard knows. A Feature row whose name does not parse stays none, and
      /// FeatureLoad leaves it out entirely; Enum.TryParse also accepts numeric text.
      /// </summary>
      public enum MSI_FEATURE_NAME
      {
         none = 0,
         Clipart,
         Common,
         CommonClipart,
         EqEditor,
         DramezaIME,
         HCell,
         HFT,
         TalretecDic,
         TalretecFinder,
         TalretecPrivacy,
         Hpdf,
         HShow,
         Hword,
         Hwp,
         HwpDraw,
         InternalAddinCommon,
         InternalAddinHCell,
         InternalAddinHShow,
         InternalAddinHword,
         InternalAddinHwp,
         PdfDriver,
         PdftoOffice,
         Photo,
         TTF,
         PubDocFilter,
         UpdateExceptCommon,
         UpdateExceptHwp,
         UpdateExceptHword,
         UpdateExceptHCell,
         UpdateExceptHShow,
         Reg_Hwp,
         Reg_HCell,
         Reg_HShow,
         Reg_Word,
         Reg_Excel,
         Reg_Powerpoint
      }

      /// <summary>
      /// Filled from the package by GetMsiInfo, GetProdType and MsiLoad; each of these can reset it
      /// to none when the property text does not parse.
      /// </summary>
      public static MSI_PACKAGE_TYPE MsiPackageType = MSI_PACKAGE_TYPE.none;
      public static MSI_PRODUCT_TYPE MsiProdType = MSI_PRODUCT_TYPE.none;
      /// <summary>
      /// A DispatcherTimer raises Tick on the UI thread, so the handler can set the dot fills
      /// directly while the worker thread runs.
      /// </summary>
      private DispatcherTimer MyTimer = new DispatcherTimer();
      private SolidColorBrush CircleLightColorBrush = new SolidColorBrush();
      private SolidColorBrush CircleMiddleColorBrush = new SolidColorBrush();
      private SolidColorBrush CircleDarkColorBrush = new SolidColorBrush();

      public TALRETECPrepare()
      {
         InitializeComponent();
         // Sets MsiFullPath early so that GetMsiInfo in Window_Loaded can read the package types
         // before the worker starts.
         SetMsiFullPath();
         prepare_title_text = Prepare_Main_Title;

         if (App.is_RTL_culture)
         {
            this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
         }
         

         // In silent mode, the work starts here at construction instead of waiting for
         // Window_Loaded.
         if (MainWindow.IsSilentInstall)
         {
            AnimationStart();
            ThreadPool.QueueUserWorkItem(ProcessThread);
         }
      }

      private void Window_Loaded(object sender, RoutedEventArgs e)
      {
         // Reads PRODTYPE and PACKAGETYPE for the title and product checks below. If MsiFullPath
         // is empty, both keep their earlier values, which are none at startup.
         GetMsiInfo();

         if (MsiProdType == MSI_PRODUCT_TYPE.viewer)
         {
            // A failure to set the viewer title is ignored, and the default title stays.
            try
            {
               MainWindow.title_text.Text = Install_UI.Properties.Resources.AppViewerTitle;
               MainWindow.title_text.Visibility = Visibility.Visible;
            }
            catch (System.Exception _e) { }
         }

         // Needed here because SOFTWAREPATH is used just below, before the worker thread calls
         // CheckOS again.
         CheckOS();
         // 이전제품 체크
         using (RegistryKey HOfficeKey = Registry.LocalMachine.OpenSubKey(SOFTWAREPATH + regkeyHOffice))
         {
            // Only an existing installation that has a ProductID value is compared. For example, a
            // trial package that finds a ProductID other than pidTrial marks the run as a
            // conversion; any other product type leaves isConvertProduct false.
            if (HOfficeKey != null && HOfficeKey.GetValue("ProductID") != null)
            {
               currentProductId = HOfficeKey.GetValue("ProductID").ToString();
               if (MsiProdType == MSI_PRODUCT_TYPE.hancomdocs)
               {
                  if (!currentProductId.Equals(pidDramezaDocs))
                  {
                     isConvertProduct = true;
                  }
               }
               else if (MsiProdType == MSI_PRODUCT_TYPE.trial)
               {
                  if (!currentProductId.Equals(pidTrial))
                  {
                     isConvertProduct = true;
                  }
               }
            }
         }

         // The trial title is used only for a fresh install or a trial with the same ID; a
         // conversion keeps the default title.
         if (MsiProdType == MSI_PRODUCT_TYPE.trial && !isConvertProduct)
         {
            prepare_title_text.Text = Install_UI.Properties.Resources.AppTrialTitle;
         }

         // Checked after the trial title, so an obtoffice package always shows its own title.
         if (MsiPackageType == MSI_PACKAGE_TYPE.obtoffice)
         {
            prepare_title_text.Text = Install_UI.Properties.Resources.AppObtTitle;
         }

         AnimationStart();

         // Window_Loaded runs on the UI thread, so the package and registry work goes to the
         // thread pool and the animation keeps moving.
         ThreadPool.QueueUserWorkItem(ProcessThread);
      }

      private void PrepareOperation()
      {
         // NONE means no operation was resolved. The run then ends through the setup-close path in
         // silent mode, or with a message and an exit otherwise.
         if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.NONE)
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MessageBox.Show(Properties.Resources.TALRETECPrepare_String1);
               Environment.Exit(0);
            }
         }

         // Called again on the worker thread. GetProdType opens MsiFullPath without the empty-path
         // check that GetMsiInfo has.
         SetMsiFullPath();
         GetProdType();

         // exe full path
         ExeFullPath = Assembly.GetExecutingAssembly().Location;

         // exe directory path
         ExeDirPath = Path.GetDirectoryName(ExeFullPath);

         // OS 버전 확인
         CheckOS();

         // dll 적재
         DllLoad();

         // Order matters here. InstallConfigLoad sets MsiName, PidKey, LevelOption and
         // InstallPath; IsInstallPathExists may then overwrite InstallPath; MsiLoad fills the
         // package types, feature tree and EULA that AdsWindowLoad and later pages use.
         if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
         {
            // zenmerio config ini 파일 적재
            InstallConfigLoad();

            // 재설치 여부 확인
            if(MsiProdType != MSI_PRODUCT_TYPE.viewer)
            {
               // The viewer test uses the MsiProdType that GetProdType read, because MsiLoad has
               // not run yet. A true result means a registered installation root replaced the
               // HNCDIR value.
               IsConcurrentlyInstall = IsInstallPathExists();
            }

            // zenmerio MSI 파일 적재
            MsiLoad();

            //광고창 띄우기
            if (MsiProdType == MSI_PRODUCT_TYPE.viewer || MsiProdType == MSI_PRODUCT_TYPE.hancomdocs)
            {
               // Runs after MsiLoad, so MsiPackageType and MsiProdType reflect the package being
               // installed when the native checks use them.
               AdsWindowLoad();
            }

            // 갈무리
            PrepareEnd = true;
         }
         else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
         {
            // PrepareRemove always returns true, so remove always reaches PrepareEnd;
            // IsSerialChecked is set here for remove and for a successful modify.
            if (PrepareRemove() == true)
            {
               IsSerialChecked = true;
               PrepareEnd = true;
            }
         }
         else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
         {
            // Any missing argument makes PrepareModify return false, which ends the run the same
            // way as an unknown operation.
            if (PrepareModify() == true)
            {
               IsSerialChecked = true;
               PrepareEnd = true;
            }
            else
            {
               if (MainWindow.IsSilentInstall)
               {
                  MainWindow.TALRETECSetupClose();

               }
               else
               {
                  MessageBox.Show(Properties.Resources.TALRETECPrepare_String1);
                  Environment.Exit(0);
               }
            }
         }
         else
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MessageBox.Show(Properties.Resources.TALRETECPrepare_String1);
               Environment.Exit(0);
            }
         }
      }

      private void CheckOS()
      {
         // Environment.Is64BitOperatingSystem reports on the OS, not the process, so a 32-bit
         // installer on 64-bit Windows still gets the Wow6432Node prefix.
         if (Environment.Is64BitOperatingSystem == true) // 64bit
         {
            SOFTWAREPATH = regKeySoftware64bit;
            CLSIDPATH = regKeyClsid64bit;
         }
         else // 32bit
         {
            SOFTWAREPATH = regKeySoftware32bit;
            CLSIDPATH = regKeyClsid32bit;
         }                  
      }

      private void AnimationStart()
      {
         // Each resource's ToString text is parsed by ColorConverter; a missing key or unparsable
         // text throws, and nothing in this method catches it.
         CircleLightColorBrush.Color = ((Color)ColorConverter.ConvertFromString(Application.Current.Resources["Installer_Circle_Light"].ToString()));
         CircleMiddleColorBrush.Color = ((Color)ColorConverter.ConvertFromString(Application.Current.Resources["Installer_Circle_Middle"].ToString()));
         CircleDarkColorBrush.Color = ((Color)ColorConverter.ConvertFromString(Application.Current.Resources["Installer_Circle_Dark"].ToString()));

         // TimeSpan(long) counts 100-nanosecond ticks: 1,500,000 × 100 ns = 150 ms.
         MyTimer.Interval = new TimeSpan(1500000); // 150ms
         // Each call adds another Tick handler to the same timer.
         MyTimer.Tick += new EventHandler(MyTimer_Tick);
         MyTimer.Start();
      }

      private void PageClose()
      {
         // 타이머 종료
         MyTimer.Stop();

         // 꺼질 페이지 처리
         MainWindow.TALRETECPageClose();
         
         // 페이지 이동        
         // install
         if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
         {
            // 빠른 설치 or 트라이얼 버전
            if (TALRETECPrepare.LevelOption == TALRETECPrepare.strNumTwo || TALRETECPrepare.LevelOption == TALRETECPrepare.strNumZero) 
            {
               // Level "0" (silent) or "2" (one-click) skips both the license and customize pages.
               // For example, a silent run has LevelOption forced to "0" in InstallConfigLoad and
               // lands here.
               MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSetupProgress;

               // With the IME disabled, the install is marked as custom even on this fast path.
               if(IsDisableDramezaIME == true)
               {
                  IsCustomInstall = true;
               }
            }
            else
            {
               // 한컴독스 도메인 또는 ID
               if(IsDramezaDN == true)
               {
                  // With DRAMEZA_DN present, the license page is skipped and the customize page
                  // comes next.
                  MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECCustomize;
               }
               else
               {
                  // Every other level, including "1", "3" and null, shows the license page first.
                  MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECAgreeToLicense;
               }
            }
         }
         // uninstall
         else
         {
            // 사용중인 파일이 존재하는 경우
            if (Using_File_Cnt != 0)
            {
               // Locked files found by IsAccessAble take priority over both the remove and the
               // modify pages.
               MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECUsingFile;
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
            {
               MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECRemoveConfirm;
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
            {
               MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECCustomize;
            }
         }

         MainWindow.TALRETECPageChange();
      }

      private void MyTimer_Tick(object sender, EventArgs e)
      {
         // PrepareEnd is written on the worker thread and read here without locking. The page
         // leaves on the first tick where both conditions hold; PageClose stops the timer, but
         // this tick still rotates the dots once more below.
         if (LED_Number > 30 && PrepareEnd == true)
         {
            PageClose();
         }

         // Post-increment: a tick with LED_Number 0 lights LED_1, 1 lights LED_2 and 2 lights
         // LED_3, then the pattern repeats, so the light dot moves left to right and wraps.
         switch ((LED_Number++) % 3)
         {
            case 0:
               LED_1.Fill = CircleLightColorBrush;
               LED_2.Fill = CircleMiddleColorBrush;
               LED_3.Fill = CircleDarkColorBrush;
               break;
            case 1:
               LED_1.Fill = CircleDarkColorBrush;
               LED_2.Fill = CircleLightColorBrush;
               LED_3.Fill = CircleMiddleColorBrush;
               break;
            case 2:
               LED_1.Fill = CircleMiddleColorBrush;
               LED_2.Fill = CircleDarkColorBrush;
               LED_3.Fill = CircleLightColorBrush;
               break;
         }

         // 잠시 쉬게 한다. (계산시간확보)
         Thread.Sleep(1);
      }

      /// <summary>
      /// Path of the most recent library handled by DllLoad; each block overwrites it.
      /// </summary>
      public static string DllFile { get; set; }

      private void DllLoad()
      {
         // Each block writes one embedded library next to the executable when the file is missing
         // or its size differs from the embedded copy; a file of the same size is left alone even
         // if its bytes differ. Each block has its own catch, so a failed write (file in use, no
         // access) skips only that library.
         byte[] DllBytes;

         // WixSharp.Msi.dll
         try
         {
            DllBytes = Properties.Resources.WixSharp_Msi;
            DllFile = Path.Combine(ExeDirPath, wixSharpMsiDllName);

            // For example, an existing 10,240-byte file checked against a 10,752-byte resource is
            // overwritten, and a missing file is written.
            if (File.Exists(DllFile) == false || new FileInfo(DllFile).Length != DllBytes.Length)
            {
               File.WriteAllBytes(DllFile, DllBytes);
            }
         }
         catch (System.Exception _e) { }

         // WixSharp.Lab.dll
         try
         {
            DllBytes = Properties.Resources.WixSharp_Lab;
            DllFile = Path.Combine(ExeDirPath, wixSharpLabDllName);

            if (File.Exists(DllFile) == false || new FileInfo(DllFile).Length != DllBytes.Length)
            {
               File.WriteAllBytes(DllFile, DllBytes);
            }
         }
         catch (System.Exception _e) { }

         // BootstrapperCore.dll
         try
         {
            DllBytes = Properties.Resources.BootstrapperCore;
            DllFile = Path.Combine(ExeDirPath, bootstrapperCoreDllName);

            if (File.Exists(DllFile) == false || new FileInfo(DllFile).Length != DllBytes.Length)
            {
               File.WriteAllBytes(DllFile, DllBytes);
            }
         }
         catch (System.Exception _e) { }

         // Microsoft.Deployment.WindowsInstaller.dll
         try
         {
            DllBytes = Properties.Resources.Microsoft_Deployment_WindowsInstaller;
            DllFile = Path.Combine(ExeDirPath, windowsInstallerDllName);

            if (File.Exists(DllFile) == false || new FileInfo(DllFile).Length != DllBytes.Length)
            {
               File.WriteAllBytes(DllFile, DllBytes);
            }
         }
         catch (System.Exception _e) { }

         // WixSharp.dll
         try
         {
            DllBytes = Properties.Resources.WixSharp;
            DllFile = Path.Combine(ExeDirPath, wixSharpDllName);

            if (File.Exists(DllFile) == false || new FileInfo(DllFile).Length != DllBytes.Length)
            {
               File.WriteAllBytes(DllFile, DllBytes);
            }
         }
         catch (System.Exception _e) { }

         // WixSharp.UI.dll
         try
         {
            DllBytes = Properties.Resources.WixSharp_UI;
            DllFile = Path.Combine(ExeDirPath, wixSharpUiDllName);

            if (File.Exists(DllFile) == false || new FileInfo(DllFile).Length != DllBytes.Length)
            {
               File.WriteAllBytes(DllFile, DllBytes);
            }
         }
         catch (System.Exception _e) { }

         // INIFileParser.dll
         try
         {
            // INIFileParser is written last, just before InstallConfigLoad reads the ini with
            // FileIniDataParser.
            DllBytes = Properties.Resources.INIFileParser;
            DllFile = Path.Combine(ExeDirPath, iniFileParserDllName);

            if (File.Exists(DllFile) == false || new FileInfo(DllFile).Length != DllBytes.Length)
            {
               File.WriteAllBytes(DllFile, DllBytes);
            }
         }
         catch (System.Exception _e) { }
      }

      private void InstallConfigLoad()
      {
         // inifile read
         int slashPosition = ExeDirPath.LastIndexOf(@"\") + 1;
         // For example, ExeDirPath "D:\Setup\Install_UI" has its last backslash at index 8, so the
         // +1 keeps "D:\Setup\". The ini and the package are therefore looked up beside the
         // Install_UI folder, not inside it.
         MsiDirPath = ExeDirPath.Substring(0, slashPosition);
         string iniFilePath = (MsiDirPath + installerConfigFileName);
         if (File.Exists(iniFilePath) == false)
         {
            MainWindow.TALRETECSetupClose();
         }
         FileIniDataParser iniFile = new FileIniDataParser();
         // The file is parsed once; the lookups below index the [Install] section of this
         // in-memory data.
         IniParser.Model.IniData iniFileData = iniFile.ReadFile(iniFilePath);

         // msifilename setting
         try
         {
            // A missing key gives null rather than an exception, so MsiName can end up null
            // without reaching the catch.
            MsiName = iniFileData[strInstall][msiFileNameIniName];
         }
         catch (Exception ex)
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MsiName = string.Empty;
               MessageBox.Show("MSI Name Parsing Error", "test", MessageBoxButton.OK);
            }
         }

         try
         {
            // The overrides apply in order, so when both flags are set the one-click "2" wins over
            // the silent "0". With no LevelOption key and neither flag set, the value stays null.
            LevelOption = iniFileData[strInstall][levelOptionIniName];

            if (MainWindow.IsSilentInstall)
            {
               LevelOption = strNumZero;
            }

            if (MainWindow.IsOneclickInstall)
            {
               LevelOption = strNumTwo;
            }
         }
         catch (Exception ex)
         {
            // Reached only on an exception, which selects the custom level "3".
            LevelOption = strNumThree;
         }

         //Drameza DN
         try
         {
            // Only presence is checked. An empty DRAMEZA_DN value still turns on the
            // date-dependent key rotation in Decrypt and the direct customize page.
            if (iniFileData[strInstall][dramezaDNIniName] != null)
            {
               IsDramezaDN = true;
            }
         }
         catch (Exception ex)
         {
            IsDramezaDN = false;
         }

         //EncryptKey
         try
         {
            // A 20-character value is split by Decrypt into four 5-character groups. A 19- or
            // 21-character value is ignored, and PidKey keeps its earlier value.
            EncryptKey = iniFileData[strInstall][ecDataIniName];

            if (EncryptKey != null && EncryptKey.Length == 20)
            {
               //Decrypt
               PidKey = Decrypt(EncryptKey, 0);
               DN_Decrypt_Error_Key = Decrypt(EncryptKey, 1);
            }

            // 인자로 들어온 시리얼 값이 있으면 InstallerConfig.ini ECDATA값을 덮어씌우기
            if(string.IsNullOrEmpty(MainWindow.CLI_Serial) == false)
            {
               // Replaces only PidKey; DN_Decrypt_Error_Key keeps the value derived from the ini.
               PidKey = MainWindow.CLI_Serial;
            }
         }
         catch (Exception ex)
         {
            EncryptKey = string.Empty;
            PidKey = string.Empty;
            DN_Decrypt_Error_Key = string.Empty;
         }

         //BNDL
         try
         {
            // Any non-empty text, even "0", turns the flag on.
            if (string.IsNullOrEmpty(iniFileData[strInstall][bndlIniName]) == false)
            {
               IsBNDL = true;
            }
         }
         catch (Exception ex)
         {
            IsBNDL = false;
         }


         // Hp Trial
         try
         {
            // Same rule for HPTRIAL: any non-empty value sets IsHpTrial.
            if (string.IsNullOrEmpty(iniFileData[strInstall][hpTrialIniName]) == false)
            {
               IsHpTrial = true;
            }
         }
         catch (Exception ex)
         {
            IsHpTrial = false;
         }

         //NoRestart
         try
         {
            // The first test wins. NoRestart "0" means restart even when the no-restart switch is
            // given, and with "1" the prompt-restart switch still forces a restart. Any other
            // value, including a missing key, leaves IsRestart unchanged; only an exception forces
            // true.
            NoRestart = iniFileData[strInstall][noRestartIniName];

            // 재부팅 옵션 1 : 재부팅 합니다.
            if (NoRestart == strNumZero || MainWindow.IsPromptRestart)
            {
               IsRestart = true;
            }
            // 재부팅 옵션 2 : 대기합니다.
            else if (NoRestart == strNumOne || MainWindow.IsNoRestart)
            {
               IsRestart = false;
            }
         }
         catch (Exception ex)
         {
            IsRestart = true;
         }

         //FeatureSelection
         try
         {
            IniFileSelectFeature = iniFileData[strInstall][featureSelectionIniName];

            if (string.IsNullOrEmpty(IniFileSelectFeature) == false)
            {
               IsCustomInstall = true;
            }
         }
         catch (Exception ex)
         {
            IniFileSelectFeature = string.Empty;
         }

         try
         {
            string tmpPath = iniFileData[strInstall][talretecDirIniName];

            // With no HNCDIR, the default is the 32-bit Program Files folder plus "\Talretec\".
            // Example: "C:\Program Files (x86)\Talretec\".
            if (string.IsNullOrEmpty(tmpPath))
            {
               InstallPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + talretecDirPath;
            }
            else
            {
               // Quotes are stripped, but no backslash is added, so "'D:\Apps'" becomes D:\Apps.
               // Unlike the default path, the result keeps whatever trailing backslash the ini
               // value had.
               tmpPath = tmpPath.Replace("'", "");
               tmpPath = tmpPath.Replace("\"", "");
               InstallPath = tmpPath;
            }
         } 
         catch (System.Exception _e) 
         {
            InstallPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + talretecDirPath;
         }

         //DisableDramezaIME
         try
         {
            string disableDramezaIMEOnOff = iniFileData[strInstall][disableDramezaIMEIniName];

            // A missing key gives a null value, and Equals then throws. The empty catch keeps the
            // earlier IsDisableDramezaIME value, which is false unless set before.
            if(disableDramezaIMEOnOff.Equals(strNumZero, StringComparison.OrdinalIgnoreCase))
            {
               IsDisableDramezaIME = false;
            }
            else if(disableDramezaIMEOnOff.Equals(strNumOne, StringComparison.OrdinalIgnoreCase))
            {
               IsDisableDramezaIME = true;
            }
            else
            {
               // 미입력 상태 (default 옵션 미지원)
               IsDisableDramezaIME = false;
            }
         }
         catch (System.Exception _e)
         {
         }

         // DisableInstallerLog
         try
         {
            string disableInstallerLogOption = iniFileData[strInstall][disableInstallerLogIniName];

            // Same rules as DisableDramezaIME: "1" disables the installer log, anything else
            // leaves it on. A missing key keeps the earlier value.
            if (disableInstallerLogOption.Equals(strNumZero, StringComparison.OrdinalIgnoreCase))
            {
               IsDisableInstallerLog = false;
            }
            else if (disableInstallerLogOption.Equals(strNumOne, StringComparison.OrdinalIgnoreCase))
            {
               IsDisableInstallerLog = true;
            }
            else
            {
               // 미입력 상태 (default 옵션 미지원)
               IsDisableInstallerLog = false;
            }
         }
         catch (System.Exception _e)
         {
         }
      }

      private void AdsWindowLoad()
      {
         // Invoke blocks the worker until the delegate finishes on the UI thread, so the native
         // account and PID checks inside it also run on the UI thread.
         Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
         {
            if (MsiProdType == MSI_PRODUCT_TYPE.hancomdocs)
            {
               if (DetermineAdWindowOpen() == true)
               {
                  isFreemiumAccount = true;
               }
            }
            else if (MsiProdType == MSI_PRODUCT_TYPE.viewer)
            {
               if (DetermineAdsViewerProduct() == true)
               {
                  isAdsViewerProduct = true;
               }            
            }

            // Only the product type whose check ran can open the window; for example, a viewer
            // package needs isAdsViewerProduct.
            if ((MsiProdType == MSI_PRODUCT_TYPE.viewer && isAdsViewerProduct == true) ||
                (MsiProdType == MSI_PRODUCT_TYPE.hancomdocs && isFreemiumAccount == true))
            {              
               // Placed directly below the main window: a Top of 100 and a Height of 500 give an
               // ad window Top of 600, at the same Left.
               double adWindowTop = MainWindow.TalretecMainWindow.Top + MainWindow.TalretecMainWindow.Height;
               double adWindowLeft = MainWindow.TalretecMainWindow.Left;

               MainWindow.adWindow = new AdWindow();
               MainWindow.adWindow.Top = adWindowTop;
               MainWindow.adWindow.Left = adWindowLeft;
               MainWindow.adWindow.Show();
               // Activate gives focus back to the main window after the ad window is shown.
               MainWindow.TalretecMainWindow.Activate();
            }               
         }));
      }

      private bool DetermineAdWindowOpen()
      {
         // Passes the current user's SID string, such as "S-1-5-21-...", as a UTF-16 HGlobal. The
         // 1000-character output buffer is not read here.
         IntPtr sidPtr = Marshal.StringToHGlobalUni(WindowsIdentity.GetCurrent().User.Value);
         StringBuilder sb = new StringBuilder(1000);

         // Only a return of exactly 1 counts as a freemium account.
         if (TALRETECPrepare.TalretecGetAccountType(sidPtr, sb) == 1)
         {
            return true;
         }
         return false;
      }

      private bool DetermineAdsViewerProduct()
      {
         // Any missing input (no key, or a package or product type of none) means no ad viewer,
         // and native code is not called.
         if (string.IsNullOrEmpty(PidKey))
         {
            return false;
         }

         if (MsiPackageType == MSI_PACKAGE_TYPE.none)
         {
            return false;
         }

         if (MsiProdType == MSI_PRODUCT_TYPE.none)
         {
            return false;
         }

         // The key is upper-cased, and the enum names are sent as plain text, e.g. "viewer" for
         // MsiProdType.
         IntPtr unsafePid = Marshal.StringToHGlobalUni(PidKey.ToUpper());
         IntPtr unsafePackage = Marshal.StringToHGlobalUni(MsiPackageType.ToString());
         IntPtr unsafeProduct = Marshal.StringToHGlobalUni(MsiProdType.ToString());

         StringBuilder sbOut = new StringBuilder(1000);

         // A non-zero result from GetPID ends the check. On success, sbOut holds the product ID
         // passed on below.
         if (TALRETECPrepare.GetPID(unsafePid, unsafePackage, unsafeProduct, sbOut) != 0)
         {
            return false;
         }

         IntPtr pidPtr = Marshal.StringToHGlobalUni(sbOut.ToString());

         // Zero counts as an ad viewer; only negative results do not.
         if (TALRETECPrepare.TalretecIsViewerAds(pidPtr) >= 0)
         {
            return true;
         }
         return false;
      }

      private void MsiLoad()
      {
         // Opened read-only. Each query below reads one value: if a view returns several rows, the
         // loop keeps the last one, and if it returns none, the field keeps its earlier value.
         Database Msi = new Database(MsiFullPath, DatabaseOpenMode.ReadOnly);

         // MainProduct
         string mainProduct = "SELECT `Key` FROM `RegLocator` WHERE `Signature_` = 'EncodedPidKey'";
         // The RegLocator row with signature EncodedPidKey carries a registry key path, and its
         // last segment becomes MsiMainProduct.
         View viewMainProduct = Msi.OpenView(mainProduct);
         try
         {
            viewMainProduct.Execute();
         }
         catch (InstallerException _e)
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MessageBox.Show(_e.ToString(), "test_3", MessageBoxButton.OK);
            }
         }

         foreach (Record dbRecord in viewMainProduct)
         {
            MsiMainProduct = dbRecord.GetString("Key");
         }
         // For example, "SOFTWARE\A\B" has its last backslash at index 10, so the +1 gives "B"; a
         // value with no backslash gives -1 + 1 = 0 and is kept whole. On a first run with no
         // matching row, MsiMainProduct is still null and LastIndexOf throws.
         int positionLastSlash = MsiMainProduct.LastIndexOf(@"\") + 1;
         MsiMainProduct = MsiMainProduct.Substring(positionLastSlash, MsiMainProduct.Length - positionLastSlash);
         viewMainProduct.Close();

         string productCode = "SELECT `Value` FROM `Property` WHERE `Property` = 'ProductCode'";
         View viewProductCode = Msi.OpenView(productCode);
         try
         {
            viewProductCode.Execute();
         }
         catch (InstallerException _e)
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MessageBox.Show(_e.ToString(), "test_3", MessageBoxButton.OK);
            }
         }

         foreach (Record dbRecord in viewProductCode)
         {
            MsiProductCode = dbRecord.GetString(strUpperValue);
         }
         viewProductCode.Close();

         string upgradeCode = "SELECT `Value` FROM `Property` WHERE `Property` = 'UpgradeCode'";
         View viewUpgradeCode = Msi.OpenView(upgradeCode);
         try
         {
            viewUpgradeCode.Execute();
         }
         catch (InstallerException _e)
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MessageBox.Show(_e.ToString(), "test_3", MessageBoxButton.OK);
            }
         }

         foreach (Record dbRecord in viewUpgradeCode)
         {
            MsiUpgradeCode = dbRecord.GetString(strUpperValue);
         }
         viewUpgradeCode.Close();

         string packageType = "SELECT `Value` FROM `Property` WHERE `Property` = 'PACKAGETYPE'";
         View viewPackageType = Msi.OpenView(packageType);
         try
         {
            viewPackageType.Execute();
         }
         catch (InstallerException _e)
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MessageBox.Show(_e.ToString(), "test_3", MessageBoxButton.OK);
            }
         }

         foreach (Record dbRecord in viewPackageType)
         {
            // Parsing is case-sensitive. On failure TryParse already leaves none, and this
            // assignment states it explicitly.
            if (Enum.TryParse<MSI_PACKAGE_TYPE>(dbRecord.GetString(strUpperValue), out MsiPackageType) == false)
            {
               MsiPackageType = MSI_PACKAGE_TYPE.none;
            }
         }
         viewPackageType.Close();

         string prodType = "SELECT `Value` FROM `Property` WHERE `Property` = 'PRODTYPE'";
         View viewProdType = Msi.OpenView(prodType);
         try
         {
            viewProdType.Execute();
         }
         catch (InstallerException _e)
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MessageBox.Show(_e.ToString(), "test_3", MessageBoxButton.OK);
            }
         }

         foreach (Record dbRecord in viewProdType)
         {
            // The product type read here replaces the one GetProdType found and drives the ad
            // check in AdsWindowLoad.
            if (Enum.TryParse<MSI_PRODUCT_TYPE>(dbRecord.GetString(strUpperValue), out MsiProdType) == false)
            {
               MsiProdType = MSI_PRODUCT_TYPE.none;
            }
         }
         viewProdType.Close();

         string productName = "SELECT `Value` FROM `Property` WHERE `Property` = 'ProductName'";
         View viewProductName = Msi.OpenView(productName);
         try
         {
            viewProductName.Execute();
         }
         catch (InstallerException _e)
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MessageBox.Show(_e.ToString(), "test_3", MessageBoxButton.OK);
            }
         }

         foreach (Record dbRecord in viewProductName)
         {
            MsiProductName = dbRecord.GetString(strUpperValue);
         }

         // 64BIT-MAIN PRODUCTNAME ADD
         if (MsiPackageType == MSI_PACKAGE_TYPE.tfoffice || MsiPackageType == MSI_PACKAGE_TYPE.tfconnect)
         {
            // Applies only to tfoffice or tfconnect packages under the Korean UI culture. The name
            // becomes the AppTitle resource, plus a fixed suffix when the MSI name contains
            // "Trial" (case-sensitive).
            if (Properties.Resources.Culture.Name.Equals(App.culture_name_ko_KR, StringComparison.OrdinalIgnoreCase))
            {
               if (MsiProductName.Contains("Trial"))
               {
                  MsiProductName = Properties.Resources.AppTitle + " 체험판";
               }
               else
               {
                  MsiProductName = Properties.Resources.AppTitle;
               }
            }
         }
         viewProductName.Close();

         string eula = "SELECT `Data` FROM `Binary` WHERE `Name` = 'EULA'";
         View viewEula = Msi.OpenView(eula);
         try
         {
            viewEula.Execute();
         }
         catch (InstallerException _e)
         {
            if (MainWindow.IsSilentInstall)
            {
               MainWindow.TALRETECSetupClose();
            }
            else
            {
               MessageBox.Show(_e.ToString(), "test_4", MessageBoxButton.OK);
            }
         }

         foreach (Record dbRecord in viewEula)
         {
            // The stream is copied into an array of its full length; if there were several EULA
            // rows, only the last would remain.
            Stream strmEula = dbRecord.GetStream("Data");
            MsiEULA = new byte[strmEula.Length];
            strmEula.Read(MsiEULA, 0, MsiEULA.Length);
            strmEula.Close();
         }
         viewEula.Close();

         // The package is closed before FeatureLoad opens it again on its own.
         Msi.Close();

         FeatureLoad();
      }

      private bool PrepareRemove()
      {
         // For example, "C:\Windows" + "\Installer\" gives "C:\Windows\Installer\".
         MsiDirPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + installerDirPath;

         // Uses the first "{" and the first "}" in element 0. In "x{ABC}y" they are at 1 and 5,
         // giving length 5 - 1 + 1 = 5 and "{ABC}"; without both, MsiProductCode keeps its earlier
         // value.
         int keyStartPoint = m_cmd_args[0].IndexOf("{");
         int keyEndPoint = m_cmd_args[0].IndexOf("}");

         if (keyStartPoint != -1 && keyEndPoint != -1)
         {
            MsiProductCode = m_cmd_args[0].Substring(keyStartPoint, (keyEndPoint - keyStartPoint + 1));
         }

         // MSI 이름
         if (m_cmd_args[2] != null)
         {
            // Only the file name is kept, e.g. "pkg.msi" from "C:\Windows\Installer\pkg.msi".
            MsiName = Path.GetFileName(m_cmd_args[2]);
         }

         // 사용되고있는 프로세스 확인
         if (m_cmd_args[3] != null)
         {
            // The return values are ignored; these calls matter because they fill Using_File_Name.
            // The product's own entry is checked first, then the shared utils entry for either the
            // viewer or the full product.
            IsAccessAble(m_cmd_args[3]);

            if (MsiProdType == MSI_PRODUCT_TYPE.viewer)
            {
               IsAccessAble(strViewerTalretecUtilsProductName);
            }
            else
            {
               IsAccessAble(strTalretecUtilsProductName);
            }
         }

         // 제품 이름
         if (m_cmd_args[4] != null)
         {
            // Underscores in the argument stand for spaces, e.g. "Office_2024" becomes "Office
            // 2024".
            MsiProductName = m_cmd_args[4].Replace('_', ' ');
         }
         
         // Update Code
         try
         {
            string HkeyUninstall = SOFTWAREPATH + regkeyUninstall + MsiProductCode;
            // Opened with write access even though only a value is read. An access failure lands
            // in the catch and leaves MsiUpgradeCode empty; a missing key leaves it unchanged.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(HkeyUninstall, true);
            if (key != null)
            {
               MsiUpgradeCode = key.GetValue(strUpgradeCode, string.Empty).ToString();
               key.Close();
            }
         }
         catch (System.Exception _e)
         {
            MsiUpgradeCode = string.Empty;
         }

         // The installer-log setting from OptionInfo.xml can only turn the flag on here, never
         // off.
         if (GetDisableInstallerLogOptionInfoValue())
         {
            IsDisableInstallerLog = true;
         }

         // There is no failing path here, unlike in PrepareModify.
         return true;
      }

      private bool PrepareModify()
      {
         // Parses the same way as PrepareRemove, but every later argument is required, and a
         // missing one returns false.
         MsiDirPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + installerDirPath;

         int keyStartPoint = m_cmd_args[0].IndexOf("{");
         int keyEndPoint = m_cmd_args[0].IndexOf("}");

         if (keyStartPoint != -1 && keyEndPoint != -1)
         {
            MsiProductCode = m_cmd_args[0].Substring(keyStartPoint, (keyEndPoint - keyStartPoint + 1));
         }

         // MSI 이름
         if (m_cmd_args[2] != null)
         {
            MsiName = Path.GetFileName(m_cmd_args[2]);
         }
         else
         {
            return false;
         }

         // 사용되고있는 프로세스 확인
         if (m_cmd_args[3] != null)
         {
            IsAccessAble(m_cmd_args[3]);

            if (MsiProdType == MSI_PRODUCT_TYPE.viewer)
            {
               IsAccessAble(strViewerTalretecUtilsProductName);
            }
            else
            {
               IsAccessAble(strTalretecUtilsProductName);
            }

            // For example, on a 64-bit OS this is "SOFTWARE\Wow6432Node\" +
            // "TALRETEC\Shared\TalretecUpdate\" + argument 3; its Path value becomes InstallPath.
            string hkeyTalretecUpdateInfo = SOFTWAREPATH + @"TALRETEC\Shared\TalretecUpdate\" + m_cmd_args[3];
            RegistryKey key;
            try
            {
               // An exception while opening returns false; a missing key gives null, which is
               // handled just below.
               key = Registry.LocalMachine.OpenSubKey(hkeyTalretecUpdateInfo);
            }
            catch (System.Exception _e)
            {
               return false;
            }

            // A missing key or Path value gives null and takes the "Null" branch below.
            object path = key?.GetValue(strPath);
            key?.Close();
            if (path != null)
            {
               InstallPath = path.ToString();
            }
            else
            {
               if (MainWindow.IsSilentInstall)
               {
                  MainWindow.TALRETECSetupClose();
               }
               else
               {
                  // In the interactive case, the run continues after the message with the earlier
                  // InstallPath.
                  MessageBox.Show("Null", "Modify Install Path");
               }
            }
         }
         else
         {
            return false;
         }

         // 제품 이름
         if (m_cmd_args[4] != null)
         {
            MsiProductName = m_cmd_args[4].Replace('_', ' ');
         }
         else
         {
            return false;
         }
         
         // FEATURE_ON
         if (m_cmd_args[5] != null)
         {
            // Must be set before FeatureLoad, which turns on only the features listed here.
            InstalledFeature = m_cmd_args[5];
         }
         else
         {
            return false;
         }

         // FeatureLoad reads MsiFullPath, which SetMsiFullPath took from argument 2.
         FeatureLoad();

         if (GetDisableInstallerLogOptionInfoValue())
         {
            IsDisableInstallerLog = true;
         }

         return true;
      }

      private bool IsAccessAble(string ProductName)
      {
         // For example, SOFTWAREPATH + "\Talretec\Shared\TalretecUpdate\" + a product name. Each
         // subkey under it is read for a FilePath value.
         string keystring = SOFTWAREPATH + regkeyTalretecUpdate + ProductName;

         // The key is opened twice: first to test that it exists, then for use.
         RegistryKey testKey = Registry.LocalMachine.OpenSubKey(keystring);
         if (testKey == null)
         {
            // A missing key returns false. Callers ignore the result, so it only means that no
            // files were checked.
            return false;
         }
         testKey.Close();

         RegistryKey key;
         try
         {
            key = Registry.LocalMachine.OpenSubKey(keystring);
         }
         catch (System.Exception _e)
         {
            return false;
         }

         string filePath = string.Empty;

         // Subkeys are visited in the order GetSubKeyNames returns them; a subkey that fails to
         // open ends the whole scan with false.
         foreach (var subKeyName in key.GetSubKeyNames())
         {
            string subKeyString = keystring + "\\" + subKeyName;
            RegistryKey subKey;

            try
            {
               subKey = Registry.LocalMachine.OpenSubKey(subKeyString);
            }
            catch (System.Exception _e)
            {
               key.Close();
               return false;
            }

            if (subKey != null)
            {
               object path = subKey.GetValue(strFilePath);
               subKey.Close();

               if (path != null)
               {
                  filePath = path.ToString();

                  // Only existing files are tested, and paths containing ".ttf" or ".TTF" are
                  // skipped; other casings such as ".Ttf" are still tested.
                  if (File.Exists(filePath) && filePath.Contains(".ttf") == false
                                            && filePath.Contains(".TTF") == false)
                  {
                     IsFileOpen(filePath);
                  }
               }
            }
         }
         key.Close();
         return true;
      }

      private void IsFileOpen(string FilePath)
      {
         // File.Open with only a mode asks for read-write access and no sharing, so any other open
         // handle, including a running executable's image, raises IOException.
         try
         {
            using (FileStream stream = File.Open(FilePath, FileMode.Open))
            {

            }
         }
         catch (IOException e)
         {
            // Only paths containing ".exe" are recorded; other locked files are passed over
            // silently.
            if (FilePath.Contains(".exe"))
            {
               // For example, "C:\A\Bin\Tool.exe" gives FileName "Tool.exe" and DirPath
               // "C:\A\Bin".
               int FilePathSplit = FilePath.LastIndexOf("\\");
               string FileName = FilePath.Substring(FilePathSplit + 1);
               string DirPath = FilePath.Substring(0, FilePathSplit);

               Using_File_Name[Using_File_Cnt++] = FileName;

               // Tray
               if (FileName != talretecUpdateTrayExeName)
               {
                  // When some other executable is locked, the update tray in the same folder is
                  // tested too; the name check above keeps the tray from testing itself again.
                  if (File.Exists(DirPath + "\\" + talretecUpdateTrayExeName))
                  {
                     IsFileOpen(DirPath + "\\" + talretecUpdateTrayExeName);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Returns true and sets InstallPath to the root above "\Office 2024\" when a previous
      /// installation path is registered. Example: "C:\Program Files (x86)\Talretec\Office
      /// 2024\HOffice130\" gives "C:\Program Files (x86)\Talretec\". The + 1 keeps the trailing
      /// backslash.
      /// </summary>
      private bool IsInstallPathExists()
      {
         string HkeyHOffice = SOFTWAREPATH + regkeyHOffice;

         RegistryKey hOfficeKey = null;
         try
         {
            hOfficeKey = Registry.LocalMachine.OpenSubKey(HkeyHOffice);
         }
         catch (System.Exception _e)
         {
            return false;
         }

         string tmpInstallPath = string.Empty;

         if (hOfficeKey != null && hOfficeKey.GetValue(strPath) != null)
         {
            tmpInstallPath = hOfficeKey.GetValue(strPath).ToString();

            if (tmpInstallPath != null && tmpInstallPath != "")
            {
               int officeDirDistance = tmpInstallPath.LastIndexOf(officeDirPath);

               // A registered path without "\Office 2024\" returns false and keeps the current
               // InstallPath, so IsConcurrentlyInstall stays false.
               if (officeDirDistance == -1)
               {
                  return false;
               }

               InstallPath = tmpInstallPath.Substring(0, officeDirDistance + 1);
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Runs on a thread-pool thread. Everything in PrepareOperation therefore runs off the
      /// UI thread, which is why AdsWindowLoad marshals to the Dispatcher.
      /// </summary>
      private void ProcessThread(object obj)
      {
         PrepareOperation();
      }

      /// <summary>
      /// Builds the parent and child feature trees from the package's Feature table and hands them
      /// to TALRETECCustomize. For install, every feature is on. For modify and remove, only the
      /// features in InstalledFeature are on.
      /// </summary>
      private void FeatureLoad()
      {
         // Stays null for install, and also for modify or remove when InstalledFeature is empty;
         // in that last case, every feature keeps featureOnOff true below.
         string[] optionOnOffArray = null;

         // feature
         if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY ||
             MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
         {
            if (string.IsNullOrEmpty(InstalledFeature) == false)
            {
               optionOnOffArray = InstalledFeature.Split(',');
            }
         }
         
         Database Msi = new Database(MsiFullPath, DatabaseOpenMode.ReadOnly);

         // Selects every column of the Feature table. The view is executed twice: once to count
         // and once to build.
         View viewFeature = Msi.OpenView(Msi.Tables[strFeature].SqlSelectString);
         viewFeature.Execute();

         // 계층 형태의 feature리스트를 parent, child로 나눈다.
         int parentFeatureCnt = 0;
         int childFeatureCnt = 0;
         // The counts include rows whose names will not parse, so the arrays can end up longer
         // than the filled counts.
         foreach (Record dbRecord in viewFeature)
         {
            if (String.IsNullOrEmpty(dbRecord.GetString(strFeatureParent)))
            {
               parentFeatureCnt++;
            }
            else
            {
               childFeatureCnt++;
            }
         }

         PrepareParent_Feature = new MsiFeatureTree[parentFeatureCnt];
         PrepareChild_Feature = new MsiFeatureTree[childFeatureCnt];
         PrepareParent_Feature_Count = 0;
         PrepareChild_Feature_Count = 0;

        viewFeature.Execute();
        foreach (Record dbRecord in viewFeature)
        {
            MSI_FEATURE_NAME title = MSI_FEATURE_NAME.none;
            // An unknown name leaves none, and the row is skipped completely; it is not even added
            // to FullFeatureList.
            Enum.TryParse(dbRecord.GetString(strFeature), out title);

            if (title != MSI_FEATURE_NAME.none)
            {
               MSI_FEATURE_NAME parent_title = MSI_FEATURE_NAME.none;
               // A Feature_Parent that is empty or not an enum name gives none, which puts the
               // feature in the parent array. That array was sized only by rows with an empty
               // parent, so overflowing it raises an exception that the catch below reports.
               Enum.TryParse(dbRecord.GetString(strFeatureParent), out parent_title);

               // 전체 기능목록 설정
               if(string.IsNullOrEmpty(FullFeatureList))
               {
                  // For example, "Hwp" comes first, then ",HCell" is appended, giving "Hwp,HCell".
                  FullFeatureList = title.ToString();
               }
               else
               {
                  FullFeatureList += ",";
                  FullFeatureList += title.ToString();
               }

               string linguistic_title = string.Empty;
               string linguistic_desc = string.Empty;
               // Known features get localized resource text; all others keep the package's Title
               // and Description.
               Linguistic_Feature(title, dbRecord.GetString(strTitle), dbRecord.GetString(strDescription), out linguistic_title, out linguistic_desc);

               int display = dbRecord.GetInteger(strDisplay);
               bool featureOnOff = true;

               if(MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
               {
                  featureOnOff = true;
               }
               else if (optionOnOffArray != null)
               {
                  featureOnOff = false;

                  for (int i = 0; i < optionOnOffArray.Length; i++)
                  {
                     // The match is case-insensitive, and the matching entry in InstalledFeature
                     // is rewritten to the enum's spelling.
                     if (string.Compare(title.ToString(), optionOnOffArray[i], StringComparison.OrdinalIgnoreCase) == 0)
                     {
                        if (optionOnOffArray[i].Equals(title) == false)
                        {
                           // The whole list is this one entry, e.g. "hwp" becomes "Hwp".
                           if(string.Compare(InstalledFeature, optionOnOffArray[i], StringComparison.OrdinalIgnoreCase) == 0)
                           {
                              InstalledFeature = InstalledFeature.Replace(optionOnOffArray[i], title.ToString());
                           }
                           else if(InstalledFeature.StartsWith(optionOnOffArray[i] + ","))
                           {
                              // First entry: "hwp,HCell" becomes "Hwp" + ",HCell". The title's
                              // length can be used because both spellings have the same length.
                              InstalledFeature = title + InstalledFeature.Substring(title.ToString().Length);
                           }
                           else if(InstalledFeature.EndsWith("," + optionOnOffArray[i]))
                           {
                              // Last entry: "HCell,hwp" keeps its first 9 - 3 = 6 characters,
                              // "HCell,", and appends "Hwp".
                              InstalledFeature = InstalledFeature.Substring(0, InstalledFeature.Length - title.ToString().Length) + title;
                           }
                           else
                           {
                              // Middle entry: ",hwp," is replaced with ",Hwp,", so "A,hwp,B"
                              // becomes "A,Hwp,B".
                              InstalledFeature = InstalledFeature.Replace("," + optionOnOffArray[i] + ",", "," + title + ",");

                           }
                        }
                        // A match turns the feature on; without a match it stays off.
                        featureOnOff = true;
                        break;
                     }
                  }
               }

               try
               {
                  if (parent_title == MSI_FEATURE_NAME.none)
                  {
                     // Parents get an empty parent name, and children keep their parent's name for
                     // MakeChild.
                     PrepareParent_Feature[PrepareParent_Feature_Count] = new MsiFeatureTree();

                     PrepareParent_Feature[PrepareParent_Feature_Count].Init(title.ToString(),
                                                                             string.Empty,
                                                                             linguistic_title,
                                                                             linguistic_desc,
                                                                             dbRecord.GetInteger(strDisplay),
                                                                             featureOnOff);

                     PrepareParent_Feature_Count++;
                  }
                  else
                  {
                     PrepareChild_Feature[PrepareChild_Feature_Count] = new MsiFeatureTree();

                     PrepareChild_Feature[PrepareChild_Feature_Count].Init(title.ToString(),
                                                                           parent_title.ToString(),
                                                                           linguistic_title,
                                                                           linguistic_desc,
                                                                           dbRecord.GetInteger(strDisplay),
                                                                           featureOnOff);

                     PrepareChild_Feature_Count++;
                  }                  
               }
               catch (Exception _e)
               {
                  // An error while filling an entry, such as an array overflow, ends the run in
                  // silent mode or shows the exception otherwise; after the message, the loop
                  // continues with the next row.
                  if (MainWindow.IsSilentInstall)
                  {
                     MainWindow.TALRETECSetupClose();
                  }
                  else
                  {
                     MessageBox.Show(_e.ToString(), "예외처리오류", MessageBoxButton.OK);
                  }
               }
            }
         }

         // close
         viewFeature.Close();
         Msi.Close();

         // custom ladt 기능 번호 순으로 배치
         // Only the filled entries are sorted; unfilled ones stay null at the end.
         Array.Sort<MsiFeatureTree>(PrepareParent_Feature, 0, PrepareParent_Feature_Count, System.Collections.Generic.Comparer<MsiFeatureTree>.Create(delegate (MsiFeatureTree temp1, MsiFeatureTree temp2) { return temp1.Display.CompareTo(temp2.Display); }));
         // Children are sorted by Display the same way before they are passed to the parents.
         Array.Sort<MsiFeatureTree>(PrepareChild_Feature, 0, PrepareChild_Feature_Count, System.Collections.Generic.Comparer<MsiFeatureTree>.Create(delegate (MsiFeatureTree temp1, MsiFeatureTree temp2) { return temp1.Display.CompareTo(temp2.Display); }));

         for (int k = 0; k < PrepareParent_Feature_Count; k++)
         {
            // Each parent is passed the whole sorted child array together with its filled count.
            PrepareParent_Feature[k].MakeChild(PrepareChild_Feature, PrepareChild_Feature_Count, 0);
         }

         // Arrays are reference types, so TALRETECCustomize works on these same objects, not on
         // copies.
         TALRETECCustomize.Parent_Feature = PrepareParent_Feature;
         TALRETECCustomize.Child_Feature = PrepareChild_Feature;
         TALRETECCustomize.Parent_Feature_Count = PrepareParent_Feature_Count;
         TALRETECCustomize.Child_Feature_Count = PrepareChild_Feature_Count;
      }

      private string Decrypt(string encryptKey, int type)
      {
         // 시리얼 암호화 : 5자리 x 4 ] 총 20byte
         string decryptKey = null;
         string activeKey = null;
         string intitDay = null;
         string intitMonth = null;
         string intitYear = null;
         string dateKey = null;
         DateTime localNow = DateTime.Now;
         int yearFirst = 0;
         int yearSecond = 0;
         int month = 0;
         int day = 0;

         // The 20 characters split at 0, 5, 10 and 15 into the active, day, month and year groups.
         activeKey = encryptKey.Substring(0, 5);
         intitDay = encryptKey.Substring(5, 5);
         intitMonth = encryptKey.Substring(10, 5);
         intitYear = encryptKey.Substring(15, 5);

         // The date parts are used only when the configuration has a DRAMEZA_DN entry. Otherwise
         // yearFirst, yearSecond, month and day all stay 0. The four shifts are then fixed: +3
         // forward, 1 backward, 2 backward and +9 forward.
         if (IsDramezaDN == true)
         {
            // For example, on 15 March 2024 with type 0: yearFirst is 20, yearSecond 24, month 3
            // and day 15, so the shifts below are 23 forward, 25 backward, 5 backward and 24
            // forward.
            int year = localNow.Year;
            yearFirst = year / 100;
            yearSecond = year % 100;

            month = localNow.Month;
            if (type == 0)
            {
               day = localNow.Day;
            }
            else
            {
               // Type 1 uses the previous day; on the first of a month, the switch below moves to
               // the last day of the previous month.
               day = Convert.ToInt32(localNow.Day) - 1;
               if (day == 0)
               {
                  // Month lengths are fixed, so February always has 28 days. For example, 1
                  // January 2025 gives yearSecond 24, month 12 and day 31, and 1 March gives 28
                  // February.
                  switch (month)
                  {
                     case 1:
                        yearSecond--;
                        month = 12;
                        day = 31;
                        break;
                     case 2:
                        month = 1;
                        day = 31;
                        break;
                     case 3:
                        month = 2;
                        day = 28;
                        break;
                     case 4:
                        month = 3;
                        day = 31;
                        break;
                     case 5:
                        month = 4;
                        day = 30;
                        break;
                     case 6:
                        month = 5;
                        day = 31;
                        break;
                     case 7:
                        month = 6;
                        day = 30;
                        break;
                     case 8:
                        month = 7;
                        day = 31;
                        break;
                     case 9:
                        month = 8;
                        day = 31;
                        break;
                     case 10:
                        month = 9;
                        day = 30;
                        break;
                     case 11:
                        month = 10;
                        day = 31;
                        break;
                     case 12:
                        month = 11;
                        day = 30;
                        break;
                     default:
                        break;
                  }
               }
            }
         }

         // The output order differs from the input order: the month group comes first, then the
         // active, year and day groups, joined by "-" into 23 characters.
         decryptKey += DecryptValue(intitMonth, yearFirst + 3, true) + "-";
         decryptKey += DecryptValue(activeKey, yearSecond + 1, false) + "-";
         decryptKey += DecryptValue(intitYear, month + 2, false) + "-";
         decryptKey += DecryptValue(intitDay, day + 9, true);

         return decryptKey;
      }

      private string DecryptValue(string encryptValue, int decryptValue, bool type)
      {
         string decryptResult = null;
         // Each of the five characters is stepped decryptValue times. Forward steps wrap 'Z' to
         // 'A' and '9' to '0', and backward steps wrap the other way; e.g. 'Y' forward 3 goes Z,
         // A, B, and '1' backward 3 goes 0, 9, 8. A shift of zero or less leaves the character
         // unchanged, and characters outside A–Z and 0–9 move by code point without wrapping.
         for (int i = 0; i < 5; ++i)
         {
            char serialChar = encryptValue[i];

            for (int j = 0; j < decryptValue; ++j)
            {
               if (type)
               {
                  if (serialChar == 'Z')
                  {
                     serialChar = 'A';
                  }
                  else if (serialChar == '9')
                  {
                     serialChar = '0';
                  }
                  else
                  {
                     ++serialChar;
                  }
               }
               else
               {
                  if (serialChar == 'A')
                  {
                     serialChar = 'Z';
                  }
                  else if (serialChar == '0')
                  {
                     serialChar = '9';
                  }
                  else
                  {
                     --serialChar;
                  }
               }
            }
            // Five characters are appended one by one; encryptValue must have at least five, which
            // the 20-character check in InstallConfigLoad ensures.
            decryptResult += serialChar.ToString();
         }
         return decryptResult;
      }

      private void Linguistic_Feature(MSI_FEATURE_NAME inputFeatureName, string input_title, string input_desc, out string rec_title, out string rec_desc)
      {
         // Each branch returns as soon as the feature matches; values without a branch, such as
         // InternalAddinHwp or Reg_Hwp, fall through to the package text.
         if (inputFeatureName == MSI_FEATURE_NAME.Common)
         {
            rec_title = Properties.Resources.Feature_Common_Title;
            rec_desc = Properties.Resources.Feature_Common_Desc;
            return;
         }

         if (inputFeatureName == MSI_FEATURE_NAME.Hword)
         {
            rec_title = Properties.Resources.Feature_Hword_Title;
            rec_desc = Properties.Resources.Feature_Hword_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.HCell)
         {
            rec_title = Properties.Resources.Feature_Hcell_Title;
            rec_desc = Properties.Resources.Feature_Hcell_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.HShow)
         {
            rec_title = Properties.Resources.Feature_Hshow_Title;
            rec_desc = Properties.Resources.Feature_Hshow_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.Hpdf)
         {
            rec_title = Properties.Resources.Feature_Hpdf_Title;
            rec_desc = Properties.Resources.Feature_Hpdf_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.PdfDriver)
         {
            rec_title = Properties.Resources.Feature_PdfDriver_Title;
            rec_desc = Properties.Resources.Feature_PdfDriver_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.TTF)
         {
            rec_title = Properties.Resources.Feature_TTF_Title;
            rec_desc = Properties.Resources.Feature_TTF_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.EqEditor)
         {
            rec_title = Properties.Resources.Feature_EqEditor_Title;
            rec_desc = Properties.Resources.Feature_EqEditor_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.PdftoOffice)
         {
            rec_title = Properties.Resources.Feature_PdftoOffice_Title;
            rec_desc = Properties.Resources.Feature_PdftoOffice_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.Hwp)
         {
            rec_title = Properties.Resources.Feature_Hwp_Title;
            rec_desc = Properties.Resources.Feature_Hwp_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.TalretecPrivacy)
         {
            rec_title = Properties.Resources.Feature_TalretecPrivacy_Title;
            rec_desc = Properties.Resources.Feature_TalretecPrivacy_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.TalretecFinder)
         {
            rec_title = Properties.Resources.Feature_TalretecFinder_Title;
            rec_desc = Properties.Resources.Feature_TalretecFinder_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.TalretecDic)
         {
            rec_title = Properties.Resources.Feature_TalretecDic_Title;
            rec_desc = Properties.Resources.Feature_TalretecDic_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.Clipart)
         {
            rec_title = Properties.Resources.Feature_Clipart_Title;
            rec_desc = Properties.Resources.Feature_Clipart_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.CommonClipart)
         {
            rec_title = Properties.Resources.Feature_CommonClipart_Title;
            rec_desc = Properties.Resources.Feature_CommonClipart_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.Photo)
         {
            rec_title = Properties.Resources.Feature_Photo_Title;
            rec_desc = Properties.Resources.Feature_Photo_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.PubDocFilter)
         {
            rec_title = Properties.Resources.Feature_PubDocFilter_Title;
            rec_desc = Properties.Resources.Feature_PubDocFilter_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.HwpDraw)
         {
            rec_title = Properties.Resources.Feature_HwpDraw_Title;
            rec_desc = Properties.Resources.Feature_HwpDraw_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.HFT)
         {
            rec_title = Properties.Resources.Feature_HFT_Title;
            rec_desc = Properties.Resources.Feature_HFT_Desc;
            return;
         }


         if (inputFeatureName == MSI_FEATURE_NAME.DramezaIME)
         {
            rec_title = Properties.Resources.Feature_DramezaIME_Title;
            rec_desc = Properties.Resources.Feature_DramezaIME_Desc;
            return;
         }

         // default
         rec_title = input_title;
         // The MSI Title and Description become the displayed text unchanged.
         rec_desc = input_desc;
      }

      private void SetMsiFullPath()
      {
         try
         {
            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
            {
               // These locals hide the static ExeFullPath and ExeDirPath, which are not changed
               // here; despite its name, the local ExeFullPath holds the executable's folder.
               string ExeFullPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
               int slashPosition = ExeFullPath.LastIndexOf(@"\") + 1;
               // Same parent-folder rule as in InstallConfigLoad: "D:\Setup\Install_UI" gives
               // "D:\Setup\".
               string ExeDirPath = ExeFullPath.Substring(0, slashPosition);
               string iniFilePath = (ExeDirPath + installerConfigFileName);
               string tmpMsiName = string.Empty;

               FileIniDataParser iniFile = new FileIniDataParser();
               IniParser.Model.IniData iniFileData = iniFile.ReadFile(iniFilePath);

               try
               {
                  tmpMsiName = iniFileData[strInstall][msiFileNameIniName];
               }
               catch (Exception ex)
               {

               }

               // For example, "D:\Setup\" + "pkg.msi". With no MsiFileName key, the name is null
               // and only the folder remains.
               MsiFullPath = ExeDirPath + tmpMsiName;
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY ||
                     MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
            {
               // Argument 2 is taken as the full package path. An empty argument leaves
               // MsiFullPath unchanged, and a shorter argument list throws, so the catch empties
               // the path.
               if (!string.IsNullOrEmpty(m_cmd_args[2]))
               {
                  MsiFullPath = m_cmd_args[2];
               }
            }
         }
         catch (System.Exception _e)
         {
            // Any failure, such as a missing ini, leaves an empty path, which GetMsiInfo treats as
            // no package.
            MsiFullPath = string.Empty;
         }
      }

      private void GetMsiInfo()
      {
         // With no path, the types keep their earlier values, which are none at startup.
         if(string.IsNullOrEmpty(MsiFullPath))
         {
            return;
         }

         Database Msi = new Database(MsiFullPath, DatabaseOpenMode.ReadOnly);
         string prodType = "SELECT `Value` FROM `Property` WHERE `Property` = 'PRODTYPE'";
         View viewProdType = Msi.OpenView(prodType);

         string packageType = "SELECT `Value` FROM `Property` WHERE `Property` = 'PACKAGETYPE'";
         View viewPackageType = Msi.OpenView(packageType);
         // Both views are opened outside the try, so only execution and parsing errors are
         // swallowed; the finally block closes both views and the database.
         try
         {
            viewProdType.Execute();
            foreach (Record dbRecord in viewProdType)
            {
               if (Enum.TryParse<MSI_PRODUCT_TYPE>(dbRecord.GetString(strUpperValue), out MsiProdType) == false)
               {
                  MsiProdType = MSI_PRODUCT_TYPE.none;
               }
            }

            viewPackageType.Execute();
            foreach (Record dbRecord in viewPackageType)
            {
               if (Enum.TryParse<MSI_PACKAGE_TYPE>(dbRecord.GetString(strUpperValue), out MsiPackageType) == false)
               {
                  MsiPackageType = MSI_PACKAGE_TYPE.none;
               }
            }
         }
         catch (System.Exception _e)
         {
         }
         finally
         {
            viewProdType.Close();
            viewPackageType.Close();
            Msi.Close();
         }
      }

      private void GetProdType()
      {
         // Unlike GetMsiInfo, this opens the database with no empty-path check and outside the
         // try, so an open failure propagates to PrepareOperation.
         Database Msi = new Database(MsiFullPath, DatabaseOpenMode.ReadOnly);
         string prodType = "SELECT `Value` FROM `Property` WHERE `Property` = 'PRODTYPE'";
         View viewProdType = Msi.OpenView(prodType);
         try
         {
            viewProdType.Execute();
            foreach (Record dbRecord in viewProdType)
            {
               if (Enum.TryParse<MSI_PRODUCT_TYPE>(dbRecord.GetString(strUpperValue), out MsiProdType) == false)
               {
                  MsiProdType = MSI_PRODUCT_TYPE.none;
               }
            }
         }
         catch (System.Exception _e)
         {
         }
         finally
         {
            viewProdType.Close();
            Msi.Close();
         }
      }

      public static bool RunHConfig(string arg)
      {
         RegistryKey hkeyHOffice = null;
         string hconfigPath = string.Empty;

         Process process = new Process();
         ProcessStartInfo startInfo = new ProcessStartInfo();

         // Viewer packages read the viewer key; every other type reads the main installation key.
         if (MsiProdType == MSI_PRODUCT_TYPE.viewer)
         {
            hkeyHOffice = Registry.LocalMachine.OpenSubKey(SOFTWAREPATH + regkeyTalretecViewer);
         }
         else
         {
            hkeyHOffice = Registry.LocalMachine.OpenSubKey(SOFTWAREPATH + regkeyHOffice);
         }

         if (hkeyHOffice != null && hkeyHOffice.GetValue(strPath) != null)
         {
            // The registered Path must end with a backslash, because
            // "TalretecUtils\HConfig\HConfig.exe" is appended to it directly.
            hconfigPath = hkeyHOffice.GetValue(strPath).ToString() + hconfigExePath;
         }
         if (hkeyHOffice != null)
         {
            hkeyHOffice.Close();
         }

         // An empty path fails File.Exists, so a missing key or Path value returns false without
         // starting anything.
         if (File.Exists(hconfigPath))
         {
            startInfo.FileName = hconfigPath;
            startInfo.Arguments = arg;

            process.StartInfo = startInfo;
            process.Start();
            // Waits for HConfig to exit. Its exit code is not checked, so true only means the
            // program was started and finished.
            process.WaitForExit();
         }
         else
         {
            return false;
         }
         process.Close();
         return true;
      }

      private bool GetDisableInstallerLogOptionInfoValue()
      {
         XmlHandle xmlUtil = new XmlHandle();

         //optioninfo.xml path
         string optionInfoXmlPath = string.Empty;
         // Returns early only when the lookup fails and leaves no path; a failed lookup that still
         // yields a path goes on to load that path.
         if (xmlUtil.GetOptionInfoXmlPath(ref optionInfoXmlPath) == false && string.IsNullOrEmpty(optionInfoXmlPath))
         {
            return false;
         }

         //optioninfo.xml load
         if (xmlUtil.LoadXml(optionInfoXmlPath) == false)
         {
            return false;
         }

         //get attribute
         string value = string.Empty;
         // Reads the "value" attribute of the DisableInstallerLog node; only the exact text "1"
         // returns true.
         if (xmlUtil.GetAttributeValue(disableInstallerLogNodePath, strLowerValue, ref value) == false)
         {
            return false;
         }

         if (value.CompareTo(strNumOne) == 0)
         {
            return true;
         }

         return false;
      }
   }
}
