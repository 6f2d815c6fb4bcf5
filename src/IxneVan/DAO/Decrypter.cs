/*
 * Loads database connection settings from an INI file. LoadSettings uses the first file that
 * exists among a path under an environment-variable folder, a fixed path and a path beside the
 * executable. It reads one key, decrypts it, splits the text into name:value pairs and stores them
 * in Sessao. Decryption is Base64 decoding followed by AES in CBC mode with PKCS7 padding, using a
 * 128-bit key derived by PBKDF2 from the stored pass phrase and salt; EncryptAndEncode performs
 * the reverse steps.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using IxneVan.DAO;

namespace IxneVan.Dao
{
    public class Decrypter
    {
        static string EncDecKey = Resources2.PumpMessages.gy();
        static string passPhrase = Resources2.PumpMessages.gZ();
        static string saltValue = Resources2.PumpMessages.gz();

        /// <summary>
        /// Set once at type initialization; LoadSettings overwrites it with a fallback path when
        /// the file is missing, so later calls start from that fallback.
        /// </summary>
        static string ArquivoIniAppDataPodeAlterar = String.Concat(PegarVariavelAmbiente(), Resources2.PumpMessages.HA());
        static string secaoArquivoIni = Resources2.PumpMessages.Ha();
        static string nameKeyIni = Resources2.PumpMessages.HB();

        public static void LoadSettings()
        {
            if (!File.Exists(ArquivoIniAppDataPodeAlterar))
            {
                ArquivoIniAppDataPodeAlterar = Resources2.PumpMessages.gs();
                if (!File.Exists(ArquivoIniAppDataPodeAlterar))
                {
                    ArquivoIniAppDataPodeAlterar = AppDomain.CurrentDomain.BaseDirectory + Resources2.PumpMessages.gT();
                    if (!File.Exists(ArquivoIniAppDataPodeAlterar))
                    {
                    
                        // When no file is found, the user is warned and Sessao is left unchanged.
                        MessageBox.Show(Resources2.PumpMessages.gt());
                        return;
                    }
                }
            }

            var valueString = INIFile.ReadValue(secaoArquivoIni,
                                                nameKeyIni,
                                                ArquivoIniAppDataPodeAlterar);

            string vrsJsonString = DecodeAndDecrypt(valueString.Trim());

            // The text is parsed by hand: it is split on commas, each piece has every
            // PumpMessages.gU() substring removed, then it is split on colons and only the text
            // between the first and second colon is kept, so a value containing a comma or colon
            // is cut short.
            string[] splitJson = vrsJsonString.Split(',');
            string _User = null;
            string _Pass = null;
            string _Server = null;
            string _Port = null;
            string _DatabaseName = null;
            string _Host = null;

            foreach (var e in splitJson)
            {
                string s = e.Replace(Resources2.PumpMessages.gU(), Resources2.PumpMessages.a());
                string[] partsJson = s.Split(':');
                // Pieces with unknown names are ignored, and a name that appears twice keeps its
                // last value; the same name fills both _Server and _Host.
                if (partsJson[0].Equals(Resources2.PumpMessages.gu())) _Server = partsJson[1];
                if (partsJson[0].Equals(Resources2.PumpMessages.gV())) _User = partsJson[1];
                if (partsJson[0].Equals(Resources2.PumpMessages.gv())) _Pass = partsJson[1];
                if (partsJson[0].Equals(Resources2.PumpMessages.gW())) _Port = partsJson[1];
                if (partsJson[0].Equals(Resources2.PumpMessages.gw())) _DatabaseName = partsJson[1];
                if (partsJson[0].Equals(Resources2.PumpMessages.gu())) _Host = partsJson[1];
            }

            // Any setting missing from the text is written to Sessao as null.
            Sessao.Endereco_Servidor = _Server;
            Sessao.User = _User;
            Sessao.Password = _Pass;
            Sessao.dbPort = _Port;
            Sessao.dbName = _DatabaseName;
            Sessao.dbHost = _Host;
        }

        public static string DecodeAndDecrypt(string encrypted)
        {
            using (var aesAlgorithm = new AesCryptoServiceProvider())
            {
                var decryptor = Aes(aesAlgorithm, false);

                byte[] decoded = Convert.FromBase64String(encrypted);

                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(decoded, 0, decoded.Length));
            }
        }

        private static string EncryptAndEncode(string valorOriginal)
        {
            using (var aesAlgorithm = new AesCryptoServiceProvider())
            {
                var encryptor = Aes(aesAlgorithm, true);

                byte[] valores = Encoding.UTF8.GetBytes(valorOriginal);

                return Convert.ToBase64String(encryptor.TransformFinalBlock(valores, 0, valores.Length));
            }
        }

        private static ICryptoTransform Aes(AesCryptoServiceProvider serviceProvider, bool encrypting)
        {
            serviceProvider.Mode = CipherMode.CBC;
            serviceProvider.Padding = PaddingMode.PKCS7;

            // PBKDF2 runs 65536 iterations, and 128 / 8 = 16 bytes gives an AES-128 key.
            var derivedKey = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(passPhrase), Encoding.UTF8.GetBytes(saltValue), 65536);

            var keyBytes = derivedKey.GetBytes(128 / 8);

            // The IV is the UTF-8 bytes of EncDecKey, so that string must encode to exactly 16
            // bytes, the AES block size, or setting the IV throws.
            serviceProvider.IV = Encoding.UTF8.GetBytes(EncDecKey);

            serviceProvider.Key = keyBytes;

            if (encrypting) return serviceProvider.CreateEncryptor();
            else return serviceProvider.CreateDecryptor();

        }

        private static string PegarVariavelAmbiente()
        {
            // In a 64-bit process, or when the variable named by gX() is set, the folder comes
            // from the gx() variable; otherwise it comes from the gY() variable.
            if (8 == IntPtr.Size || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable(Resources2.PumpMessages.gX()))))
            {
                return Environment.GetEnvironmentVariable(Resources2.PumpMessages.gx());
            }
            else
                return Environment.GetEnvironmentVariable(Resources2.PumpMessages.gY());
        }

    }
}
