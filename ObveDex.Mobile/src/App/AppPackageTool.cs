/*
 * Reads the program-wide permission bitmask from the "Settings\\Security" registry key, keeps it
 * in a static cache, and answers permission questions against it. Package loads the value lazily
 * on first use. PackageAprication and GetApricationFromPackage keep only its low 16 bits.
 * CheckPackage tests one AppPackage flag, and Reset clears the cache so the next read goes back to
 * the registry.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class AppPackageTool
    {
        public static string RegKey_Security = "Settings\\Security";
        public static string RegKey_MainMenu = @"App\Main";
        public static string RegKey_MyMenu = @"App\Main\MyMenu";
        /// <summary>
        /// Zero also means "not yet read", so a stored value of 0 is fetched from the registry
        /// again on every access.
        /// </summary>
        static uint m_Package = 0;
        /// <summary>
        /// 全程式權限
        /// </summary>
        public static uint Package
        {
            get
            {
                if (m_Package == 0)
                {
                    m_Package = (uint)RegistryMgr.GetValue<int>("Settings\\Security", "Package", 0);
                }
                return m_Package;
            }
        }
        /// <summary>
        /// App權限(上限16bits)
        /// </summary>
        public static uint PackageAprication
        {
            get
            {
                // Masks off the high 16 bits, e.g. a Package of 0x00030005 gives 0x0005.
                return Package & 0x0000FFFF;
            }
        }
        /// <summary>
        /// 取得App權限
        /// </summary>
        /// <param name="package">權限參數</param>
        /// <returns>App權限</returns>
        public static uint GetApricationFromPackage(uint package)
        {
            return package & 0x0000FFFF;
        }

        public static void Reset()
        {
            m_Package = 0;
        }
        /// <summary>
        /// Appに権限があるか確認
        /// </summary>
        public static bool CheckPackage(AppPackage packageType)
        {
            // Any overlapping bit counts, so a flag value with several bits passes if only one of
            // them is granted.
            if ((Package & (uint)packageType) == 0)
            {
                return false;
            }
            return true;
        }

        public static bool CheckPackageTsuikai()
        {
            return true;
        }

        public static bool CheckPackageAutoFocus()
        {
            return true;
        }
    }
}
