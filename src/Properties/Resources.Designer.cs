namespace Install_UI.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Install_UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AppObtTitle {
            get {
                return ResourceManager.GetString("AppObtTitle", resourceCulture);
            }
        }
        
        public static string AppTitle {
            get {
                return ResourceManager.GetString("AppTitle", resourceCulture);
            }
        }

        public static string AppTrialTitle {
            get {
                return ResourceManager.GetString("AppTrialTitle", resourceCulture);
            }
        }
        
        public static string AppViewerTitle {
            get {
                return ResourceManager.GetString("AppViewerTitle", resourceCulture);
            }
        }
        
        public static byte[] BootstrapperCore {
            get {
                object obj = ResourceManager.GetObject("BootstrapperCore", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static string Button_Back {
            get {
                return ResourceManager.GetString("Button_Back", resourceCulture);
            }
        }
        
        public static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        public static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }
        
        public static string Button_Confirm {
            get {
                return ResourceManager.GetString("Button_Confirm", resourceCulture);
            }
        }
        
        public static string Button_Finish {
            get {
                return ResourceManager.GetString("Button_Finish", resourceCulture);
            }
        }
        
        public static string Button_Infomation {
            get {
                return ResourceManager.GetString("Button_Infomation", resourceCulture);
            }
        }
        
        public static string Button_Install {
            get {
                return ResourceManager.GetString("Button_Install", resourceCulture);
            }
        }
        
        public static string Button_Modify {
            get {
                return ResourceManager.GetString("Button_Modify", resourceCulture);
            }
        }
        
        public static string Button_Next {
            get {
                return ResourceManager.GetString("Button_Next", resourceCulture);
            }
        }
        
        public static string Button_No {
            get {
                return ResourceManager.GetString("Button_No", resourceCulture);
            }
        }
        
        public static string Button_Regist {
            get {
                return ResourceManager.GetString("Button_Regist", resourceCulture);
            }
        }
        
        public static string Button_Setting {
            get {
                return ResourceManager.GetString("Button_Setting", resourceCulture);
            }
        }
        
        public static string Button_Uninstall {
            get {
                return ResourceManager.GetString("Button_Uninstall", resourceCulture);
            }
        }
        
        public static string Button_Yes {
            get {
                return ResourceManager.GetString("Button_Yes", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap close_15x15 {
            get {
                object obj = ResourceManager.GetObject("close_15x15", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string EULA_Drameza_Office_en_US {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_en_US", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_es_xl {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_es_xl", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_fr_ca {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_fr_ca", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_DramezaDocs_ko_KR {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_DramezaDocs_ko_KR", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_ja_jp {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_ja_jp", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_ko_KR {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_ko_KR", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_lo {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_lo", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_my_mm {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_my_mm", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_OBT_ko_KR {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_OBT_ko_KR", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_ru_ru {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_ru_ru", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_th_th {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_th_th", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_en_US {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_en_US", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_es_AR {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_es_AR", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_fr_CA {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_fr_CA", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_ja_JP {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_ja_JP", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_ko_KR {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_ko_KR", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_lo {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_lo", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_my_MM {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_my_MM", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_ru_RU {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_ru_RU", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_th_TH {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_th_TH", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_vi_VN {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_vi_VN", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_zh_CN {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_zh_CN", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Trial_zh_TW {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Trial_zh_TW", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_vi_vn {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_vi_vn", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_Viewer_ko_KR {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_Viewer_ko_KR", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_zh_cn {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_zh_cn", resourceCulture);
            }
        }
        
        public static string EULA_Drameza_Office_zh_tw {
            get {
                return ResourceManager.GetString("EULA_Drameza_Office_zh_tw", resourceCulture);
            }
        }
        
        public static string Feature_Clipart_Desc {
            get {
                return ResourceManager.GetString("Feature_Clipart_Desc", resourceCulture);
            }
        }
        
        public static string Feature_Clipart_Title {
            get {
                return ResourceManager.GetString("Feature_Clipart_Title", resourceCulture);
            }
        }
        
        public static string Feature_Common_Desc {
            get {
                return ResourceManager.GetString("Feature_Common_Desc", resourceCulture);
            }
        }
        
        public static string Feature_Common_Title {
            get {
                return ResourceManager.GetString("Feature_Common_Title", resourceCulture);
            }
        }
        
        public static string Feature_CommonClipart_Desc {
            get {
                return ResourceManager.GetString("Feature_CommonClipart_Desc", resourceCulture);
            }
        }
        
        public static string Feature_CommonClipart_Title {
            get {
                return ResourceManager.GetString("Feature_CommonClipart_Title", resourceCulture);
            }
        }
        
        public static string Feature_EqEditor_Desc {
            get {
                return ResourceManager.GetString("Feature_EqEditor_Desc", resourceCulture);
            }
        }
        
        public static string Feature_EqEditor_Title {
            get {
                return ResourceManager.GetString("Feature_EqEditor_Title", resourceCulture);
            }
        }
        
        public static string Feature_DramezaIME_Desc {
            get {
                return ResourceManager.GetString("Feature_DramezaIME_Desc", resourceCulture);
            }
        }
        
        public static string Feature_DramezaIME_Title {
            get {
                return ResourceManager.GetString("Feature_DramezaIME_Title", resourceCulture);
            }
        }
        
        public static string Feature_Hcell_Desc {
            get {
                return ResourceManager.GetString("Feature_Hcell_Desc", resourceCulture);
            }
        }
        
        public static string Feature_Hcell_Title {
            get {
                return ResourceManager.GetString("Feature_Hcell_Title", resourceCulture);
            }
        }
        
        public static string Feature_HFT_Desc {
            get {
                return ResourceManager.GetString("Feature_HFT_Desc", resourceCulture);
            }
        }
        
        public static string Feature_HFT_Title {
            get {
                return ResourceManager.GetString("Feature_HFT_Title", resourceCulture);
            }
        }
        
        public static string Feature_TalretecDic_Desc {
            get {
                return ResourceManager.GetString("Feature_TalretecDic_Desc", resourceCulture);
            }
        }
        
        public static string Feature_TalretecDic_Title {
            get {
                return ResourceManager.GetString("Feature_TalretecDic_Title", resourceCulture);
            }
        }
        
        public static string Feature_TalretecFinder_Desc {
            get {
                return ResourceManager.GetString("Feature_TalretecFinder_Desc", resourceCulture);
            }
        }
        
        public static string Feature_TalretecFinder_Title {
            get {
                return ResourceManager.GetString("Feature_TalretecFinder_Title", resourceCulture);
            }
        }
        
        public static string Feature_TalretecPrivacy_Desc {
            get {
                return ResourceManager.GetString("Feature_TalretecPrivacy_Desc", resourceCulture);
            }
        }
        
        public static string Feature_TalretecPrivacy_Title {
            get {
                return ResourceManager.GetString("Feature_TalretecPrivacy_Title", resourceCulture);
            }
        }
        
        public static string Feature_Hpdf_Desc {
            get {
                return ResourceManager.GetString("Feature_Hpdf_Desc", resourceCulture);
            }
        }
        
        public static string Feature_Hpdf_Title {
            get {
                return ResourceManager.GetString("Feature_Hpdf_Title", resourceCulture);
            }
        }
        
        public static string Feature_Hshow_Desc {
            get {
                return ResourceManager.GetString("Feature_Hshow_Desc", resourceCulture);
            }
        }
        
        public static string Feature_Hshow_Title {
            get {
                return ResourceManager.GetString("Feature_Hshow_Title", resourceCulture);
            }
        }
        
        public static string Feature_Hword_Desc {
            get {
                return ResourceManager.GetString("Feature_Hword_Desc", resourceCulture);
            }
        }
        
        public static string Feature_Hword_Title {
            get {
                return ResourceManager.GetString("Feature_Hword_Title", resourceCulture);
            }
        }
        
        public static string Feature_Hwp_Desc {
            get {
                return ResourceManager.GetString("Feature_Hwp_Desc", resourceCulture);
            }
        }
        
        public static string Feature_Hwp_Title {
            get {
                return ResourceManager.GetString("Feature_Hwp_Title", resourceCulture);
            }
        }
        
        public static string Feature_HwpDraw_Desc {
            get {
                return ResourceManager.GetString("Feature_HwpDraw_Desc", resourceCulture);
            }
        }
        
        public static string Feature_HwpDraw_Title {
            get {
                return ResourceManager.GetString("Feature_HwpDraw_Title", resourceCulture);
            }
        }
        
        public static string Feature_PdfDriver_Desc {
            get {
                return ResourceManager.GetString("Feature_PdfDriver_Desc", resourceCulture);
            }
        }
        
        public static string Feature_PdfDriver_Title {
            get {
                return ResourceManager.GetString("Feature_PdfDriver_Title", resourceCulture);
            }
        }
        
        public static string Feature_PdftoOffice_Desc {
            get {
                return ResourceManager.GetString("Feature_PdftoOffice_Desc", resourceCulture);
            }
        }
        
        public static string Feature_PdftoOffice_Title {
            get {
                return ResourceManager.GetString("Feature_PdftoOffice_Title", resourceCulture);
            }
        }
        
        public static string Feature_Photo_Desc {
            get {
                return ResourceManager.GetString("Feature_Photo_Desc", resourceCulture);
            }
        }
        
        public static string Feature_Photo_Title {
            get {
                return ResourceManager.GetString("Feature_Photo_Title", resourceCulture);
            }
        }
        
        public static string Feature_PubDocFilter_Desc {
            get {
                return ResourceManager.GetString("Feature_PubDocFilter_Desc", resourceCulture);
            }
        }
        
        public static string Feature_PubDocFilter_Title {
            get {
                return ResourceManager.GetString("Feature_PubDocFilter_Title", resourceCulture);
            }
        }
        
        public static string Feature_TTF_Desc {
            get {
                return ResourceManager.GetString("Feature_TTF_Desc", resourceCulture);
            }
        }
        
        public static string Feature_TTF_Title {
            get {
                return ResourceManager.GetString("Feature_TTF_Title", resourceCulture);
            }
        }
        
        public static string FontFamily {
            get {
                return ResourceManager.GetString("FontFamily", resourceCulture);
            }
        }
        
        public static string TALRETECAgreeToLicense_CheckBoxString {
            get {
                return ResourceManager.GetString("TALRETECAgreeToLicense_CheckBoxString", resourceCulture);
            }
        }
        
        public static string TALRETECAgreeToLicense_Desc {
            get {
                return ResourceManager.GetString("TALRETECAgreeToLicense_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECAgreeToLicense_EULA_Button {
            get {
                return ResourceManager.GetString("TALRETECAgreeToLicense_EULA_Button", resourceCulture);
            }
        }
        
        public static string TALRETECAgreeToLicense_Favorites_Add {
            get {
                return ResourceManager.GetString("TALRETECAgreeToLicense_Favorites_Add", resourceCulture);
            }
        }
        
        public static string TALRETECAgreeToLicense_Title {
            get {
                return ResourceManager.GetString("TALRETECAgreeToLicense_Title", resourceCulture);
            }
        }
        
        public static string TALRETECCancelConfirm_String1 {
            get {
                return ResourceManager.GetString("TALRETECCancelConfirm_String1", resourceCulture);
            }
        }
        
        public static string TALRETECCancelConfirm_String2 {
            get {
                return ResourceManager.GetString("TALRETECCancelConfirm_String2", resourceCulture);
            }
        }
        
        public static string TALRETECCancelConfirm_String3 {
            get {
                return ResourceManager.GetString("TALRETECCancelConfirm_String3", resourceCulture);
            }
        }
        
        public static string TALRETECCancelConfirm_Title {
            get {
                return ResourceManager.GetString("TALRETECCancelConfirm_Title", resourceCulture);
            }
        }
        
        public static string TALRETECConnectFile_Association_Excel {
            get {
                return ResourceManager.GetString("TALRETECConnectFile_Association_Excel", resourceCulture);
            }
        }
        
        public static string TALRETECConnectFile_Association_HCell {
            get {
                return ResourceManager.GetString("TALRETECConnectFile_Association_HCell", resourceCulture);
            }
        }
        
        public static string TALRETECConnectFile_Association_HShow {
            get {
                return ResourceManager.GetString("TALRETECConnectFile_Association_HShow", resourceCulture);
            }
        }
        
        public static string TALRETECConnectFile_Association_Hwp {
            get {
                return ResourceManager.GetString("TALRETECConnectFile_Association_Hwp", resourceCulture);
            }
        }
        
        public static string TALRETECConnectFile_Association_Powerpoint {
            get {
                return ResourceManager.GetString("TALRETECConnectFile_Association_Powerpoint", resourceCulture);
            }
        }
        
        public static string TALRETECConnectFile_Association_Word {
            get {
                return ResourceManager.GetString("TALRETECConnectFile_Association_Word", resourceCulture);
            }
        }
        
        public static string TALRETECConnectFile_Desc {
            get {
                return ResourceManager.GetString("TALRETECConnectFile_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECConnectFile_Title {
            get {
                return ResourceManager.GetString("TALRETECConnectFile_Title", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_Desc1 {
            get {
                return ResourceManager.GetString("TALRETECCustomize_Desc1", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_Desc2 {
            get {
                return ResourceManager.GetString("TALRETECCustomize_Desc2", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_FeatureCheck {
            get {
                return ResourceManager.GetString("TALRETECCustomize_FeatureCheck", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_FeatureSize {
            get {
                return ResourceManager.GetString("TALRETECCustomize_FeatureSize", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_FeatureTitle {
            get {
                return ResourceManager.GetString("TALRETECCustomize_FeatureTitle", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_FeatureTree_DefaultString {
            get {
                return ResourceManager.GetString("TALRETECCustomize_FeatureTree_DefaultString", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_FeatureUnCheck {
            get {
                return ResourceManager.GetString("TALRETECCustomize_FeatureUnCheck", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_InstallPath {
            get {
                return ResourceManager.GetString("TALRETECCustomize_InstallPath", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_Title1 {
            get {
                return ResourceManager.GetString("TALRETECCustomize_Title1", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_Title2 {
            get {
                return ResourceManager.GetString("TALRETECCustomize_Title2", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_UncheckAllProducts {
            get {
                return ResourceManager.GetString("TALRETECCustomize_UncheckAllProducts", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_UncheckMainProducts_Multiple {
            get {
                return ResourceManager.GetString("TALRETECCustomize_UncheckMainProducts_Multiple", resourceCulture);
            }
        }
        
        public static string TALRETECCustomize_UncheckMainProducts_Single {
            get {
                return ResourceManager.GetString("TALRETECCustomize_UncheckMainProducts_Single", resourceCulture);
            }
        }
        
        public static string TALRETECError_CloudStorageError_Desc {
            get {
                return ResourceManager.GetString("TALRETECError_CloudStorageError_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECError_CloudStorageError_Title {
            get {
                return ResourceManager.GetString("TALRETECError_CloudStorageError_Title", resourceCulture);
            }
        }
        
        public static string TALRETECError_DiskError_Desc {
            get {
                return ResourceManager.GetString("TALRETECError_DiskError_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECError_DiskError_Title {
            get {
                return ResourceManager.GetString("TALRETECError_DiskError_Title", resourceCulture);
            }
        }
        
        public static string TALRETECError_FileUsingError_Desc {
            get {
                return ResourceManager.GetString("TALRETECError_FileUsingError_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECError_FileUsingError_Title {
            get {
                return ResourceManager.GetString("TALRETECError_FileUsingError_Title", resourceCulture);
            }
        }
        
        public static string TALRETECError_MsiError_Desc {
            get {
                return ResourceManager.GetString("TALRETECError_MsiError_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECError_MsiError_Title {
            get {
                return ResourceManager.GetString("TALRETECError_MsiError_Title", resourceCulture);
            }
        }
        
        public static string TALRETECError_PidKeyError_Desc {
            get {
                return ResourceManager.GetString("TALRETECError_PidKeyError_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECError_PidKeyError_Title {
            get {
                return ResourceManager.GetString("TALRETECError_PidKeyError_Title", resourceCulture);
            }
        }
        
        public static string TALRETECError_PrevUninstallOccuredError_Desc {
            get {
                return ResourceManager.GetString("TALRETECError_PrevUninstallOccuredError_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECError_PrevUninstallOccuredError_Title {
            get {
                return ResourceManager.GetString("TALRETECError_PrevUninstallOccuredError_Title", resourceCulture);
            }
        }
        
        public static string TALRETECError_PrevUninstallUserCancel_Desc {
            get {
                return ResourceManager.GetString("TALRETECError_PrevUninstallUserCancel_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECError_PrevUninstallUserCancel_Title {
            get {
                return ResourceManager.GetString("TALRETECError_PrevUninstallUserCancel_Title", resourceCulture);
            }
        }
        
        public static string TALRETECError_RestartNotice_Desc {
            get {
                return ResourceManager.GetString("TALRETECError_RestartNotice_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECError_RestartNotice_Title {
            get {
                return ResourceManager.GetString("TALRETECError_RestartNotice_Title", resourceCulture);
            }
        }
        
        public static string TALRETECFinish_String1 {
            get {
                return ResourceManager.GetString("TALRETECFinish_String1", resourceCulture);
            }
        }
        
        public static string TALRETECFinish_String2 {
            get {
                return ResourceManager.GetString("TALRETECFinish_String2", resourceCulture);
            }
        }
        
        public static string TALRETECFinish_String3 {
            get {
                return ResourceManager.GetString("TALRETECFinish_String3", resourceCulture);
            }
        }
        
        public static string TALRETECFinish_String4 {
            get {
                return ResourceManager.GetString("TALRETECFinish_String4", resourceCulture);
            }
        }
        
        public static string TALRETECFinish_String5 {
            get {
                return ResourceManager.GetString("TALRETECFinish_String5", resourceCulture);
            }
        }
        
        public static string TALRETECPrepare_Desc {
            get {
                return ResourceManager.GetString("TALRETECPrepare_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECPrepare_String1 {
            get {
                return ResourceManager.GetString("TALRETECPrepare_String1", resourceCulture);
            }
        }
        
        public static string TALRETECPrevUninstall_Desc {
            get {
                return ResourceManager.GetString("TALRETECPrevUninstall_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECRemoveConfirm_String1 {
            get {
                return ResourceManager.GetString("TALRETECRemoveConfirm_String1", resourceCulture);
            }
        }
        
        public static string TALRETECRemoveConfirm_String2 {
            get {
                return ResourceManager.GetString("TALRETECRemoveConfirm_String2", resourceCulture);
            }
        }
        
        public static string TALRETECSelectSetupType_Desc {
            get {
                return ResourceManager.GetString("TALRETECSelectSetupType_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECSelectSetupType_RadioButton1 {
            get {
                return ResourceManager.GetString("TALRETECSelectSetupType_RadioButton1", resourceCulture);
            }
        }
        
        public static string TALRETECSelectSetupType_RadioButton2 {
            get {
                return ResourceManager.GetString("TALRETECSelectSetupType_RadioButton2", resourceCulture);
            }
        }
        
        public static string TALRETECSetupProgress_DefaultString1 {
            get {
                return ResourceManager.GetString("TALRETECSetupProgress_DefaultString1", resourceCulture);
            }
        }
        
        public static string TALRETECSetupProgress_DefaultString2 {
            get {
                return ResourceManager.GetString("TALRETECSetupProgress_DefaultString2", resourceCulture);
            }
        }
        
        public static string TALRETECSetupProgress_String1 {
            get {
                return ResourceManager.GetString("TALRETECSetupProgress_String1", resourceCulture);
            }
        }
        
        public static string TALRETECSetupProgress_String2 {
            get {
                return ResourceManager.GetString("TALRETECSetupProgress_String2", resourceCulture);
            }
        }
        
        public static string TALRETECSetupProgress_String3 {
            get {
                return ResourceManager.GetString("TALRETECSetupProgress_String3", resourceCulture);
            }
        }
        
        public static string TALRETECSuspend_String1 {
            get {
                return ResourceManager.GetString("TALRETECSuspend_String1", resourceCulture);
            }
        }
        
        public static string TALRETECSuspend_String2 {
            get {
                return ResourceManager.GetString("TALRETECSuspend_String2", resourceCulture);
            }
        }
        
        public static string TALRETECSuspend_String3 {
            get {
                return ResourceManager.GetString("TALRETECSuspend_String3", resourceCulture);
            }
        }
        
        public static string TALRETECSuspend_String4 {
            get {
                return ResourceManager.GetString("TALRETECSuspend_String4", resourceCulture);
            }
        }
        
        public static string TALRETECSuspend_String5 {
            get {
                return ResourceManager.GetString("TALRETECSuspend_String5", resourceCulture);
            }
        }
        
        public static string TALRETECSuspend_String6 {
            get {
                return ResourceManager.GetString("TALRETECSuspend_String6", resourceCulture);
            }
        }
        
        public static string TALRETECUsingFile_Desc {
            get {
                return ResourceManager.GetString("TALRETECUsingFile_Desc", resourceCulture);
            }
        }
        
        public static string TALRETECUsingFile_RadioButton1 {
            get {
                return ResourceManager.GetString("TALRETECUsingFile_RadioButton1", resourceCulture);
            }
        }
        
        public static string TALRETECUsingFile_RadioButton2 {
            get {
                return ResourceManager.GetString("TALRETECUsingFile_RadioButton2", resourceCulture);
            }
        }
        
        public static byte[] INIFileParser {
            get {
                object obj = ResourceManager.GetObject("INIFileParser", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] Microsoft_Deployment_WindowsInstaller {
            get {
                object obj = ResourceManager.GetObject("Microsoft_Deployment_WindowsInstaller", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static string OleValueEdit {
            get {
                return ResourceManager.GetString("OleValueEdit", resourceCulture);
            }
        }
        
        public static string OleValueOpen {
            get {
                return ResourceManager.GetString("OleValueOpen", resourceCulture);
            }
        }
        
        public static string OleValueView {
            get {
                return ResourceManager.GetString("OleValueView", resourceCulture);
            }
        }
        
        public static string ProgressText_Copying_New_Files {
            get {
                return ResourceManager.GetString("ProgressText_Copying_New_Files", resourceCulture);
            }
        }
        
        public static string ProgressText_Creating_Folders {
            get {
                return ResourceManager.GetString("ProgressText_Creating_Folders", resourceCulture);
            }
        }
        
        public static string ProgressText_Creating_Shortcuts {
            get {
                return ResourceManager.GetString("ProgressText_Creating_Shortcuts", resourceCulture);
            }
        }
        
        public static string ProgressText_Registering_Fonts {
            get {
                return ResourceManager.GetString("ProgressText_Registering_Fonts", resourceCulture);
            }
        }
        
        public static string ProgressText_Registering_Product {
            get {
                return ResourceManager.GetString("ProgressText_Registering_Product", resourceCulture);
            }
        }
        
        public static string ProgressText_Removing_Backup_Files {
            get {
                return ResourceManager.GetString("ProgressText_Removing_Backup_Files", resourceCulture);
            }
        }
        
        public static string ProgressText_Removing_Files {
            get {
                return ResourceManager.GetString("ProgressText_Removing_Files", resourceCulture);
            }
        }
        
        public static string ProgressText_Removing_Folders {
            get {
                return ResourceManager.GetString("ProgressText_Removing_Folders", resourceCulture);
            }
        }
        
        public static string ProgressText_Removing_Shortcuts {
            get {
                return ResourceManager.GetString("ProgressText_Removing_Shortcuts", resourceCulture);
            }
        }
        
        public static string ProgressText_Removing_System_Registry_Values {
            get {
                return ResourceManager.GetString("ProgressText_Removing_System_Registry_Values", resourceCulture);
            }
        }
        
        public static string ProgressText_Unregistering_Fonts {
            get {
                return ResourceManager.GetString("ProgressText_Unregistering_Fonts", resourceCulture);
            }
        }
        
        public static string ProgressText_Updating_Component_Registration {
            get {
                return ResourceManager.GetString("ProgressText_Updating_Component_Registration", resourceCulture);
            }
        }
        
        public static string ProgressText_Validating_Install {
            get {
                return ResourceManager.GetString("ProgressText_Validating_Install", resourceCulture);
            }
        }
        
        public static string ProgressText_Writing_System_Registry_Values {
            get {
                return ResourceManager.GetString("ProgressText_Writing_System_Registry_Values", resourceCulture);
            }
        }
        
        public static string RunningOtherVersion {
            get {
                return ResourceManager.GetString("RunningOtherVersion", resourceCulture);
            }
        }
        
        public static string ShortCut_Desc_Cell {
            get {
                return ResourceManager.GetString("ShortCut_Desc_Cell", resourceCulture);
            }
        }
        
        public static string ShortCut_Desc_HWP {
            get {
                return ResourceManager.GetString("ShortCut_Desc_HWP", resourceCulture);
            }
        }
        
        public static string ShortCut_Desc_PDF {
            get {
                return ResourceManager.GetString("ShortCut_Desc_PDF", resourceCulture);
            }
        }
        
        public static string ShortCut_Desc_Show {
            get {
                return ResourceManager.GetString("ShortCut_Desc_Show", resourceCulture);
            }
        }
        
        public static string ShortCut_Desc_Studio {
            get {
                return ResourceManager.GetString("ShortCut_Desc_Studio", resourceCulture);
            }
        }
        
        public static string ShortCut_Desc_Update {
            get {
                return ResourceManager.GetString("ShortCut_Desc_Update", resourceCulture);
            }
        }
        
        public static string ShortCut_Desc_Word {
            get {
                return ResourceManager.GetString("ShortCut_Desc_Word", resourceCulture);
            }
        }
        
        public static string ShortCut_Name_Cell {
            get {
                return ResourceManager.GetString("ShortCut_Name_Cell", resourceCulture);
            }
        }
        
        public static string ShortCut_Name_HWP {
            get {
                return ResourceManager.GetString("ShortCut_Name_HWP", resourceCulture);
            }
        }
        
        public static string ShortCut_Name_PDF {
            get {
                return ResourceManager.GetString("ShortCut_Name_PDF", resourceCulture);
            }
        }
        
        public static string ShortCut_Name_Show {
            get {
                return ResourceManager.GetString("ShortCut_Name_Show", resourceCulture);
            }
        }
        
        public static string ShortCut_Name_Studio {
            get {
                return ResourceManager.GetString("ShortCut_Name_Studio", resourceCulture);
            }
        }
        
        public static string ShortCut_Name_Update {
            get {
                return ResourceManager.GetString("ShortCut_Name_Update", resourceCulture);
            }
        }
        
        public static string ShortCut_Name_Word {
            get {
                return ResourceManager.GetString("ShortCut_Name_Word", resourceCulture);
            }
        }
        
        public static string UpdateInfoUrl {
            get {
                return ResourceManager.GetString("UpdateInfoUrl", resourceCulture);
            }
        }
        
        public static byte[] WixSharp {
            get {
                object obj = ResourceManager.GetObject("WixSharp", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] WixSharp_Lab {
            get {
                object obj = ResourceManager.GetObject("WixSharp_Lab", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] WixSharp_Msi {
            get {
                object obj = ResourceManager.GetObject("WixSharp_Msi", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] WixSharp_UI {
            get {
                object obj = ResourceManager.GetObject("WixSharp_UI", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
