namespace Susi.Collections.Config
{
	public class UtilPath
    {
        public UtilPath() {}
        //Sub-path
        public static string DIR_CTRL_MGR = "Control Manager";
        public static string DIR_HK_MGR = "HotKey Manager";
        public static string DIR_PWR_MGR = "Power Manager";
        public static string DIR_BRI_MGR = "Brightness Manager";
        public static string DIR_EPFLASH = "ePlatform Flash";
        public static string DIR_MISC = "Misc";

        public static string NAME_CTRL_MGR = "SusiManager.exe";
        public static string NAME_HK_MGR = "SusiHotKey.exe";
        public static string NAME_PWR_MGR = "SusiPower.exe";
        public static string NAME_BRI_MGR = "SusiBrightness.exe";
        public static string NAME_EPFLASH = "ePFlash.exe";

        /// <summary>
        /// Static initializers run in textual order, so InstallPathUtil and the DIR_ and NAME_
        /// fields must stay above the paths built from them; moved below, they would still be null
        /// there, and concatenation would treat them as empty. Each joined path is built once, so
        /// later changes to the DIR_ or NAME_ fields do not reach it.
        /// </summary>
        private static string InstallPathUtil = RegHKLM.SOFTWARE.Advantech.SUSIInstallPath + @"\Utility\";

        //Folder-path
        public static string ControlManager = InstallPathUtil + DIR_CTRL_MGR + @"\" + NAME_CTRL_MGR;
        public static string HotkeyManager = InstallPathUtil + DIR_HK_MGR + @"\" + NAME_HK_MGR;
        public static string PowerManager = InstallPathUtil + DIR_PWR_MGR + @"\" + NAME_PWR_MGR;
        public static string BrightnessManager = InstallPathUtil + DIR_BRI_MGR + @"\" + NAME_BRI_MGR;
        public static string EPlatformFlash = InstallPathUtil + DIR_EPFLASH + @"\" + NAME_EPFLASH;

        public static string Path_SusiShutdown = InstallPathUtil + DIR_MISC + @"\" + "SusiShutdown.exe";
        public static string Path_SusiParser = InstallPathUtil + DIR_MISC + @"\" + "SusiParser.exe";
        public static string Path_SusiNotification = InstallPathUtil + DIR_MISC + @"\" + "SusiNotification.exe";
    }
}
