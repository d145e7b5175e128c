/*
 * Points the resource strings at the Windows UI culture when the program starts, and keeps a
 * right-to-left flag that every page's constructor reads. The culture-name constants are shared
 * for other code to compare against.
 */
using System.Globalization;
using System.Windows;

namespace Install_UI
{
    /// <summary>
    /// App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Stays false until OnStartup sets it. Pages read it in their constructors, so it must be
        /// set before the first page is built.
        /// </summary>
        public static bool is_RTL_culture = false;

        public static readonly string culture_name_ko_KR = "ko-KR";
        public static readonly string culture_name_en_US = "en-US";
        public static readonly string culture_name_ja_JP = "ja-JP";
        public static readonly string culture_name_vi_VN = "vi-VN";
        public static readonly string culture_name_zh_CN = "zh-CN";
        public static readonly string culture_name_zh_TW = "zh-TW";
        public static readonly string culture_name_ru_RU = "ru-RU";
        public static readonly string culture_name_lo = "lo";
        public static readonly string culture_name_my_MM = "my-MM";
        public static readonly string culture_name_th_TH = "th-TH";
        public static readonly string culture_name_fr_CA = "fr-CA";
        public static readonly string culture_name_es_AR = "es-AR";

        protected override void OnStartup(StartupEventArgs e)
        {
            // The pages read Resources.Culture.Name, so the culture is set before MainWindow is made.
            Install_UI.Properties.Resources.Culture = CultureInfo.CurrentUICulture;
            // The flag comes from the same CultureInfo given to the resources, so the layout
            // direction matches the language of the strings.
            is_RTL_culture = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;

            base.OnStartup(e);
        }
    }
}
