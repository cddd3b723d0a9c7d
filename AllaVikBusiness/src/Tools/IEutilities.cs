using System;
using System.Collections;
using System.Reflection;

namespace AllaVik.Business.Tools
{
    public static class IEutilities
    {
        /// <summary>
        /// The address shown in Internet Explorer's last opened window, asked of the shell through
        /// COM; "" when no window is open or there is no COM.
        /// </summary>
        public static string GetActiveIEUrl()
        {
            string url = "";
            try
            {
                Type shellType = Type.GetTypeFromProgID("Shell.Application");
                if (shellType == null)
                {
                    return url;
                }
                object shell = Activator.CreateInstance(shellType);
                object windows = shellType.InvokeMember("Windows", BindingFlags.InvokeMethod, null, shell, null);
                foreach (object window in (IEnumerable)windows)
                {
                    string program = (string)window.GetType().InvokeMember("FullName", BindingFlags.GetProperty, null, window, null);
                    if (program.EndsWith("iexplore.exe", StringComparison.OrdinalIgnoreCase))
                    {
                        url = (string)window.GetType().InvokeMember("LocationURL", BindingFlags.GetProperty, null, window, null);
                    }
                }
            }
            catch (NotImplementedException)
            {
                // No COM, as under Mono.
            }
            return url;
        }
    }
}
