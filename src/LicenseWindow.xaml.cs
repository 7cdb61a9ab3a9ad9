/*
 * Runs the licensing dialog: a license key typed by the user is checked against a code computed
 * from the user name, or a trial is allowed while a date stored under HKLM is recent enough.
 * Successful registration writes a reg flag under HKCU\Software\Youbiitube, launches Register.exe
 * with "regyt", and closes the window with DialogResult true. Encrypt and Decrypt share one fixed
 * key and IV, so their output is deterministic and each undoes the other.
 */
namespace YoubiiTube
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Media;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Win32;
    using System.Diagnostics;
    using System.Security.Cryptography;
    using System.IO.Ports;
    using System.Net.NetworkInformation;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Net.Mail;

    /// <summary>
    /// Interaction logic for LicenseWindow.xaml
    /// </summary>
    public partial class LicenseWindow : Window
    {
        /// <summary>
        /// Encrypt and Decrypt both derive their AES key from these two strings. The IV string must
        /// give exactly 16 ASCII bytes, the 128-bit block size.
        /// </summary>
        private static readonly string PasswordHash = "PASSWORD_PLACEHOLDER";
        private static readonly string SaltKey = "SALT_PLACEHOLDER";
        private static readonly string VIKey = "IV_PLACEHOLDER00";

        public LicenseWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reverses Encrypt. It throws FormatException if the text is not valid Base64.
        /// </summary>
        public static string Decrypt(string encryptedText)
        {
            byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
            // Rfc2898DeriveBytes is PBKDF2 with its default iteration count, and 256 / 8 = 32
            // bytes gives a 256-bit key.
            byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
            // Padding is None because Encrypt pads with zero bytes, which the final TrimEnd
            // strips. The ciphertext length must be a multiple of 16.
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

            var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // Without padding the plaintext is as long as the ciphertext, so this buffer always
            // holds it.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];

            // A single Read is taken to return the whole plaintext.
            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            // Strips the zero padding. Plaintext that really ended in NUL characters would lose
            // them too.
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
        }

        /// <summary>
        /// Creates HKCU\Software\Youbiitube\&lt;Encrypt("pw")&gt; and stores the password as a
        /// value named after the user. Because encryption is deterministic, every call uses the
        /// same subkey name.
        /// </summary>
        public static void WriteRegistry(string inputPW, string inputUser)
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software", true);
            rk.CreateSubKey("Youbiitube");
            rk = rk.OpenSubKey("Youbiitube", true);
            rk.CreateSubKey(LicenseWindow.Encrypt("pw"));
            rk = rk.OpenSubKey(LicenseWindow.Encrypt("pw"), true);
            rk.SetValue(inputUser, inputPW);
        }

        public static string Encrypt(string plainText)
        {
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
            // Zero padding rounds the data up to a whole 16-byte block. For example, "pw" (2
            // bytes) becomes one 16-byte block and 24 Base64 characters.
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
            byte[] cipherTextBytes;

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    cryptoStream.FlushFinalBlock();
                    // Read only after FlushFinalBlock has written the last padded block into the
                    // stream.
                    cipherTextBytes = memoryStream.ToArray();
                    cryptoStream.Close();
                }
                memoryStream.Close();
            }
            return Convert.ToBase64String(cipherTextBytes);
        }

        /// <summary>
        /// Checks the user name itself as the key source, so names shorter than 20 characters make
        /// CreatePassword throw. Unlike btnRegistrer, this handler does not close the window.
        /// </summary>
        private void btnCheckPassword_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            string inputUsername = this.tbUsername.Text;
            string inputPW = this.tbPassword.Text;
            if (LicenseWindow.CreatePassword(inputUsername) == inputPW)
            {
                MessageBox.Show(inputUsername + " registred");
                MessageBox.Show("Tillad registrering ved næste dialogboks");
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software", true);
                rk.CreateSubKey("Youbiitube");
                rk = rk.OpenSubKey("Youbiitube", true);
                rk.SetValue("reg", "1");
                rk.Close();
                // Reads HKLM\Software\ALDATO read-only and shows its reg value, which defaults to
                // "0".
                RegistryKey regYTApp = Registry.LocalMachine.OpenSubKey(@"Software\ALDATO", false);
                string turpenOnOff = (string)regYTApp.GetValue("reg", "0");
                MessageBox.Show(turpenOnOff);
                {
                    // Launches Register.exe from the application folder with the argument "regyt".
                    Process proc = new Process();
                    proc.StartInfo = new ProcessStartInfo
                    {
                        FileName = AppDomain.CurrentDomain.BaseDirectory + "Register.exe",
                        Arguments = "regyt"
                    };
                    proc.Start();
                }
                return;
            }
        }

        /// <summary>
        /// Maps the first 20 characters to a 23-character key shaped XXXXX-XXXXX-XXXXX-XXXXX. Input
        /// shorter than 20 characters throws IndexOutOfRangeException, and characters after the
        /// 20th are ignored.
        /// </summary>
        public static string CreatePassword(string input)
        {
            string pw = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            StringBuilder result = new StringBuilder(); ;
            for (int index1 = 0; index1 <= 19; index1++)
            {
                char tempchar = input[index1];
                int tempint = (int)tempchar;
                // Each character code is shifted by its position, then reduced mod 36 into the
                // 36-symbol alphabet. Example: 'A' (65) at index 0 gives 65 % 36 = 29, which is
                // 'T'.
                tempint = tempint + index1;
                tempint = tempint % 36;  // Så der ikke bliver over 36, som er antal tegn i alfabet-string
                result.Append(pw[tempint]);
            }
            // Walking backwards inserts dashes at 15, then 10, then 5, so earlier positions are
            // not shifted by the inserts.
            for (int index1 = 19; index1 >= 1; index1--)
            {
                if (index1 % 5 == 0)
                {
                    result = result.Insert(index1, "-"); // Sætter "bindestreg" ind hvert 5 tegn. Indexer går bagfra
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Expands the user name into the 20-character input that CreatePassword needs and compares
        /// the result with the typed key.
        /// </summary>
        private void btnRegistrer_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            string inputUser = this.tbUsername.Text;
            // Only the first 7 characters are used, so shorter names are rejected before indexing.
            if (inputUser.Length < 7)
            {
                MessageBox.Show("Brugernavnet skal være på mindst 7 tegn");
                return;
            }
            string inputModula = "";
            string inputInt = "";
            // Each of the 7 characters gives its code mod 9. Example: 'a' (97) gives 7, so it adds
            // "a7" to inputInt.
            for (int index1 = 0; index1 <= 6; index1++)
            {
                char tempchar = inputUser[index1];
                int tempint = (int)tempchar;
                tempint = tempint % 9;
                if (index1 < 6) inputModula = inputModula + tempint;
                inputInt = inputInt + inputUser[index1] + tempint;
            }
            // 6 leading digits plus 7 character-digit pairs give 6 + 14 = 20 characters, exactly
            // what CreatePassword reads.
            inputInt = inputModula + inputInt;
            if (LicenseWindow.CreatePassword(inputInt) == this.tbPassword.Text)
            {
                MessageBox.Show(this.tbUsername.Text + " registred");
                MessageBox.Show("Tillad registrering ved næste dialogboks");
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software", true);
                rk.CreateSubKey("Youbiitube");
                rk = rk.OpenSubKey("Youbiitube", true);
                rk.SetValue("reg", "1");
                rk.Close();
                {
                    Process proc = new Process();
                    proc.StartInfo = new ProcessStartInfo
                    {
                        FileName = AppDomain.CurrentDomain.BaseDirectory + "Register.exe",
                        Arguments = "regyt"
                    };
                    proc.Start();
                }
                this.DialogResult = true;
                this.Close();
                return;
            }
            else
            {
                MessageBox.Show("Forkert brugernavn og/eller kodeord.");
                this.tbPassword.Clear();
            }
        }

        /// <summary>
        /// The trial lasts 30 approximate days counted from the Day14/Month14/Year14 values stored
        /// under HKLM\Software\Youbiitube.
        /// </summary>
        private void btnTrial_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DateTime date = DateTime.UtcNow.Date;
            string dd = date.ToString("dd");
            string mm = date.ToString("MM");
            string yyyy = date.ToString("yyyy");
            // Approximates a day count with 30-day months and 365-day years. The last day 31 of
            // one month and day 1 of the next both come out as month*30 + 31, so they count as the
            // same day.
            int todayInDays = Int32.Parse(yyyy) * 365 + Int32.Parse(mm) * 30 + Int32.Parse(dd);
            RegistryKey rk;
            // On 64-bit Windows the 64-bit registry view is opened explicitly, so a 32-bit process
            // does not land in the redirected WOW6432Node key.
            if (Environment.Is64BitOperatingSystem)
            {
                rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"Software\Youbiitube", false);
            }
            else
            {
                rk = Registry.LocalMachine.OpenSubKey(@"Software\Youbiitube", false);
            }
            if (rk == null)
            {
                MessageBox.Show("Programmet er ikke installeret korrekt");
                Application.Current.Shutdown();
                return;
            }
            // Missing values fall back to "01"/"01"/"1900". The year 1900 then marks the install
            // date as absent.
            string saveDay = (string)rk.GetValue("Day14", "01");
            string saveMonth = (string)rk.GetValue("Month14", "01");
            string saveYear = (string)rk.GetValue("Year14", "1900");
            if (saveYear == "1900")
            {
                MessageBox.Show("Programmet er ikke installeret korrekt");
                return;
            }
            int saveDayInDays = Int32.Parse(saveYear) * 365 + Int32.Parse(saveMonth) * 30 + Int32.Parse(saveDay);
            // A difference of 30 is still allowed and shows 0 days left. From 31 on, the
            // application shuts down.
            if (todayInDays - saveDayInDays > 30)
            {
                MessageBox.Show("Prøveperioden er udløbet. Programmet lukkes.");
                Application.Current.Shutdown();
                return;
            }
            // Example: a stored date 12 counted days ago shows 30 - 12 = 18 remaining.
            MessageBox.Show("Dage tilbage af prøveperioden: " + (30 - (todayInDays - saveDayInDays)).ToString());
            this.DialogResult = true;
            this.Close();
        }

        private void btnGenerateKey_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// The window handle exists by Loaded, which the style change needs.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.HideCloseButton();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The successful registration and trial paths set DialogResult true before closing, so
            // they skip this shutdown.
            if (this.DialogResult == false) Application.Current.Shutdown();
        }

        private void imgStop_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void btnTrial_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnCharValue_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
