namespace Register
{
    using System;
    using Microsoft.Win32;

    /// <summary>
    /// Started by LicenseWindow as "Register.exe regyt" after it has checked the user name and
    /// key: writes reg = "1" under HKLM\Software\Youbiitube, in the view that MainWindow reads.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "regyt")
            {
                RegistryView view = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Default;
                using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view).CreateSubKey(@"Software\Youbiitube"))
                {
                    key.SetValue("reg", "1");
                }
            }
        }
    }
}
