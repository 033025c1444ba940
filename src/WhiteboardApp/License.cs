/*
 * Checks and stores a signed activation code tied to a per-account product id, and tracks a trial
 * start date. GetProductId hashes the machine GUID and user name into an 8-character grouped id. A
 * code is 205 characters over a 32-symbol alphabet that decode to a 128-byte RSA signature over a
 * salted copy of that id, checked against the embedded public key. TryActivate verifies the code
 * and writes it to the user's registry key, a per-user file and a machine-wide file. IsActivated
 * reads back the first non-empty copy and verifies it again, while TrialDaysLeft and Deactivate
 * work on the same key and per-user folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace WhiteboardApp
{
    internal static class License
    {
        public const string PayUrl = "https://selar.com/example-product";
        public const int PriceNaira = 1000;
        /// <summary>
        /// Subtracted from whole elapsed days in TrialDaysLeft; at 0 that method returns 0 on every
        /// path, since start is never later than now.
        /// </summary>
        public const int TrialDays = 0;

        private const string RegPath = @"Software\Whiteboard";
        /// <summary>
        /// Prefixed to the product id hash input; changing it changes every product id, so all
        /// issued codes stop matching.
        /// </summary>
        private const string MidSalt = "WHITEBOARD-MID-v1|";
        /// <summary>
        /// Prefixed to the signed message, so changing it makes every issued code fail
        /// verification.
        /// </summary>
        private const string CodeSalt = "WHITEBOARD-ACT-v1|";
        /// <summary>
        /// Exactly 32 symbols, so each carries 5 bits in Base32Decode and hash[i] % 32 in Encode
        /// reaches every one; the order must match whatever produces codes.
        /// </summary>
        private const string Alphabet = "ABCDEFGHJKMNPQRSTUVWXYZ023456789";

        /// <summary>
        /// Only this public key is used, for checking; replacing it makes every previously issued
        /// code fail verification.
        /// </summary>
        private const string PublicKeyXml =
            "<RSAKeyValue><Modulus>m3Kr0b6IeR54v4BSK7jY1Ih8Z2g+1Evw+JklFWyDYfqxvyG2SGkIU3A6zfX2bmm+aLGc1ALfB4b5kqUd3plmAwx2rFqsZ5sTLVJdM2vQt+ygQF8V9I/D1xYEb4MDLSAmT6bl0tzb8WbAur2SIMCHlzelc7GHBKDaCEo404Ni8ek=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        public static string Normalize(string s)
        {
            if (s == null) return "";
            var sb = new StringBuilder();
            // Upper-cases and strips dashes and whitespace, so " abcd-efgh\n" becomes "ABCDEFGH"
            // and grouped or pasted forms compare equal.
            foreach (char c in s.ToUpperInvariant())
                if (c != '-' && c != ' ' && c != '\r' && c != '\n' && c != '\t') sb.Append(c);
            return sb.ToString();
        }

        // Maps each of the first N bytes of the digest onto the code alphabet
        private static string Encode(byte[] hash, int chars)
        {
            var sb = new StringBuilder();
            // chars must not exceed hash.Length (32 for SHA-256) or indexing throws.
            for (int i = 0; i < chars; i++) sb.Append(Alphabet[hash[i] % 32]);
            return sb.ToString();
        }

        public static string FormatGrouped(string raw)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < raw.Length; i++)
            {
                // A dash goes before every fourth character after the first, so "ABCDEFGH" becomes
                // "ABCD-EFGH".
                if (i > 0 && i % 4 == 0) sb.Append('-');
                sb.Append(raw[i]);
            }
            return sb.ToString();
        }

        // Stable per-PC identifier.
        public static string GetProductId()
        {
            string mg = "";
            try
            {
                // A failed or empty registry read falls back to machine and user name below.
                mg = Convert.ToString(Registry.GetValue(
                    @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", ""));
            }
            catch { }
            if (string.IsNullOrEmpty(mg))
                mg = Environment.MachineName + "|" + Environment.UserName;

            // The user name is mixed in, so each Windows account on one PC gets its own id and a
            // code for one account does not verify under another.
            string material = MidSalt + mg + "|" + Environment.UserName.ToLowerInvariant();
            using (var sha = SHA256.Create())
            {
                byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(material));
                return FormatGrouped(Encode(h, 8));
            }
        }

        // Base32 decode over the code alphabet. Expects upper-case input.
        private static byte[] Base32Decode(string s)
        {
            // Lookup table over ASCII; characters outside the alphabet stay -1 and are rejected,
            // including lower case.
            var map = new int[128];
            for (int i = 0; i < 128; i++) map[i] = -1;
            for (int i = 0; i < Alphabet.Length; i++) map[Alphabet[i]] = i;
            var list = new List<byte>();
            int buffer = 0, bits = 0;
            foreach (char ch in s)
            {
                int v = ch < 128 ? map[ch] : -1;
                if (v < 0) throw new FormatException("bad code character");
                // Bits accumulate most-significant first; once 8 are held, the top byte is emitted
                // and masked off so buffer keeps only the leftover bits.
                buffer = (buffer << 5) | v;
                bits += 5;
                if (bits >= 8) { bits -= 8; list.Add((byte)(buffer >> bits)); buffer &= (1 << bits) - 1; }
            }
            return list.ToArray();
        }

        // Verifies the signature covers this exact product id (no need to be activated yet).
        public static bool VerifyCodeForProductId(string code, string productId)
        {
            try
            {
                string norm = Normalize(code);
                // 205 characters times 5 bits is 1025 bits, giving 128 bytes with one bit left
                // over and dropped.
                if (norm.Length != 205) return false; // 1024-bit signature
                byte[] sig = Base32Decode(norm);
                if (sig.Length != 128) return false;
                // The product id is normalized too, so "ABCD-EFGH" and "ABCDEFGH" sign the same
                // message.
                byte[] msg = Encoding.UTF8.GetBytes(CodeSalt + Normalize(productId));
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(PublicKeyXml);
                    // With "SHA256", RSACryptoServiceProvider checks a PKCS#1 v1.5 signature over
                    // the message hash; bad key data or format errors land in the catch and yield
                    // false.
                    return rsa.VerifyData(msg, "SHA256", sig);
                }
            }
            catch { return false; }
        }

        // True when the pasted code matches THIS PC's product id (so it can be activated here).
        public static bool CodeIsValidForThisPc(string code)
        {
            return VerifyCodeForProductId(code, GetProductId());
        }

        // ---------- Activation / trial state ----------
        private static string LicenseDir()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Whiteboard");
        }

        private static string SharedLicenseFile()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Whiteboard", "license.dat");
        }

        private static string ReadSharedCode()
        {
            try
            {
                string f = SharedLicenseFile();
                if (File.Exists(f)) return File.ReadAllText(f).Trim();
            }
            catch { }
            return "";
        }

        // Stores the code in the registry and in two license files
        public static bool TryActivate(string code, out string error)
        {
            error = "";
            if (!CodeIsValidForThisPc(code))
            {
                error = "That code is not valid for this PC. Check it carefully, or confirm it was made for the Product ID shown above.";
                return false;
            }
            try
            {
                // A registry failure throws to the outer catch, while the two file writes below
                // are best-effort and silently skipped on error.
                using (var k = Registry.CurrentUser.CreateSubKey(RegPath))
                {
                    k.SetValue("LicenseCode", Normalize(code));
                    k.SetValue("Licensed", 1, RegistryValueKind.DWord);
                    k.SetValue("LicensedOn", DateTime.UtcNow.ToString("o"));
                }

                try { Directory.CreateDirectory(LicenseDir()); File.WriteAllText(Path.Combine(LicenseDir(), "license.dat"), Normalize(code)); }
                catch { }
                try { Directory.CreateDirectory(Path.GetDirectoryName(SharedLicenseFile())); File.WriteAllText(SharedLicenseFile(), Normalize(code)); }
                catch { }

                // Rereads storage in IsActivated order, confirming the first copy found verifies
                // for this account.
                if (!IsActivated())
                {
                    error = "The code is correct, but this Windows account could not keep the activation. Run Whiteboard as administrator once, enter the code again, or contact the seller.";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                error = "Could not save activation: " + ex.Message;
                return false;
            }
        }

        public static bool IsActivated()
        {
            string code = "";
            try
            {
                using (var k = Registry.CurrentUser.OpenSubKey(RegPath, false))
                    if (k != null) code = Convert.ToString(k.GetValue("LicenseCode", ""));
            }
            catch { }
            // Each store is consulted only when the one before yielded nothing: registry, then
            // per-user file, then the machine-wide file.
            if (string.IsNullOrEmpty(code))
            {
                try
                {
                    string f = Path.Combine(LicenseDir(), "license.dat");
                    if (File.Exists(f)) code = File.ReadAllText(f).Trim();
                }
                catch { }
            }
            if (string.IsNullOrEmpty(code)) code = ReadSharedCode();
            // Only the first non-empty copy is verified; an invalid registry value does not fall
            // through to the files.
            return !string.IsNullOrEmpty(code) && CodeIsValidForThisPc(code);
        }

        // Removes the code stored for this Windows account
        public static void Deactivate()
        {
            try
            {
                // Only LicenseCode and Licensed are removed; LicensedOn stays.
                using (var k = Registry.CurrentUser.OpenSubKey(RegPath, true))
                    if (k != null) { try { k.DeleteValue("LicenseCode", false); } catch { } try { k.DeleteValue("Licensed", false); } catch { } }
            }
            catch { }
            // The machine-wide file is left in place, so IsActivated can still find a code there
            // afterwards.
            try { string f = Path.Combine(LicenseDir(), "license.dat"); if (File.Exists(f)) File.Delete(f); }
            catch { }
        }

        private static DateTime ParseDate(string s)
        {
            DateTime d;
            // Strings written with the "o" format parse back here and are converted to UTC;
            // unparsable text returns MaxValue, which TrialDaysLeft treats as no start date and
            // replaces with now.
            if (DateTime.TryParse(s, out d)) return d.ToUniversalTime();
            return DateTime.MaxValue; // treat unparsable as "unknown, don't grant trial"
        }

        // 0 once activated; otherwise free days left of the trial (0 = trial over).
        public static int TrialDaysLeft()
        {
            if (IsActivated()) return 0;
            DateTime now = DateTime.UtcNow;
            DateTime start = DateTime.MaxValue;

            try
            {
                using (var k = Registry.CurrentUser.OpenSubKey(RegPath, false))
                {
                    if (k != null)
                    {
                        string v = Convert.ToString(k.GetValue("FirstRun", ""));
                        if (!string.IsNullOrEmpty(v)) start = ParseDate(v);
                    }
                }
            }
            catch { }

            string fileDir = Path.Combine(LicenseDir(), "first-run.txt");
            try
            {
                if (File.Exists(fileDir))
                {
                    DateTime f = ParseDate(File.ReadAllText(fileDir).Trim());
                    // The earlier of the registry and file dates wins, so deleting one store does
                    // not move the start later.
                    if (f < start) start = f; // keep whichever install started earlier
                }
            }
            catch { }

            // Covers no stored date, unparsable dates and a start in the future; both stores are
            // rewritten with now.
            if (start == DateTime.MaxValue || start > now)
            {
                // first ever launch (or clock was wound back) - start the trial now
                start = now;
                try { using (var k = Registry.CurrentUser.CreateSubKey(RegPath)) k.SetValue("FirstRun", start.ToString("o")); }
                catch { }
                try { Directory.CreateDirectory(LicenseDir()); File.WriteAllText(fileDir, start.ToString("o")); }
                catch { }
            }

            // Whole days only: a start 2.5 days ago gives elapsed 2, so with TrialDays 0 left is
            // -2 and the method returns 0.
            int elapsed = (int)Math.Floor((now - start).TotalDays);
            int left = TrialDays - elapsed;
            return left < 0 ? 0 : left;
        }
    }
}
